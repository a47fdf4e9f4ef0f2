/*
 * Keeps an axis-aligned rectangle on integer coordinates, a fixed offset per move, and a step
 * counter. The parameterless methods all move the rectangle by that offset. One group of them also
 * adds one to Steps; the other group leaves Steps as it was. The seven-argument methods overwrite
 * the edges, offset and active flag in one call. Apart from direct field writes, they are the only
 * way to change the offset, so a move does nothing until DeltaX or DeltaY has been set to a
 * non-zero value.
 */
using System;
using UnityEngine;

/// <summary>
/// All state is in public fields, so callers can change edges or offset between calls. No method
/// checks that MinX &lt;= MaxX or MinY &lt;= MaxY.
/// </summary>
public class BoundsTracker 
{

    /// <summary>
    /// A move adds the same delta to both edges of an axis, so MaxX - MinX and MaxY - MinY stay the
    /// same while moving. Only the set methods or direct writes change the size.
    /// </summary>
    public int MinX;
    public int MinY;
    public int MaxX;
    public int MaxY;

    /// <summary>
    /// Added on every move. The default of zero leaves the area in place. Example: MinX 2, MaxX 5,
    /// DeltaX 3 gives MinX 5, MaxX 8 after one move, and the width is still 3.
    /// </summary>
    public int DeltaX;
    public int DeltaY;

    /// <summary>
    /// Raised only by Tick, Pulse, Beat, Bump, Hop, Leap, Jump, Dash, Bounce, Spring and Sway2. No
    /// set method resets it, so the count carries on across LoadState and its siblings.
    /// </summary>
    public int Steps;

    public int Depth;
    public int Index;
    public int Limit;
    /// <summary>
    /// Every set method stores this flag, but no move reads it, so the area moves whatever its
    /// value.
    /// </summary>
    public bool IsActive;
    public TileGrid Anchor;
    public int[] Samples;

    /// <summary>
    /// Moves the area by one offset. The Steps += 0 line keeps the counter at its current value, so
    /// the result matches Move.
    /// </summary>
    public void Rest()
    {
        // Int addition is unchecked unless the project turns checking on. An edge near
        // int.MaxValue then wraps to a large negative value instead of throwing.
        MinX += DeltaX;
        MaxX += DeltaX;
        MinY += DeltaY;
        MaxY += DeltaY;
        Steps += 0;
    }

    /// <summary>
    /// Moves all four edges by the offset and never touches Steps. Nudge, Drift, Slide, Sway, Roll,
    /// Tilt, Skew, Push, Pull, Glide, Coast, Hover and Shift do exactly the same.
    /// </summary>
    public void Move()
    {
        MinX += DeltaX;
        MaxX += DeltaX;
        MinY += DeltaY;
        MaxY += DeltaY;
    }

    public void Nudge()
    {
        MinX += DeltaX;
        MaxX += DeltaX;
        MinY += DeltaY;
        MaxY += DeltaY;
    }

    /// <summary>
    /// Moves the area first, then counts the step. Starting from Steps 0 and MinX 0 with DeltaX 2,
    /// n calls leave Steps at n and MinX at 2n.
    /// </summary>
    public void Tick()
    {
        MinX += DeltaX;
        MaxX += DeltaX;
        MinY += DeltaY;
        MaxY += DeltaY;
        Steps++;
    }

    /// <summary>
    /// Copies the arguments straight into edges, offset and active flag. Steps, Depth, Index,
    /// Limit, Anchor and Samples keep their values. Passing minX 10 and maxX 4 is accepted and
    /// leaves a width of -6, which later moves keep.
    /// </summary>
    public void LoadState(int minX, int minY, int maxX, int maxY, int deltaX, int deltaY, bool isActive)
    {
        this.MinX = minX;
        this.MinY = minY;
        this.MaxX = maxX;
        this.MaxY = maxY;
        this.DeltaX = deltaX;
        this.DeltaY = deltaY;
        this.IsActive = isActive;
    }

