public partial class Sprite
{
    /// <summary>
    /// DrawRear compares State with KindStun and returns straight away for every other value, so
    /// only sprites whose State equals KindStun draw their rear layer.
    /// </summary>
    public const int KindIdle = 0;
    public const int KindWalk = 1;
    public const int KindJump = 2;
    public const int KindFall = 3;
    public const int KindHurt = 4;
    public const int KindDie = 5;
    public const int KindAttack = 6;
    public const int KindGuard = 7;
    public const int KindCharge = 8;
    public const int KindSpin = 9;
    public const int KindStun = 10;
    public const int AltOffset = 11;
    public const int AnimFrameB = 12;
    public const int AnimFrameC = 13;
    public const int KindBurst = 14;
    public const int FinalPhase = 15;

    private int[] xPositions;
    private int[] yPositions;
    private int[] VelocityX;
    private int[] Faction;
    private int[] VelocityY;
    private int ElementCount;
    public int State;
    public int Lives;
    public int Score;
    public static int[] Directions;
    private bool[] visible;
    private int[] Frame2;
    private int[] FrameCounters;
    private bool[] IsAnimated;
    /// <summary>
    /// The number of entries in xPositions and yPositions that DrawRear walks. Indices from
    /// ItemCount / 2 upward use FrontTexture and lower ones use BackTexture. With ItemCount 6,
    /// indices 0 to 2 get BackTexture plus HeldTexture and indices 3 to 5 get FrontTexture.
    /// </summary>
    private int ItemCount;
    private int AnchorX;
    private int AnchorY;
    private int Facing;
    private int Facing2;
    private bool IsActive;
    private int Frame;
    private int FrameTimer;
    private int BlinkPeriod;
    private int MoveSpeed;
    public static PixelImage IdleTexture;
    public static PixelImage HitSprite;
    public static PixelImage BlockImage;
    public static PixelImage FlashTexture;
    public static PixelImage EffectImage;
    private static PixelImage ActiveSprite;
    private static PixelImage BodySprite;
    private static PixelImage AccessoryImage;
    private static PixelImage AuraSprite;
    public static PixelImage HighlightSprite;
    public static PixelImage HighlightSprite2;

    public static short LinkIndex;
    public static short TargetIndex;
    public static bool AutoMode;
    /// <summary>
    /// Added to every y coordinate that DrawRear draws. It shifts the whole rear layer vertically
    /// without changing yPositions.
    /// </summary>
    private int YOffset;
    public static bool DrawOverlay;
    /// <summary>
    /// The count of scrolling labels. DrawLoop and DecayOffsets both index GameState.LabelXs up to
    /// this count, so those arrays must hold at least BgDepth entries. Zero or less disables both
    /// methods.
    /// </summary>
    public static int BgDepth;
    private int Layer;
    public static PixelImage StatusLabel;
    public static PixelImage HintLabel;
    /// <summary>
    /// DecayOffsets uses this as the horizontal exit threshold: a label is recycled once its x
    /// drops below -BgHeight.
    /// </summary>
    public static int BgHeight;
    public static int ScrollOffset;
    public static int HintY;
    /// <summary>
    /// TickCycle lets ScrollOffset fall one step past -ScrollStep and then resets it to 0. With
    /// ScrollStep 4 the values run 0, -1, -2, -3, -4, then -5 is replaced by 0, giving a five-tick
    /// cycle.
    /// </summary>
    public static int ScrollStep;

    private int[] LevelIndex;

    /// <summary>
    /// Nothing is created while the game is paused.
    /// </summary>
    public static void SpawnSprite(int kind)
    {
        if (!GameState.IsPaused)
        {
            Sprite sprite = new Sprite(kind);
            Instances.AttachEntry(sprite);
        }
    }

    public static void StepAll()
    {
        // The cast assumes every entry in Instances is a Sprite.
        for (int i = 0; i < Instances.ItemCount(); i += 1)
        {
            ((Sprite)Instances.PeekItem(i)).Advance();
        }
    }

    public static void DrawLoop(UiPainter painter)
    {
        // Any one of these conditions skips the draw, and the null check keeps DrawTexture from
        // receiving a missing label.
        if (GameHelper.Mode == 1 || GameState.IsPaused || BgDepth == 0 || StatusLabel == null)
        {
            return;
        }
        for (int i = 0; i < BgDepth; i += 1)
        {
            painter.DrawTexture(StatusLabel, GameState.LabelXs[i], GameState.LabelYs[i], 3);
        }
    }

