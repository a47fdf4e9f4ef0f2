/// <summary>
/// Gathers string keys for stored records, small integer constants, bit-flag combinations built
/// from UiPainter values, and a table of integers. The const members are copied into calling code
/// when it is compiled, while the flag masks and the table are static fields set once when the
/// class is first initialized.
/// </summary>
public class RecordKeys
{
    /// <summary>
    /// SkillKey and KeySkillKey are different strings, so one cannot be used in place of the other
    /// when matching records.
    /// </summary>
    public const string SkillKey = "skill";
    public const string VersionUpdateKey = "versionUpdate";
    public const string KeySkillKey = "keyskill";
    public const string ItemKey = "item";
    public const int IndexZero = 0;
    public const int IndexOne = 1;
    public const int IndexTwo = 2;
    public const int IndexThree = 3;
    public const int IndexFour = 4;
    public const int HundredLimit = 100;
    public const int GroupThree = 3;
    public const int LevelZero = 0;
    public const int LevelOne = 1;
    public const int LevelTwo = 2;
    public const int LevelThree = 3;
    public const int LevelFour = 4;
    public const int LevelFive = 5;
    public const int LevelSix = 6;
    public const int LevelSeven = 7;
    public const int LevelEight = 8;
    public const int LevelNine = 9;
    public const int LevelEleven = 11;
    public const int LevelFifteen = 15;
    public const int StepOne = 1;
    public const int StepTwo = 2;
    public const int StepThree = 3;
    public const int StepFour = 4;
    public const int StepFive = 5;
    /// <summary>
    /// Each mask is a bitwise OR of two UiPainter values, so any bits the two values share are
    /// merged rather than added.
    /// </summary>
    public static int FlagMaskOne = UiPainter.FlagTint | UiPainter.AnchorLeft;
    public static int FlagMaskTwo = UiPainter.FlagTint | UiPainter.FlagFlipX;
    public static int FlagMaskThree = UiPainter.FlagTint | UiPainter.AnchorRight;
    public static int FlagMaskFour = UiPainter.AnchorBottom | UiPainter.AnchorLeft;
    public static int FlagMaskFive = UiPainter.AnchorBottom | UiPainter.FlagFlipX;
    public static int FlagMaskSix = UiPainter.AnchorBottom | UiPainter.AnchorRight;
    public static int FlagMaskSeven = UiPainter.AnchorTop | UiPainter.AnchorLeft;
    public static int FlagMaskEight = UiPainter.AnchorTop | UiPainter.FlagFlipX;
    /// <summary>
    /// Seventeen entries indexed from zero; entries four and fourteen hold the same value.
    /// </summary>
    public static int[] LookupTable = new int[] { 1618168, 1938102, 43488, 16316528, 1628316, 3270903, 3576979, 6999725, 14594155, 8562616, 16026508, 1052688, 13952747, 15268088, 1628316, 2631752, 4079166 };
}