    /// <summary>
    /// Does the same field-for-field assignment as LoadState, with the same lack of ordering
    /// checks.
    /// </summary>
    public void RestoreState(int minX, int minY, int maxX, int maxY, int deltaX, int deltaY, bool isActive)
    {
        this.MinX = minX;
        this.MinY = minY;
        this.MaxX = maxX;
        this.MaxY = maxY;
        this.DeltaX = deltaX;
        this.DeltaY = deltaY;
        this.IsActive = isActive;
    }

    /// <summary>
    /// Moves the area and adds one to Steps, the same as Tick.
    /// </summary>
    public void Pulse()
    {
        MinX += DeltaX;
        MaxX += DeltaX;
        MinY += DeltaY;
        MaxY += DeltaY;
        Steps++;
    }

    public void Beat()
    {
        MinX += DeltaX;
        MaxX += DeltaX;
        MinY += DeltaY;
        MaxY += DeltaY;
        Steps++;
    }

    public void Drift()
    {
        MinX += DeltaX;
        MaxX += DeltaX;
        MinY += DeltaY;
        MaxY += DeltaY;
    }

    /// <summary>
    /// Sets the same seven fields in the same order as LoadState. Each assignment stands alone, so
    /// the order of the lines does not change the result.
    /// </summary>
    public void ApplyState(int minX, int minY, int maxX, int maxY, int deltaX, int deltaY, bool isActive)
    {
        this.MinX = minX;
        this.MinY = minY;
        this.MaxX = maxX;
        this.MaxY = maxY;
        this.DeltaX = deltaX;
        this.DeltaY = deltaY;
        this.IsActive = isActive;
    }

    public void AssignState(int minX, int minY, int maxX, int maxY, int deltaX, int deltaY, bool isActive)
    {
        this.MinX = minX;
        this.MinY = minY;
        this.MaxX = maxX;
        this.MaxY = maxY;
        this.DeltaX = deltaX;
        this.DeltaY = deltaY;
        this.IsActive = isActive;
    }

    public void CopyState(int minX, int minY, int maxX, int maxY, int deltaX, int deltaY, bool isActive)
    {
        this.MinX = minX;
        this.MinY = minY;
        this.MaxX = maxX;
        this.MaxY = maxY;
        this.DeltaX = deltaX;
        this.DeltaY = deltaY;
        this.IsActive = isActive;
    }

    public void ReplaceState(int minX, int minY, int maxX, int maxY, int deltaX, int deltaY, bool isActive)
    {
        this.MinX = minX;
        this.MinY = minY;
        this.MaxX = maxX;
        this.MaxY = maxY;
        this.DeltaX = deltaX;
        this.DeltaY = deltaY;
        this.IsActive = isActive;
    }

    /// <summary>
    /// Sets the same seven fields as LoadState. Steps is not cleared, so a restored area keeps the
    /// count from before.
    /// </summary>
    public void LoadSnapshot(int minX, int minY, int maxX, int maxY, int deltaX, int deltaY, bool isActive)
    {
        this.MinX = minX;
        this.MinY = minY;
        this.MaxX = maxX;
        this.MaxY = maxY;
        this.DeltaX = deltaX;
        this.DeltaY = deltaY;
        this.IsActive = isActive;
    }

    public void RestoreSnapshot(int minX, int minY, int maxX, int maxY, int deltaX, int deltaY, bool isActive)
    {
        this.MinX = minX;
        this.MinY = minY;
        this.MaxX = maxX;
        this.MaxY = maxY;
        this.DeltaX = deltaX;
        this.DeltaY = deltaY;
        this.IsActive = isActive;
    }

    public void ApplySnapshot(int minX, int minY, int maxX, int maxY, int deltaX, int deltaY, bool isActive)
    {
        this.MinX = minX;
        this.MinY = minY;
        this.MaxX = maxX;
        this.MaxY = maxY;
        this.DeltaX = deltaX;
        this.DeltaY = deltaY;
        this.IsActive = isActive;
    }

