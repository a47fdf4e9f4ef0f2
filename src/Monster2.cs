/*
 * Drives a boss monster through a numbered state machine and draws it each frame. UpdateBehavior
 * does nothing in state 0; otherwise it first runs FindGround, which sets startX for the shadow,
 * then dispatches on CurrentState. State 1 and state 2 play idle frames while easing toward
 * targetX and baseY. State 3 plays a multi-target attack armed by the three-argument LockOnPlayer,
 * state 5 walks to a point set by SetKnockTarget, and state 6 falls with growing speed until it
 * reaches HomeY and hands over to state 5. ApplyPattern steps a frame table and writes
 * currentFrame, which DrawBackground reads to draw the sprite, the split health bar and the
 * spreading hit animations.
 */
using System;

public class Monster2 : Monster, IScreenRegion {
    /// <summary>
    /// Shared by every instance, and replaced each time any instance runs LoadSprite.
    /// </summary>
    public static SpriteSet notice;

    /// <summary>
    /// ApplyPattern advances one entry per update, so each sprite frame repeats for as many updates
    /// as its value appears here: six for each idle frame.
    /// </summary>
    public int[] idleFrames = new int[]{
        0,
        0,
        0,
        0,
        0,
        0,
        1,
        1,
        1,
        1,
        1,
        1
    };
    public int[] walkFrames = new int[]{
        0,
        0,
        0,
        2,
        2,
        2,
        3,
        3,
        3,
        4,
        4,
        4
    };
    /// <summary>
    /// Twelve entries: MoveAlongPattern deals damage when frameIndex is 8 and returns to state 2
    /// once frameIndex reaches 11.
    /// </summary>
    public int[] attackFrames = new int[]{
        0,
        0,
        0,
        4,
        4,
        4,
        5,
        5,
        5,
        6,
        6,
        6
    };
    /// <summary>
    /// Seventeen entries: damage lands at index 8 and the cast ends once frameIndex reaches 16.
    /// </summary>
    public int[] castFrames = new int[]{
        0,
        0,
        0,
        7,
        7,
        7,
        8,
        8,
        8,
        9,
        9,
        9,
        10,
        10,
        10,
        11,
        11
    };
    public int[] hopFrames = new int[]{
        1,
        1,
        7,
        7
    };
    public int targetX;
    public int baseY;
    public bool isVisible;
    public bool isLocked;
    private Monster linkedMonster;
    public int startX;
    /// <summary>
    /// Holds a Y coordinate rather than a speed: FindGround moves it down in 24-pixel steps while
    /// probing for ground.
    /// </summary>
    public int fallSpeed;
    private bool isDropping;
    private int dropSteps;
    private int frameIndex;
    private int currentFrame;
    private bool isPaused;
    private sbyte[] directions = new sbyte[]{
        -1,
        1
    };
    private int attackTimer;
    private int drawOffset;
    private int attackCount;
    public int damage;
    private Player lastAttacker;
    private bool isBusy;
    private bool isSleeping;
    private int sleepTimer;
    public bool isAttacking;
    private int effectStep;
    private int effectTimer;
    /// <summary>
    /// attackTargets and attackDamages are parallel: the target at an index takes the damage at the
    /// same index, so damages must be at least as long as targets.
    /// </summary>
    private Player[] attackTargets;
    private int[] attackDamages;
    private sbyte attackType;
    private bool showEffect;
    public bool showShadow = true;
    public Player spawnPoint;
    public bool isPrimed;
    public Monster followTarget;
    public int stateTimer;
    public bool isSuspended;
    public bool isCharging;
    public bool isFacingLeft = true;

    /// <summary>
    /// Both textures load once, when the class is first used, and are shared by all instances.
    /// </summary>
    public static PixelImage shadowTexture = GameState.LoadImage("/mainImage/shadowBig.png");
    public static PixelImage hpBarTexture = GameState.LoadImage("/mainImage/myTexture2dmobHP.png");

