/*
 * Gives a rectangular map region a clickable caption and reacts when that caption is chosen. The
 * constructor stores the bounds and checks the current map key, the player's class id and the
 * silent and static flags. From these it decides whether to build a label, where to place it and
 * which command id, 1 or 2, the label's callback carries. It then registers the label and adds the
 * region to TileMapRenderer.PlayerItems. Notify later receives that command id: it either walks
 * the player to the region or sends the focused target or item.
 */
using UnityEngine;
public class MovingActor : IValueNotifier
{
    public short LeftBound; // StartX
    public short TopBound; // StartY
    public short RightBound; // EndX
    public short BottomBound; // EndY
    public bool IsStatic;
    public bool IsSilent;
    /// <summary>
    /// Stays null when the constructor returns without building a label.
    /// </summary>
    public MenuItem Body;

    // Methods

    public void Notify(int commandId, object payload)
    {
        switch (commandId)
        {
            // Aims at the horizontal middle and the bottom edge, or at the vertical middle when
            // the region is more than 24 tall; e.g. bounds 100,40,140,100 give (120,70), while
            // 100,80,140,100 give (120,100).
            case 1:
                int num = (this.LeftBound + this.RightBound) / 2;
                int num2 = this.BottomBound;
                if (this.BottomBound > this.TopBound + 24)
                {
                    num2 = (this.TopBound + this.BottomBound) / 2;
                }
                Level.GetInstance().InteractionMode = 0;
                Player.GetMyPlayer().MoveTarget = new Viewport(num, num2);
                // Must follow the MoveTarget assignment because it reads MoveTarget.X; the result
                // is 1 when the player is at or left of the target, -1 otherwise.
                Player.GetMyPlayer().FacingDirection = (Player.GetMyPlayer().PosX - Player.GetMyPlayer().MoveTarget.X <= 0) ? 1 : (-1);
                GameClient3.GetInstance().SendCharacterMove();
                break;
            case 2:
                Level.GetInstance().InteractionMode = 0;
                // A focused target takes precedence over a focused item; both branches send the
                // current move before the focus request and mark the player as waiting.
                if (Player.GetMyPlayer().GetFocusedTarget() != null)
                {
                    GameClient3.GetInstance().SendCharacterMove();
                    TextBanner.ShowDefaultPinned();
                    GameClient3.GetInstance().SendFocusedTarget();
                    Player.IsWaitingResponse = true;
                }
                else if (Player.GetMyPlayer().GetFocusedItem() != null)
                {
                    GameClient3.GetInstance().SendCharacterMove();
                    GameClient3.GetInstance().SendFocusedItem();
                    // Only the item branch locks the player, and it clears selection and focus
                    // only after both sends.
                    Player.GetMyPlayer().IsLocked = true;
                    Player.IsWaitingResponse = true;
                    GameState.ClearSelection();
                    GameState.ResetFocus();
                    TextBanner.ShowDefaultPinned();
                }
                else
                {
                    // With nothing focused, walks to the bottom centre with no height check and
                    // stores command 2 for this actor as ArrivalAction.
                    int num3 = ((int)this.LeftBound + (int)this.RightBound) / 2;
                    int num4 = (int)this.BottomBound;
                    Player.GetMyPlayer().MoveTarget = new Viewport(num3, num4);
                    Player.GetMyPlayer().FacingDirection = (Player.GetMyPlayer().PosX - Player.GetMyPlayer().MoveTarget.X <= 0) ? 1 : (-1);
                    Player.GetMyPlayer().ArrivalAction = new MenuButton(null, this, 2, null);
                }
                break;
        }
    }

    public MovingActor(short leftBound, short topBound, short rightBound, short bottomBound, bool isStatic, bool isSilent, string caption)
    {
        this.LeftBound = leftBound;
        this.TopBound = topBound;
        this.RightBound = rightBound;
        this.BottomBound = bottomBound;
        caption = MathTables.EchoBack(caption);
        this.IsStatic = isStatic;
        this.IsSilent = isSilent;
        // When the key is 21, 22 or 23 and LeftBound lies within 0..24, nothing below runs: no
        // label and no PlayerItems entry.
        if ((TileMapRenderer.CurrentKey != 21 && TileMapRenderer.CurrentKey != 22 && TileMapRenderer.CurrentKey != 23) || (this.LeftBound < 0 || this.LeftBound > 24))
        {
            // Becomes true for key 0 with class id not 0, key 7 with class id not 1, or key 14
            // with class id not 2.
            bool flag;
            if ((TileMapRenderer.CurrentKey != 0 || Player.GetMyPlayer().ClassId == 0) && (TileMapRenderer.CurrentKey != 7 || Player.GetMyPlayer().ClassId == 1))
            {
                if (TileMapRenderer.CurrentKey == 14)
                {
                    flag = (Player.GetMyPlayer().ClassId != 2);
                }
                else
                {
                    flag = false;
                }
            }
            else
            {
                flag = true;
            }
            // A label is built unless both flag and IsSilent hold.
            if (!flag || !this.IsSilent)
            {
                if (TileMapRenderer.IsFireKey() || TileMapRenderer.CurrentKey == 47)
                {
                    // On fire keys, a TopBound above 150 returns with no label and no
                    // registration.
                    if ((int)this.TopBound > 150 && TileMapRenderer.IsFireKey())
                    {
                        return;
                    }
                    // Centred label sits 48 above the bottom when LeftBound <= 100, else 24 above;
                    // e.g. bounds 80,0,120,200 give (100,152).
                    this.Body = new MenuItem(caption, (int)this.LeftBound + ((int)this.RightBound - (int)this.LeftBound) / 2, (int)this.BottomBound - (((int)this.LeftBound <= 100) ? 48 : 24));
                    this.Body.Callback = new MenuButton(null, this, 1, this);
                    this.Body.CanInteract = true;
                    this.Body.IsVisible = false;
                    MenuItem.RegisterOnce(this.Body);
                    TileMapRenderer.PlayerItems.Add(this);
                    return;
                }
                // A region that is neither static nor silent gets a label 24 above its top-left
                // corner, with command 1.
                if (!this.IsStatic && !this.IsSilent)
                {
                    this.Body = new MenuItem(caption, (int)this.LeftBound, (int)this.TopBound - 24);
                    this.Body.Callback = new MenuButton(null, this, 1, this);
                    this.Body.CanInteract = true;
                    this.Body.IsVisible = false;
                    MenuItem.RegisterOnce(this.Body);
                }
                else
                {
                    // Static or silent regions use command 2; a TopBound of 0 makes the y offset
                    // -32, putting the label at 32.
                    if (TileMapRenderer.IsSkillKey())
                    {
                        this.Body = new MenuItem(caption, (int)this.LeftBound, (int)this.TopBound - 16);
                    }
                    else
                    {
                        int x = (int)this.LeftBound + ((int)this.RightBound - (int)this.LeftBound) / 2;
                        this.Body = new MenuItem(caption, x, (int)this.TopBound - (((int)this.TopBound == 0) ? -32 : 16));
                    }
                    this.Body.Callback = new MenuButton(null, this, 2, this);
                    this.Body.CanInteract = true;
                    this.Body.IsVisible = false;
                    MenuItem.RegisterOnce(this.Body);
                }
                // The fire path added the actor to PlayerItems before its own return.
                TileMapRenderer.PlayerItems.Add(this);
                return;
            }
        }
    }
}