    public void AssignSnapshot(int minX, int minY, int maxX, int maxY, int deltaX, int deltaY, bool isActive)
    {
        this.MinX = minX;
        this.MinY = minY;
        this.MaxX = maxX;
        this.MaxY = maxY;
        this.DeltaX = deltaX;
        this.DeltaY = deltaY;
        this.IsActive = isActive;
    }

    /// <summary>
    /// Moves the area and adds one to Steps, the same as Tick and Pulse.
    /// </summary>
    public void Bump()
    {
        MinX += DeltaX;
        MaxX += DeltaX;
        MinY += DeltaY;
        MaxY += DeltaY;
        Steps++;
    }

    public void Slide()
    {
        MinX += DeltaX;
        MaxX += DeltaX;
        MinY += DeltaY;
        MaxY += DeltaY;
    }

    public void Sway()
    {
        MinX += DeltaX;
        MaxX += DeltaX;
        MinY += DeltaY;
        MaxY += DeltaY;
    }

    public void Roll()
    {
        MinX += DeltaX;
        MaxX += DeltaX;
        MinY += DeltaY;
        MaxY += DeltaY;
    }

    public void CopySnapshot(int minX, int minY, int maxX, int maxY, int deltaX, int deltaY, bool isActive)
    {
        this.MinX = minX;
        this.MinY = minY;
        this.MaxX = maxX;
        this.MaxY = maxY;
        this.DeltaX = deltaX;
        this.DeltaY = deltaY;
        this.IsActive = isActive;
    }

    /// <summary>
    /// Moves the area by the offset like Rest. Steps keeps its value because the added amount is
    /// zero.
    /// </summary>
    public void Idle()
    {
        MinX += DeltaX;
        MaxX += DeltaX;
        MinY += DeltaY;
        MaxY += DeltaY;
        Steps += 0;
    }

    public void Tilt()
    {
        MinX += DeltaX;
        MaxX += DeltaX;
        MinY += DeltaY;
        MaxY += DeltaY;
    }

    /// <summary>
    /// Moves the area without counting, like Idle and Pause.
    /// </summary>
    public void Wait()
    {
        MinX += DeltaX;
        MaxX += DeltaX;
        MinY += DeltaY;
        MaxY += DeltaY;
        Steps += 0;
    }

    public void Skew()
    {
        MinX += DeltaX;
        MaxX += DeltaX;
        MinY += DeltaY;
        MaxY += DeltaY;
    }

    public void Hop()
    {
        MinX += DeltaX;
        MaxX += DeltaX;
        MinY += DeltaY;
        MaxY += DeltaY;
        Steps++;
    }

    public void Pause()
    {
        MinX += DeltaX;
        MaxX += DeltaX;
        MinY += DeltaY;
        MaxY += DeltaY;
        Steps += 0;
    }

    public void Leap()
    {
        MinX += DeltaX;
        MaxX += DeltaX;
        MinY += DeltaY;
        MaxY += DeltaY;
        Steps++;
    }

    public void Jump()
    {
        MinX += DeltaX;
        MaxX += DeltaX;
        MinY += DeltaY;
        MaxY += DeltaY;
        Steps++;
    }

    public void Push()
    {
        MinX += DeltaX;
        MaxX += DeltaX;
        MinY += DeltaY;
        MaxY += DeltaY;
    }

    /// <summary>
    /// Overwrites edges, offset and flag exactly as LoadState does. The next move uses the new
    /// deltaX and deltaY.
    /// </summary>
    public void ReplaceSnapshot(int minX, int minY, int maxX, int maxY, int deltaX, int deltaY, bool isActive)
    {
        this.MinX = minX;
        this.MinY = minY;
        this.MaxX = maxX;
        this.MaxY = maxY;
        this.DeltaX = deltaX;
        this.DeltaY = deltaY;
        this.IsActive = isActive;
    }

