/*
 * Static integer helpers beside MathTables. MathUtil derives from MathTables, so the members that
 * MathTables already has (AbsoluteMagnitude, AbsoluteOfInt) are reached through this name too;
 * only the ones MathTables lacks stand here. Every one-argument member is an absolute value,
 * every Power member raises its first argument to a whole power, and the Combine members take the
 * larger of their two arguments.
 */
public class MathUtil : MathTables
{
    public static int Abs(int value) { return AbsoluteValue(value); }
    public static int AbsB(int value) { return AbsoluteValue(value); }
    public static int AbsC(int value) { return AbsoluteValue(value); }
    public static int AbsD(int value) { return AbsoluteValue(value); }
    public static int AbsE(int value) { return AbsoluteValue(value); }
    public static int AbsF(int value) { return AbsoluteValue(value); }
    public static int AbsG(int value) { return AbsoluteValue(value); }
    public static int AbsH(int value) { return AbsoluteValue(value); }
    public static int AbsI(int value) { return AbsoluteValue(value); }
    public static int AbsJ(int value) { return AbsoluteValue(value); }
    public static int AbsK(int value) { return AbsoluteValue(value); }
    public static int AbsL(int value) { return AbsoluteValue(value); }
    public static int AbsM(int value) { return AbsoluteValue(value); }
    public static int AbsN(int value) { return AbsoluteValue(value); }
    public static int AbsO(int value) { return AbsoluteValue(value); }
    public static int AbsP(int value) { return AbsoluteValue(value); }
    /// <summary>
    /// Multiplies exponent times, so Power(3, 2) is 9 and any value to the power 0 is 1; the
    /// product wraps like any int product.
    /// </summary>
    public static int Power(int value, int exponent) {
        int result = 1;
        for (int i = 0; i < exponent; i++)
            result *= value;
        return result;
    }
    public static int PowerB(int value, int exponent) { return Power(value, exponent); }
    public static int PowerC(int value, int exponent) { return Power(value, exponent); }
    public static int PowerD(int value, int exponent) { return Power(value, exponent); }
    public static int PowerE(int value, int exponent) { return Power(value, exponent); }
    public static int PowerF(int value, int exponent) { return Power(value, exponent); }
    public static int PowerG(int value, int exponent) { return Power(value, exponent); }
    public static int PowerH(int value, int exponent) { return Power(value, exponent); }
    public static int PowerI(int value, int exponent) { return Power(value, exponent); }
    public static int PowerJ(int value, int exponent) { return Power(value, exponent); }
    public static int PowerK(int value, int exponent) { return Power(value, exponent); }
    public static int Combine(int first, int second) { return first > second ? first : second; }
    public static int CombineA(int first, int second) { return Combine(first, second); }
    public static int CombineB(int first, int second) { return Combine(first, second); }
    public static int CombineC(int first, int second) { return Combine(first, second); }
    public static int CombineD(int first, int second) { return Combine(first, second); }
}