    public Monster2(int id, short x, short y, int typeIndex, long hp, long maxHp, int level) {
        this.Uid = id;
        // The spawn X is shifted 20 pixels right; targetX and baseY start at the spawn point so
        // the easing in the idle states holds the monster still.
        this.HomeX = this.PosX = x + 20;
        this.HomeY = y;
        this.PosY = y;
        this.targetX = this.PosX;
        this.baseY = this.PosY;
        this.MaxHp = maxHp;
        this.CurrentHp = hp;
        this.TypeIndex = typeIndex;
        this.HealthBarMaxWidth = 100;
        this.Layer = 6;
        this.HealthBarWidth = this.HealthBarMaxWidth;
        this.UpdateHealthBar();
        this.LoadSprite();
        this.CurrentState = 2;
    }

    public void LoadSprite() {
        // The path puts UiPainter.Scale into the data folder, while the image path does not
        // include it.
        notice = null;
        notice = new SpriteSet();
        String path = "/x" + UiPainter.Scale + "/effectdata/" + 108 + "/data";
        try {
            notice.LoadFile2(path);
            notice.Image = GameState.LoadImage("/effectdata/" + 108 + "/img.png");
        } catch (Exception) {
            GameClient3.GetInstance().RequestMonsterSprite(this.TypeIndex);
        }
        // These sizes later set the contact distance in the chase methods and how far above PosY
        // the health bar sits.
        this.HalfWidth = notice.Width;
        this.HalfHeight = notice.Height;
    }

    public override void DrawBackground(UiPainter painter) {
        if (notice == null) {
            return;
        }
        if (this.IsRenderDisabled) {
            return;
        }
        // A removed monster draws only its sprite or its control slot at DrawOffsetY and
        // DrawAlpha, with no shadow, health bar or effects.
        if (this.IsRemoved) {
            if (!this.IsControlled) {
                notice.DrawBackLayer(painter, this.currentFrame, this.DrawOffsetY, this.DrawAlpha, this.FacingDirection == 1 ? 0 : 1, 2);
            } else {
                SpriteCache.DrawSlot(painter, (int) this.ControlPower, this.DrawOffsetY, this.DrawAlpha, this.FacingDirection != 1 ? 2 : 0, UiPainter.AnchorBottom | UiPainter.AnchorLeft);
            }
            return;
        }
        if (this.showShadow) {
            if (this.CurrentState != 0) {
                this.DrawShadow(painter);
            }
        }
        // The vertical offset is undone right after the sprite so the health bar and shadow use
        // unshifted coordinates.
        painter.OffsetBy(0, GameState.PaintOffsetY);
        if (!this.IsControlled) {
            notice.DrawBackLayer(painter, this.currentFrame, this.PosX, this.PosY + this.drawOffset, this.FacingDirection == 1 ? 0 : 1, 2);
        } else {
            SpriteCache.DrawSlot(painter, (int) this.ControlPower, this.PosX, this.PosY + this.drawOffset - 9, this.FacingDirection != 1 ? 2 : 0, UiPainter.AnchorBottom | UiPainter.AnchorLeft);
        }
        painter.OffsetBy(0, -GameState.PaintOffsetY);
        Int32 halfBar = UiPainter.GetAssetMode(this.Icon);
        Int32 barHeight = UiPainter.GetAssetFlag(this.Icon);
        Int32 leftWidth = halfBar;
        Int32 rightWidth = halfBar;
        Int32 barX = this.PosX - halfBar;
        Int32 barY = this.PosY - this.HalfHeight - 5;
        // Each half of the bar is halfBar wide. Example with halfBar 30: at HealthPercent 70,
        // filledWidth is 42, so the left half draws 30 and the right half 12. At 40, filledWidth
        // is 24, so the left half draws 24 and the right half 0.
        Int32 filledWidth = (halfBar * 2 * this.HealthPercent) / 100;
        if (filledWidth > leftWidth) {
            rightWidth = filledWidth - leftWidth;
            if (rightWidth <= 0) {
                rightWidth = 0;
            }
        } else {
            leftWidth = filledWidth;
            rightWidth = 0;
        }
        // The two background pieces are drawn first so the filled slices of Icon sit on top of
        // them.
        painter.DrawTexture(global::Level.HealthBarBackground, barX, barY, UiPainter.FlagTint | UiPainter.FlagFlipX);
        painter.DrawTexture(global::Level.HealthBarBackground, barX + halfBar, barY, UiPainter.FlagTint | UiPainter.FlagFlipX);
        painter.RenderTexture(this.Icon, 0, 0, leftWidth, barHeight, 0, barX, barY, UiPainter.FlagTint | UiPainter.FlagFlipX);
        painter.RenderTexture(this.Icon, 0, 0, rightWidth, barHeight, 0, barX + halfBar, barY, UiPainter.FlagTint | UiPainter.FlagFlipX);
        // Each draw moves the paired animations 50 pixels further apart on either side. After 50
        // draws effectStep returns to 0 and the effect stops. An attackType of 2 picks the other
        // animation id.
        if (this.showEffect) {
            this.effectStep++;
            EntityDispatcher.InsertEntityFront(new AnimationPlayer(this.attackType != 2 ? 22 : 19, this.PosX + this.effectStep * 50, this.PosY + 25, 2, 1, -1));
            EntityDispatcher.InsertEntityFront(new AnimationPlayer(this.attackType != 2 ? 22 : 19, this.PosX - this.effectStep * 50, this.PosY + 25, 2, 1, -1));
            if (this.effectStep == 50) {
                this.effectStep = 0;
                this.showEffect = false;
            }
        }
    }

