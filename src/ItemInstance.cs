/*
 * Holds one item's client-side data and turns it into display text and category answers. That data
 * covers the shared template, the option list, lock flags, stats and the screen rectangle the item
 * occupies. GetFullDescription, GetBonusText, GetUpgradeText and GetLockText build strings from
 * the template, the Options array and menu text constants, while the Is… methods classify the item
 * by ItemCode or Template.Tier. GetMaxUpgrade maps template quality to a cap that IsMaxUpgrade
 * compares with Kind. PaintUpgradeEffect animates short coloured trails around a square centred on
 * the icon, and UpgradeEffectX and UpgradeEffectY turn a frame count into a point on that square.
 */
using System;
using UnityEngine;

public class ItemInstance
{
    /// <summary>
    /// Several of these constants share values: PotionCode equals ItemKindThirtyFour, GemCode
    /// equals ItemKindThirtyFive, and WeaponCode is the same 32 that IsWeaponItem tests as a
    /// literal, so changing one does not change the others.
    /// </summary>
    public const int ItemKindThirtyFour = 34;

    public const int ItemKindThirtyFive = 35;

    public const int ChestCode = 36;

    public const int ItemKindFortyOne = 41;

    /// <summary>
    /// Option Id that GetFullDescription shows as " [+n]" after the name and leaves out of the
    /// per-option lines.
    /// </summary>
    public const int BonusOptionId = 72;

    public const int ItemKindOneHundredTwo = 102;

    /// <summary>
    /// Option Id whose Amount GetExpiryOptionValue returns.
    /// </summary>
    public const int ExpiryOptionId = 107;

    public const int DefaultMode = 0;

    public const int LimitSix = 6;

    public const int ModeIdle = 0;

    public const int ModeWalk = 1;

    public const int ModeRun = 2;

    public const int ModeJump = 3;

    public const int ModeAttack = 4;

    public const int ModeHit = 5;

    public const int ModeDie = 6;

    public const int SlotCountMidLevel = 12;

    public const int ModeStand = 7;

    public const int ModeSit = 8;

    public const int ModeEmote = 9;

    /// <summary>
    /// Compared with Template.Tier in GetUpgradeText.
    /// </summary>
    public const int MinimumLevel = 10;

    /// <summary>
    /// Used by IsShieldItem; BowCode and StaffCode appear in IsShopItem's list.
    /// </summary>
    public const int ShieldCode = 11;

    public const int BowCode = 23;

    public const int StaffCode = 24;

    public const int PotionCode = 34;

    public const int WeaponCode = 32;

    public const int GemCode = 35;

    public const sbyte ItemKindTwo = 2;

    public const sbyte ItemKindThree = 3;

    public const sbyte ItemKindFour = 4;

    public const sbyte ItemKindFive = 5;

    public const sbyte ItemKindSix = 6;

    public const sbyte ItemKindSeven = 7;

    public const sbyte ItemKindEight = 8;

    public const sbyte ItemKindNine = 9;

    public const sbyte ItemKindTen = 10;

    public const sbyte ItemKindEleven = 11;

    public const sbyte ItemKindTwelve = 12;

    public const sbyte ItemKindThirteen = 13;

    public const sbyte ItemKindFourteen = 14;

    public const sbyte ItemKindFifteen = 15;

    public const sbyte ItemKindSixteen = 16;

    public const sbyte ItemKindSeventeen = 17;

    public const sbyte ItemKindEighteen = 18;

    public const sbyte ItemKindNineteen = 19;

    public const sbyte ItemKindTwenty = 20;

    public const sbyte ItemKindTwentyOne = 21;

    public const sbyte ItemKindTwentyTwo = 22;

    public const sbyte ItemKindTwentyThree = 23;

    public const sbyte ItemKindTwentyFour = 24;

    public const sbyte ItemKindTwentyFive = 25;

    public const sbyte ItemKindTwentySix = 26;

    public const sbyte ItemKindTwentySeven = 27;

