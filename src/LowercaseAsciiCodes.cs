/// <summary>
/// Keeps the code points of a to z as static int fields that callers compare with typed characters.
/// </summary>
public class LowercaseAsciiCodes {
  /// <summary>
  /// Codes run consecutively to 122, so a letter's position is its code minus LowerCaseA: d gives
  /// 100 minus 97, which is 3.
  /// </summary>
  public static int LowerCaseA = 97;
  public static int LowerCaseB = 98;
  public static int LowerCaseC = 99;
  public static int LowerCaseD = 100;
  public static int LowerCaseE = 101;
  public static int LowerCaseF = 102;
  public static int LowerCaseG = 103;
  public static int LowerCaseH = 104;
  public static int LowerCaseI = 105;
  public static int LowerCaseJ = 106;
  public static int LowerCaseK = 107;
  public static int LowerCaseL = 108;
  public static int LowerCaseM = 109;
  public static int LowerCaseN = 110;
  public static int LowerCaseO = 111;
  public static int LowerCaseP = 112;
  public static int LowerCaseQ = 113;
  public static int LowerCaseR = 114;
  public static int LowerCaseS = 115;
  public static int LowerCaseT = 116;
  public static int LowerCaseU = 117;
  public static int LowerCaseV = 118;
  public static int LowerCaseW = 119;
  public static int LowerCaseX = 120;
  public static int LowerCaseY = 121;
  /// <summary>
  /// C# widens char to int, so 'z' == LowerCaseZ holds.
  /// </summary>
  public static int LowerCaseZ = 122;
}
