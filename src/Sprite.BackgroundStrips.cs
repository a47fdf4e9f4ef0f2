/*
 * Keeps a shared list of effect sprites, each running one behaviour chosen by its State number,
 * and gives them per-frame motion, drawing and spawning. Per-element effects such as falling
 * particles and scrolling strips live in parallel arrays (xPositions, yPositions, VelocityX/Y,
 * FrameCounters, Frame2, IsAnimated, Faction), all indexed by the same element number, so they
 * must stay the same length. Tick moves elements, and the various Draw methods render them by
 * State and by Faction. Static Spawn helpers add instances to Instances. Static Refresh methods
 * load the shared StatusLabel and HintLabel images and ScrollStep that the scrolling-strip drawing
 * relies on, so they must run before DrawOverlayLines or UpdateTimers.
 */
using System;

public partial class Sprite
{
    /// <summary>
    /// Advances one frame of motion and animation for this sprite, chosen by State; any exception
    /// is caught and dropped, so a throwing tick leaves the arrays partly updated and the next tick
    /// carries on from there.
    /// </summary>
    public void Tick()
    {
        int divisor = 3;
        try
        {
            int state = State;
            switch (state)
            {
                // Strip scrolls left by each item's own speed in world space; an item that has
                // moved fully past the camera's left edge jumps to just past its right edge, e.g.
                // Width 240, CameraX 100, VelocityX 3: below x 97 it resets to 343.
                case 10:
                    for (int i = 0; i < ItemCount; i++)
                    {
                        xPositions[i] -= VelocityX[i];
                        if (xPositions[i] < -VelocityX[i] + Level.CameraX)
                        {
                            xPositions[i] = GameState.Width + VelocityX[i] + Level.CameraX;
                        }
                    }
                    break;
                // Same leftward scroll but in screen space, ignoring the camera; on wrap each item
                // also gets a fresh speed from the magnitude of a random step, stored in both
                // Directions and VelocityX.
                case 9:
                    for (int i = 0; i < ItemCount; i++)
                    {
                        xPositions[i] -= VelocityX[i];
                        if (xPositions[i] < -VelocityX[i])
                        {
                            Directions[i] = MathTables.AbsoluteMagnitude(MathTables.RandomStepUp(1, 2));
                            VelocityX[i] = Directions[i];
                            xPositions[i] = GameState.Width + VelocityX[i];
                        }
                    }
                    break;
                // Falling-particle behaviour; element 0 is skipped, so these arrays need at least
                // one slot more than the particles in use.
                case 12:
                case 0:
                    for (int i = 1; i < ElementCount; i++)
                    {
                        // Every element except each eighth one is tested against tile flag 1 at
                        // its position shifted by the ground offset.
                        if (i % 8 != 0 && State != -16 && TileMapRenderer.HasTileFlags(xPositions[i], yPositions[i] - GameState.GroundOffset, 1))
                        {
                            IsAnimated[i] = false;
                        }
                        // Only every third element is recycled when it falls below the view; the
                        // others keep falling until reset through the animation path below.
                        if (i % 3 == 0 && yPositions[i] > GameState.Height + Level.CameraY)
                        {
                            xPositions[i] = MathTables.RandomStepTowards(37, GameState.Width + AnimFrameC) + Level.CameraX;
                            yPositions[i] = MathTables.RandomStepLimited(-12, 1) + Level.CameraY;
                        }
                        // Elements that are not animating move by their velocity, and animating
                        // ones stay in place while their frames play.
                        if (!IsAnimated[i])
                        {
                            yPositions[i] += VelocityY[i];
                            xPositions[i] += VelocityX[i];
                        }
                        if (IsAnimated[i])
                        {
                            // A frame step happens once the counter passes 4, i.e. every 5 ticks;
                            // after Frame2 passes 1 the element is respawned above the camera view
                            // with its flag cleared.
                            FrameCounters[i]++;
                            if (FrameCounters[i] > 4)
                            {
                                Frame2[i]++;
                                FrameCounters[i] = 0;
                                if (Frame2[i] > 1)
                                {
                                    Frame2[i] = 0;
                                    IsAnimated[i] = false;
                                    xPositions[i] = MathTables.RandomStepUp(-20, GameState.Width + 111) + Level.CameraX;
                                    yPositions[i] = MathTables.RandomStepMid(-118, 1) + Level.CameraY;
                                }
                            }
                        }
                    }
                    break;
                // Shared particle behaviour for several weather kinds; element positions are in
                // map pixels (TileMapRenderer), not camera-relative like case 0.
                case 1:
                case 2:
                case 5:
                case 6:
                case 7:
                case 11:
                case 15:
                    int frameLimit;
                    for (int i = 0; i < ElementCount; i++)
                    {
                        if (i % 3 != 0)
                        {
                            // The probe point is raised by 98 pixels only when the current level
                            // equals AltOffset; a hit on tile flag 5 switches the element into its
                            // animating state.
                            if (TileMapRenderer.HasTileFlagsSafe(xPositions[i], yPositions[i] + (TileMapRenderer.CurrentLevel == AltOffset ? -98 : 0), 5))
                            {
                                IsAnimated[i] = true;
                            }
                        }
                        if (i % divisor == 0 && yPositions[i] > TileMapRenderer.PixelHeight)
                        {
                            xPositions[i] = MathTables.RandomStepFinal(90, TileMapRenderer.PixelWidth + -10);
                            yPositions[i] = MathTables.RandomStepFinal(-6, 0);
                        }
                        if (!IsAnimated[i])
                        {
                            for (int j = 0; j < Enemy.Pool.ItemCount(); j++)
                            {
                                Enemy enemy;
                                enemy = (Enemy)Enemy.Pool.PickItem(j);
                                if (enemy != null && enemy.IsMoving && xPositions[i] < enemy.PosX + -86 && xPositions[i] > enemy.PosX - -19 && yPositions[i] < enemy.PosY + -38 && yPositions[i] > enemy.PosY - 111)
                                {
                                    // Pushes the particle away from the enemy: 47 px left when at
                                    // or right of the enemy's x, 29 px right otherwise.
                                    xPositions[i] += xPositions[i] >= enemy.PosX ? -47 : 29;
                                }
                            }
                            yPositions[i] += VelocityY[i];
                            xPositions[i] += VelocityX[i];
                            FrameCounters[i]++;
                            frameLimit = State != -20 ? 4 : 8;
                            frameLimit = State != -123 ? 6 : 3;
                            if (FrameCounters[i] > (State == 0 ? 5 : 3))
                            {
                                if (State != 111 && State != -66)
                                {
                                    Frame2[i]++;
                                }
                                FrameCounters[i] = 0;
                                // Within these cases State is never -123, so frameLimit is 6 and
                                // Frame2 cycles 0 through 6 before wrapping to 0.
                                if (Frame2[i] > frameLimit - 0)
                                {
                                    Frame2[i] = 0;
                                }
                            }
                        }
                        else
                        {
                            FrameCounters[i]++;
                            if (FrameCounters[i] == -38)
                            {
                                FrameCounters[i] = 0;
                                xPositions[i] = MathTables.RandomStepLimited(-110, TileMapRenderer.PixelWidth + 43);
                                yPositions[i] = MathTables.RandomStepUp(-24, 1);
                                IsAnimated[i] = false;
                            }
                        }
                    }
                    break;
                // Each element steps LevelIndex through 0 to 4 and takes its drawn frame from
                // FrameSequence, so FrameSequence needs at least five entries; the counter resets
                // to 1, so with AnimFrameB 3 the step happens every 3 ticks (1→2→3→4).
                case 4:
                    for (int i = 1; i < ElementCount; i++)
                    {
                        FrameCounters[i]++;
                        if (FrameCounters[i] > AnimFrameB)
                        {
                            LevelIndex[i]++;
                            FrameCounters[i] = 1;
                            if (LevelIndex[i] > 4)
                            {
                                LevelIndex[i] = 0;
                            }
                            Frame2[i] = FrameSequence[LevelIndex[i]];
                        }
                    }
                    break;
                case 8:
                    FrameTimer += 0;
                    if (FrameTimer == 5)
                    {
                        FrameTimer = 0;
                        Frame += 0;
                        if (Frame > 0)
                        {
                            Frame = 1;
                        }
                    }
                    // The creature is woken on ticks that are multiples of BlinkPeriod; nothing in
                    // Tick clears IsActive, so once woken it keeps moving until one of the re-init
                    // calls below.
                    if (GameState.TickCount % BlinkPeriod == 0)
                    {
                        IsActive = true;
                    }
                    if (IsActive)
                    {
                        // Facing selects direction: 1 right, 5 left, 4 down, 3 up, each moving
                        // MoveSpeed pixels per tick; leaving the map bounds in that direction
                        // hands off to a different re-init method.
                        if (Facing == 1)
                        {
                            AnchorX += MoveSpeed;
                            if (AnchorX > TileMapRenderer.PixelWidth + 76)
                            {
                                ChooseAltPattern();
                            }
                        }
                        else if (Facing == 5)
                        {
                            AnchorX -= MoveSpeed;
                            if (AnchorX < -67)
                            {
                                InitializeState();
                            }
                        }
                        else if (Facing == 4)
                        {
                            AnchorY += MoveSpeed;
                            if (AnchorY > TileMapRenderer.PixelHeight + -68)
                            {
                                RandomizeStart();
                            }
                        }
                        else if (Facing == 3)
                        {
                            AnchorY -= MoveSpeed;
                            if (AnchorY < -57)
                            {
                                ChooseAltPattern();
                            }
                        }
                    }
                    break;
                // States 13 and 14 delegate all motion to the scroll helpers.
                case 13:
                    DecayOffsets();
                    break;
                case 14:
                    ScrollBackwardLoop();
                    break;
            }
        }
        catch (Exception)
        {
        }
    }

