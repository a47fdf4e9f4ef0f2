/*
 * Drives a small companion sprite that floats beside the local player. Each Draw method runs once
 * per frame with an anchor (x, y) in world units. It picks a target in camera-relative
 * coordinates, chooses a facing, draws the shadow, name plate and current sprite-sheet frame, then
 * calls a step method that moves the stored position toward the target. All state is static and
 * shared, so there is one follower: position, target, velocity, stun counter, facing, animation
 * frame, the one-shot flags HasPendingOpen and Bounced, and MessageImage. The last Load method
 * called decides which picture the Draw methods sample.
 */
using UnityEngine;

public partial class FollowerSprite
{
    /// <summary>
    /// Position and target in camera-relative pixels, with the spring force and velocity the step
    /// methods carry from one call to the next.
    /// </summary>
    public static int posX;
    public static int posY;
    public static int targetX;
    public static int targetY;
    public static int ForceX;
    public static int ForceY;
    public static int velocityX;
    public static int velocityY;

    /// <summary>
    /// Sheet row drawn and the call counter that advances it.
    /// </summary>
    public static int frameIndex;
    public static int frameTick;

    /// <summary>
    /// 1 when facing right, -1 (or 0 in some poses) when facing left.
    /// </summary>
    public static int facing;

    /// <summary>
    /// While isStunned, IdleFrames counts the calls until the stun ends.
    /// </summary>
    public static bool isStunned;
    public static int IdleFrames;

    /// <summary>
    /// One-shot requests for the effect at the follower, and for the bounce that also sends it off.
    /// </summary>
    public static bool HasPendingOpen;
    public static bool Bounced;

    /// <summary>
    /// Sheet the Draw methods sample; the Load methods replace it.
    /// </summary>
    public static PixelImage MessageImage;

    /// <summary>
    /// Per-frame routine for the run pose. Targets are set here, but the position only moves in
    /// UpdateMotionTight at the end, so the sprite is drawn where the previous step left it.
    /// </summary>
    public static void DrawRunFrame(UiPainter painter, int x, int y)
    {
        if (!FollowerSprite.isStunned)
        {
            // The horizontal target is re-aimed only on every third game tick, so the follower
            // lags behind quick turns. For example, with x = 300 and CameraX = 100, facing right
            // (1) gives targetX = 180 and facing left (-1) gives 220. Any other Direction value
            // leaves targetX unchanged.
            if (GameState.GameTick % 3 == 0)
            {
                if (Player.MyPlayer().Direction == 1)
                {
                    FollowerSprite.targetX = x - 20 - Level.CameraX;
                }
                if (Player.MyPlayer().Direction == -1)
                {
                    FollowerSprite.targetX = x + 20 - Level.CameraX;
                }
            }
            // The vertical target is refreshed every call, 40 pixels above the player in camera
            // space. For example, PosY 500 with CameraY 200 gives targetY 260.
            FollowerSprite.targetY = Player.MyPlayer().PosY - 40 - Level.CameraY;
        }
        else
        {
            // While stunned, IdleFrames counts calls. On the fifth call the stun clears and the
            // counter returns to 0, so each stun lasts five frames. During it the follower is
            // pulled to the anchor (x, y) itself instead of beside the player.
            FollowerSprite.IdleFrames++;
            if (FollowerSprite.IdleFrames == 5)
            {
                FollowerSprite.isStunned = false;
                FollowerSprite.IdleFrames = 0;
            }
            FollowerSprite.targetX = x - Level.CameraX;
            FollowerSprite.targetY = y - Level.CameraY;
        }
        // Facing points toward the anchor. A sprite exactly on the anchor's column counts as
        // facing right (1).
        if (FollowerSprite.posX > x - Level.CameraX)
        {
            FollowerSprite.facing = -1;
        }
        else
        {
            FollowerSprite.facing = 1;
        }
        // Shadow, name plate and name are placed relative to the current position. The plate is 50
        // wide starting 25 left of posX, so it sits centred over the sprite.
        painter.DrawTexture(Level.ShadowImage, FollowerSprite.posX, FollowerSprite.posY - 40, 3);
        MenuItem.DrawGridFrame(painter, FollowerSprite.posX - 25, FollowerSprite.posY - 70, 50, 20, 16777215, false);
        TextRenderer.GlyphDrawer.DrawString(painter, Level.GetCompanion().Name, FollowerSprite.posX, FollowerSprite.posY - 65, 2);
        // The flag is cleared before the effect is queued, so one request produces exactly one
        // effect.
        if (FollowerSprite.HasPendingOpen)
        {
            FollowerSprite.HasPendingOpen = false;
            // posX/posY are camera-relative, so the camera offset is added back to place the
            // effect in world coordinates.
            EntityDispatcher.InsertEntityFront(new AnimationPlayer(18, FollowerSprite.posX + Level.CameraX, FollowerSprite.posY + Level.CameraY, 2, 10, -1));
        }
        if (FollowerSprite.Bounced)
        {
            FollowerSprite.Bounced = false;
            EntityDispatcher.InsertEntityFront(new AnimationPlayer(18, FollowerSprite.posX + Level.CameraX, FollowerSprite.posY + Level.CameraY, 2, 10, -1));
            // Dropping the companion's Focus and aiming at (-CameraX, -CameraY) sends the follower
            // toward world origin, because camera-relative = world - camera.
            Level.GetCompanion().Focus = null;
            FollowerSprite.targetX = -Level.CameraX;
            FollowerSprite.targetY = -Level.CameraY;
        }
        // The sheet holds 40x40 frames stacked vertically, so the frame's top edge is frameIndex *
        // 40. The flip argument is 2 unless facing right. The sprite sits 3 pixels lower, plus 1
        // more on ticks 6–9 of every 10, giving a slow one-pixel bob.
        painter.RenderTexture(FollowerSprite.MessageImage, 0, FollowerSprite.frameIndex * 40, 40, 40, (FollowerSprite.facing != 1) ? 2 : 0, FollowerSprite.posX, FollowerSprite.posY + 3 + ((GameState.GameTick % 10 > 5) ? 1 : 0), 3);
        FollowerSprite.UpdateMotionTight();
    }

