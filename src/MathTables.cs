/*
 * Provides integer-only trigonometry in whole degrees: a 91-entry quarter-wave sine table scaled
 * so that 1 equals 1024 is mirrored into all four quadrants, and BuildTrigTablesD derives the
 * cosine and tangent tables from it. FindAngleIndex inverts the tangent table, and Atan2FullCircle
 * turns its result into a full-circle angle using the signs of dx and dy. IntegerRootTwo supplies
 * distances by Newton iteration. The rest are stateless helpers: random ranges that delegate to
 * the shared RandomSource, comma-decimal count labels, closed rectangle tests, recursive string
 * splitting and log calls gated on GameHelper.IsEnabled. BuildTrigTablesD must run before any
 * cosine, tangent or angle lookup, because those tables stay null until it does.
 */
using UnityEngine;

public class MathTables
{
    public static int SharedCounter;
    /// <summary>
    /// Both tables stay null until BuildTrigTablesD fills them with 91 entries each, indexed by
    /// degree 0 to 90.
    /// </summary>
    private static int[] tanTable;
    private static short[] cosTable;
    /// <summary>
    /// Sine for 0 to 90 degrees, scaled so that sinTable[90] is 1024 and sinTable[30] is 512. The
    /// other quadrants are produced by mirroring in SinDegrees, and cosines are read backwards from
    /// this table.
    /// </summary>
    private static short[] sinTable = { 0, 18, 36, 54, 71, 89, 107, 125, 143, 160, 178, 195, 213, 230, 248, 265, 282, 299, 316, 333, 350, 367, 384, 400, 416, 433, 449, 465, 481, 496, 512, 527, 543, 558, 573, 587, 602, 616, 630, 644, 658, 672, 685, 698, 711, 724, 737, 749, 761, 773, 784, 796, 807, 818, 828, 839, 849, 859, 868, 878, 887, 896, 904, 912, 920, 928, 935, 943, 949, 956, 962, 968, 974, 979, 984, 989, 994, 998, 1002, 1005, 1008, 1011, 1014, 1016, 1018, 1020, 1022, 1023, 1023, 1024, 1024, };
    /// <summary>
    /// Indexed by the category argument of the tagged log methods, so category must be 0 to 4; the
    /// last entry adds no prefix.
    /// </summary>
    public static string[] LogPrefixes = new string[] { "<color=#ff0000ff>[  LOG_CAT  ]</color>", "<color=#ff0000ff>[LOG_SESSION]</color>", "<color=#ffff00ff>[LOG_SESSION]</color>", "<color=#ff0000ff>[LOG_MOBILE ]</color>", string.Empty };
    public static RandomSource Random = new RandomSource();
    public static ObjectList Catalog = new ObjectList();
    public static bool IsMuted =false;
    public static bool IsDebugOverlay =false;

    public static void DiscardFrame(string message) {
        
    }
    public static string EchoPlain(string text) {
        return text;
    }
    /// <summary>
    /// The early return for equal bounds means the random source is never asked for a zero span.
    /// </summary>
    public static int RandomStepSeeded(int from, int to) {
        if (from == to)
            return from;
        return from + Random.Next((to - from));
    }
    /// <summary>
    /// Squares are int, so the sum stays in range only while each component is within about 32767
    /// in magnitude.
    /// </summary>
    public static int DistanceLowRoot(int dx, int dy) {
        return IntegerRootTwo(dx * dx + dy * dy);
    }