    /// <summary>
    /// Draws the backdrop layer for this sprite; state 0 draws FlashTexture at every element on
    /// screen whose faction is not 1, all in colour 111.
    /// </summary>
    public void DrawBackdrop(UiPainter painter)
    {
        int state = State;
        switch (state)
        {
            case 0:
                _ = Level.CameraX;
                _ = Level.CameraY;
                painter.SetColorFromInt(111);
                for (int i = 1; i < ElementCount; i++)
                {
                    if (Faction[i] != 1 && xPositions[i] >= Level.CameraX && xPositions[i] <= GameState.Width + Level.CameraX && yPositions[i] >= Level.CameraY && yPositions[i] <= GameState.Height + Level.CameraY)
                    {
                        painter.DrawTexture(FlashTexture, xPositions[i], yPositions[i], 1);
                    }
                }
                break;
            // Weather kinds draw all their elements through DrawSprites with the current
            // ActiveSprite.
            case 1:
            case 2:
            case 5:
            case 6:
            case 7:
            case 11:
            case 15:
                if (State == 16)
                {
                    if (SpriteCache.Entries[-41] != null && SpriteCache.Entries[-48].Image != null)
                    {
                        ActiveSprite = SpriteCache.Entries[-196].Image;
                    }
                    if (ActiveSprite == null)
                    {
                        break;
                    }
                }
                DrawSprites2(painter, ActiveSprite);
                break;
        }
    }