    public const sbyte ItemKindTwentyEight = 28;

    public const sbyte ItemKindTwentyNine = 29;

    public const sbyte ItemKindThirty = 30;

    public const sbyte ItemKindThirtyOne = 31;

    public const sbyte ItemKindThirtyTwo = 32;

    public const sbyte ItemKindThirtyThree = 33;

    /// <summary>
    /// GetFullDescription tolerates a null array, while GetOptionsText, GetExpiryOptionValue and
    /// HasOption loop over it directly and need it set.
    /// </summary>
    public LocalizedStrings[] Options;

    public int RefineLevel;

    public short SortKey = -1;

    public sbyte Phase = -1;

    public ItemInfo2 Template;

    /// <summary>
    /// Clone rebuilds this list with fresh LocalizedStrings objects, so the copy's option objects
    /// are separate while their Record references are shared.
    /// </summary>
    public ObjectList OptionEntries;

    public int Durability;

    public int StackCount;

    public bool IsBound;

    public int SlotIndex;

    public int Grade;

    public int ExpiryDays;

    public long ExpiryTicks;

    public bool IsEnabled;

    public int MaxDurability;

    public int Kind;

    public int PrimaryBonus;

    public int RequiredLevel;

    public int SecondaryBonus;

    public int Rarity;

    public int Tier;

    public int Charges;

    public int Cooldown;

    public int ItemCode;

    public bool IsLocked;

    public bool IsEquipped;

    public string Title = string.Empty;

    /// <summary>
    /// The four bounds stay -1 until SetBounds stores a rectangle.
    /// </summary>
    public int BoundLeft = -1;

    public int BoundTop = -1;

    public int BoundWidth = -1;

    public int BoundHeight = -1;

    public LevelData State;

    public int OwnerId;

    public int Anchor = -1;

    public PixelImage Visual;

    public string Caption;

    public string Hint = string.Empty;

    public string Description;

    public int CalculatedValue;

    public sbyte Flags;

    public bool IsMarked;

    private int[] BorderColors = new int[]
        {
            0,
            0,
            0,
            0,
            600841,
            600841,
            667658,
            667658,
            3346944,
            3346688,
            4199680,
            5052928,
            3276851,
            3932211,
            4587571,
            5046280,
            6684682,
            3359744
        };

    /// <summary>
    /// Five rows of six colours. PaintUpgradeEffect picks the row from the upgrade value and the
    /// column from the dot's place in a trail, so each row must have as many entries as
    /// EffectSizes.
    /// </summary>
    private int[][] EffectColors = new int[][]
        {
            new int[]
            {
                18687,
                16869,
                15052,
                13235,
                11161,
                9344
            },
            new int[]
            {
                45824,
                39168,
                32768,
                26112,
                19712,
                13056
            },
            new int[]
            {
                16744192,
                15037184,
                13395456,
                11753728,
                10046464,
                8404992
            },
            new int[]
            {
                13500671,
                12058853,
                10682572,
                9371827,
                7995545,
                6684800
            },
            new int[]
            {
                16711705,
                15007767,
                13369364,
                11730962,
                10027023,
                8388621
            }
        };

    /// <summary>
    /// One entry per dot in a trail: the leading dot is 2 pixels square and the five after it are 1
    /// pixel. The array length sets how many dots each trail draws.
    /// </summary>
    private int[] EffectSizes = new int[]
        {
            2,
            1,
            1,
            1,
            1,
            1
        };

    /// <summary>
    /// Stores the result so callers read CalculatedValue instead of repeating the call; it is not
    /// refreshed when other fields change.
    /// </summary>
    public void UpdateCompare()
    {
        CalculatedValue = GameState.Client.ComputeEntryCost(this);
    }

    /// <summary>
    /// Chooses between two menu strings by IsEnabled alone; IsLocked plays no part.
    /// </summary>
    public string GetLockText()
    {
        if (IsEnabled)
        {
            return GameCommandMenu.UnlockedStateText;
        }

        return GameCommandMenu.LockedStateText;
    }