    public override void ClearControl() {
        this.IsControlled = false;
    }

    /// <summary>
    /// While IsControlled is set, DrawBackground draws slot ControlPower through SpriteCache
    /// instead of the sprite frame.
    /// </summary>
    public override void ApplyControl(Int16 id) {
        this.IsControlled = true;
        this.ControlPower = id;
    }

    public override void UpdateBehavior() {
        // In state 0 this returns before FindGround, so a state-0 monster neither moves nor
        // updates its shadow position.
        if (!this.HasSpriteData()) {
            return;
        }
        this.FindGround();
        switch (this.CurrentState) {
        case 0:
        case 1:
            this.UpdateIdle();
            break;
        case 2:
            this.UpdateStanding();
            break;
        case 3:
            this.MoveAlongPattern();
            break;
        case 4:
            break;
        case 5:
            this.SubState = 0;
            this.TryAttack();
            break;
        case 6:
            this.SubState = 0;
            // StateTimer serves as the fall speed, growing by one each update: after 4 updates the
            // monster has fallen 1+2+3+4 = 10 pixels. It is clamped at HomeY and then walks to
            // targetX in state 5.
            this.StateTimer++;
            this.PosY += this.StateTimer;
            if (this.PosY >= this.HomeY) {
                this.PosY = this.HomeY;
                this.StateTimer = 0;
                this.CurrentState = 5;
            }
            break;
        case 7:
            this.UpdateDead();
            break;
        }
    }

    public void LockOnPlayer(Player player) {
        this.isFacingLeft = true;
        this.followTarget = null;
        this.TargetPlayer = player;
        this.StateTimer = 0;
        this.MoveSpeed = 0;
        this.CurrentState = 3;
        this.frameIndex = 0;
        // If the player is within twice HalfWidth and twice HalfHeight, the monster snaps to one
        // HalfWidth beside the player and PathTimer becomes 0; otherwise PathTimer is 1. Example:
        // HalfWidth 40 and a player 60 pixels to the right gives PosX = player X − 40.
        this.FacingDirection = player.PosX > this.PosX ? 1 : -1;
        Int32 targetPosX = player.PosX;
        Int32 targetPosY = player.PosY;
        if (MathTables.AbsoluteMagnitude(targetPosX - this.PosX) < this.HalfWidth * 2 && MathTables.AbsoluteMagnitude(targetPosY - this.PosY) < this.HalfHeight * 2) {
            if (this.PosX < targetPosX) {
                this.PosX = targetPosX - this.HalfWidth;
            } else {
                this.PosX = targetPosX + this.HalfWidth;
            }
            this.PathTimer = 0;
            return;
        }
        this.PathTimer = 1;
    }