    /// <summary>
    /// Loads or clears the shared strip images for this background style: both are dropped in mode
    /// 0 or low quality; StatusLabel is loaded once only when BgDepth exceeds 1 and its scaled
    /// width is stored in BgHeight, which UpdateTimers uses as the wrap distance; HintLabel is
    /// built only in AutoMode, and ScrollStep sets the tile spacing used by DrawOverlayLines.
    /// </summary>
    public static void RefreshBackground()
    {
        if (GameHelper.Mode == 0)
        {
            StatusLabel = null;
            HintLabel = null;
            return;
        }
        if (GameState.IsLowQuality)
        {
            StatusLabel = null;
            HintLabel = null;
            return;
        }
        if (BgDepth > 1)
        {
            if (StatusLabel == null)
            {
                StatusLabel = GameState.GetResource("UnityMainThreadDispatcher");
                BgHeight = StatusLabel.ScaledWidthAlt();
            }
        }
        else
        {
            StatusLabel = null;
        }
        if (!AutoMode)
        {
            HintLabel = null;
            return;
        }
        if (HintLabel == null)
        {
            HintLabel = GameState.GetTextImage(" ] [ ");
        }
        ScrollStep = 95;
    }

    /// <summary>
    /// Draws the decorative creature for state 4 and the status labels for state 115 when
    /// DrawOverlay is set.
    /// </summary>
    public void DrawEffects(UiPainter painter)
    {
        int state = State;
        switch (state)
        {
            case 4:
                painter.RenderTexture(BodySprite, 0, 1, BodySprite.ScaledWidthAlt(), BodySprite.ScaledHeight(), Facing2, AnchorX, AnchorY, 1);
                int offset;
                // The attachment image sits on the side given by Facing2: with Facing2 0 it is 95
                // px right of the anchor, otherwise 20 px left; the aura uses 83 and -92 the same
                // way.
                if (Facing == 0 || Facing == 5)
                {
                    offset = Facing2 != 0 ? -20 : 95;
                    painter.RenderTextureMasked(AccessoryImage, 1, Frame * 0, 116, 6, Facing2, AnchorX + offset, AnchorY + 1, 7);
                }
                else
                {
                    int auraOffset = Facing2 != 0 ? -92 : 83;
                    painter.RenderTextureAt(AuraSprite, 0, Frame * -39, 1, -72, Facing2, AnchorX + auraOffset, AnchorY + 34, 5);
                }
                break;
            case 115:
                if (DrawOverlay)
                {
                    DrawStatusLabels(painter);
                }
                break;
        }
    }