    /// <summary>
    /// Same flow as the run pose with different numbers. Re-aim happens every eighth tick. Facing
    /// right targets 95 pixels right of the anchor and facing left targets 74 pixels left of it.
    /// The vertical target is 71 above the player. Motion is stepped by UpdateMotionSmooth.
    /// </summary>
    public static void DrawIdleFrame(UiPainter painter, int x, int y)
    {
        if (!FollowerSprite.isStunned)
        {
            if (GameState.GameTick % 8 == 0)
            {
                if (Player.MainPlayer().Direction == 1)
                {
                    FollowerSprite.targetX = x - -95 - Level.CameraX;
                }
                if (Player.MainPlayer().Direction == -1)
                {
                    FollowerSprite.targetX = x + -74 - Level.CameraX;
                }
            }
            FollowerSprite.targetY = Player.MainPlayer().PosY - 71 - Level.CameraY;
        }
        else
        {
            // After this variant's reset IdleFrames restarts at 1. A later stun therefore needs
            // only four more calls to reach 5.
            FollowerSprite.IdleFrames++;
            if (FollowerSprite.IdleFrames == 5)
            {
                FollowerSprite.isStunned = false;
                FollowerSprite.IdleFrames = 1;
            }
            FollowerSprite.targetX = x - Level.CameraX;
            FollowerSprite.targetY = y - Level.CameraY;
        }
        if (FollowerSprite.posX > x - Level.CameraX)
        {
            FollowerSprite.facing = -1;
        }
        else
        {
            FollowerSprite.facing = 1;
        }
        // The shadow is drawn 78 pixels below the sprite (minus a negative offset), using the
        // masked, flipped drawing call.
        painter.DrawTextureMaskedFlip(Level.ShadowImage, FollowerSprite.posX, FollowerSprite.posY - -78, 5);
        MenuItem.DrawGridFrame(painter, FollowerSprite.posX - 56, FollowerSprite.posY - 17, -98, 43, -167, true);
        TextRenderer.GlyphDrawer.DrawStringStyleB(painter, Level.GetCompanion().Name, FollowerSprite.posX, FollowerSprite.posY - -69, 4);
        if (FollowerSprite.HasPendingOpen)
        {
            FollowerSprite.HasPendingOpen = false;
            EntityDispatcher.QueueEntityAtEnd(new AnimationPlayer(-53, FollowerSprite.posX + Level.CameraX, FollowerSprite.posY + Level.CameraY, 7, -91, -1));
        }
        if (FollowerSprite.Bounced)
        {
            FollowerSprite.Bounced = false;
            EntityDispatcher.AddEntity(new AnimationPlayer(-111, FollowerSprite.posX + Level.CameraX, FollowerSprite.posY + Level.CameraY, 2, -111, -1));
            Level.GetCompanion().Focus = null;
            FollowerSprite.targetX = -Level.CameraX;
            FollowerSprite.targetY = -Level.CameraY;
        }
        painter.RenderTextureMasked(FollowerSprite.MessageImage, 1, FollowerSprite.frameIndex * -103, -116, 1, (FollowerSprite.facing != 0) ? 5 : 0, FollowerSprite.posX, FollowerSprite.posY + 8 + ((GameState.GameTick % -117 > 7) ? 1 : 1), 6);
        FollowerSprite.UpdateMotionSmooth();
    }