    /// <summary>
    /// Concatenates each option's PlusHashText with no separator; an empty array gives an empty
    /// string.
    /// </summary>
    public string GetOptionsText()
    {
        string text = string.Empty;
        for (int i = 0; i < Options.Length; i++)
        {
            text = text + Options[i].PlusHashText();
        }

        return text;
    }

    /// <summary>
    /// Returns the Amount of the first option whose record Id is ExpiryOptionId, or 0 when none
    /// matches, so a zero amount and a missing option look the same.
    /// </summary>
    public int GetExpiryOptionValue()
    {
        for (int i = 0; i < Options.Length; i++)
        {
            if (Options[i].Record.Id == ExpiryOptionId)
            {
                return Options[i].Amount;
            }
        }

        return 0;
    }

    /// <summary>
    /// Copies the template reference, the option list and the numeric stats listed below. Every
    /// other field, including Options, the bounds, the expiry values and the text fields, keeps its
    /// initial value in the copy.
    /// </summary>
    public ItemInstance Clone()
    {
        ItemInstance copy = new ItemInstance();
        // The template is shared by reference, so changes to it show through both items.
        copy.Template = Template;
        if (OptionEntries != null)
        {
            // A null list stays null in the copy.
            copy.OptionEntries = new ObjectList();
            for (int i = 0; i < OptionEntries.ItemCount(); i++)
            {
                LocalizedStrings option = new LocalizedStrings();
                option.Record = ((LocalizedStrings)OptionEntries.PeekItem(i)).Record;
                option.Amount = ((LocalizedStrings)OptionEntries.PeekItem(i)).Amount;
                copy.OptionEntries.JoinEntry(option);
            }
        }

        copy.Durability = Durability;
        copy.StackCount = StackCount;
        copy.SlotIndex = SlotIndex;
        copy.Grade = Grade;
        copy.IsEnabled = IsEnabled;
        copy.MaxDurability = MaxDurability;
        copy.Kind = Kind;
        copy.PrimaryBonus = PrimaryBonus;
        copy.RequiredLevel = RequiredLevel;
        copy.SecondaryBonus = SecondaryBonus;
        copy.Rarity = Rarity;
        copy.Tier = Tier;
        copy.ItemCode = ItemCode;
        copy.IsLocked = IsLocked;
        return copy;
    }

    /// <summary>
    /// Stores the rectangle as given, with no checks.
    /// </summary>
    public void SetBounds(int boundLeft, int boundTop, int boundWidth, int boundHeight)
    {
        this.BoundLeft = boundLeft;
        this.BoundTop = boundTop;
        this.BoundWidth = boundWidth;
        this.BoundHeight = boundHeight;
    }

    /// <summary>
    /// True for template tiers 0 to 5, 11, 23, 32, 35 and anything above 75; it reads
    /// Template.Tier, not the item's own Tier field.
    /// </summary>
    public bool IsBodyType()
    {
        return (0 <= Template.Tier && Template.Tier < 6) ||
               Template.Tier == 32 ||
               Template.Tier == 35 ||
               Template.Tier == 11 ||
               Template.Tier == 23 ||
               Template.Tier == 80 ||
               Template.Tier > 75;
    }

    public bool IsWearable() => IsBodyType();
    public bool IsTradable() => IsBodyType();
    public bool IsTradeable() => IsBodyType();
    public bool IsConsumable() => IsBodyType();

    /// <summary>
    /// The " [+n]" level: Amount of the first BonusOptionId option, or 0 when there is none.
    /// </summary>
    public int GetQuality()
    {
        if (Options != null)
        {
            for (int i = 0; i < Options.Length; i++)
            {
                if (Options[i] != null && Options[i].Record.Id == BonusOptionId)
                {
                    return Options[i].Amount;
                }
            }
        }
        return 0;
    }