    public void DrawRear(UiPainter painter)
    {
        if (State != KindStun)
        {
            return;
        }
        painter.SetColorFromInt(Layer);
        for (int i = 0; i < ItemCount; i += 1)
        {
            painter.DrawTexture(i >= ItemCount / 2 ? FrontTexture : BackTexture, xPositions[i], yPositions[i] + YOffset, 0);
        }
        // The image is looked up once, when LinkIndex is nonzero, and then kept. Later calls reuse
        // it because HeldTexture is no longer null.
        if (LinkIndex != 0 && HeldTexture == null)
            HeldTexture = SpriteCache.Entries[LinkIndex].Image;
        if (HeldTexture != null)
        {
            // Only the first half of the entries gets the held image drawn over them.
            for (int i = 0; i < ItemCount / 2; i += 1)
            {
                painter.DrawTexture(HeldTexture, xPositions[i], yPositions[i] + YOffset, 0);
            }
        }
    }

    public static void AddSprite(int kind)
    {
        // Differs from SpawnSprite only in registering through JoinEntry instead of AttachEntry.
        if (!GameState.IsPaused)
        {
            Sprite sprite = new Sprite(kind);
            Instances.JoinEntry(sprite);
        }
    }

    public static void DrawAllRear(UiPainter painter)
    {
        for (int i = 0; i < Instances.ItemCount(); i += 1)
        {
            ((Sprite)Instances.PeekItem(i)).DrawRear(painter);
        }
    }

    public static void ResetOffset()
    {
        TileMapRenderer.labelY = 1;
    }

    public static void DecayOffsets()
    {
        if (GameHelper.Mode == 1 || GameState.IsPaused || BgDepth <= 0)
        {
            return;
        }
        // When the active level is not the Level instance, labels respawn just past the camera's
        // right edge. Otherwise they respawn past the full map width, 100 pixels beyond either
        // point.
        int wrapX = (GameState.ActiveLevel != Level.GetInstance()) ? (Level.CameraX + GameState.Width) : TileMapRenderer.PixelWidth;
        for (int i = 0; i < BgDepth; i++)
        {
            // Higher indices move faster: label 0 drops 1 pixel per call and label 2 drops 3. With
            // BgHeight 40, a label at -39 with step 3 reaches -42 and is moved to wrapX + 100.
            int step = i + 1;
            GameState.LabelXs[i] -= step;
            if (GameState.LabelXs[i] < -BgHeight)
            {
                GameState.LabelXs[i] = wrapX + 100;
            }
        }
    }

    /// <summary>
    /// Chooses a random entry side in Facing and a random MoveSpeed, clears IsActive, and places
    /// the anchor 50 pixels outside that side. Side entries take a y between cameraY and cameraY +
    /// Height - 100. Top and bottom entries take an x inset 50 pixels from the camera edges.
    /// </summary>
    private void ChooseAltPattern()
    {
        int cameraX = Level.CameraX;
        int cameraY = Level.CameraY;
        Facing = MathTables.RandomStepTowards(1, 5);
        IsActive = false;
        MoveSpeed = MathTables.RandomStepTowards(3, 5);
        if (Facing == 1)
        {
            AnchorX = -50;
            AnchorY = MathTables.RandomStepTowards(cameraY, GameState.Height-100 + cameraY);
            Facing2 = 0;
            return;
        }
        if (Facing == 2)
        {
            AnchorX = TileMapRenderer.PixelWidth  + 50;
            AnchorY = MathTables.RandomStepTowards(cameraY, GameState.Height-100 + cameraY);
            // Entry from the right sets Facing2 to 2, entry from the left sets it to 0, and
            // vertical entries choose 0 or 2 at random.
            Facing2 = 2;
            return;
        }
        if (Facing == 3)
        {
            AnchorX = MathTables.RandomStepTowards(50 + cameraX, GameState.Width-50 + cameraX);
            AnchorY = -50;
            int flip = MathTables.RandomStepTowards(0, 2);
            Facing2 = flip != 0 ? 2 : 0;
            return;
        }
        if (Facing == 4)
        {
            AnchorX = MathTables.RandomStepTowards(50 + cameraX, GameState.Width-50 + cameraX);
            AnchorY = TileMapRenderer.PixelHeight + 50;
            int flip = MathTables.RandomStepTowards(0, 2);
            Facing2 = flip != 0 ? 2 : 0;
        }
    }

    public static void DrawAllFront(UiPainter painter)
    {
        for (int i = 0; i < Instances.ItemCount(); i += 1)
        {
            ((Sprite)Instances.PeekItem(i)).DrawBodyLayer(painter);
        }
    }

    public static void TickCycle()
    {
        if (GameHelper.Mode != 1 && !GameState.IsPaused && AutoMode)
        {
            // Runs only in automatic mode, outside mode 1 and while not paused.
            ScrollOffset -= 1;
            if (ScrollOffset < -ScrollStep)
            {
                ScrollOffset = 0;
            }
        }
    }

}