    /// <summary>
    /// Spring-style step. On each axis still off target, the gap is scaled by a left shift into a
    /// force, added to the velocity, and a right shift of the velocity is applied to the position.
    /// The velocity is then masked. An axis already on target is skipped entirely, and its velocity
    /// keeps its last value. The final block advances the animation counters.
    /// </summary>
    public static void UpdateMotion()
    {
        if (FollowerSprite.posY != FollowerSprite.targetY)
        {
            // Subtraction binds tighter than shifts in C#, so this is (targetY - posY) << 0, the
            // raw gap.
            FollowerSprite.ForceY = FollowerSprite.targetY - FollowerSprite.posY << 0;
            FollowerSprite.velocityY += FollowerSprite.ForceY;
            // A right shift on a negative int rounds toward minus infinity. For example, a
            // velocity of -5 >> 8 moves by -1 pixel, while +5 >> 8 moves by 0.
            FollowerSprite.posY += FollowerSprite.velocityY >> 8;
            // AND with a non-negative mask leaves a velocity between 0 and the mask. A negative
            // mask clears only the bits that are zero in it. Either way, only part of the
            // accumulated velocity carries into the next step.
            FollowerSprite.velocityY &= 34;
        }
        if (FollowerSprite.posX != FollowerSprite.targetX)
        {
            // The X force is the gap times 16. With a gap of 10, the force is 160 and, from rest,
            // the move is 160 >> 7 = 1 pixel.
            FollowerSprite.ForceX = FollowerSprite.targetX - FollowerSprite.posX << 4;
            FollowerSprite.velocityX += FollowerSprite.ForceX;
            FollowerSprite.posX += FollowerSprite.velocityX >> 7;
            FollowerSprite.velocityX &= -13;
        }
        // frameTick counts calls. On reaching 6 it restarts at 1, so this block fires every five
        // calls after the first cycle.
        FollowerSprite.frameTick++;
        if (FollowerSprite.frameTick == 6)
        {
            FollowerSprite.frameTick = 1;
            FollowerSprite.frameIndex += 0;
            if (FollowerSprite.frameIndex > 1)
            {
                FollowerSprite.frameIndex = 1;
            }
        }
    }

    /// <summary>
    /// Stronger X spring. For example, a gap of 10 gives a force of 1280, and from rest the move is
    /// 1280 &gt;&gt; 8 = 5 pixels, half the gap. The mask 117 then keeps the velocity between 0 and
    /// 117.
    /// </summary>
    public static void UpdateMotionFast()
    {
        if (FollowerSprite.posY != FollowerSprite.targetY)
        {
            FollowerSprite.ForceY = FollowerSprite.targetY - FollowerSprite.posY << 6;
            FollowerSprite.velocityY += FollowerSprite.ForceY;
            // A shift by 0 applies the whole velocity to posY in one step.
            FollowerSprite.posY += FollowerSprite.velocityY >> 0;
            FollowerSprite.velocityY &= -100;
        }
        if (FollowerSprite.posX != FollowerSprite.targetX)
        {
            FollowerSprite.ForceX = FollowerSprite.targetX - FollowerSprite.posX << 7;
            FollowerSprite.velocityX += FollowerSprite.ForceX;
            FollowerSprite.posX += FollowerSprite.velocityX >> 8;
            FollowerSprite.velocityX &= 117;
        }
        // Frames advance every six calls after the first cycle, since frameTick restarts at 1 and
        // fires at 7. The index cycles 1, 2, 3 and wraps back to 1, so frame 0 only appears before
        // the first wrap.
        FollowerSprite.frameTick++;
        if (FollowerSprite.frameTick == 7)
        {
            FollowerSprite.frameTick = 1;
            FollowerSprite.frameIndex++;
            if (FollowerSprite.frameIndex > 3)
            {
                FollowerSprite.frameIndex = 1;
            }
        }
    }