    public int GetLevel() => GetQuality();
    // The star slots (option 107), as the item popup shows them.
    public int GetTier() => GetExpiryOptionValue();
    public int GetStars() => GetExpiryOptionValue();

    /// <summary>
    /// Builds the tooltip line by line. First comes the name, optionally followed by " [+n]" from
    /// the first BonusOptionId option, then one line per displayable option, a value line when
    /// Template.Value exceeds 1, and last the template description. For a template named "Sword"
    /// with a bonus option of Amount 3, the first line reads "Sword [+3]".
    /// </summary>
    public string GetFullDescription()
    {
        string text = Template.Name;
        bool flag = Options != null;
        if (flag)
        {
            for (int i = 0; i < Options.Length; i++)
            {
                bool flag2 = Options[i].Record.Id == BonusOptionId;
                if (flag2)
                {
                    text = text + " [+" + Options[i].Amount.ToString() + "]";
                    // Stops at the first bonus option, so a second one with the same Id is not
                    // shown on the name line.
                    break;
                }
            }
        }

        bool flag3 = Options != null;
        if (flag3)
        {
            for (int j = 0; j < Options.Length; j++)
            {
                // Options whose record name starts with "$" use DollarText and appear only when
                // Amount is 1 or 0; any other amount hides them. The two checks cannot both hold,
                // so the line is added at most once.
                bool flag4 = Options[j].Record.Name.StartsWith("$");
                if (flag4)
                {
                    string str = Options[j].DollarText();
                    bool flag5 = Options[j].Amount == 1;
                    if (flag5)
                    {
                        text = text + "\n" + str;
                    }

                    bool flag6 = Options[j].Amount == 0;
                    if (flag6)
                    {
                        text = text + "\n" + str;
                    }
                }
                else
                {
                    string str2 = Options[j].HashText();
                    // Other options appear when their HashText is not empty, except the bonus
                    // option, which already sits on the name line.
                    bool flag7 = !str2.Equals(string.Empty) &&
                                 Options[j].Record.Id != BonusOptionId;
                    if (flag7)
                    {
                        text = text + "\n" + str2;
                    }
                }
            }
        }

        // Values of 0 or 1 add no line; larger values add the GameCommandMenu.ItemValueLabel label,
        // ": " and the number.
        bool flag8 = Template.Value > 1;
        if (flag8)
        {
            text = text + "\n" + GameCommandMenu.ItemValueLabel + ": " + Template.Value.ToString();
        }

        // The description is always appended after a newline, even when no option or value line
        // was added.
        return text + "\n" + Template.Description;
    }

    /// <summary>
    /// Maps Template.Quality to a cap: 1–19 gives 4, 20–39 gives 8, 40–49 gives 12, 50–59 gives 14.
    /// Everything else, including 0, negatives and 60 or more, gives 16. For example, quality 45
    /// gives 12.
    /// </summary>
    public int GetMaxUpgrade()
    {
        bool flag = Template.Quality >= 1 && Template.Quality < 20;
        int result;
        if (flag)
        {
            result = 4;
        }
        else
        {
            bool flag2 = Template.Quality >= 20 && Template.Quality < 40;
            if (flag2)
            {
                result = 8;
            }
            else
            {
                bool flag3 = Template.Quality >= 40 && Template.Quality < 50;
                if (flag3)
                {
                    result = 12;
                }
                else
                {
                    bool flag4 = Template.Quality >= 50 && Template.Quality < 60;
                    if (flag4)
                    {
                        result = 14;
                    }
                    else
                    {
                        result = 16;
                    }
                }
            }
        }

        return result;
    }

    public bool IsWeaponItem()
    {
        return ItemCode == 32;
    }