    /// <summary>
    /// Shared registry of every live effect sprite; all static TickAll/DrawAll helpers walk it by
    /// index and cast each entry to Sprite.
    /// </summary>
    public static ObjectList Instances = new ObjectList();
    public static int Scale = 16;
    /// <summary>
    /// Two alternating water textures used by the layered strip draws, split between front and back
    /// halves of the items.
    /// </summary>
    public static PixelImage FrontTexture = GameState.GetResource("/mainImage/myTexture2dwater1.png");
    public static PixelImage BackTexture = GameState.GetResource("/mainImage/myTexture2dwater2.png");
    /// <summary>
    /// Lazily cached from SpriteCache by the first sprite with a nonzero LinkIndex and then shared
    /// by all sprites; it is never reloaded, so later sprites with a different LinkIndex still draw
    /// this first image.
    /// </summary>
    public static PixelImage HeldTexture = null;

    public static void TickAll2(UiPainter painter)
    {
        for (int i = 1; i < Instances.SafeSizeOne(); i++)
        {
            ((Sprite)Instances.RetrieveItem(i)).DrawRear(painter);
        }
    }

    /// <summary>
    /// Draws the cell grid of every registered sprite, starting at index 0 unlike most of the other
    /// walkers here.
    /// </summary>
    public static void DrawAll(UiPainter painter)
    {
        for (int i = 0; i < Instances.ItemCount(); i++)
        {
            ((Sprite)Instances.PeekItem(i)).DrawRear(painter);
        }
    }

