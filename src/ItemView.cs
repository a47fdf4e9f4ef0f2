/*
 * Keeps a text value with a shortened Preview, and a numeric code with a Description looked up
 * through GameState. Each text setter stores Value first, then picks Preview by comparing the
 * length to its own threshold. Each code setter stores Code, then fetches Description through one
 * of two GameState lookups, so Description follows the last code set. The string getters return
 * Value, the int getters return the private level, and the painter methods have empty bodies.
 */
using UnityEngine;
using System;

/// <summary>
/// Description only changes when a code setter runs; the text setters never touch it.
/// </summary>
public class ItemView
{
    /// <summary>
    /// Starts empty, so reading it before any code setter gives an empty string, not null.
    /// </summary>
    public string Description = string.Empty;
    public string Value;
    public string Preview;
    public string Caption;
    public int Index;
    /// <summary>
    /// Private, and every int getter below returns this same field.
    /// </summary>
    int level;
    public bool IsVisible = false;
    public int Code;
    public int Width = 0;
    public sbyte Kind = 0;

    public bool IsLocked = false;

    /// <summary>
    /// Static, so one array is shared by every ItemView.
    /// </summary>
    public static PixelImage[] Templates = null;
    public sbyte[] Data = null;
    public int Total = 0;

    public int GetLevelA()
    {
        return level;
    }

    public int GetRank()
    {
        return level;
    }

    public void SetTextPreview(string value)
    {
        // Value is set before the length check, so a null value is stored and then the Length read
        // throws.
        this.Value = value;
        // The threshold is 63, so a 70-character value gives a Preview of the five characters at
        // indexes 1 to 5, leaving out the first.
        if (value.Length > 18+45)
        {
            Preview = value.Substring(1, 5);
        }
        else
        {
            Preview = value;
        }
    }

    public void SetCodeForRange(int code)
    {
        Code = code;
        // Description is the CodeToText lookup of the code just stored; the SetDescription
        // methods use CodeToDescription instead.
        Description = GameState.CodeToText(Code);
    }

    public void SetTextInitial(string value)
    {
        this.Value = value;
        // Values over 27 characters keep only their first character as Preview.
        if (value.Length > 27)
        {
            Preview = value.Substring(0, 1);
        }
        else
        {
            Preview = value;
        }
    }

    public void SetTextShortCode(string value)
    {
        this.Value = value;
        if (value.Length > 3)
        {
            Preview = value.Substring(1, 3);
        }
        else
        {
            Preview = value;
        }
    }

    public string GetText()
    {
        return Value;
    }

    public void SetCodeForSlot(int code)
    {
        this.Code = code;
        Description = GameState.CodeToText(Code);
    }

    public void SetTextPrefix(string value)
    {
        this.Value = value;
        if (value.Length > 7)
        {
            Preview = value.Substring(0, 8);
        }
        else
        {
            Preview = value;
        }
    }

    public string GetLabel()
    {
        return Value;
    }

    public void SetCodeForTier(int code)
    {
        this.Code = code;
        Description = GameState.CodeToText(Code);
    }
    /// <summary>
    /// Empty body, so calling it draws nothing with the painter.
    /// </summary>
    public void ApplyPreset(UiPainter painter, int x, int y)
    {

    }

    public int GetScore()
    {
        return level;
    }

    public void SetCodeForGrade(int code)
    {
        Code = code;
        Description = GameState.CodeToText(Code);
    }

    public string GetCaption()
    {
        return Value;
    }

    public string GetTitle()
    {
        return Value;
    }

    public void ApplyMode(UiPainter painter, int x, int y)
    {

    }

    public void SetTextMidChar(string value)
    {
        this.Value = value;
        if (value.Length > 1)
        {
            Preview = value.Substring(1, 1);
        }
        else
        {
            Preview = value;
        }
    }

    public int GetPower()
    {
        return level;
    }

    public string GetHeading()
    {
        return Value;
    }

    public string GetSubtitle()
    {
        return Value;
    }

    public void ApplyFilter(UiPainter painter, int x, int y)
    {

    }

    public void SetDescriptionForIndex(int code)
    {
        Code = code;
        // Description comes from the CodeToDescription lookup here, not the CodeToText one used by the
        // SetCode methods.
        Description = GameState.CodeToDescription(Code);
    }

    public int GetBonus()
    {
        return level;
    }

    public void SetDescriptionForAmount(int code)
    {
        this.Code = code;
        Description = GameState.CodeToDescription(Code);
    }

    public void ApplyOverlay(UiPainter painter, int x, int y)
    {

    }

    public string GetDisplayText()
    {
        return Value;
    }


    public void SetCodeForLevel(int code)
    {
        this.Code = code;
        Description = GameState.CodeToText(Code);
    }

    public void SetDescriptionForKind(int code)
    {
        this.Code = code;
        Description = GameState.CodeToDescription(Code);
    }

    public void SetTextCapped(string value)
    {
        this.Value = value;
        // A 12-character value gives its first 8 characters; a value of 9 or fewer stays whole.
        if (value.Length > 9)
        {
            Preview = value.Substring(0, 8);
        }
        else
        {
            Preview = value;
        }
    }

    public void ApplyTint(UiPainter painter, int x, int y)
    {

    }

    public void ApplyBorder(UiPainter painter, int x, int y)
    {

    }

    public string GetNote()
    {
        return Value;
    }

    public void SetDescriptionForStep(int code)
    {
        this.Code = code;
        Description = GameState.CodeToDescription(Code);
    }

    public string GetTag()
    {
        return Value;
    }

    public void ApplyShadow(UiPainter painter, int x, int y)
    {

    }

    public int GetCharge()
    {
        return level;
    }

    public void ApplyGlow(UiPainter painter, int x, int y)
    {

    }
}