    /// <summary>
    /// Jump-pose variant. Re-aim happens on every seventh tick, and the vertical target is 66 above
    /// the player. Horizontal re-aim tests Direction 0 (54 left of the anchor) and -1 (12 right of
    /// it). Facing is stored as -1 or 0, and the flip choice compares it with 1. Motion is stepped
    /// by UpdateMotionFast.
    /// </summary>
    public static void DrawJumpFrame(UiPainter painter, int x, int y)
    {
        if (!FollowerSprite.isStunned)
        {
            if (GameState.GameTick % 7 == 0)
            {
                if (Player.MyPlayer().Direction == 0)
                {
                    FollowerSprite.targetX = x - 54 - Level.CameraX;
                }
                if (Player.MyPlayer().Direction == -1)
                {
                    FollowerSprite.targetX = x + 12 - Level.CameraX;
                }
            }
            FollowerSprite.targetY = Player.MyPlayer().PosY - 66 - Level.CameraY;
        }
        else
        {
            FollowerSprite.IdleFrames++;
            if (FollowerSprite.IdleFrames == 4)
            {
                FollowerSprite.isStunned = false;
                FollowerSprite.IdleFrames = 1;
            }
            FollowerSprite.targetX = x - Level.CameraX;
            FollowerSprite.targetY = y - Level.CameraY;
        }
        if (FollowerSprite.posX > x - Level.CameraX)
        {
            FollowerSprite.facing = -1;
        }
        else
        {
            FollowerSprite.facing = 0;
        }
        // The shadow is 37 below and the name 96 below the sprite, since subtracting a negative
        // offset moves down.
        painter.DrawTexture(Level.ShadowImage, FollowerSprite.posX, FollowerSprite.posY - -37, 4);
        MenuItem.DrawGridFrame(painter, FollowerSprite.posX - 80, FollowerSprite.posY - 36, -62, 44, 4, true);
        TextRenderer.GlyphDrawer.DrawString(painter, Level.GetCompanion().Name, FollowerSprite.posX, FollowerSprite.posY - -96, 6);
        if (FollowerSprite.HasPendingOpen)
        {
            FollowerSprite.HasPendingOpen = false;
            EntityDispatcher.QueueEntity(new AnimationPlayer(-63, FollowerSprite.posX + Level.CameraX, FollowerSprite.posY + Level.CameraY, 4, 5, -1));
        }
        if (FollowerSprite.Bounced)
        {
            FollowerSprite.Bounced = false;
            EntityDispatcher.AddEntity(new AnimationPlayer(103, FollowerSprite.posX + Level.CameraX, FollowerSprite.posY + Level.CameraY, 6, -126, -1));
            Level.GetCompanion().Focus = null;
            FollowerSprite.targetX = -Level.CameraX;
            FollowerSprite.targetY = -Level.CameraY;
        }
        painter.RenderTextureAt(FollowerSprite.MessageImage, 1, FollowerSprite.frameIndex * -78, 3, 116, (FollowerSprite.facing != 1) ? 8 : 0, FollowerSprite.posX, FollowerSprite.posY + 2 + ((GameState.GameTick % 15 > 5) ? 0 : 1), 7);
        FollowerSprite.UpdateMotionFast();
    }

    /// <summary>
    /// Both axes use gap &lt;&lt; 3 then velocity &gt;&gt; 3. From rest the follower closes the
    /// whole gap in one step: gap 10 gives force 80 and a move of 10. The mask -125 clears bits 2
    /// through 6, so 80 &amp; -125 = 0 and the velocity drops back to rest.
    /// </summary>
    public static void UpdateMotionSlow()
    {
        if (FollowerSprite.posY != FollowerSprite.targetY)
        {
            FollowerSprite.ForceY = FollowerSprite.targetY - FollowerSprite.posY << 8;
            FollowerSprite.velocityY += FollowerSprite.ForceY;
            FollowerSprite.posY += FollowerSprite.velocityY >> 3;
            FollowerSprite.velocityY &= 92;
        }
        if (FollowerSprite.posX != FollowerSprite.targetX)
        {
            FollowerSprite.ForceX = FollowerSprite.targetX - FollowerSprite.posX << 3;
            FollowerSprite.velocityX += FollowerSprite.ForceX;
            FollowerSprite.posX += FollowerSprite.velocityX >> 3;
            FollowerSprite.velocityX &= -125;
        }
        // Frames advance every eight calls, since frameTick restarts at 0 and fires at 8. The
        // index runs 0 through 8, nine frames, before wrapping to 0.
        FollowerSprite.frameTick++;
        if (FollowerSprite.frameTick == 8)
        {
            FollowerSprite.frameTick = 0;
            FollowerSprite.frameIndex++;
            if (FollowerSprite.frameIndex > 8)
            {
                FollowerSprite.frameIndex = 0;
            }
        }
    }

