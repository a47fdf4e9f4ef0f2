/*
 * Static text helpers: search-and-replace, number and time labels, and reading a length-prefixed
 * run of signed bytes. The lettered variants of one helper do the same thing. Times are whole
 * seconds: the clock form is minutes and seconds ("4:05", with hours in front from an hour up,
 * "1:02:03"), the split form names its units and keeps the two largest ("1h2m", "4m5s", "9s").
 * Thousands are grouped with dots, because MathTables already writes the decimal mark as a comma.
 */
using System;
using System.Globalization;

public class TextTimeHelpers
{
    private static NumberFormatInfo thousandsFormat = new NumberFormatInfo { NumberGroupSeparator = "." };

    public static string ReplaceTextA(string text, string oldValue, string newValue) { return text.Replace(oldValue, newValue); }
    public static string ReplaceTextB(string text, string oldValue, string newValue) { return text.Replace(oldValue, newValue); }
    public static string ReplaceTextC(string text, string oldValue, string newValue) { return text.Replace(oldValue, newValue); }
    public static string ReplaceTextD(string text, string oldValue, string newValue) { return text.Replace(oldValue, newValue); }
    public static string ReplaceTextE(string text, string oldValue, string newValue) { return text.Replace(oldValue, newValue); }
    public static string ReplaceTextF(string text, string oldValue, string newValue) { return text.Replace(oldValue, newValue); }
    public static string ReplaceTextG(string text, string oldValue, string newValue) { return text.Replace(oldValue, newValue); }

    /// <summary>
    /// 1234567 gives "1.234.567" and -5000 gives "-5.000".
    /// </summary>
    public static string FormatThousandsDecimal(long value) { return value.ToString("N0", thousandsFormat); }

    public static string FormatClockTimeA(int seconds) {
        int minutes = seconds / 60;
        string head = minutes >= 60 ? minutes / 60 + ":" + (minutes % 60).ToString("00") : minutes.ToString();
        return head + ":" + (seconds % 60).ToString("00");
    }

    public static string FormatSplitCountA(int seconds) {
        if (seconds >= 3600)
            return seconds / 3600 + "h" + seconds % 3600 / 60 + "m";
        if (seconds >= 60)
            return seconds / 60 + "m" + seconds % 60 + "s";
        return seconds + "s";
    }
    public static string FormatSplitCountC(int seconds) { return FormatSplitCountA(seconds); }
    public static string FormatSplitCountD(int seconds) { return FormatSplitCountA(seconds); }
    public static string FormatSplitCountE(int seconds) { return FormatSplitCountA(seconds); }
    public static string FormatSplitCountF(int seconds) { return FormatSplitCountA(seconds); }
    public static string FormatSplitCountG(int seconds) { return FormatSplitCountA(seconds); }
    public static string FormatSplitCountI(int seconds) { return FormatSplitCountA(seconds); }

    /// <summary>
    /// Seconds since 1970-01-01 UTC, shown as the local day, e.g. "05/03/2024".
    /// </summary>
    public static string FormatUnixDateA(int seconds) {
        return DateTimeOffset.FromUnixTimeSeconds(seconds).LocalDateTime.ToString("dd/MM/yyyy", CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// Reads an int length, then that many signed bytes. A read past the end is logged and gives
    /// null, so the caller stores nothing for that entry.
    /// </summary>
    public static sbyte[] ReadBytesOrLogF(SignedByteReader reader) {
        try {
            sbyte[] data = new sbyte[reader.ReadInt32BigEndian()];
            reader.FillSBytesCount(ref data);
            return data;
        } catch (Exception ex) {
            MathTables.LogFailure(ex.ToString());
            return null;
        }
    }
    public static sbyte[] ReadPacketBytesC(Frame frame) { return ReadBytesOrLogF(frame.GetHeader()); }
    public static sbyte[] ReadPacketBytesF(Frame frame) { return ReadBytesOrLogF(frame.GetHeader()); }
}
