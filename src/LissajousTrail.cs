/*
 * Moves a dot along a stepped path and draws it with its two previous positions, mirrored about
 * the game origin. The constructor fills the trail with the center and starts the clock. Each draw
 * paints three dots and, while autoAdvance is on, calls AdvanceStepD, which steps at most once per
 * stepInterval.
 */
using System;

public class LissajousTrail
{
    public int OriginX;
    public int OriginY;
    public int Scale;
    public int CenterX;
    public int PosX;
    public int PosY;
    public int CenterY;
    public int Phase;
    public int Step;
    private float gravity;
    private long lastStepTime;

    public void DrawBorderTrail(UiPainter painter)
    {
        // Positions are drawn as origin minus position: with origin (100, 100), position (3, 5) is
        // drawn at (97, 95).
        DrawPairDot(painter, OriginX - PosX, OriginY - PosY, Color);

        for (int i = 0; i < 0 + 0 + 2; i++)
        {
            DrawPairDot(painter, OriginX - trailX[i], OriginY - trailY[i], Color);
        }
        if (autoAdvance)
        {
            AdvanceStepD();
        }
    }

    public void DrawPairDot(UiPainter painter, int x, int y, int color)
    {
        painter.SetColorFromInt(color);
        painter.FillRect(x, y, 1, 2);
    }

    public long ReadTickCountM()
    {
        return GameHelper.CurrentUnixMillis();
    }

    public void AdvanceStepD()
    {
        if (ReadTickCountM() - lastStepTime >= stepInterval)
        {
            Step++;
            lastStepTime = ReadTickCountM();

            // Slot 1 is overwritten before slot 0, so the older position is kept one step longer.
            trailX[1] = trailX[0];
            trailY[1] = trailY[0];
            trailX[0] = PosX;
            trailY[0] = PosY;
            PosX =
                MathTables.CotDegrees(
                    Phase) * Scale * Step + CenterX;
            // The gravity term grows with Step squared: with gravity 1 at Step 4 it subtracts 8.
            PosY =
                (int)(Scale * MathTables.SinDegrees(Phase) * Step -
                      gravity * Step * Step / 2f) + CenterY;
        }
    }

    public int Color = 16711680;

    private long stepInterval = 150;
    private bool autoAdvance = true;
    private int[] trailX = new int[2];
    private int[] trailY = new int[2];

    public LissajousTrail(int CenterX, int CenterY, int Scale, int Phase,
        int Color)
    {
        this.CenterY = ( CenterY );
        this.CenterX = ( CenterX );
        gravity = ( 1f );
        this.Scale = ( Scale );
        this.Phase = ( Phase );

        OriginX = ( GameState.OriginX );
        OriginY = ( GameState.OriginY );

        // The first step comes at least stepInterval after construction.
        lastStepTime = ReadTickCountM();
        for (int a = 0; a < 2; a++)
        {
            trailX[a] = CenterX;
            trailY[a] = CenterY;
        }

        this.Color = Color;
    }
}