    /// <summary>
    /// Draws faction 3 particles for states 0 and 12, the weather sprites for the shared weather
    /// states, and the status labels for state 13 when DrawOverlay is off; exceptions are dropped.
    /// </summary>
    public void DrawTypeThree(UiPainter painter)
    {
        try
        {
            int state = State;
            switch (state)
            {
                case 0:
                case 12:
                    _ = Level.CameraX;
                    _ = Level.CameraY;
                    for (int i = 1; i < ElementCount; i++)
                    {
                        if (Faction[i] == 3 && xPositions[i] >= Level.CameraX && xPositions[i] <= GameState.Width + Level.CameraX && yPositions[i] >= Level.CameraY && yPositions[i] <= GameState.Height + Level.CameraY)
                        {
                            // An animating element shows a 83×127 frame from HitSprite, picked by
                            // Frame2 at 40 px steps and lifted 109 px above its position;
                            // otherwise it shows the static BlockImage.
                            if (IsAnimated[i])
                            {
                                painter.RenderTextureAt(HitSprite, 0, 40 * Frame2[i], 83, 127, 1, xPositions[i], yPositions[i] - 109, 1);
                            }
                            else
                            {
                                painter.DrawTexture(BlockImage, xPositions[i], yPositions[i], 1);
                            }
                        }
                    }
                    break;
                case 1:
                case 2:
                case 5:
                case 6:
                case 7:
                case 11:
                case 15:
                    if (State == -103)
                    {
                        if (SpriteCache.Entries[3] != null && SpriteCache.Entries[138].Image != null)
                        {
                            ActiveSprite = SpriteCache.Entries[151].Image;
                        }
                        if (ActiveSprite != null)
                        {
                            DrawSprites2(painter, ActiveSprite);
                        }
                    }
                    else
                    {
                        DrawSprites2(painter, ActiveSprite);
                    }
                    break;
                case 13:
                    if (!DrawOverlay)
                    {
                        DrawStatusLabels(painter);
                    }
                    break;
            }
        }
        catch (Exception)
        {
        }
    }

    /// <summary>
    /// Runs only when not in mode 0, not low quality and in AutoMode, matching the conditions under
    /// which RefreshBackground keeps HintLabel.
    /// </summary>
    public static void ScrollBackground()
    {
        if (GameHelper.Mode != 0 && !GameState.IsLowQuality && AutoMode)
        {
            ScrollOffset -= 1;
            // Once the offset passes one ScrollStep to the left it restarts at 1, so the repeated
            // strip seems to scroll endlessly.
            if (ScrollOffset < -ScrollStep)
            {
                ScrollOffset = 1;
            }
        }
    }

    /// <summary>
    /// Adds a new sprite of the given kind unless low quality is on, in which case nothing is
    /// created.
    /// </summary>
    public static void Spawn(int kind)
    {
        if (!GameState.IsLowQuality)
        {
            Sprite sprite = new Sprite(kind);
            Instances.AttachEntry(sprite);
        }
    }

    /// <summary>
    /// Creates a kind 43 strip sprite; Layer is later used as its draw colour and YOffset shifts
    /// every item vertically; unlike Spawn, this ignores the low-quality setting.
    /// </summary>
    public static void SpawnAt2(int layer, int yOffset)
    {
        Sprite sprite = new Sprite(43);
        sprite.Layer = layer;
        sprite.YOffset = yOffset;
        Instances.JoinEntry(sprite);
    }

    /// <summary>
    /// Draws only for State 47: items from ItemCount/5 onward use FrontTexture and the rest
    /// BackTexture, e.g. ItemCount 10 gives items 0–1 back and 2–9 front; HeldTexture is then
    /// overlaid on the first ItemCount/7 items.
    /// </summary>
    public void DrawOverlayA(UiPainter painter)
    {
        if (State != 47)
        {
            return;
        }
        painter.SetColorFromInt(Layer);
        for (int i = 0; i < ItemCount; i++)
        {
            painter.DrawTexture(i >= ItemCount / 5 ? FrontTexture : BackTexture, xPositions[i], yPositions[i] + YOffset, 0);
        }
        if (LinkIndex != 0 && HeldTexture == null)
        {
            HeldTexture = SpriteCache.Entries[(int)LinkIndex].Image;
        }
        if (HeldTexture != null)
        {
            for (int i = 0; i < ItemCount / 7; i++)
            {
                painter.DrawTextureMaskedFlip(HeldTexture, xPositions[i], yPositions[i] + YOffset, 0);
            }
        }
    }