    public void StartChaseMonster(Monster target) {
        this.followTarget = target;
        this.isFacingLeft = true;
        this.TargetPlayer = null;
        this.StateTimer = 0;
        this.MoveSpeed = 0;
        this.CurrentState = 3;
        this.frameIndex = 0;
        // Same contact rule as LockOnPlayer, measured against the monster's PosX and PosY.
        this.FacingDirection = target.PosX > this.PosX ? 1 : -1;
        Int32 targetPosX = target.PosX;
        Int32 targetPosY = target.PosY;
        if (MathTables.AbsoluteMagnitude(targetPosX - this.PosX) < this.HalfWidth * 2 && MathTables.AbsoluteMagnitude(targetPosY - this.PosY) < this.HalfHeight * 2) {
            if (this.PosX < targetPosX) {
                this.PosX = targetPosX - this.HalfWidth;
            } else {
                this.PosX = targetPosX + this.HalfWidth;
            }
            this.PathTimer = 0;
            return;
        }
        this.PathTimer = 1;
    }

    public void MoveAlongPattern() {
        if (this.attackType == 3) {
            // The end check runs before ApplyPattern, so the update that ends the attack also
            // wraps frameIndex to 0. The next attack starts from the beginning as well, since
            // the three-argument LockOnPlayer resets frameIndex to 0.
            if (this.frameIndex == this.attackFrames.Length - 1) {
                this.CurrentState = 2;
            }
            // Reads attackTargets[0], so this needs at least one target.
            this.FacingDirection = this.PosX < this.attackTargets[0].PosX ? 1 : -1;
            this.ApplyPattern(this.attackFrames);
            // Closes a quarter of the remaining gap to the first target each update. Copying PosX
            // into targetX keeps state 2 from easing the monster back afterwards.
            this.PosX += (this.attackTargets[0].PosX - this.PosX) / 4;
            this.PosY += (this.attackTargets[0].PosY - this.PosY) / 4;
            this.targetX = this.PosX;
            // frameIndex passes 8 once per run through the table, so each target takes its damage
            // and burst once per attack.
            if (this.frameIndex == 8) {
                Int32 targetIndex = 0;
                while (targetIndex < this.attackTargets.Length) {
                    this.attackTargets[targetIndex].IOPKDEKAENJ(this.attackDamages[targetIndex], 0, false, false);
                    Creep.SpawnPositionedBurstSimple(102, this.attackTargets[targetIndex].PosX, this.attackTargets[targetIndex].PosY, 1);
                    targetIndex++;
                }
            }
        }
        // Any attackType other than 3 or 4 makes state 3 do nothing.
        if (this.attackType != 4) {
            return;
        }
        if (this.frameIndex == this.castFrames.Length - 1) {
            this.CurrentState = 2;
        }
        this.FacingDirection = this.PosX < this.attackTargets[0].PosX ? 1 : -1;
        this.ApplyPattern(this.castFrames);
        if (this.frameIndex == 8) {
            for (Int32 targetIndex = 0; targetIndex < this.attackTargets.Length; targetIndex++) {
                this.attackTargets[targetIndex].IOPKDEKAENJ(this.attackDamages[targetIndex], 0, false, false);
                Creep.SpawnPositionedBurstSimple(102, this.attackTargets[targetIndex].PosX, this.attackTargets[targetIndex].PosY, 1);
            }
        }
    }