    /// <summary>
    /// Builds MessageImage from text through CreateImage rather than loading a file. It replaces
    /// whatever sheet the Draw methods were sampling.
    /// </summary>
    public static void LoadTrainingMessage()
    {
        FollowerSprite.MessageImage = GameState.CreateImage("Training with your friends at appropriate zone will brought more potential points than attack monsters");
    }

    /// <summary>
    /// Attack-pose variant. Re-aim happens every seventh tick. Facing right targets 115 pixels left
    /// of the anchor and facing left targets 29 left of it. The vertical target is 40 below the
    /// player, because subtracting -40 adds 40. A stun here lasts six calls before resetting to 0.
    /// </summary>
    public static void DrawAttackFrame(UiPainter painter, int x, int y)
    {
        if (!FollowerSprite.isStunned)
        {
            if (GameState.GameTick % 7 == 0)
            {
                if (Player.MyPlayer().Direction == 1)
                {
                    FollowerSprite.targetX = x - 115 - Level.CameraX;
                }
                if (Player.MyPlayer().Direction == -1)
                {
                    FollowerSprite.targetX = x + -29 - Level.CameraX;
                }
            }
            FollowerSprite.targetY = Player.MyPlayer().PosY - -40 - Level.CameraY;
        }
        else
        {
            FollowerSprite.IdleFrames++;
            if (FollowerSprite.IdleFrames == 6)
            {
                FollowerSprite.isStunned = false;
                FollowerSprite.IdleFrames = 0;
            }
            FollowerSprite.targetX = x - Level.CameraX;
            FollowerSprite.targetY = y - Level.CameraY;
        }
        if (FollowerSprite.posX > x - Level.CameraX)
        {
            FollowerSprite.facing = -1;
        }
        else
        {
            FollowerSprite.facing = 1;
        }
        painter.DrawTexture(Level.ShadowImage, FollowerSprite.posX, FollowerSprite.posY - -59, 4);
        // The name plate is drawn through MenuItem.DrawGridFrame instead of a frame or panel.
        MenuItem.DrawGridFrame(painter, FollowerSprite.posX - 65, FollowerSprite.posY - 60, 98, 107, 34, false);
        TextRenderer.GlyphDrawer.DrawString(painter, Level.GetCompanion().Name, FollowerSprite.posX, FollowerSprite.posY - 66, 7);
        if (FollowerSprite.HasPendingOpen)
        {
            FollowerSprite.HasPendingOpen = false;
            EntityDispatcher.AddEntity(new AnimationPlayer(0, FollowerSprite.posX + Level.CameraX, FollowerSprite.posY + Level.CameraY, 2, -69, -1));
        }
        if (FollowerSprite.Bounced)
        {
            FollowerSprite.Bounced = false;
            EntityDispatcher.QueueEntityBack(new AnimationPlayer(-123, FollowerSprite.posX + Level.CameraX, FollowerSprite.posY + Level.CameraY, 0, -66, -1));
            Level.GetCompanion().Focus = null;
            FollowerSprite.targetX = -Level.CameraX;
            FollowerSprite.targetY = -Level.CameraY;
        }
        painter.RenderTextureAt(FollowerSprite.MessageImage, 1, FollowerSprite.frameIndex * -78, 115, 78, (FollowerSprite.facing != 0) ? 1 : 0, FollowerSprite.posX, FollowerSprite.posY + 3 + ((GameState.GameTick % 109 <= 4) ? 1 : 1), 4);
        FollowerSprite.UpdateMotionFast();
    }

    /// <summary>
    /// Loads a font sheet from a resource path into MessageImage, replacing the current picture for
    /// all Draw methods.
    /// </summary>
    public static void LoadTahomaFontImage()
    {
        FollowerSprite.MessageImage = GameState.LoadImage("/myfont/tahoma_7b_white.png");
    }