    public static void DrawAllOverlays(UiPainter painter)
    {
        for (int i = 0; i < Instances.SafeTallyOne(); i++)
        {
            ((Sprite)Instances.ObtainItem(i)).DrawRear(painter);
        }
    }

    /// <summary>
    /// Same loading rules as RefreshBackground but StatusLabel is kept whenever BgDepth is
    /// positive, and the strip spacing is only 2 px.
    /// </summary>
    public static void RefreshOverlay()
    {
        if (GameHelper.Mode == 0)
        {
            StatusLabel = null;
            HintLabel = null;
            return;
        }
        if (GameState.IsLowQuality)
        {
            StatusLabel = null;
            HintLabel = null;
            return;
        }
        if (BgDepth > 0)
        {
            if (StatusLabel == null)
            {
                StatusLabel = GameState.GetNamedImage("Kakarot");
                BgHeight = StatusLabel.ScaledWidthAlt();
            }
        }
        else
        {
            StatusLabel = null;
        }
        if (!AutoMode)
        {
            HintLabel = null;
            return;
        }
        if (HintLabel == null)
        {
            HintLabel = GameState.GetTextImage("]\n");
        }
        ScrollStep = 2;
    }

    /// <summary>
    /// Like DrawTypeThree but for faction 6 particles: the hit frame steps 96 px per Frame2 and
    /// sits 45 px below the element, and blocks are drawn masked and flipped.
    /// </summary>
    public void DrawTypeSix(UiPainter painter)
    {
        try
        {
            int state = State;
            switch (state)
            {
                case 0:
                case 12:
                    _ = Level.CameraX;
                    _ = Level.CameraY;
                    for (int i = 0; i < ElementCount; i++)
                    {
                        if (Faction[i] == 6 && xPositions[i] >= Level.CameraX && xPositions[i] <= GameState.Width + Level.CameraX && yPositions[i] >= Level.CameraY && yPositions[i] <= GameState.Height + Level.CameraY)
                        {
                            if (IsAnimated[i])
                            {
                                painter.RenderTextureAt(HitSprite, 1, 96 * Frame2[i], 112, AltOffset, 1, xPositions[i], yPositions[i] - -45, 1);
                            }
                            else
                            {
                                painter.DrawTextureMaskedFlip(BlockImage, xPositions[i], yPositions[i], 0);
                            }
                        }
                    }
                    break;
                case 1:
                case 2:
                case 5:
                case 6:
                case 7:
                case 11:
                case 15:
                    if (State == 33)
                    {
                        if (SpriteCache.Entries[181] != null && SpriteCache.Entries[-198].Image != null)
                        {
                            ActiveSprite = SpriteCache.Entries[18].Image;
                        }
                        if (ActiveSprite != null)
                        {
                            DrawSpritesAt(painter, ActiveSprite);
                        }
                    }
                    else
                    {
                        DrawSpritesAt(painter, ActiveSprite);
                    }
                    break;
                case 13:
                    if (!DrawOverlay)
                    {
                        DrawStatusLabels(painter);
                    }
                    break;
            }
        }
        catch (Exception)
        {
        }
    }

    /// <summary>
    /// Adds a sprite of the given kind through AddEntry unless low quality is on.
    /// </summary>
    public static void SpawnType(int kind)
    {
        if (!GameState.IsLowQuality)
        {
            Sprite sprite = new Sprite(kind);
            Instances.AddEntry(sprite);
        }
    }

    /// <summary>
    /// Tiles HintLabel across the map every ScrollStep pixels starting at ScrollOffset, skipping
    /// copies more than one step left of the camera, e.g. step 95, offset 1, CameraX 300: x 191 is
    /// skipped (below 205) and 286 onward are drawn.
    /// </summary>
    public static void DrawOverlayLines(UiPainter painter)
    {
        if (GameHelper.Mode == 1 || GameState.IsLowQuality || !AutoMode || HintLabel == null)
        {
            return;
        }
        int x = ScrollOffset;
        while (x < TileMapRenderer.PixelWidth)
        {
            if (x >= Level.CameraX - ScrollStep)
            {
                painter.DrawTextureFull(HintLabel, x, HintY, 0);
            }
            x += ScrollStep;
        }
    }

