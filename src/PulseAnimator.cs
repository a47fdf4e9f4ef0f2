/*
 * Holds one shared scroll state for a single line, restarting it when the text or its MeasureWidth
 * result changes. Each call clips, draws at the current offset, then advances one step: wait,
 * slide until Offset reaches Length, jump to a negative offset, ease back to zero, wait again.
 */
using UnityEngine;

public class PulseAnimator
{
    public static int Offset;
    public static int Phase;
    public static int Length;
    public static string currentKey = string.Empty;
    public static bool IsReturning;

    public static void DrawScrolling(UiPainter painter, string text, int x,
        int y, int width, int height, TextRenderer renderer)
    {
        if (Length != renderer.MeasureWidth(text) ||
            !currentKey.Equals(text))
        {
            currentKey = text;
            Offset = 0;
            Length =
                renderer.MeasureWidth(text);
            IsReturning = false;
            Phase = 0;
        }

        painter.SetClipRect(x, y, width,
            height);
        if (Length > width)
        {
            renderer.DrawCaption(painter, text,
                x - Offset, y, 0);
        }
        else
        {
            renderer.DrawCaption(painter, text,
                x + width / 2, y, 2);
        }

        GameState.ResetTransform(painter);
        if (Length <= width)
        {
            return;
        }

        if (!IsReturning)
        {
            Phase++;
            // Sliding begins on the 51st call after a restart.
            if (Phase > 50)
            {
                Offset++;
                if (Offset >= Length)
                {
                    Phase = 0;
                    Offset = -width + 30;
                    IsReturning = true;
                }
            }

            return;
        }

        if (Offset < 0)
        {
            // Addition binds before the shift, so with width 100 Offset goes -70, -55, -33, 0.
            int step = width + Offset >> 1;
            Offset += step;
        }

        if (Offset > 0)
        {
            // Clamps any overshoot from the halving step.
            Offset = 0;
        }

        if (Offset == 0)
        {
            Phase++;
            // Holds at zero for 50 calls before sliding again.
            if (Phase == 50)
            {
                Phase = 0;
                IsReturning = false;
            }
        }
    }

    public static void Reset()
    {
        // currentKey and Length are kept, so the same text does not trigger the restart.
        Offset = 0;
        Phase = 0;
        IsReturning = false;
    }
}