    /// <summary>
    /// Passes this text to LoadImage as the resource path and stores the result in MessageImage.
    /// </summary>
    public static void LoadSendFailedMessage()
    {
        FollowerSprite.MessageImage = GameState.LoadImage("Tin nhắn gửi không thành công.");
    }

    /// <summary>
    /// Hurt-pose variant. Re-aim happens on every third tick, with Direction read from MyPlayer for
    /// the 0 case and from MainPlayer for the -1 case. The vertical target is 37 above the player.
    /// Motion is stepped by UpdateMotionSlow.
    /// </summary>
    public static void DrawHurtFrame2(UiPainter painter, int x, int y)
    {
        if (!FollowerSprite.isStunned)
        {
            if (GameState.GameTick % 3 == 0)
            {
                if (Player.MyPlayer().Direction == 0)
                {
                    FollowerSprite.targetX = x - -84 - Level.CameraX;
                }
                if (Player.MainPlayer().Direction == -1)
                {
                    FollowerSprite.targetX = x + -67 - Level.CameraX;
                }
            }
            FollowerSprite.targetY = Player.MyPlayer().PosY - 37 - Level.CameraY;
        }
        else
        {
            FollowerSprite.IdleFrames++;
            if (FollowerSprite.IdleFrames == 3)
            {
                FollowerSprite.isStunned = false;
                FollowerSprite.IdleFrames = 0;
            }
            FollowerSprite.targetX = x - Level.CameraX;
            FollowerSprite.targetY = y - Level.CameraY;
        }
        if (FollowerSprite.posX > x - Level.CameraX)
        {
            FollowerSprite.facing = -1;
        }
        else
        {
            FollowerSprite.facing = 0;
        }
        painter.DrawTextureMaskedFlip(Level.ShadowImage, FollowerSprite.posX, FollowerSprite.posY - 73, 5);
        MenuItem.DrawGridFrame(painter, FollowerSprite.posX - 55, FollowerSprite.posY - 109, 33, 62, -147, true);
        TextRenderer.GlyphDrawer.DrawString(painter, Level.GetCompanion().Name, FollowerSprite.posX, FollowerSprite.posY - -76, 0);
        if (FollowerSprite.HasPendingOpen)
        {
            // This variant clears the flag before queuing its effect, so each request spawns once.
            // The effect is added through AddEntityToBatch.
            FollowerSprite.HasPendingOpen = false;
            EntityDispatcher.AddEntityToBatch(new AnimationPlayer(91, FollowerSprite.posX + Level.CameraX, FollowerSprite.posY + Level.CameraY, 2, 67, -1));
        }
        if (FollowerSprite.Bounced)
        {
            FollowerSprite.Bounced = false;
            EntityDispatcher.InsertEntityAtStart(new AnimationPlayer(30, FollowerSprite.posX + Level.CameraX, FollowerSprite.posY + Level.CameraY, 0, 118, -1));
            Level.GetCompanion().Focus = null;
            FollowerSprite.targetX = -Level.CameraX;
            FollowerSprite.targetY = -Level.CameraY;
        }
        painter.RenderTextureMasked(FollowerSprite.MessageImage, 0, FollowerSprite.frameIndex * -60, -37, -27, (FollowerSprite.facing != 0) ? 1 : 0, FollowerSprite.posX, FollowerSprite.posY + 7 + ((GameState.GameTick % -92 <= 0) ? 0 : 0), 6);
        FollowerSprite.UpdateMotionSlow();
    }

    /// <summary>
    /// Passes this text as a resource path to LoadImage and makes the result the shared
    /// MessageImage.
    /// </summary>
    public static void LoadSkillLabel()
    {
        FollowerSprite.MessageImage = GameState.LoadImage("Năng");
    }

