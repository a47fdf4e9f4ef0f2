/*
 * Keeps one shared scroll state for a list or grid. Each frame a caller runs StepScroll or
 * StepScrollWithFlag, which read pointer values from GameState, move a clamped position and a
 * target that may overscroll, and on release choose between a tap, a held press and a fling.
 * ApplySmoothFling should also run each frame to carry fling momentum and ease each target toward
 * its position. ConfigureWithLog must run before stepping, because it sets the view rectangle,
 * item size and bounds that hit tests, clamping and index math depend on. Each step returns a
 * SessionState holding the chosen index, whether a selection completed, and whether a drag is
 * still active.
 */
using UnityEngine;

public class ScrollController
{
    /// <summary>
    /// Resting scroll offset; every method here keeps it between 0 and MaxHorizontalPosition.
    /// </summary>
    public int HorizontalPosition;

    public int VerticalPosition;

    /// <summary>
    /// Follows the pointer while dragging and may pass the bounds; when no drag is active,
    /// ApplySmoothFling eases it back toward HorizontalPosition.
    /// </summary>
    public int HorizontalTarget;

    public int VerticalTarget;

    /// <summary>
    /// Scratch values for easing: the gap times four, and an accumulator whose low four bits carry
    /// the remainder from one frame to the next.
    /// </summary>
    public int HorizontalDelta;

    public int VerticalDelta;

    public int HorizontalVelocity;

    public int VerticalVelocity;

    /// <summary>
    /// Top-left corner of the view; subtracting these from the pointer values gives the in-view
    /// coordinate used to pick an item.
    /// </summary>
    public int OriginX;

    public int OriginY;

    public int ViewWidth;

    public int ViewHeight;

    /// <summary>
    /// Largest scroll offset, set by ConfigureWithLog and never below zero.
    /// </summary>
    public int MaxHorizontalPosition;

    public int MaxVerticalPosition;

    /// <summary>
    /// Created lazily by the four static getters, which all return this same object.
    /// </summary>
    public static ScrollController Instance;

    /// <summary>
    /// Last three samples of GameState.pointerX or GameState.pointerY, depending on the axis,
    /// newest at index 0; they give the per-frame drag delta and the swipe used for flinging.
    /// </summary>
    private int[] pointerHistory = new int[3];

    /// <summary>
    /// Frames since the press began; a count above 5 lets a still press count as a hold.
    /// </summary>
    private int pointerDownTime;

    /// <summary>
    /// Sample taken at the press; it is set to -1000 once the hold index is taken, so that check
    /// runs only once per press.
    /// </summary>
    private int pointerDownFirst;

    public bool IsDragging;

    public bool IsVertical = true;

    /// <summary>
    /// True when the current press began during a fling; such a press only stops the fling and
    /// never selects anything.
    /// </summary>
    public bool WasFlinging;

    /// <summary>
    /// Scaled by 100: ApplySmoothFling moves flingSpeed / 100 each frame.
    /// </summary>
    private int flingSpeed;

    /// <summary>
    /// Index under the press, or -1 when there is none.
    /// </summary>
    public int TargetIndex;

    public int ItemSize;

    public int ItemCount;

    public int ColumnCount;

    /// <summary>
    /// Leaves drag, fling and selection state unchanged; with the bounds at zero, every clamp pins
    /// to 0 until ConfigureWithLog runs again.
    /// </summary>
    // Further names callers use: the position the target eases to, the drag flag, the per-frame step.
    public int ScrollOffset { get => VerticalPosition; set => VerticalPosition = value; }
    public bool Panning => IsDragging;
    public void Update() => ApplySmoothFling();

    public void ResetScroll()
    {
        HorizontalPosition = 0;
        VerticalPosition = 0;
        HorizontalTarget = 0;
        VerticalTarget = 0;
        HorizontalDelta = 0;
        VerticalDelta = 0;
        HorizontalVelocity = 0;
        VerticalVelocity = 0;
        MaxHorizontalPosition = 0;
        MaxVerticalPosition = 0;
        ViewWidth = 0;
        ViewHeight = 0;
    }