    /// <summary>
    /// Returns null when both bonuses are 0 or less. Otherwise it joins each positive bonus with
    /// its menu suffix, putting "/" between them when both are positive. For PrimaryBonus 5 and
    /// SecondaryBonus 0 the result is "5" followed by GameCommandMenu.GoldBonusSuffix.
    /// </summary>
    public string GetBonusText()
    {
        string result = string.Empty;
        bool flag = PrimaryBonus <= 0 && SecondaryBonus <= 0;
        string result2;
        if (flag)
        {
            result2 = null;
        }
        else
        {
            bool flag2 = PrimaryBonus > 0 && SecondaryBonus <= 0;
            if (flag2)
            {
                result = PrimaryBonus.ToString() + GameCommandMenu.GoldBonusSuffix;
            }
            else
            {
                bool flag3 = SecondaryBonus > 0 && PrimaryBonus <= 0;
                if (flag3)
                {
                    result = SecondaryBonus.ToString() + GameCommandMenu.GemBonusSuffix;
                }
                else
                {
                    bool flag4 = PrimaryBonus > 0 && SecondaryBonus > 0;
                    if (flag4)
                    {
                        result = PrimaryBonus.ToString() + GameCommandMenu.GoldBonusSuffix + "/" +
                                 SecondaryBonus.ToString() + GameCommandMenu.GemBonusSuffix;
                    }
                }
            }

            result2 = result;
        }

        return result2;
    }

    /// <summary>
    /// Skips null entries, unlike the other option loops, and returns on the first matching Id.
    /// </summary>
    public bool HasOption(int id)
    {
        for (int i = 0; i < Options.Length; i++)
        {
            LocalizedStrings option = Options[i];
            bool flag = option != null;
            if (flag)
            {
                bool flag2 = option.Record.Id == id;
                if (flag2)
                {
                    return true;
                }
            }
        }

        return false;
    }

    /// <summary>
    /// True only when Kind equals the cap exactly; a Kind above the cap returns false.
    /// </summary>
    public bool IsMaxUpgrade()
    {
        return GetMaxUpgrade() == Kind;
    }

    /// <summary>
    /// Vertical half of the square path with side n, read from the phase frame mod 4n. In the first
    /// quarter it holds at 0, in the second it rises 0..n-1, in the third it stays at n, and in the
    /// fourth it falls from n toward 1. With n = 10, frame 15 gives 5 and frame 25 gives 10.
    /// </summary>
    private int UpgradeEffectY(int frame)
    {
        // Side length of the square, computed the same way in UpgradeEffectX and
        // PaintUpgradeEffect. It must be at least 1, or the modulo below divides by zero.
        int num = Level.BBPGJOLALHK - 2;
        // C#'s % keeps the sign of frame, so a negative frame gives a negative phase that matches
        // none of the first three ranges and takes the final branch.
        int num2 = frame % (4 * num);
        bool flag = 0 <= num2 && num2 < num;
        int result;
        if (flag)
        {
            result = 0;
        }
        else
        {
            bool flag2 = num <= num2 && num2 < num * 2;
            if (flag2)
            {
                result = num2 % num;
            }
            else
            {
                bool flag3 = num * 2 <= num2 && num2 < num * 3;
                if (flag3)
                {
                    result = num;
                }
                else
                {
                    result = num - num2 % num;
                }
            }
        }

        return result;
    }