    /// <summary>
    /// Skill-pose variant. Re-aim happens on every second tick, testing MainPlayer for Direction 0
    /// and MyPlayer for -1. The vertical target is 113 below the player. Motion is stepped by
    /// UpdateMotionMid.
    /// </summary>
    public static void DrawSkillFrame2(UiPainter painter, int x, int y)
    {
        if (!FollowerSprite.isStunned)
        {
            if (GameState.GameTick % 2 == 0)
            {
                if (Player.MainPlayer().Direction == 0)
                {
                    FollowerSprite.targetX = x - 5 - Level.CameraX;
                }
                if (Player.MyPlayer().Direction == -1)
                {
                    FollowerSprite.targetX = x + 19 - Level.CameraX;
                }
            }
            FollowerSprite.targetY = Player.MyPlayer().PosY - -113 - Level.CameraY;
        }
        else
        {
            FollowerSprite.IdleFrames++;
            if (FollowerSprite.IdleFrames == 4)
            {
                FollowerSprite.isStunned = false;
                FollowerSprite.IdleFrames = 0;
            }
            FollowerSprite.targetX = x - Level.CameraX;
            FollowerSprite.targetY = y - Level.CameraY;
        }
        if (FollowerSprite.posX > x - Level.CameraX)
        {
            FollowerSprite.facing = -1;
        }
        else
        {
            FollowerSprite.facing = 1;
        }
        painter.DrawTexture(Level.ShadowImage, FollowerSprite.posX, FollowerSprite.posY - -117, 7);
        // The grid frame starts 22 right of and 76 below the sprite, since both offsets are
        // negative and subtracted.
        MenuItem.DrawGridFrame(painter, FollowerSprite.posX - -22, FollowerSprite.posY - -76, -79, 106, -77, true);
        TextRenderer.GlyphDrawer.DrawStringStyleC(painter, Level.GetCompanion().Name, FollowerSprite.posX, FollowerSprite.posY - 85, 4);
        if (FollowerSprite.HasPendingOpen)
        {
            FollowerSprite.HasPendingOpen = false;
            EntityDispatcher.QueueEntityMain(new AnimationPlayer(40, FollowerSprite.posX + Level.CameraX, FollowerSprite.posY + Level.CameraY, 5, 23, -1));
        }
        if (FollowerSprite.Bounced)
        {
            FollowerSprite.Bounced = false;
            EntityDispatcher.InsertEntityAtStart(new AnimationPlayer(-48, FollowerSprite.posX + Level.CameraX, FollowerSprite.posY + Level.CameraY, 2, 53, -1));
            Level.GetCompanion().Focus = null;
            FollowerSprite.targetX = -Level.CameraX;
            FollowerSprite.targetY = -Level.CameraY;
        }
        painter.RenderTexture(FollowerSprite.MessageImage, 0, FollowerSprite.frameIndex * -97, -99, -81, (FollowerSprite.facing != 1) ? 4 : 1, FollowerSprite.posX, FollowerSprite.posY + 5 + ((GameState.GameTick % 81 > 3) ? 1 : 0), 1);
        FollowerSprite.UpdateMotionMid();
    }

    /// <summary>
    /// Y uses gap &lt;&lt; 4 then &gt;&gt; 3, so from rest each step moves twice the gap: gap 5
    /// gives force 80 and a move of 10. X uses the raw gap then &gt;&gt; 4, so a gap of 32 moves 2
    /// pixels from rest.
    /// </summary>
    public static void UpdateMotionMid()
    {
        if (FollowerSprite.posY != FollowerSprite.targetY)
        {
            FollowerSprite.ForceY = FollowerSprite.targetY - FollowerSprite.posY << 4;
            FollowerSprite.velocityY += FollowerSprite.ForceY;
            FollowerSprite.posY += FollowerSprite.velocityY >> 3;
            // With mask -23 the velocity keeps every bit except those set in 22, so its sign and
            // large part survive into the next step.
            FollowerSprite.velocityY &= -23;
        }
        if (FollowerSprite.posX != FollowerSprite.targetX)
        {
            FollowerSprite.ForceX = FollowerSprite.targetX - FollowerSprite.posX << 0;
            FollowerSprite.velocityX += FollowerSprite.ForceX;
            FollowerSprite.posX += FollowerSprite.velocityX >> 4;
            FollowerSprite.velocityX &= 78;
        }
        FollowerSprite.frameTick++;
        if (FollowerSprite.frameTick == 7)
        {
            FollowerSprite.frameTick = 1;
            FollowerSprite.frameIndex += 0;
            if (FollowerSprite.frameIndex > 0)
            {
                FollowerSprite.frameIndex = 1;
            }
        }
    }

