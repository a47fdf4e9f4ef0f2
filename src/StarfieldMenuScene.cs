/// <summary>
/// Runs the travel screen: each update scrolls two star layers leftward and moves the vessel, and
/// each draw paints the background, far stars, vessel image and near stars in that order, so the
/// vessel sits between the layers. Enter resets the per-trip state and may offer a boost button,
/// and Notify handles its confirm dialog. Once shipX reaches half the width plus 30, one arrival
/// request goes to the server.
/// </summary>
public class StarfieldMenuScene : MenuItem2, IValueNotifier {
    public sbyte MenuMode;
    public int[] FarStarXs;
    public int[] FarStarYs;
    public int[] NearStarXs;
    public int[] NearStarYs;
    private int LabelScrollX;
    public short Level;
    public short DifficultyDivisor;
    public long LastTickTime;
    public long CurrentTickTime;
    private bool isBoosting;
    private bool arrivalRequested;
    private int shipX;
    public static StarfieldMenuScene SharedInstance;
    public static PixelImage PrimaryLabelImage;
    public static PixelImage SecondaryLabelImage;
    public override void DrawHighlight(UiPainter painter) {
        // MenuMode 0 and any other value use separate color sets, and only modes 0 and 1 draw a
        // vessel image.
        painter.SetColorFromInt(MenuMode != 0 ? 3056895 : 0);
        painter.FillRect(0, 0, GameState.Width, GameState.Height);
        for (int i = 0; i < starCount; i++) {
            painter.SetColorFromInt(MenuMode != 0 ? 11140863 : 14802654);
            painter.FillRect(FarStarXs[i], FarStarYs[i], 10, 2);
        }
        if (MenuMode == 0) {
            // The drawn x is LabelScrollX plus shipX, while the arrival check uses shipX alone.
            painter.RenderTexture(PrimaryLabelImage, 0, 0, 72, 95, 7, LabelScrollX + shipX, GameState.Height / 2, 3);
        }
        if (MenuMode == 1) {
            painter.RenderTexture(SecondaryLabelImage, 0, 0, 144, 79, 2, LabelScrollX + shipX, GameState.Height / 2, 3);
        }
        for (int i = 0; i < starCount; i++) {
            painter.SetColorFromInt(MenuMode != 0 ? 7536127 : 14935011);
            painter.FillRect(NearStarXs[i], NearStarYs[i], 18, 3);
        }
        base.DrawHighlight(painter);
    }
    public override void Enter() {
        // The images are static, so they load on the first entry and every later visit reuses
        // them.
        if (PrimaryLabelImage == null) {
            PrimaryLabelImage = GameState.LoadImage("/mainImage/myTexture2dfutherShip.png");
        }
        if (SecondaryLabelImage == null) {
            SecondaryLabelImage = GameState.LoadImage("/mainImage/taungam.png");
        }
        isBoosting = false;
        arrivalRequested = false;
        // The boost button appears only in mode 0 with gems on hand, and pressing it sends command
        // 1 to Notify.
        if (Player.GetMyPlayer().CheckGems() > 0 && MenuMode == 0) {
            Right = new MenuButton(GameCommandMenu.TextSlot44, this, 1, null);
        } else {
            Right = null;
        }
        // Clearing shipX here, together with arrivalRequested, lets each new trip send its own
        // arrival request.
        shipX = 0;
        base.Enter();
    }
    public static StarfieldMenuScene GetSceneInstanceH() {
        if (SharedInstance == null) {
            SharedInstance = new StarfieldMenuScene();
        }
        return SharedInstance;
    }
    public void Notify(int commandId, object payload) {
        if (commandId == 1) {
            GameState.ShowYesNoDialog(GameCommandMenu.TextSlot45, new MenuButton(GameCommandMenu.TextYes, this, 2, null), new MenuButton(GameCommandMenu.TextNo, this, 3, null));
        }
        // Gems are checked again on confirm, so a yes with no gems leaves the dialog open and the
        // button in place.
        if (commandId == 2 && Player.GetMyPlayer().CheckGems() > 0) {
            isBoosting = true;
            GameState.CloseDialog();
            Right = null;
        }
        if (commandId == 3) {
            GameState.CloseDialog();
        }
    }
    public int ScrollSpeed = 5;
    private int starCount = 20;
    /// <summary>
    /// Field initializers run before this body, so starCount is already 20 when the arrays are
    /// sized.
    /// </summary>
    public StarfieldMenuScene() {
        FarStarXs = new int[starCount];
        FarStarYs = new int[starCount];
        for (int i = 0; i < starCount; i++) {
            FarStarXs[i] = MathTables.RandomStepTowards(0, GameState.Width);
            // Rows are evenly spaced: with a height of 600 and 20 stars, star i sits at y = i*30.
            FarStarYs[i] = i * (GameState.Height / starCount);
        }
        NearStarXs = new int[starCount];
        NearStarYs = new int[starCount];
        for (int i = 0; i < starCount; i++) {
            NearStarXs[i] = MathTables.RandomStepTowards(0, GameState.Width);
            NearStarYs[i] = i * (GameState.Height / starCount);
        }
    }
    public override void UpdateRadarState() {
        if (MenuMode == 0) {
            if (!isBoosting) {
                // With width 800, Level 5 and divisor 10, the ship sits at 400*5/10 = 200.
                // Boosting skips this line so the +3 steps below keep adding up.
                shipX = GameState.Width / 2 * Level / DifficultyDivisor;
            }
        } else {
            shipX += 2;
        }
        GameMessageHandler.IsLoginComplete = false;
        // The three halvings move LabelScrollX an eighth of the way toward width/2 each frame:
        // with width 800, starting from 0 gives 50.
        LabelScrollX = (((GameState.Width / 2 + LabelScrollX) / 2 + LabelScrollX) / 2 + LabelScrollX) / 2;
        if (MenuMode == 1) {
            LabelScrollX = 0;
        }
        for (int i = 0; i < starCount; i++) {
            // Far stars move at half speed for parallax and wrap to the right edge once they are
            // more than 20 pixels past the left.
            FarStarXs[i] -= ScrollSpeed / 2;
            if (FarStarXs[i] < -20) {
                FarStarXs[i] = GameState.Width;
            }
        }
        for (int j = 0; j < starCount; j++) {
            NearStarXs[j] -= ScrollSpeed;
            if (NearStarXs[j] < -20) {
                NearStarXs[j] = GameState.Width;
            }
        }
        if (GameState.FrameCount % 3 == 0) {
            // Speed grows every third frame and is capped at 25, or at 80 while boosting.
            ScrollSpeed += !isBoosting ? 1 : 2;
        }
        if (ScrollSpeed > (!isBoosting ? 25 : 80)) {
            ScrollSpeed = !isBoosting ? 25 : 80;
        }
        CurrentTickTime = GameHelper.CurrentUnixMillis();
        if (CurrentTickTime - LastTickTime >= 1000L) {
            // Level counts whole seconds of travel, and in mode 0 it drives shipX.
            Level++;
            LastTickTime = CurrentTickTime;
        }
        if (isBoosting) {
            shipX += 3;
        }
        if (shipX >= GameState.Width / 2 + 30 && !arrivalRequested) {
            // The flag keeps this to one request per trip, even though shipX keeps growing.
            arrivalRequested = true;
            GameClient3.GetInstance().SendTransportNow();
        }
        base.UpdateRadarState();
    }
}