    /// <summary>
    /// Runs one frame of horizontal dragging, using GameState.pointerX as the pointer
    /// coordinate.
    /// </summary>
    private SessionState UpdateHorizontal()
    {
        int x = OriginX;
        int y = OriginY;
        int width = ViewWidth;
        int height = ViewHeight;
        if (GameState.IsPointerHeld)
        {
            // A drag starts only when GameState.IsPointerInRect accepts the view rectangle; filling
            // the whole history with the press sample makes the first delta and swipe zero.
            if (!IsDragging && GameState.IsPointerInRect(x, y, width, height))
            {
                for (int i = 0; i < pointerHistory.Length; i++)
                {
                    pointerHistory[i] = GameState.pointerX;
                }
                pointerDownFirst = GameState.pointerX;
                IsDragging = true;
                TargetIndex = -1;
                // Pressing during a fling stops the fling and marks this press as unable to
                // select.
                WasFlinging = flingSpeed != 0;
                flingSpeed = 0;
            }
            else if (IsDragging)
            {
                pointerDownTime++;
                // A press held for more than 5 frames without moving picks the item under it, e.g.
                // (120 + 250 - 50) / 100 = 3 for position 120, pointer 250, OriginX 50 and
                // ItemSize 100.
                if (pointerDownTime > 5 && pointerDownFirst == GameState.pointerX && !WasFlinging)
                {
                    pointerDownFirst = -1000;
                    TargetIndex = (HorizontalPosition + GameState.pointerX - x) / ItemSize;
                }
                int delta = GameState.pointerX - pointerHistory[0];
                // Any movement cancels a pending hold selection.
                if (delta != 0 && TargetIndex != -1)
                {
                    TargetIndex = -1;
                }
                for (int i = pointerHistory.Length - 1; i > 0; i--)
                {
                    pointerHistory[i] = pointerHistory[i - 1];
                }
                pointerHistory[0] = GameState.pointerX;
                // The position stays clamped, but once the target is already outside the bounds it
                // moves at half the delta, which gives a rubber-band overscroll.
                HorizontalPosition -= delta;
                if (HorizontalPosition < 0)
                {
                    HorizontalPosition = 0;
                }
                if (HorizontalPosition > MaxHorizontalPosition)
                {
                    HorizontalPosition = MaxHorizontalPosition;
                }
                if (HorizontalTarget < 0 || HorizontalTarget > MaxHorizontalPosition)
                {
                    delta /= 2;
                }
                HorizontalTarget -= delta;
            }
        }
        bool selected = false;
        if (GameState.IsPointerReleased && IsDragging)
        {
            // Measured against the newest sample, so it is the movement in the final frame only.
            int releaseDelta = GameState.pointerX - pointerHistory[0];
            GameState.IsPointerReleased = false;
            // A tap requires under 20 units of movement both in the last frame and since the
            // press, and no fling at press time; it snaps the position to the target, clamped to
            // the bounds, before taking the index.
            if (MathTables.AbsoluteMagnitude(releaseDelta) < 20 && MathTables.AbsoluteMagnitude(GameState.pointerX - pointerDownFirst) < 20 && !WasFlinging)
            {
                flingSpeed = 0;
                HorizontalPosition = Mathf.Clamp(HorizontalTarget, 0, MaxHorizontalPosition);
                pointerDownFirst = -1000;
                TargetIndex = (HorizontalPosition + GameState.pointerX - x) / ItemSize;
                pointerDownTime = 0;
                selected = true;
            }
            else if (TargetIndex != -1 && pointerDownTime > 5)
            {
                pointerDownTime = 0;
                selected = true;
            }
            else if (TargetIndex == -1 && !WasFlinging)
            {
                // An overscrolled release sets the position to the nearest bound, and the easing
                // then pulls the target back to it.
                if (HorizontalTarget < 0)
                {
                    HorizontalPosition = 0;
                }
                else if (HorizontalTarget > MaxHorizontalPosition)
                {
                    HorizontalPosition = MaxHorizontalPosition;
                }
                else
                {
                    // The sum telescopes to the current value minus the oldest sample; for
                    // example, 130 - 100 = 30 is clamped to 10, giving flingSpeed -1000, which
                    // scrolls opposite to the pointer like a drag does; swipes within ±10 give no
                    // fling.
                    int swipe = GameState.pointerX - pointerHistory[0] + (pointerHistory[0] - pointerHistory[1]) + (pointerHistory[1] - pointerHistory[2]);
                    swipe = ((swipe > 10) ? 10 : ((swipe < -10) ? (-10) : 0));
                    flingSpeed = -swipe * 100;
                }
            }
            IsDragging = false;
            pointerDownTime = 0;
            GameState.IsPointerReleased = false;
        }
        return new SessionState
        {
            CurrentIndex = TargetIndex,
            IsReady = selected,
            IsActive = IsDragging
        };
    }

