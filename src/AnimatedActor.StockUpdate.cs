/*
 * Runs each frame for a stock-holding object. A wall-clock countdown in Stamina falls by one per
 * elapsed second and stops at zero. When it reaches zero below MaxCount, or while IsComplete, it
 * sets IsBlinking, and 20 frames later one call goes to GameClient3. The popup is laid out only
 * when ShowMessage is set, but its last line is refreshed every frame. While IsMoving, one item
 * drops per frame until CurrentCount reaches MinCount, which reopens the popup.
 */
using System;
using UnityEngine;

public partial class AnimatedActor : AnimatedSprite, IValueNotifier
{
    public override void Update()
    {
        this.Dialog.IsVisible = AnimatedActor.Highlighted;
        this.CurrentTick = GameHelper.CurrentUnixMillis();
        // Elapsed milliseconds are compared and LastTick jumps to now, so each frame consumes at
        // most one second: a 3500 ms stall still lowers Stamina by only 1.
        if (this.CurrentTick - this.LastTick >= 1000L)
        {
            this.Stamina--;
            this.LastTick = this.CurrentTick;
            if (this.Stamina < 0)
            {
                this.Stamina = 0;
            }
        }
        if (!this.IsComplete)
        {
            if (this.CurrentCount < this.MaxCount && this.Stamina == 0)
            {
                this.IsBlinking = true;
            }
        }
        else if (this.Stamina == 0)
        {
            // Clearing IsComplete makes this branch fire once per countdown rather than every
            // frame at zero.
            this.IsComplete = false;
            this.IsBlinking = true;
        }
        if (this.IsBlinking)
        {
            this.timerTicks++;
            // This counts frames, not time, so the call follows 20 Update calls after blinking
            // starts, and timerTicks is reset for the next round.
            if (this.timerTicks == 20)
            {
                this.timerTicks = 0;
                this.IsBlinking = false;
                GameClient3.GetInstance().CLGBOIPLFAN(2);
            }
        }
        // Integer division picks how many offset slots are filled: 10 offsets with 3 of 8 items
        // gives 30 / 8 = 3.
        this.Progress = ((this.OffsetsX == null) ? 0 : (this.OffsetsX.Length * this.CurrentCount / this.MaxCount));
        if (this.ShowMessage)
        {
            this.ShowMessage = false;
            if (this.Stamina >= 0 && this.CurrentCount < this.MaxCount || (this.Stamina >= 0 && this.IsComplete) || this.IsMoving)
            {
                this.Dialog.LayoutSubmenu(new string[]
                {
                    (!this.IsComplete) ? (this.CurrentCount.ToString() + "/" + this.MaxCount.ToString()) : GameCommandMenu.MaxCountText,
                    TextTimeHelpers.FormatClockTimeA(this.Stamina)
                }, this.PosX, this.PosY - 20 - SpriteCache.HeaderTable[this.Level][4]);
            }
            else if (this.CurrentCount == this.MaxCount && !this.IsComplete)
            {
                this.Dialog.LayoutSubmenu(new string[]
                {
                    GameCommandMenu.ProgressCaption,
                    this.CurrentCount.ToString() + "/" + this.MaxCount.ToString()
                }, this.PosX, this.PosY - 20 - SpriteCache.HeaderTable[this.Level][4]);
            }
        }
        if (this.Stamina >= 0 && this.CurrentCount < this.MaxCount || (this.Stamina >= 0 && this.IsComplete))
        {
            // Only the final line is overwritten, so the time stays current between full layouts.
            this.Dialog.Lines[this.Dialog.Lines.Length - 1] = TextTimeHelpers.FormatClockTimeA(this.Stamina);
        }
        if (this.IsMoving)
        {
            this.Dialog.IsVisible = false;
            // The index CurrentCount - 1 is read before the decrement, placing the burst at the
            // top item, so CurrentCount must be at least 1 here.
            Creep.SpawnPositionedBurstSimple(98, this.PosX + this.OffsetsX[this.CurrentCount - 1] - SpriteCache.HeaderTable[this.Level][3] / 2, this.PosY + this.OffsetsY[this.CurrentCount - 1] - SpriteCache.HeaderTable[this.Level][4], 1);
            this.CurrentCount--;
            if (GameState.FrameCount % 2 == 0)
            {
                SettingsMenu.GetInstance().PlayStillSound();
            }
            if (this.CurrentCount == this.MinCount)
            {
                this.Dialog.IsVisible = true;
                this.ShowMessage = true;
                this.IsMoving = false;
            }
        }
        base.Update();
    }

    /// <summary>
    /// Reacts only to action id 0 and ignores data; the next method does the same for id 1 through
    /// GetInstance2.
    /// </summary>
    public void OnStateZeroChanged(int actionId, object data)
    {
        if (actionId == 0)
        {
            GameClient3.GetInstance().PHMLEANBALC(1);
        }
    }

    public void OnStateOneChanged(int actionId, object data)
    {
        if (actionId == 1)
        {
            GameClient3.GetInstance2().PHMLEANBALC(1);
        }
    }
}