    public void Pull()
    {
        MinX += DeltaX;
        MaxX += DeltaX;
        MinY += DeltaY;
        MaxY += DeltaY;
    }

    /// <summary>
    /// Moves the area by the offset. Steps is left unchanged.
    /// </summary>
    public void Hold()
    {
        MinX += DeltaX;
        MaxX += DeltaX;
        MinY += DeltaY;
        MaxY += DeltaY;
        Steps += 0;
    }

    public void Dash()
    {
        MinX += DeltaX;
        MaxX += DeltaX;
        MinY += DeltaY;
        MaxY += DeltaY;
        Steps++;
    }

    public void Glide()
    {
        MinX += DeltaX;
        MaxX += DeltaX;
        MinY += DeltaY;
        MaxY += DeltaY;
    }

    public void Bounce()
    {
        MinX += DeltaX;
        MaxX += DeltaX;
        MinY += DeltaY;
        MaxY += DeltaY;
        Steps++;
    }

    public void Coast()
    {
        MinX += DeltaX;
        MaxX += DeltaX;
        MinY += DeltaY;
        MaxY += DeltaY;
    }

    /// <summary>
    /// Same seven-field assignment as LoadState. Bounds, offset and flag are replaced together, so
    /// there is never a moment between calls where only some of them are new.
    /// </summary>
    public void LoadBounds(int minX, int minY, int maxX, int maxY, int deltaX, int deltaY, bool isActive)
    {
        this.MinX = minX;
        this.MinY = minY;
        this.MaxX = maxX;
        this.MaxY = maxY;
        this.DeltaX = deltaX;
        this.DeltaY = deltaY;
        this.IsActive = isActive;
    }

    public void Hover()
    {
        MinX += DeltaX;
        MaxX += DeltaX;
        MinY += DeltaY;
        MaxY += DeltaY;
    }

    public void RestoreBounds(int minX, int minY, int maxX, int maxY, int deltaX, int deltaY, bool isActive)
    {
        this.MinX = minX;
        this.MinY = minY;
        this.MaxX = maxX;
        this.MaxY = maxY;
        this.DeltaX = deltaX;
        this.DeltaY = deltaY;
        this.IsActive = isActive;
    }

    /// <summary>
    /// Moves the area and adds one to Steps, like Tick.
    /// </summary>
    public void Spring()
    {
        MinX += DeltaX;
        MaxX += DeltaX;
        MinY += DeltaY;
        MaxY += DeltaY;
        Steps++;
    }

    public void ApplyBounds(int minX, int minY, int maxX, int maxY, int deltaX, int deltaY, bool isActive)
    {
        this.MinX = minX;
        this.MinY = minY;
        this.MaxX = maxX;
        this.MaxY = maxY;
        this.DeltaX = deltaX;
        this.DeltaY = deltaY;
        this.IsActive = isActive;
    }

    public void AssignBounds(int minX, int minY, int maxX, int maxY, int deltaX, int deltaY, bool isActive)
    {
        this.MinX = minX;
        this.MinY = minY;
        this.MaxX = maxX;
        this.MaxY = maxY;
        this.DeltaX = deltaX;
        this.DeltaY = deltaY;
        this.IsActive = isActive;
    }

    public void Shift()
    {
        MinX += DeltaX;
        MaxX += DeltaX;
        MinY += DeltaY;
        MaxY += DeltaY;
    }

    /// <summary>
    /// Unlike Sway, this version adds one to Steps after moving.
    /// </summary>
    public void Sway2()
    {
        MinX += DeltaX;
        MaxX += DeltaX;
        MinY += DeltaY;
        MaxY += DeltaY;
        Steps++;
    }

    /// <summary>
    /// Moves the area by the offset, with Steps left as it was, matching Rest, Idle, Wait, Pause
    /// and Hold.
    /// </summary>
    public void Stall()
    {
        MinX += DeltaX;
        MaxX += DeltaX;
        MinY += DeltaY;
        MaxY += DeltaY;
        Steps += 0;
    }


}