    /// <summary>
    /// All four static getters behave the same way: each creates Instance on first use and returns
    /// it.
    /// </summary>
    public static ScrollController GetInstance()
    {
        if (Instance == null)
        {
            Instance = new ScrollController();
        }
        return Instance;
    }

    /// <summary>
    /// Same as StepScrollWithFlag(false).
    /// </summary>
    public SessionState StepScroll()
    {
        if (IsVertical)
        {
            return UpdateVertical(trackSelection: false);
        }
        return UpdateHorizontal();
    }

    /// <summary>
    /// Call once per frame after stepping: it applies fling momentum, then eases both targets.
    /// </summary>
    public void ApplySmoothFling()
    {
        if (flingSpeed != 0 && !IsDragging)
        {
            if (IsVertical)
            {
                // When the fling reaches a bound, the position is clamped and the target is not
                // synced, so the easing brings the target back to the bound.
                VerticalPosition += flingSpeed / 100;
                if (VerticalPosition < 0)
                {
                    VerticalPosition = 0;
                }
                else if (VerticalPosition > MaxVerticalPosition)
                {
                    VerticalPosition = MaxVerticalPosition;
                }
                else
                {
                    VerticalTarget = VerticalPosition;
                }
            }
            else
            {
                HorizontalPosition += flingSpeed / 100;
                if (HorizontalPosition < 0)
                {
                    HorizontalPosition = 0;
                }
                else if (HorizontalPosition > MaxHorizontalPosition)
                {
                    HorizontalPosition = MaxHorizontalPosition;
                }
                else
                {
                    HorizontalTarget = HorizontalPosition;
                }
            }
            // From 1000 the speed goes 900, 810, 729 and so on, and drops to 0 after about 22
            // frames, once it falls inside ±100.
            flingSpeed = flingSpeed * 9 / 10;
            if (flingSpeed < 100 && flingSpeed > -100)
            {
                flingSpeed = 0;
            }
        }
        if (HorizontalTarget != HorizontalPosition && !IsDragging)
        {
            // Shift binds looser than minus, so this is (position - target) * 4; with the
            // accumulator starting at 0, a gap of 100 gives 400, the target moves 400 >> 4 = 25 (a
            // quarter of the gap), and 400 & 15 = 0 is left over.
            HorizontalDelta = HorizontalPosition - HorizontalTarget << 2;
            HorizontalVelocity += HorizontalDelta;
            HorizontalTarget += HorizontalVelocity >> 4;
            HorizontalVelocity &= 15;
        }
        if (VerticalTarget != VerticalPosition && !IsDragging)
        {
            VerticalDelta = VerticalPosition - VerticalTarget << 2;
            VerticalVelocity += VerticalDelta;
            VerticalTarget += VerticalVelocity >> 4;
            VerticalVelocity &= 15;
        }
    }