    public void LockOnPlayer(Player[] targets, Int32[] damages, SByte type) {
        this.attackTargets = targets;
        this.attackDamages = damages;
        this.attackType = type;
        this.CurrentState = 3;
        this.frameIndex = 0;
    }

    public void ApplyPattern(Int32[] frames) {
        // The index advances before it is read, and wraps to 0 after the last entry. Example with
        // 12 entries: index 11 becomes 12, which is past the end, so it resets to 0 and frames[0]
        // is shown.
        this.frameIndex++;
        if (this.frameIndex > frames.Length - 1) {
            this.frameIndex = 0;
        }
        this.currentFrame = frames[this.frameIndex];
    }

    public void ClearBurning() {
        this.isSuspended = false;
    }

    public void Reset() {
        if (this.CurrentState == 5) {
            this.CurrentState = 2;
            this.StateTimer = 0;
            this.MoveSpeed = 0;
            this.PathTimer = 0;
            // This sets the field stateTimer, which is separate from the inherited StateTimer
            // reset just above.
            this.stateTimer = 50;
        }
    }

    public void DrawEffectOverlay() {
    }

    public void EnterDying() {
    }

    public void ResetStun() {
        this.isCharging = false;
    }

    public void ClearFireId() {
        if (this.StatusEffectId != 0) {
            this.StatusEffectId = 0;
        }
    }

    public void TryAttack() {
        this.ApplyPattern(this.walkFrames);
        // Moves 2 pixels per update and pins Y to baseY. Example: from PosX 100 with targetX 105
        // it goes 102, 104, 106; the gap is then 1, so it snaps to 105 and returns to state 2.
        this.PosX += this.PosX >= this.targetX ? -2 : 2;
        this.PosY = this.baseY;
        this.FacingDirection = this.PosX >= this.targetX ? -1 : 1;
        if (MathTables.AbsoluteMagnitude(this.PosX - this.targetX) > 1) {
            return;
        }
        this.PosX = this.targetX;
        this.CurrentState = 2;
    }

    public void SetKnockTarget(Int16 x) {
        // Entering state 5 makes TryAttack walk the monster to this X on later updates.
        this.targetX = x;
        this.CurrentState = 5;
    }

    public void Reinitialize() {
        this.CurrentHp = 0L;
        this.isPrimed = true;
        this.CurrentHp = 0L;
        // With HP at zero, state 1 replays the idle frames with particles, and MoveSpeed is set
        // opposite to the facing direction.
        this.CurrentState = 1;
        this.StateTimer = -3;
        this.MoveSpeed = -this.FacingDirection;
        this.PathTimer = 0;
    }

    public Boolean IsInView() {
        // Visible only inside the camera rectangle from the Level fields, with 30 extra pixels
        // allowed below it; state 0 is never visible.
        if (this.PosX < global::Level.CameraX) {
            return false;
        }
        if (this.PosX > global::Level.CameraX + global::Level.ViewWidth) {
            return false;
        }
        if (this.PosY < global::Level.CameraY) {
            return false;
        }
        if (this.PosY > global::Level.CameraY + global::Level.ViewHeight + 30) {
            return false;
        }
        if (this.CurrentState == 0) {
            return false;
        }
        return true;
    }

    public Boolean CanFire() {
        if (this.IsEnraged || this.OverlayLevel > 0) {
            return true;
        }
        return false;
    }

    public Boolean HasSpriteData() {
        if (this.CurrentState == 0) {
            return false;
        }
        return true;
    }

    public Boolean IsEnabled() {
        return this.CurrentState == 0 || this.CurrentState == 1;
    }

    public static Boolean IsRegistered(String key) {
        // A linear scan that casts each registered entry to String and compares it with Equals.
        for (Int32 i = 0; i < Monster.RegisteredKeys.ItemCount(); i++) {
            if (((String) Monster.RegisteredKeys.GetItem(i)).Equals(key)) {
                return true;
            }
        }
        return false;
    }