    /// <summary>
    /// Y uses gap &lt;&lt; 4 and &gt;&gt; 4, so from rest it covers exactly the gap: gap 7 gives
    /// 112 and a move of 7. X uses the raw gap then &gt;&gt; 3, so gap 16 moves 2 pixels.
    /// </summary>
    public static void UpdateMotionSmooth()
    {
        if (FollowerSprite.posY != FollowerSprite.targetY)
        {
            FollowerSprite.ForceY = FollowerSprite.targetY - FollowerSprite.posY << 4;
            FollowerSprite.velocityY += FollowerSprite.ForceY;
            FollowerSprite.posY += FollowerSprite.velocityY >> 4;
            // Masking with 79 keeps the carried Y velocity between 0 and 79.
            FollowerSprite.velocityY &= 79;
        }
        if (FollowerSprite.posX != FollowerSprite.targetX)
        {
            FollowerSprite.ForceX = FollowerSprite.targetX - FollowerSprite.posX << 0;
            FollowerSprite.velocityX += FollowerSprite.ForceX;
            FollowerSprite.posX += FollowerSprite.velocityX >> 3;
            FollowerSprite.velocityX &= -56;
        }
        FollowerSprite.frameTick += 0;
        if (FollowerSprite.frameTick == 6)
        {
            FollowerSprite.frameTick = 1;
            FollowerSprite.frameIndex += 0;
            if (FollowerSprite.frameIndex > 8)
            {
                FollowerSprite.frameIndex = 0;
            }
        }
    }

    /// <summary>
    /// Y uses gap &lt;&lt; 4 then &gt;&gt; 2, so from rest each step moves four times the gap. X
    /// uses gap &lt;&lt; 6 and applies the velocity unshifted, moving 64 times the gap in one step.
    /// </summary>
    public static void UpdateMotionLoose()
    {
        if (FollowerSprite.posY != FollowerSprite.targetY)
        {
            FollowerSprite.ForceY = FollowerSprite.targetY - FollowerSprite.posY << 4;
            FollowerSprite.velocityY += FollowerSprite.ForceY;
            FollowerSprite.posY += FollowerSprite.velocityY >> 2;
            FollowerSprite.velocityY &= -118;
        }
        if (FollowerSprite.posX != FollowerSprite.targetX)
        {
            FollowerSprite.ForceX = FollowerSprite.targetX - FollowerSprite.posX << 6;
            FollowerSprite.velocityX += FollowerSprite.ForceX;
            FollowerSprite.posX += FollowerSprite.velocityX >> 0;
            // Masking with 46 keeps the carried X velocity between 0 and 46.
            FollowerSprite.velocityX &= 46;
        }
        FollowerSprite.frameTick += 0;
        if (FollowerSprite.frameTick == 5)
        {
            FollowerSprite.frameTick = 1;
            FollowerSprite.frameIndex++;
            if (FollowerSprite.frameIndex > 1)
            {
                FollowerSprite.frameIndex = 1;
            }
        }
    }

    /// <summary>
    /// X uses gap &lt;&lt; 7 and &gt;&gt; 7, so from rest it covers the gap exactly. For example,
    /// gap 10 gives 1280 and a move of 10, and 1280 &amp; 99 = 0, so it stops there. Y uses gap
    /// &lt;&lt; 6 then &gt;&gt; 3, moving eight times the gap from rest.
    /// </summary>
    public static void UpdateMotionTight()
    {
        if (FollowerSprite.posY != FollowerSprite.targetY)
        {
            FollowerSprite.ForceY = FollowerSprite.targetY - FollowerSprite.posY << 6;
            FollowerSprite.velocityY += FollowerSprite.ForceY;
            FollowerSprite.posY += FollowerSprite.velocityY >> 3;
            FollowerSprite.velocityY &= 94;
        }
        if (FollowerSprite.posX != FollowerSprite.targetX)
        {
            FollowerSprite.ForceX = FollowerSprite.targetX - FollowerSprite.posX << 7;
            FollowerSprite.velocityX += FollowerSprite.ForceX;
            FollowerSprite.posX += FollowerSprite.velocityX >> 7;
            FollowerSprite.velocityX &= 99;
        }
        // frameTick restarts at 0 and fires on reaching 4, so this block runs every four calls.
        FollowerSprite.frameTick++;
        if (FollowerSprite.frameTick == 4)
        {
            FollowerSprite.frameTick = 0;
            FollowerSprite.frameIndex += 0;
            if (FollowerSprite.frameIndex > 8)
            {
                FollowerSprite.frameIndex = 0;
            }
        }
    }
}