    /// <summary>
    /// Sets geometry and bounds, and logs the values through MathTables.LogStatus.
    /// </summary>
    public void ConfigureWithLog(int itemCount, int itemSize, int originX, int originY, int viewWidth, int viewHeight, bool isVertical, int columnCount)
    {
        OriginX = originX;
        OriginY = originY;
        ItemSize = itemSize;
        ItemCount = itemCount;
        ViewWidth = viewWidth;
        ViewHeight = viewHeight;
        IsVertical = isVertical;
        ColumnCount = columnCount;
        MathTables.LogStatus("nItem= " + itemCount + " ITEMSIZE= " + itemSize + " heghit= " + viewHeight);
        if (isVertical)
        {
            // Rounds rows up, e.g. 7 items in 3 columns give 3 rows; with ItemSize 100 and a view
            // height of 250 the limit is 50. columnCount is a divisor here, so it must be nonzero
            // in vertical mode.
            int rows = itemCount / columnCount;
            if (itemCount % columnCount != 0)
            {
                rows++;
            }
            MaxVerticalPosition = rows * itemSize - viewHeight;
        }
        else
        {
            // In horizontal mode columnCount serves as the item count along the row.
            MaxHorizontalPosition = columnCount * itemSize - viewWidth;
        }
        // Both limits are floored at zero, so content smaller than the view never scrolls.
        if (MaxVerticalPosition < 0)
        {
            MaxVerticalPosition = 0;
        }
        if (MaxHorizontalPosition < 0)
        {
            MaxHorizontalPosition = 0;
        }
    }

    /// <summary>
    /// When trackSelection is true, the vertical index follows the pointer during the drag instead
    /// of being cleared by movement.
    /// </summary>
    public SessionState StepScrollWithFlag(bool trackSelection)
    {
        if (IsVertical)
        {
            return UpdateVertical(trackSelection);
        }
        return UpdateHorizontal();
    }

    public static ScrollController GetSharedInstance()
    {
        if (Instance == null)
        {
            Instance = new ScrollController();
        }
        return Instance;
    }