    public int GetFlashColor() {
        return 16711680;
    }

    public int GetWidth() {
        return this.PosX;
    }

    public int GetX() {
        return 40;
    }

    public int GetY() {
        return 40;
    }

    public int GetHeight() {
        return this.PosY - 40;
    }

    private void UpdateIdle() {
        this.ApplyPattern(this.idleFrames);
        if (GameState.FrameCount % 5 == 0) {
            // With GetX and GetY at 40 and GetHeight at PosY − 40, the bounds passed are PosX−20
            // to PosX+20 and PosY−20 to PosY. A burst is spawned every fifth value of
            // GameState.FrameCount.
            Creep.SpawnPositionedBurstSimple(167, MathTables.RandomStepTowards(this.PosX - this.GetX() / 2, this.PosX + this.GetX() / 2), MathTables.RandomStepTowards(this.GetHeight() + this.GetY() / 2, this.GetHeight() + this.GetY()), 1);
        }
        if (this.PosX != this.targetX || this.PosY != this.baseY) {
            // Integer division by 4 moves a quarter of the gap, so a remaining gap of 3 pixels or
            // less stays unchanged: a gap of 10 becomes 8, 6, 5, 4, 3, then stops.
            this.PosX += (this.targetX - this.PosX) / 4;
            this.PosY += (this.baseY - this.PosY) / 4;
        }
    }

    private void UpdateStanding() {
        this.ApplyPattern(this.idleFrames);
        if (this.PosX != this.targetX || this.PosY != this.baseY) {
            this.PosX += (this.targetX - this.PosX) / 4;
            this.PosY += (this.baseY - this.PosY) / 4;
        }
    }

    private void FindGround() {
        Int32 tileSize = TileMapRenderer.TileSize;
        // startX follows PosX every update and sets where DrawShadow places the shadow.
        this.startX = this.PosX;
        this.dropSteps = 0;
        // No probing when the probe Y is not positive or already lies on a tile with flag 2.
        if (this.fallSpeed <= 0 || TileMapRenderer.HasTileFlags(this.startX, this.fallSpeed, 2)) {
            return;
        }
        // An empty tile at the probe starts a drop; otherwise the probe moves to the monster's own
        // position.
        if (TileMapRenderer.GetTileFlags(this.startX / tileSize, this.fallSpeed / tileSize) == 0) {
            this.isDropping = true;
        } else if (!TileMapRenderer.HasTileFlags(this.startX, this.fallSpeed, 2)) {
            this.startX = this.PosX;
            this.fallSpeed = this.PosY;
            this.isDropping = false;
        }
        // At most 10 steps of 24 pixels. When ground is hit off the grid, Y is pulled back to a
        // multiple of 24: for example 100 + 24 = 124 becomes 120.
        while (this.isDropping && this.dropSteps < 10) {
            this.dropSteps++;
            this.fallSpeed += 24;
            if (TileMapRenderer.HasTileFlags(this.startX, this.fallSpeed, 2)) {
                if (this.fallSpeed % 24 == 0) {
                    break;
                }
                this.fallSpeed -= this.fallSpeed % 24;
                return;
            }
        }
    }

    private void DrawShadow(UiPainter painter) {
        // The shadow sits at startX on the HomeY line rather than at PosY, so it stays on the
        // ground while the monster falls.
        painter.DrawTexture(shadowTexture, this.startX, this.HomeY, 3);
        // Resets the clip to the camera rectangle, widened by GameState.PaintOffsetY above and
        // below.
        painter.SetClipRect(global::Level.CameraX, global::Level.CameraY - GameState.PaintOffsetY, global::Level.ViewWidth, global::Level.ViewHeight + 2 * GameState.PaintOffsetY);
    }

    private void UpdateDead() {
    }
}