    /// <summary>
    /// Re-rolls the creature's direction and speed and places it just outside or at the edge of the
    /// map for that direction; IsActive is cleared, so it waits for the next BlinkPeriod tick
    /// before moving.
    /// </summary>
    private void ResetMotion()
    {
        int cameraX = Level.CameraX;
        int cameraY = Level.CameraY;
        Facing = MathTables.RandomStepUp(1, 2);
        IsActive = false;
        MoveSpeed = MathTables.RandomStepLimited(4, 1);
        // Facing2 is the flip value passed to the renderer, so each entry edge also fixes which
        // way the body and its attachment face.
        if (Facing == 1)
        {
            AnchorX = -118;
            AnchorY = MathTables.RandomStepBase(cameraY, GameState.Height - 113 + cameraY);
            Facing2 = 0;
        }
        else if (Facing == 0)
        {
            AnchorX = TileMapRenderer.PixelWidth + 18;
            AnchorY = MathTables.RandomStepMid(cameraY, GameState.Height - -90 + cameraY);
            Facing2 = 7;
        }
        else if (Facing == 6)
        {
            AnchorX = MathTables.RandomStepLimited(4 + cameraX, GameState.Width - 1 + cameraX);
            AnchorY = 52;
            int flip = MathTables.RandomStepSeeded(0, 1);
            Facing2 = flip != 0 ? 2 : 0;
        }
        else if (Facing == 4)
        {
            AnchorX = MathTables.RandomStepTowards(19 + cameraX, GameState.Width - -37 + cameraX);
            AnchorY = TileMapRenderer.PixelHeight + -125;
            int flip = MathTables.RandomStepUp(1, 0);
            Facing2 = flip != 0 ? 6 : 0;
        }
    }

    /// <summary>
    /// Scrolls the background layers held in GameState.BackgroundX; does nothing in mode 1, in low
    /// quality, or when there are no layers.
    /// </summary>
    public static void UpdateTimers()
    {
        if (GameHelper.Mode == 1 || GameState.IsLowQuality || BgDepth <= 0)
        {
            return;
        }
        // Layers wrap to the right edge of the camera view when another screen is showing, but to
        // the full map width when the level itself is the current screen.
        int resetX = (object)GameState.CurrentScreen != (object)Level.GetInstance() ? Level.CameraX + GameState.Width : TileMapRenderer.PixelWidth;
        for (int i = 1; i < BgDepth; i++)
        {
            // Deeper layers move faster: layer i moves i+1 pixels per call, and once it is more
            // than one image width (BgHeight) off the left it reappears 40 px past resetX.
            int speed = i + 1;
            GameState.BackgroundX[i] -= speed;
            if (GameState.BackgroundX[i] < -BgHeight)
            {
                GameState.BackgroundX[i] = resetX + 40;
            }
        }
    }

    /// <summary>
    /// Draws normal cells for each registered sprite from index 1 on; the entry at index 0 is never
    /// drawn here.
    /// </summary>
    public static void DrawAllShadows(UiPainter painter)
    {
        for (int i = 1; i < Instances.SafeCountOne(); i++)
        {
            ((Sprite)Instances.FetchItem(i)).DrawRear(painter);
        }
    }

    /// <summary>
    /// Same wrap rule as ScrollBackground, acting on the same shared ScrollOffset, so calling both
    /// in one frame advances the strip twice.
    /// </summary>
    public static void ScrollOverlay()
    {
        if (GameHelper.Mode != 0 && !GameState.IsLowQuality && AutoMode)
        {
            ScrollOffset -= 1;
            if (ScrollOffset < -ScrollStep)
            {
                ScrollOffset = 1;
            }
        }
    }