    /// <summary>
    /// Draws up to four trails of six dots that chase around a square of side n centred on (x, y).
    /// Each dot is placed by UpgradeEffectX and UpgradeEffectY at the frame counter minus four
    /// frames per dot, so the dots lag behind one another. Trails offset by n, 2n or 3n frames sit
    /// a quarter, half or three quarters of the way round.
    /// </summary>
    public void PaintUpgradeEffect(int x, int y, int upgrade, UiPainter painter)
    {
        int num = Level.BBPGJOLALHK - 2;
        // Colour row from upgrade: below 4 gives row 0, 4–7 row 1, 8–11 row 2, 12–14 row 3, above
        // 14 row 4. For upgrade 9 the row is 2.
        int num2 = (upgrade >= 4)
            ? ((upgrade < 8)
                ? 1
                : ((upgrade < 12)
                    ? 2
                    : ((upgrade > 14) ? 4 : 3)))
            : 0;
        // The first trail is always drawn, whatever the upgrade value.
        for (int i = 0; i < this.EffectSizes.Length; i++)
        {
            // Subtracting n/2 centres the square on (x, y); subtracting half the dot size centres
            // each dot on its path point.
            int px = x - num / 2 + UpgradeEffectX(GameState.FrameCount - i * 4);
            int py = y - num / 2 + this.UpgradeEffectY(GameState.FrameCount - i * 4);
            painter.SetColorFromInt(this.EffectColors[num2][i]);
            painter.FillRect(px - this.EffectSizes[i] / 2, py - this.EffectSizes[i] / 2,
                this.EffectSizes[i], this.EffectSizes[i]);
        }

        // Only upgrade 4 or 8 draws the opposite trail in the previous row's colours: row 0 for 4,
        // row 1 for 8. Both values give a row of at least 1, so num2 - 1 stays in range.
        bool flag = upgrade == 4 || upgrade == 8;
        if (flag)
        {
            for (int i2 = 0; i2 < this.EffectSizes.Length; i2++)
            {
                int px2 = x - num / 2 + UpgradeEffectX(GameState.FrameCount - num * 2 - i2 * 4);
                int py2 = y - num / 2 + this.UpgradeEffectY(GameState.FrameCount - num * 2 - i2 * 4);
                painter.SetColorFromInt(this.EffectColors[num2 - 1][i2]);
                painter.FillRect(px2 - this.EffectSizes[i2] / 2, py2 - this.EffectSizes[i2] / 2,
                    this.EffectSizes[i2], this.EffectSizes[i2]);
            }
        }

        // Any other value except 1 draws the opposite trail in the current row, so at most one
        // trail ever sits at the 2n offset.
        bool flag2 = upgrade != 1 && upgrade != 4 && upgrade != 8;
        if (flag2)
        {
            for (int j = 0; j < this.EffectSizes.Length; j++)
            {
                int px3 = x - num / 2 + UpgradeEffectX(GameState.FrameCount - num * 2 - j * 4);
                int py3 = y - num / 2 + this.UpgradeEffectY(GameState.FrameCount - num * 2 - j * 4);
                painter.SetColorFromInt(this.EffectColors[num2][j]);
                painter.FillRect(px3 - this.EffectSizes[j] / 2, py3 - this.EffectSizes[j] / 2,
                    this.EffectSizes[j], this.EffectSizes[j]);
            }
        }

        // The quarter-offset trail is skipped for upgrades 1, 2, 4, 5, 8, 9 and 12.
        bool flag3 = upgrade != 1 && upgrade != 4 && upgrade != 8 && upgrade != 12 &&
                     upgrade != 2 && upgrade != 5 && upgrade != 9;
        if (flag3)
        {
            for (int k = 0; k < this.EffectSizes.Length; k++)
            {
                int px4 = x - num / 2 + UpgradeEffectX(GameState.FrameCount - num - k * 4);
                int py4 = y - num / 2 + this.UpgradeEffectY(GameState.FrameCount - num - k * 4);
                painter.SetColorFromInt(this.EffectColors[num2][k]);
                painter.FillRect(px4 - this.EffectSizes[k] / 2, py4 - this.EffectSizes[k] / 2,
                    this.EffectSizes[k], this.EffectSizes[k]);
            }
        }

        // The three-quarter trail is skipped for 1–6, 8–10, 12, 13 and 15. Traced: upgrade 5 shows
        // trails at offsets 0 and 2n, upgrade 7 shows all four at 0, n, 2n and 3n, and upgrade 1
        // shows only the first.
        bool flag4 = upgrade != 1 && upgrade != 4 && upgrade != 8 && upgrade != 12 &&
                     upgrade != 2 && upgrade != 5 && upgrade != 9 && upgrade != 13 &&
                     upgrade != 3 && upgrade != 6 && upgrade != 10 && upgrade != 15;
        if (flag4)
        {
            for (int l = 0; l < this.EffectSizes.Length; l++)
            {
                int px5 = x - num / 2 + UpgradeEffectX(GameState.FrameCount - num * 3 - l * 4);
                int py5 = y - num / 2 + this.UpgradeEffectY(GameState.FrameCount - num * 3 - l * 4);
                painter.SetColorFromInt(this.EffectColors[num2][l]);
                painter.FillRect(px5 - this.EffectSizes[l] / 2, py5 - this.EffectSizes[l] / 2,
                    this.EffectSizes[l], this.EffectSizes[l]);
            }
        }
    }