    /// <summary>
    /// Vertical counterpart of UpdateHorizontal, using GameState.pointerY; in grids the index is
    /// row * ColumnCount + column, e.g. row 2 and column 1 with 3 columns give 7.
    /// </summary>
    private SessionState UpdateVertical(bool trackSelection)
    {
        int x = OriginX;
        int y = OriginY;
        int width = ViewWidth;
        int height = ViewHeight;
        if (GameState.IsPointerHeld)
        {
            if (!IsDragging && GameState.IsPointerInRect(x, y, width, height))
            {
                for (int i = 0; i < pointerHistory.Length; i++)
                {
                    pointerHistory[i] = GameState.pointerY;
                }
                pointerDownFirst = GameState.pointerY;
                IsDragging = true;
                if (!trackSelection)
                {
                    TargetIndex = -1;
                }
                WasFlinging = flingSpeed != 0;
                flingSpeed = 0;
            }
            else if (IsDragging)
            {
                pointerDownTime++;
                if (pointerDownTime > 5 && pointerDownFirst == GameState.pointerY && !WasFlinging)
                {
                    pointerDownFirst = -1000;
                    if (ColumnCount > 1)
                    {
                        int row = (VerticalPosition + GameState.pointerY - y) / ItemSize;
                        int column = (HorizontalPosition + GameState.pointerX - x) / ItemSize;
                        TargetIndex = row * ColumnCount + column;
                    }
                    else
                    {
                        TargetIndex = (VerticalPosition + GameState.pointerY - y) / ItemSize;
                    }
                }
                int delta = GameState.pointerY - pointerHistory[0];
                if (!trackSelection)
                {
                    if (delta != 0 && TargetIndex != -1)
                    {
                        TargetIndex = -1;
                    }
                }
                else
                {
                    // This path always uses the single-column formula, whatever ColumnCount is.
                    TargetIndex = (VerticalPosition + GameState.pointerY - y) / ItemSize;
                }
                for (int i = pointerHistory.Length - 1; i > 0; i--)
                {
                    pointerHistory[i] = pointerHistory[i - 1];
                }
                pointerHistory[0] = GameState.pointerY;
                VerticalPosition -= delta;
                if (VerticalPosition < 0)
                {
                    VerticalPosition = 0;
                }
                if (VerticalPosition > MaxVerticalPosition)
                {
                    VerticalPosition = MaxVerticalPosition;
                }
                if (VerticalTarget < 0 || VerticalTarget > MaxVerticalPosition)
                {
                    delta /= 2;
                }
                VerticalTarget -= delta;
            }
        }
        bool selected = false;
        if (GameState.IsPointerReleased && IsDragging)
        {
            int releaseDelta = GameState.pointerY - pointerHistory[0];
            GameState.IsPointerReleased = false;
            if (MathTables.AbsoluteMagnitude(releaseDelta) < 20 && MathTables.AbsoluteMagnitude(GameState.pointerY - pointerDownFirst) < 20 && !WasFlinging)
            {
                flingSpeed = 0;
                VerticalPosition = Mathf.Clamp(VerticalTarget, 0, MaxVerticalPosition);
                pointerDownFirst = -1000;
                if (ColumnCount > 1)
                {
                    int row = (VerticalPosition + GameState.pointerY - y) / ItemSize;
                    int column = (HorizontalPosition + GameState.pointerX - x) / ItemSize;
                    TargetIndex = row * ColumnCount + column;
                }
                else
                {
                    TargetIndex = (VerticalPosition + GameState.pointerY - y) / ItemSize;
                }
                pointerDownTime = 0;
                selected = true;
            }
            else if (TargetIndex != -1 && pointerDownTime > 5)
            {
                pointerDownTime = 0;
                selected = true;
            }
            else if ((TargetIndex == -1 && !WasFlinging) || (trackSelection && TargetIndex != -1 && !WasFlinging))
            {
                if (VerticalTarget < 0)
                {
                    VerticalPosition = 0;
                }
                else if (VerticalTarget > MaxVerticalPosition)
                {
                    VerticalPosition = MaxVerticalPosition;
                }
                else
                {
                    int swipe = GameState.pointerY - pointerHistory[0] + (pointerHistory[0] - pointerHistory[1]) + (pointerHistory[1] - pointerHistory[2]);
                    swipe = ((swipe > 10) ? 10 : ((swipe < -10) ? (-10) : 0));
                    flingSpeed = -swipe * 100;
                }
            }
            IsDragging = false;
            pointerDownTime = 0;
            GameState.IsPointerReleased = false;
        }
        return new SessionState
        {
            CurrentIndex = TargetIndex,
            IsReady = selected,
            IsActive = IsDragging
        };
    }

    public static ScrollController GetDefaultInstance()
    {
        if (Instance == null)
        {
            Instance = new ScrollController();
        }
        return Instance;
    }

    public static ScrollController GetCachedInstance()
    {
        if (Instance == null)
        {
            Instance = new ScrollController();
        }
        return Instance;
    }

    /// <summary>
    /// Centers the item at offset target: with a view of 300 and ItemSize 100, a target of 500
    /// becomes 400 after clamping. Only the position is set, so ApplySmoothFling then eases the
    /// target over to it.
    /// </summary>
    public void SetScrollOffset(int target)
    {
        if (IsVertical)
        {
            target -= (ViewHeight - ItemSize) / 2;
            VerticalPosition = target;
            if (VerticalPosition < 0)
            {
                VerticalPosition = 0;
            }
            if (VerticalPosition > MaxVerticalPosition)
            {
                VerticalPosition = MaxVerticalPosition;
            }
        }
        else
        {
            target -= (ViewWidth - ItemSize) / 2;
            HorizontalPosition = target;
            if (HorizontalPosition < 0)
            {
                HorizontalPosition = 0;
            }
            if (HorizontalPosition > MaxHorizontalPosition)
            {
                HorizontalPosition = MaxHorizontalPosition;
            }
        }
    }
}
