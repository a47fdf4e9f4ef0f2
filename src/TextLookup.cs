/// <summary>
/// Holds one menu entry's state in public mutable fields and offers forty-two static methods that
/// all apply one switch mapping. The instance fields and the static methods never touch each other:
/// the methods read no instance data and need no object, so callers can use any of them without
/// creating a TextLookup. Each method compares the integer against three cases in turn and falls
/// back to string.Empty, so no int argument makes it throw or return null through the fallback. No
/// call order is needed, and the only state the methods read is GameCommandMenu's three label
/// members.
/// </summary>
public class TextLookup {
 /// <summary>
 /// Plain public field with no checks; any int may be stored, including negatives.
 /// </summary>
 public int Index;
 /// <summary>
 /// Flags, Level and Mode are 16-bit, so each holds -32768 to 32767, and unlike Selection they
 /// start at 0.
 /// </summary>
 public short Flags;
 public short Level;
 public short Mode;
 /// <summary>
 /// Title, Label and Description start as null, not empty text, until something assigns them.
 /// </summary>
 public string Title;
 /// <summary>
 /// sbyte holds only -128 to 127; storing a wider value needs an explicit cast that wraps, so
 /// (sbyte)200 gives -56.
 /// </summary>
 public sbyte Priority;
 public string Label;
 /// <summary>
 /// Offset, Length, Code, Total and Capacity are independent ints; nothing in this class relates
 /// one to another.
 /// </summary>
 public int Offset;
 public int Length;
 public int Code;
 public int Total;
 public int Capacity;
 public string Description;
 public int LeaderId => Index;
 public sbyte Tier => Priority;


/// <summary>
/// Static, so it reads no instance field. GetLabel01(0) returns GameCommandMenu.FirstLabel, and
/// GetLabel01(3) matches no case and returns string.Empty.
/// </summary>
public static string GetLabel01(int option) {
switch (option) {
case 0: return GameCommandMenu.FirstLabel;
case 1: return GameCommandMenu.SecondLabel;
case 2: return GameCommandMenu.ThirdLabel;
			// Negatives and values above 2 land here alike, so both -1 and int.MaxValue give
			// string.Empty instead of an exception.
			default: return string.Empty; }
 }
/// <summary>
/// Same mapping as GetLabel01; GetLabel02(2) gives GameCommandMenu.ThirdLabel.
/// </summary>
public static string GetLabel02(int option) {
switch (option) {
case 0: return GameCommandMenu.FirstLabel;
case 1: return GameCommandMenu.SecondLabel;
case 2: return GameCommandMenu.ThirdLabel;
			default: return string.Empty; }
 }
 /// <summary>
 /// Starts at -1 while every other numeric field defaults to 0, so a fresh entry differs from one
 /// whose selection is 0. The value -1 also falls outside the switch cases, so passing it to any
 /// GetLabel method yields string.Empty.
 /// </summary>
 public short Selection = -1;
/// <summary>
/// Accepts Selection directly because short widens to int; a fresh entry's -1 gives string.Empty.
/// </summary>
public static string GetLabel03(int option) {
switch (option) {
case 0: return GameCommandMenu.FirstLabel;
case 1: return GameCommandMenu.SecondLabel;
case 2: return GameCommandMenu.ThirdLabel;
			default: return string.Empty; }
 }
/// <summary>
/// GetLabel04(1) returns GameCommandMenu.SecondLabel.
/// </summary>
public static string GetLabel04(int option) {
switch (option) {
case 0: return GameCommandMenu.FirstLabel;
case 1: return GameCommandMenu.SecondLabel;
case 2: return GameCommandMenu.ThirdLabel;
			default: return string.Empty; }
 }
/// <summary>
/// Cases are exact matches, so GetLabel05(5) gives string.Empty, not a wrapped index.
/// </summary>
public static string GetLabel05(int option) {
switch (option) {
case 0: return GameCommandMenu.FirstLabel;
case 1: return GameCommandMenu.SecondLabel;
case 2: return GameCommandMenu.ThirdLabel;
			default: return string.Empty; }
 }
/// <summary>
/// No modulo or clamping: GetLabel06(4) gives string.Empty rather than SecondLabel.
/// </summary>
public static string GetLabel06(int option) {
switch (option) {
case 0: return GameCommandMenu.FirstLabel;
case 1: return GameCommandMenu.SecondLabel;
case 2: return GameCommandMenu.ThirdLabel;
			default: return string.Empty; }
 }
/// <summary>
/// Same three cases and fallback as every other GetLabel method.
/// </summary>
public static string GetLabel07(int option) {
switch (option) {
case 0: return GameCommandMenu.FirstLabel;
case 1: return GameCommandMenu.SecondLabel;
case 2: return GameCommandMenu.ThirdLabel;
			default: return string.Empty; }
 }
public static string GetLabel08(int option) {
switch (option) {
case 0: return GameCommandMenu.FirstLabel;
case 1: return GameCommandMenu.SecondLabel;
case 2: return GameCommandMenu.ThirdLabel;
			default: return string.Empty; }
 }
/// <summary>
/// GetLabel09(0) gives GameCommandMenu.FirstLabel.
/// </summary>
public static string GetLabel09(int option) {
switch (option) {
case 0: return GameCommandMenu.FirstLabel;
case 1: return GameCommandMenu.SecondLabel;
case 2: return GameCommandMenu.ThirdLabel;
			default: return string.Empty; }
 }
public static string GetLabel10(int option) {
switch (option) {
case 0: return GameCommandMenu.FirstLabel;
case 1: return GameCommandMenu.SecondLabel;
case 2: return GameCommandMenu.ThirdLabel;
			default: return string.Empty; }
 }
/// <summary>
/// GetLabel11(-2) falls through to string.Empty.
/// </summary>
public static string GetLabel11(int option) {
switch (option) {
case 0: return GameCommandMenu.FirstLabel;
case 1: return GameCommandMenu.SecondLabel;
case 2: return GameCommandMenu.ThirdLabel;
			default: return string.Empty; }
 }
public static string GetLabel12(int option) {
switch (option) {
case 0: return GameCommandMenu.FirstLabel;
case 1: return GameCommandMenu.SecondLabel;
case 2: return GameCommandMenu.ThirdLabel;
			default: return string.Empty; }
 }
/// <summary>
/// Needs no TextLookup instance; calling it on a null reference is impossible because it is invoked
/// through the type name.
/// </summary>
public static string GetLabel13(int option) {
switch (option) {
case 0: return GameCommandMenu.FirstLabel;
case 1: return GameCommandMenu.SecondLabel;
case 2: return GameCommandMenu.ThirdLabel;
			default: return string.Empty; }
 }
public static string GetLabel14(int option) {
switch (option) {
case 0: return GameCommandMenu.FirstLabel;
case 1: return GameCommandMenu.SecondLabel;
case 2: return GameCommandMenu.ThirdLabel;
			default: return string.Empty; }
 }
/// <summary>
/// GetLabel15(2) gives GameCommandMenu.ThirdLabel.
/// </summary>
public static string GetLabel15(int option) {
switch (option) {
case 0: return GameCommandMenu.FirstLabel;
case 1: return GameCommandMenu.SecondLabel;
case 2: return GameCommandMenu.ThirdLabel;
			default: return string.Empty; }
 }
public static string GetLabel16(int option) {
switch (option) {
case 0: return GameCommandMenu.FirstLabel;
case 1: return GameCommandMenu.SecondLabel;
case 2: return GameCommandMenu.ThirdLabel;
			default: return string.Empty; }
 }
public static string GetLabel17(int option) {
switch (option) {
case 0: return GameCommandMenu.FirstLabel;
case 1: return GameCommandMenu.SecondLabel;
case 2: return GameCommandMenu.ThirdLabel;
			default: return string.Empty; }
 }
/// <summary>
/// The fallback is string.Empty, so callers may read Length on an unmatched result without a null
/// check.
/// </summary>
public static string GetLabel18(int option) {
switch (option) {
case 0: return GameCommandMenu.FirstLabel;
case 1: return GameCommandMenu.SecondLabel;
case 2: return GameCommandMenu.ThirdLabel;
			default: return string.Empty; }
 }
public static string GetLabel19(int option) {
switch (option) {
case 0: return GameCommandMenu.FirstLabel;
case 1: return GameCommandMenu.SecondLabel;
case 2: return GameCommandMenu.ThirdLabel;
			default: return string.Empty; }
 }
public static string GetLabel20(int option) {
switch (option) {
case 0: return GameCommandMenu.FirstLabel;
case 1: return GameCommandMenu.SecondLabel;
case 2: return GameCommandMenu.ThirdLabel;
			default: return string.Empty; }
 }
/// <summary>
/// GetLabel21(1) gives GameCommandMenu.SecondLabel.
/// </summary>
public static string GetLabel21(int option) {
switch (option) {
case 0: return GameCommandMenu.FirstLabel;
case 1: return GameCommandMenu.SecondLabel;
case 2: return GameCommandMenu.ThirdLabel;
			default: return string.Empty; }
 }
public static string GetLabel22(int option) {
switch (option) {
case 0: return GameCommandMenu.FirstLabel;
case 1: return GameCommandMenu.SecondLabel;
case 2: return GameCommandMenu.ThirdLabel;
			default: return string.Empty; }
 }
public static string GetLabel23(int option) {
switch (option) {
case 0: return GameCommandMenu.FirstLabel;
case 1: return GameCommandMenu.SecondLabel;
case 2: return GameCommandMenu.ThirdLabel;
			default: return string.Empty; }
 }
/// <summary>
/// GetLabel24(3) gives string.Empty.
/// </summary>
public static string GetLabel24(int option) {
switch (option) {
case 0: return GameCommandMenu.FirstLabel;
case 1: return GameCommandMenu.SecondLabel;
case 2: return GameCommandMenu.ThirdLabel;
			default: return string.Empty; }
 }
public static string GetLabel25(int option) {
switch (option) {
case 0: return GameCommandMenu.FirstLabel;
case 1: return GameCommandMenu.SecondLabel;
case 2: return GameCommandMenu.ThirdLabel;
			default: return string.Empty; }
 }
public static string GetLabel26(int option) {
switch (option) {
case 0: return GameCommandMenu.FirstLabel;
case 1: return GameCommandMenu.SecondLabel;
case 2: return GameCommandMenu.ThirdLabel;
			default: return string.Empty; }
 }
/// <summary>
/// Same mapping; option 0 gives FirstLabel.
/// </summary>
public static string GetLabel27(int option) {
switch (option) {
case 0: return GameCommandMenu.FirstLabel;
case 1: return GameCommandMenu.SecondLabel;
case 2: return GameCommandMenu.ThirdLabel;
			default: return string.Empty; }
 }
public static string GetLabel28(int option) {
switch (option) {
case 0: return GameCommandMenu.FirstLabel;
case 1: return GameCommandMenu.SecondLabel;
case 2: return GameCommandMenu.ThirdLabel;
			default: return string.Empty; }
 }
public static string GetLabel29(int option) {
switch (option) {
case 0: return GameCommandMenu.FirstLabel;
case 1: return GameCommandMenu.SecondLabel;
case 2: return GameCommandMenu.ThirdLabel;
			default: return string.Empty; }
 }
/// <summary>
/// GetLabel30(int.MinValue) gives string.Empty.
/// </summary>
public static string GetLabel30(int option) {
switch (option) {
case 0: return GameCommandMenu.FirstLabel;
case 1: return GameCommandMenu.SecondLabel;
case 2: return GameCommandMenu.ThirdLabel;
			default: return string.Empty; }
 }
public static string GetLabel31(int option) {
switch (option) {
case 0: return GameCommandMenu.FirstLabel;
case 1: return GameCommandMenu.SecondLabel;
case 2: return GameCommandMenu.ThirdLabel;
			default: return string.Empty; }
 }
public static string GetLabel32(int option) {
switch (option) {
case 0: return GameCommandMenu.FirstLabel;
case 1: return GameCommandMenu.SecondLabel;
case 2: return GameCommandMenu.ThirdLabel;
			default: return string.Empty; }
 }
/// <summary>
/// GetLabel33(2) gives ThirdLabel.
/// </summary>
public static string GetLabel33(int option) {
switch (option) {
case 0: return GameCommandMenu.FirstLabel;
case 1: return GameCommandMenu.SecondLabel;
case 2: return GameCommandMenu.ThirdLabel;
			default: return string.Empty; }
 }
public static string GetLabel34(int option) {
switch (option) {
case 0: return GameCommandMenu.FirstLabel;
case 1: return GameCommandMenu.SecondLabel;
case 2: return GameCommandMenu.ThirdLabel;
			default: return string.Empty; }
 }
public static string GetLabel35(int option) {
switch (option) {
case 0: return GameCommandMenu.FirstLabel;
case 1: return GameCommandMenu.SecondLabel;
case 2: return GameCommandMenu.ThirdLabel;
			default: return string.Empty; }
 }
/// <summary>
/// Same three cases and string.Empty fallback.
/// </summary>
public static string GetLabel36(int option) {
switch (option) {
case 0: return GameCommandMenu.FirstLabel;
case 1: return GameCommandMenu.SecondLabel;
case 2: return GameCommandMenu.ThirdLabel;
			default: return string.Empty; }
 }
public static string GetLabel37(int option) {
switch (option) {
case 0: return GameCommandMenu.FirstLabel;
case 1: return GameCommandMenu.SecondLabel;
case 2: return GameCommandMenu.ThirdLabel;
			default: return string.Empty; }
 }
public static string GetLabel38(int option) {
switch (option) {
case 0: return GameCommandMenu.FirstLabel;
case 1: return GameCommandMenu.SecondLabel;
case 2: return GameCommandMenu.ThirdLabel;
			default: return string.Empty; }
 }
/// <summary>
/// GetLabel39(1) gives SecondLabel.
/// </summary>
public static string GetLabel39(int option) {
switch (option) {
case 0: return GameCommandMenu.FirstLabel;
case 1: return GameCommandMenu.SecondLabel;
case 2: return GameCommandMenu.ThirdLabel;
			default: return string.Empty; }
 }
public static string GetLabel40(int option) {
switch (option) {
case 0: return GameCommandMenu.FirstLabel;
case 1: return GameCommandMenu.SecondLabel;
case 2: return GameCommandMenu.ThirdLabel;
			default: return string.Empty; }
 }
/// <summary>
/// GetLabel41(0) gives FirstLabel.
/// </summary>
public static string GetLabel41(int option) {
switch (option) {
case 0: return GameCommandMenu.FirstLabel;
case 1: return GameCommandMenu.SecondLabel;
case 2: return GameCommandMenu.ThirdLabel;
			default: return string.Empty; }
 }
/// <summary>
/// Last of the set, with the same mapping: GetLabel42(2) gives ThirdLabel and GetLabel42(7) gives
/// string.Empty.
/// </summary>
public static string GetLabel42(int option) {
switch (option) {
case 0: return GameCommandMenu.FirstLabel;
case 1: return GameCommandMenu.SecondLabel;
case 2: return GameCommandMenu.ThirdLabel;
			default: return string.Empty; }
 }
}