    public static int AbsoluteValue(int value) {
        if (value > 0)
            return value;
        return -value;
    }
    public static void ResetState() {
    }
    /// <summary>
    /// The angle is folded into the first-quadrant table: 150 reads sinTable[30] = 512, and 210
    /// reads -sinTable[30] = -512. Input must lie in -360 to 719, because NormalizeDegrees360 wraps
    /// only once.
    /// </summary>
    public static int SinDegrees(int angle) {
        angle = NormalizeDegrees360(angle);
        if (angle >= 0 && angle < 90)
            return sinTable[angle];
        if (angle >= 90 && angle < 180)
            return sinTable[180 - angle];
        if (angle >= 180 && angle < 270)
            return -sinTable[angle - 180];
        return -sinTable[360 - angle];
    }
    public static void LogDebug(string message) {
        // Every log helper writes only while GameHelper.IsEnabled is true; otherwise the message
        // is dropped.
        if (GameHelper.IsEnabled)
            Debug.Log(message);
    }
    public static sbyte[] NullSbyteBuffer() {
        return null;
    }
    public static int RandomStepUp(int from, int to) {
        if (from == to)
            return from;
        return from + Random.Next(to - from);
    }
    public static int RandomBelow(int limit) {
        return Random.DBDLELNJDDG(limit);
    }
    public static int RandomStepTowards(int from, int to) {
        if (from == to)
            return from;
        return from + Random.DBDLELNJDDG(to - from);
    }
    /// <summary>
    /// Values of 10000 and up get two fractional digits after a comma, and a trailing zero is
    /// dropped. 1234567 gives fraction 23 and prints "1,23" with the MillionSuffix suffix, 1500000
    /// gives 50, which becomes "1,5", 1050000 keeps the leading zero as "1,05", and 12345 prints
    /// "12,34k". Values below 10000, negatives included, are printed plain.
    /// </summary>
    public static string FormatCount(long value) {
        string number = string.Empty;
        string suffix = string.Empty;
        if (value >= 1000000000L) {
            suffix = GameCommandMenu.BillionSuffix;
            long fraction = value % 1000000000L / 10000000L;
            value /= 1000000000L;
            number = value.ToString();
            if (fraction >= 10L) {
                if (fraction % 10L == 0L)
                    fraction /= 10L;
                return number + "," + fraction + suffix;
            }
            if (fraction > 0L)
                return number + ",0" + fraction + suffix;
            return number + suffix;
        }
        if (value >= 1000000L) {
            suffix = GameCommandMenu.MillionSuffix;
            long fraction = value % 1000000L / 10000L;
            value /= 1000000L;
            number = value.ToString();
            if (fraction >= 10L) {
                if (fraction % 10L == 0L)
                    fraction /= 10L;
                return number + "," + fraction + suffix;
            }
            if (fraction > 0L)
                return number + ",0" + fraction + suffix;
            return number + suffix;
        }
        if (value >= 10000L) {
            suffix = "k";
            long fraction = value % 1000L / 10L;
            value /= 1000L;
            number = value.ToString();
            if (fraction >= 10L) {
                if (fraction % 10L == 0L)
                    fraction /= 10L;
                return number + "," + fraction + suffix;
            }
            if (fraction > 0L)
                return number + ",0" + fraction + suffix;
            return number + suffix;
        }
        return value.ToString();
    }
    public static void LogStatus(string message) {
        if (GameHelper.IsEnabled)
            Debug.Log(message);
    }
    public static void LogWithTag(string message, int category) {
        if (GameHelper.IsEnabled)
            Debug.Log(LogPrefixes[category] + message);
    }
    public static void HandleRequest(UiPainter painter) {
    }
    public static string PassThroughText(string text) {
        return text;
    }
    public static void WarmUp() {
    }
    public static int AbsoluteMagnitude(int value) {
        if (value > 0)
            return value;
        return -value;
    }
    public static void LogNotice(string message) {
        if (GameHelper.IsEnabled)
            Debug.Log(message);
    }
    public static void DiscardMessage(string message) {
    }
    /// <summary>
    /// Loops until the remainder is nonzero, so limit must have a magnitude of at least 2; with a
    /// limit of 1 every remainder is 0. The sign of the result follows the sign of the random
    /// value.
    /// </summary>
    public static int RandomNonZeroModulo(int limit) {
        int result = 0;
        while (result == 0)
            result = Random.DBDLELNJDDG() % limit;
        return result;
    }
    public static void DiscardNotice(string message) {
    }
    public static int AbsoluteOfInt(int value) {
        if (value > 0)
            return value;
        return -value;
    }
    public static int RandomUpTo(int limit) {
        return Random.DBDLELNJDDG(limit);
    }
    public static sbyte[] NullSbyteArray() {
        return null;
    }
    public static int RandomBelowSimple(int limit) {
        return Random.DBDLELNJDDG(limit);
    }
    public static int RandomStepLimited(int from, int to) {
        if (from == to)
            return from;
        return from + Random.Next(to - from);
    }
    public static void LogFailure(string message) {
        if (GameHelper.IsEnabled)
            Debug.LogError(message);
    }
    public static void ShutdownHook() {
    }
    public static void LogTrace(string message) {
        if (GameHelper.IsEnabled)
            Debug.Log(message);
    }
    /// <summary>
    /// Computes value times 16 over 1000 and adds one whenever the remainder is 5 or more. For
    /// example, 100 gives 1600, which is 1 with remainder 600, so the result is 2. Negative inputs
    /// leave a negative remainder and are never bumped.
    /// </summary>
    public static int ScaleRoundedSixteen(int value) {
        int result = value * 16 / 1000;
        if (value * 16 % 1000 >= 5)
            result++;
        return result;
    }
    public static int RandomOffsetPlain(int limit) {
        return Random.Next(limit);
    }
    public static int RandomUnsignedRaw(int limit) {
        return Random.Next(limit);
    }
    public static int RandomNonZeroRaw(int limit) {
        int result = 0;
        while (result == 0)
            result = Random.NextInt() % limit;
        return result;
    }
    public static void DiscardWarning(string message) {
    }
    /// <summary>
    /// This is the exact negation of InsideRectClosed, so points lying on the edges left + width or
    /// top + height count as inside.
    /// </summary>
    public static bool OutsideRectOpen(int left, int top, int width, int height, int x, int y) {
        return x < left || x > left + width || y < top || y > top + height;
    }
    public static string EchoText(string text) {
        return text;
    }
    public static int RandomStepMid(int from, int to) {
        if (from == to)
            return from;
        return from + Random.Next(to - from);
    }
    public static void HandleResponse(UiPainter painter) {
    }
    public static void HandleUpdate(UiPainter painter) {
    }
    public static int RandomDieRoll(int limit) {
        return Random.DBDLELNJDDG(limit);
    }
    public static void DiscardLine(string message) {
    }
    public static void HandleClose(UiPainter painter) {
    }
    /// <summary>
    /// Recurses once per separator found, and the deepest call allocates the array with one slot
    /// per piece; each level then fills its own slot on the way back. Called with index 0, "a,b,c"
    /// and "," give ["a","b","c"], and "a," gives ["a",""]. A starting index of k leaves the first
    /// k slots null.
    /// </summary>
    public static string[] SplitAllHead(string text, string separator, int index) {
        int position = text.IndexOf(separator);
        string[] parts;
        if (position >= 0) {
            parts = SplitAllHead(text.Substring(position + separator.Length), separator, index + 1);
        } else {
            parts = new string[index + 1];
            position = text.Length;
        }
        parts[index] = text.Substring(0, position);
        return parts;
    }
    /// <summary>
    /// Corrects by only one turn: 400 becomes 40 and -30 becomes 330, but 800 stays out of range.
    /// </summary>
    public static int NormalizeDegrees360(int angle) {
        if (angle >= 360)
            angle -= 360;
        if (angle < 0)
            angle += 360;
        return angle;
    }
    public static int RandomNonZeroSeeded(int limit) {
        int result = 0;
        while (result == 0)
            result = Random.NextInt() % limit;
        return result;
    }
    /// <summary>
    /// Keeps one fractional digit and has no thousands tier. 1250000 gives "1,2" with the
    /// MillionSuffix suffix, and anything below a million is printed plain.
    /// </summary>
    public static string FormatCountOneDecimal(long value) {
        string number = string.Empty;
        string suffix = string.Empty;
        if (value >= 1000000000L) {
            suffix = GameCommandMenu.BillionSuffix;
            long fraction = value % 1000000000L / 100000000L;
            value /= 1000000000L;
            number = value.ToString();
            if (fraction > 0L)
                return number + "," + fraction + suffix;
            return number + suffix;
        }
        if (value >= 1000000L) {
            suffix = GameCommandMenu.MillionSuffix;
            long fraction = value % 1000000L / 100000L;
            value /= 1000000L;
            number = value.ToString();
            if (fraction > 0L)
                return number + "," + fraction + suffix;
            return number + suffix;
        }
        return value.ToString();
    }
    public static bool InsideRectClosed(int left, int top, int width, int height, int x, int y) {
        return x >= left && x <= left + width && y >= top && y <= top + height;
    }
    public static string ReplaceText(string text, string oldValue, string newValue) {
        return text.Replace(oldValue, newValue);
    }
    public static int RandomBelowCounted(int limit) {
        return Random.Next(limit);
    }
    public static void LogIndexed(string message, int category) {
        if (GameHelper.IsEnabled)
            Debug.Log(LogPrefixes[category] + message);
    }
    public static void LogPrefixed(string message, int category) {
        if (GameHelper.IsEnabled)
            Debug.Log(LogPrefixes[category] + message);
    }
    public static bool InsideRectInclusive(int left, int top, int width, int height, int x, int y) {
        return x >= left && x <= left + width && y >= top && y <= top + height;
    }
    public static bool OutsideRectInclusive(int left, int top, int width, int height, int x, int y) {
        return x < left || x > left + width || y < top || y > top + height;
    }
    public static int RandomNonZeroBounded(int limit) {
        int result = 0;
        while (result == 0)
            result = Random.NextInt() % limit;
        return result;
    }
    /// <summary>
    /// The signs follow the quadrant: negative in the second and fourth, positive in the third. At
    /// 90 and 270 the entry is int.MaxValue, so at 90 the result is -int.MaxValue. This needs
    /// BuildTrigTablesD to have run first.
    /// </summary>
    public static int TanDegreesSigned(int angle) {
        angle = NormalizeDegrees360(angle);
        if (angle >= 0 && angle < 90)
            return tanTable[angle];
        if (angle >= 90 && angle < 180)
            return -tanTable[180 - angle];
        if (angle >= 180 && angle < 270)
            return tanTable[angle - 180];
        return -tanTable[360 - angle];
    }
    public static void PrepareState() {
    }
    public static string ForwardText(string text) {
        return text;
    }
    public static string ReplaceTextAlt(string text, string oldValue, string newValue) {
        return text.Replace(oldValue, newValue);
    }
    /// <summary>
    /// Returns the first degree whose tangent reaches the given value, scaled by 1024. For 1024,
    /// tanTable[44] is 987 and tanTable[45] is 1024, so the answer is 45. Any negative value
    /// returns 0, because tanTable[0] is 0.
    /// </summary>
    public static int FindAngleIndex(int tangent) {
        for (int angle = 0; angle <= 90; angle++) {
            if (tanTable[angle] >= tangent)
                return angle;
        }
        return 0;
    }
    public static int DistanceRootLow(int x1, int y1, int x2, int y2) {
        return IntegerRootTwo((x1 - x2) * (x1 - x2) + (y1 - y2) * (y1 - y2));
    }
    public static string EchoBack(string text) {
        return text;
    }
    public static void ClearBuffers() {
    }
    public static void HandleFlush(UiPainter painter) {
    }
    public static void LogFailureText(string message) {
        if (GameHelper.IsEnabled)
            Debug.LogError(message);
    }
    public static void LogDetail(string message) {
        if (GameHelper.IsEnabled)
            Debug.Log(message);
    }
    public static int RandomStepBase(int from, int to) {
        if (from == to)
            return from;
        return from + Random.Next(to - from);
    }
    /// <summary>
    /// Unlike the other step helpers, this has no shortcut for equal bounds, and it negates the
    /// whole result, not just the offset, whenever RandomBelowSimple(2) returns 0.
    /// </summary>
    public static int RandomSignStep(int from, int to) {
        int result = from + Random.DBDLELNJDDG(to - from);
        if (RandomBelowSimple(2) == 0)
            result = -result;
        return result;
    }
    /// <summary>
    /// Mirrors cosTable by quadrant, so 120 gives -cosTable[60] and 300 gives +cosTable[60]. This
    /// needs BuildTrigTablesD to have run first.
    /// </summary>
    public static int CosDegrees(int angle) {
        angle = NormalizeDegrees360(angle);
        if (angle >= 0 && angle < 90)
            return cosTable[angle];
        if (angle >= 90 && angle < 180)
            return -cosTable[180 - angle];
        if (angle >= 180 && angle < 270)
            return -cosTable[angle - 180];
        return cosTable[360 - angle];
    }
    public static string CopyText(string text) {
        return text;
    }
    /// <summary>
    /// Multiplies by length and shifts right by 10 to undo the 1024 scale. Angle 30 with length 100
    /// gives 512 * 100 &gt;&gt; 10 = 50, and 210 gives -50. Normalizing here as well as inside
    /// SinDegrees widens the accepted input range to -720 to 1079.
    /// </summary>
    public static int SinScaledBy10(int angle, int length) {
        return SinDegrees(NormalizeDegrees360(angle)) * length >> 10;
    }
    public static void DiscardEntry(string message) {
    }
    public static sbyte[] NullSbyteData() {
        return null;
    }
    public static void LogPrefixedAlt(string message, int category) {
        if (GameHelper.IsEnabled)
            Debug.Log(LogPrefixes[category] + message);
    }
    /// <summary>
    /// Newton iteration on root = root/2 + value/(2*root), starting from (value + 1) / 2, and
    /// stopping once MathUtil.AbsoluteValue of the change is at most 1. For 100, the successive
    /// estimates are 50, 26, 14, 10, 10. Zero and negative inputs return 0.
    /// </summary>
    public static int IntegerRootTwo(int value) {
        if (value <= 0)
            return 0;
        if (value == 1)
            return 1;
        int root = (value + 1) / 2;
        int previous;
        do {
            previous = root;
            root = root / 2 + value / (2 * root);
        } while (MathUtil.AbsoluteValue(previous - root) > 1);
        return root;
    }
    public static string ReturnText(string text) {
        return text;
    }
    public static void LogStatus(string message, int category) {
        if (GameHelper.IsEnabled)
            Debug.Log(LogPrefixes[category] + message);
    }
    /// <summary>
    /// The quadrant is chosen from the signs. If the lookup yields 45, then dx &lt; 0 with dy &gt;=
    /// 0 gives 135, both negative give 225, and dy &lt; 0 with dx &gt;= 0 gives 315. When dx is 0
    /// the result is 90 for positive dy and 270 otherwise, including the point (0, 0).
    /// </summary>
    public static int Atan2FullCircle(int dx, int dy) {
        int angle;
        if (dx != 0) {
            angle = FindAngleIndex(MathUtil.AbsoluteValue((dy << 10) / dx));
            if (dy >= 0 && dx < 0)
                angle = 180 - angle;
            if (dy < 0 && dx < 0)
                angle = 180 + angle;
            if (dy < 0 && dx >= 0)
                angle = 360 - angle;
        } else {
            angle = dy <= 0 ? 270 : 90;
        }
        return angle;
    }
    /// <summary>
    /// Cosine is the sine table read backwards, and tangent is (sin &lt;&lt; 10) / cos, so
    /// tanTable[45] = (724 &lt;&lt; 10) / 724 = 1024. At 90 the cosine is 0, so int.MaxValue stands
    /// in as the tangent and the division is skipped.
    /// </summary>
    public static void BuildTrigTablesD() {
        cosTable = new short[91];
        tanTable = new int[91];
        for (int angle = 0; angle <= 90; angle++) {
            cosTable[angle] = sinTable[90 - angle];
            if (cosTable[angle] == 0)
                tanTable[angle] = int.MaxValue;
            else
                tanTable[angle] = (sinTable[angle] << 10) / cosTable[angle];
        }
    }
    public static int RandomBelowLimit(int limit) {
        return Random.Next(limit);
    }
    /// <summary>
    /// Same shift-by-10 scaling as SinScaledBy10, but it reads cosTable, which must already be
    /// built.
    /// </summary>
    public static int CosScaledBy10(int angle, int length) {
        return CosDegrees(NormalizeDegrees360(angle)) * length >> 10;
    }
    public static void HandleOpen(UiPainter painter) {
    }
    public static void HandleReset(UiPainter painter) {
    }
    public static int RandomNonZeroFour(int limit) {
        int result = 0;
        while (result == 0)
            result = Random.NextInt() % limit;
        return result;
    }
    public static int DistanceRootThree(int dx, int dy) {
        return IntegerRootTwo(dx * dx + dy * dy);
    }
    public static sbyte[] NullSbyteBlock() {
        return null;
    }
    public static void DiscardSignal(string message) {
    }
    /// <summary>
    /// As with the other non-zero helpers, the loop ends only on a nonzero remainder, so limit
    /// needs a magnitude of at least 2.
    /// </summary>
    public static int RandomNonZeroSix(int limit) {
        int result = 0;
        while (result == 0)
            result = Random.NextInt() % limit;
        return result;
    }
    public static void LogVerbose(string message) {
        if (GameHelper.IsEnabled)
            Debug.Log(message);
    }
    public static int RandomStepFinal(int from, int to) {
        if (from == to)
            return from;
        return from + Random.DBDLELNJDDG(to - from);
    }
    /// <summary>
    /// The members below are further names the callers use for the helpers above: each does what
    /// the helper it calls does. CotDegrees gives the cosine, as its callers pair it with
    /// SinDegrees for the x part of a direction. InsideRectOpen leaves the edges out of the
    /// rectangle, OutsideRectExclusive is its exact negation, and OutsideRectMixed counts the left
    /// and top edges as inside and the right and bottom edges as outside.
    /// </summary>
    public static int DistanceRootEight(int x1, int y1, int x2, int y2) { return DistanceRootLow(x1, y1, x2, y2); }
    public static int DistanceIsqrtSix(int x1, int y1, int x2, int y2) { return DistanceRootLow(x1, y1, x2, y2); }
    public static int DistanceIntegerRoot(int dx, int dy) { return DistanceLowRoot(dx, dy); }
    public static int DistanceRootTwo(int dx, int dy) { return DistanceLowRoot(dx, dy); }
    public static int DistanceSquareRootA(int dx, int dy) { return DistanceLowRoot(dx, dy); }
    public static int IntegerRootThree(int value) { return IntegerRootTwo(value); }
    public static int IntegerRootFour(int value) { return IntegerRootTwo(value); }
    public static int IntegerRootFive(int value) { return IntegerRootTwo(value); }
    public static int IntegerRootSix(int value) { return IntegerRootTwo(value); }
    public static int IntegerRootSix2(int value) { return IntegerRootTwo(value); }
    public static int IntegerRootSeven(int value) { return IntegerRootTwo(value); }
    public static int IntegerRootEight(int value) { return IntegerRootTwo(value); }
    public static int Atan2Shifted(int dx, int dy) { return Atan2FullCircle(dx, dy); }
    public static int Atan2Table(int dx, int dy) { return Atan2FullCircle(dx, dy); }
    public static int Atan2Degrees(int dx, int dy) { return Atan2FullCircle(dx, dy); }
    public static int CotDegrees(int angle) { return CosDegrees(angle); }
    public static int CotDegreesBounded(int angle) { return CosDegrees(angle); }
    public static int CosDegreesBounded(int angle) { return CosDegrees(angle); }
    public static int SinDegreesAlt(int angle) { return SinDegrees(angle); }
    public static string FormatDayLabel(long value) { return FormatCount(value); }
    public static string FormatEffectText(long value) { return FormatCount(value); }
    public static string FormatRequestText(long value) { return FormatCount(value); }
    public static string[] SplitAllTail(string text, string separator, int index) { return SplitAllHead(text, separator, index); }
    public static bool InsideRectOpen(int left, int top, int width, int height, int x, int y) {
        return x > left && x < left + width && y > top && y < top + height;
    }
    public static bool OutsideRectExclusive(int left, int top, int width, int height, int x, int y) {
        return !InsideRectOpen(left, top, width, height, x, y);
    }
    public static bool OutsideRectMixed(int left, int top, int width, int height, int x, int y) {
        return x < left || x >= left + width || y < top || y >= top + height;
    }
}