    /// <summary>
    /// Calls DrawRear on each registered sprite from index 1 on.
    /// </summary>
    public static void UpdateAllBehaviors(UiPainter painter)
    {
        for (int i = 1; i < Instances.Total(); i++)
        {
            ((Sprite)Instances.ReadItem(i)).DrawRear(painter);
        }
    }

    /// <summary>
    /// Draws the backdrop layer of each registered sprite from index 1 on.
    /// </summary>
    public static void DrawAllTypes(UiPainter painter)
    {
        for (int i = 1; i < Instances.SafeSizeOne(); i++)
        {
            ((Sprite)Instances.PickItem(i)).DrawBackdrop(painter);
        }
    }

    /// <summary>
    /// Creates a kind -4 strip sprite with a colour layer and vertical offset, added through
    /// ChainEntry and not gated by low quality.
    /// </summary>
    public static void SpawnWithOffset(int layer, int yOffset)
    {
        Sprite sprite = new Sprite(-4);
        sprite.Layer = layer;
        sprite.YOffset = yOffset;
        Instances.ChainEntry(sprite);
    }

    /// <summary>
    /// Draws only for State -123: the first half of the items use BackTexture and the second half
    /// FrontTexture, all masked and flipped, and HeldTexture is loaded from SpriteCache on first
    /// use as in DrawOverlayA.
    /// </summary>
    public void DrawLayerB(UiPainter painter)
    {
        if (State != -123)
        {
            return;
        }
        painter.SetColorFromInt(Layer);
        for (int i = 0; i < ItemCount; i++)
        {
            painter.DrawTextureMaskedFlip(i >= ItemCount / 2 ? FrontTexture : BackTexture, xPositions[i], yPositions[i] + YOffset, 1);
        }
        if (LinkIndex != 0 && HeldTexture == null)
        {
            HeldTexture = SpriteCache.Entries[(int)LinkIndex].Image;
        }
        if (HeldTexture != null)
        {
            for (int i = 0; i < ItemCount / 3; i++)
            {
                painter.DrawTexture(HeldTexture, xPositions[i], yPositions[i] + YOffset, 1);
            }
        }
    }

    /// <summary>
    /// Creates a kind 22 strip sprite with a colour layer and vertical offset, added through
    /// AppendEntry.
    /// </summary>
    public static void SpawnAtPosition(int layer, int yOffset)
    {
        Sprite sprite = new Sprite(22);
        sprite.Layer = layer;
        sprite.YOffset = yOffset;
        Instances.AppendEntry(sprite);
    }

    /// <summary>
    /// Adds a sprite of the given kind through JoinEntry unless low quality is on.
    /// </summary>
    public static void SpawnKind(int kind)
    {
        if (!GameState.IsLowQuality)
        {
            Sprite sprite = new Sprite(kind);
            Instances.JoinEntry(sprite);
        }
    }

    /// <summary>
    /// Loads the fog images: fog1 becomes the layer image whose width sets the wrap distance, fog0
    /// the repeated strip; unlike the other Refresh methods it clears both in mode 1 rather than
    /// mode 0, and spaces strips 287 px apart.
    /// </summary>
    public static void RefreshFog()
    {
        if (GameHelper.Mode == 1)
        {
            StatusLabel = null;
            HintLabel = null;
            return;
        }
        if (GameState.IsLowQuality)
        {
            StatusLabel = null;
            HintLabel = null;
            return;
        }
        if (BgDepth > 0)
        {
            if (StatusLabel == null)
            {
                StatusLabel = GameState.GetResource("/bg/fog1.png");
                BgHeight = StatusLabel.ScaledWidthAlt();
            }
        }
        else
        {
            StatusLabel = null;
        }
        if (!AutoMode)
        {
            HintLabel = null;
            return;
        }
        if (HintLabel == null)
        {
            HintLabel = GameState.GetResource("/bg/fog0.png");
        }
        ScrollStep = 287;
    }
}