    /// <summary>
    /// True when the ItemCode falls in any of the shop, store, book or weapon sets.
    /// </summary>
    public bool IsShopViewItem()
    {
        return IsShopItem() ||
               IsStoreItem() ||
               IsBookItem() ||
               IsWeaponItem();
    }

    public bool IsStoreItem()
    {
        if (ItemCode == 14)
        {
            return true;
        }

        return false;
    }

    public bool IsStackItem()
    {
        if (ItemCode == 7 || ItemCode == 9)
        {
            return true;
        }

        return false;
    }

    public bool IsBookItem()
    {
        if (ItemCode == 15)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Horizontal half of the square path, read from the phase frame mod 4n: it rises 0..n-1, holds
    /// at n, falls from n toward 1, then holds at 0. Paired with UpgradeEffectY, the point runs
    /// along y = 0 with x rising, then x = n with y rising, then y = n with x falling, then x = 0
    /// with y falling. With n = 10, frame 5 gives (5, 0) and frame 35 gives (0, 5).
    /// </summary>
    private int UpgradeEffectX(int frame)
    {
        int num = Level.BBPGJOLALHK - 2;
        int num2 = frame % (4 * num);
        bool flag = 0 <= num2 && num2 < num;
        int result;
        if (flag)
        {
            result = num2 % num;
        }
        else
        {
            bool flag2 = num <= num2 && num2 < num * 2;
            if (flag2)
            {
                result = num;
            }
            else
            {
                bool flag3 = num * 2 <= num2 && num2 < num * 3;
                if (flag3)
                {
                    result = num - num2 % num;
                }
                else
                {
                    result = 0;
                }
            }
        }

        return result;
    }

    /// <summary>
    /// Returns the UpgradableText string when Template.Quality is below 10 or Template.Tier is at
    /// least MinimumLevel. Otherwise it returns UpgradeMaxedText only while Kind is 0, and null for any
    /// other Kind.
    /// </summary>
    public string GetUpgradeText()
    {
        bool flag = Template.Quality < 10 || Template.Tier >= MinimumLevel;
        string result;
        if (flag)
        {
            result = GameCommandMenu.UpgradableText;
        }
        else
        {
            bool flag2 = Kind == 0;
            if (flag2)
            {
                result = GameCommandMenu.UpgradeMaxedText;
            }
            else
            {
                result = null;
            }
        }

        return result;
    }

    /// <summary>
    /// Membership test over a fixed code list that includes BowCode and StaffCode; codes 14, 15 and
    /// 32 are covered by the other IsShopViewItem checks.
    /// </summary>
    public bool IsShopItem()
    {
        return ItemCode == 20 ||
               ItemCode == 21 ||
               ItemCode == 22 ||
               ItemCode == BowCode ||
               ItemCode == StaffCode ||
               ItemCode == 25 ||
               ItemCode == 26 ||
               ItemCode == 27 ||
               ItemCode == 28 ||
               ItemCode == 29 ||
               ItemCode == 16 ||
               ItemCode == 17 ||
               ItemCode == 18 ||
               ItemCode == 19 ||
               ItemCode == 2 ||
               ItemCode == 6 ||
               ItemCode == 8;
    }

    public bool IsOwnedItem()
    {
        if (ItemCode == 5 || ItemCode == 3 || ItemCode == 4)
        {
            return true;
        }

        return false;
    }

    public bool IsShieldItem()
    {
        return ItemCode == ShieldCode;
    }
}
