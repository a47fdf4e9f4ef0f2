/*
 * Boots and drives the game loop from a single Unity behaviour. Start detects the platform once
 * per process and sizes the PC window. FixedUpdate counts warm-up steps, runs one-time setup
 * through setsizeChange, and then advances the game state on each step. OnGUI is gated on the same
 * warm-up counter; it forwards input through HandleInput, drains network queues and paints. Almost
 * all state is static, so other code reads the platform flags, client type and current painter
 * from here.
 */
using System.Net.NetworkInformation;
using System.Threading;
using UnityEngine;
using UnityEngine.iOS;

public class Main : MonoBehaviour
{
    /// <summary>
    /// Looks up the music source only when none was assigned in the scene. The static started flag
    /// keeps thread naming, platform detection and window sizing to the first Start call in the
    /// process, even if the behaviour is created again.
    /// </summary>
    private void Start()
    {
        bool flag = this.backgroundMusic == null;
        if (flag)
        {
            this.backgroundMusic = GameObject.Find("BackgroundMusic").transform.GetComponent<AudioSource>();
        }
        bool flag2 = Main.started;
        bool flag3 = flag2;
        if (!flag3)
        {
            bool flag4 = Thread.CurrentThread.Name != "Main";
            bool flag5 = flag4;
            if (flag5)
            {
                Thread.CurrentThread.Name = "Main";
            }
            Main.mainThreadName = Thread.CurrentThread.Name;
            // Android and iPhone count as mobile; every other platform, including editors and web
            // players, is treated as PC.
            bool flag6 = UnityEngine.Application.platform == RuntimePlatform.Android || UnityEngine.Application.platform == RuntimePlatform.IPhonePlayer;
            bool flag7 = flag6;
            if (flag7)
            {
                Main.isPC = false;
                bool flag8 = UnityEngine.Application.platform == RuntimePlatform.IPhonePlayer;
                bool flag9 = flag8;
                if (flag9)
                {
                    Main.IphoneVersionApp = true;
                }
            }
            else
            {
                Main.isPC = true;
            }
            Main.started = true;
            bool flag10 = Main.isPC;
            bool flag11 = flag10;
            if (flag11)
            {
                // levelScreen is only read on PC, and doClearRMS writes it back after a wipe. A
                // stored value of 1 picks the small 720x320 window; any other value, including a
                // missing file, picks 1024x600. Both windows are non-fullscreen.
                this.levelScreen = SaveStorage.ReadFirstByteFromFile("levelScreenKN");
                bool flag12 = this.levelScreen == 1;
                bool flag13 = flag12;
                if (flag13)
                {
                    UnityEngine.Screen.SetResolution(720, 320, false);
                }
                else
                {
                    UnityEngine.Screen.SetResolution(1024, 600, false);
                }
            }
        }
    }

    private void Update()
    {
    }

    /// <summary>
    /// Called from OnGUI, so it runs once per GUI event and reads Event.current for that event.
    /// </summary>
    private void HandleInput()
    {
        bool mouseButtonDown = UnityEngine.Input.GetMouseButtonDown(0);
        bool flag = mouseButtonDown;
        if (flag)
        {
            // Game coordinates divide by the UI scale and flip Y so the origin is top-left, then
            // add the scroll offset. For example, with a screen height of 600, mouse y 100, Scale
            // 2 and offset 0, the value sent is (600-100)/2 = 250.
            Vector3 mousePosition = UnityEngine.Input.mousePosition;
            GameClient.Session.OnPointerPressed((int)(mousePosition.x / (float)UiPainter.Scale), (int)(((float)UnityEngine.Screen.height - mousePosition.y) / (float)UiPainter.Scale) + UiPainter.ScrollOffset);
            // mousePoint keeps the unflipped Y (mouse y / Scale + offset), so it differs from the
            // Y passed to the session.
            this.mousePoint.x = mousePosition.x / (float)UiPainter.Scale;
            this.mousePoint.y = mousePosition.y / (float)UiPainter.Scale + (float)UiPainter.ScrollOffset;
        }
        bool mouseButton = UnityEngine.Input.GetMouseButton(0);
        bool flag2 = mouseButton;
        if (flag2)
        {
            Vector3 mousePosition2 = UnityEngine.Input.mousePosition;
            GameClient.Session.PointerDragged((int)(mousePosition2.x / (float)UiPainter.Scale), (int)(((float)UnityEngine.Screen.height - mousePosition2.y) / (float)UiPainter.Scale) + UiPainter.ScrollOffset);
            this.mousePoint.x = mousePosition2.x / (float)UiPainter.Scale;
            this.mousePoint.y = mousePosition2.y / (float)UiPainter.Scale + (float)UiPainter.ScrollOffset;
        }
        bool mouseButtonUp = UnityEngine.Input.GetMouseButtonUp(0);
        bool flag3 = mouseButtonUp;
        if (flag3)
        {
            Vector3 mousePosition3 = UnityEngine.Input.mousePosition;
            // On release, mousePoint is updated before the session is told. On press and drag it
            // is updated after.
            this.mousePoint.x = mousePosition3.x / (float)UiPainter.Scale;
            this.mousePoint.y = mousePosition3.y / (float)UiPainter.Scale + (float)UiPainter.ScrollOffset;
            GameClient.Session.OnPointerReleased((int)(mousePosition3.x / (float)UiPainter.Scale), (int)(((float)UnityEngine.Screen.height - mousePosition3.y) / (float)UiPainter.Scale) + UiPainter.ScrollOffset);
        }
        bool anyKeyDown = UnityEngine.Input.anyKeyDown;
        bool flag4 = anyKeyDown && UnityEngine.Event.current.type == EventType.KeyDown;
        if (flag4)
        {
            // A mapped value of 0 means the key has no game code and is not forwarded.
            int num = KeyMapper.MapKey(UnityEngine.Event.current.keyCode);
            bool flag5 = UnityEngine.Input.GetKey(KeyCode.LeftShift) || UnityEngine.Input.GetKey(KeyCode.RightShift);
            bool flag6 = flag5;
            if (flag6)
            {
                // With Shift held, Minus and 2 are replaced by the ASCII codes for '_' and '@'.
                // Other shifted keys keep their unshifted mapping.
                KeyCode keyCode = UnityEngine.Event.current.keyCode;
                bool flag8 = keyCode == KeyCode.Minus;
                bool flag9 = flag8;
                if (flag9)
                {
                    num = 95;
                }
                else
                {
                    bool flag10 = keyCode == KeyCode.Alpha2;
                    bool flag11 = flag10;
                    if (flag11)
                    {
                        num = 64;
                    }
                }
            }
            bool flag12 = num != 0;
            bool flag13 = flag12;
            if (flag13)
            {
                GameClient.Session.OnKeyPressed(num);
            }
        }
        bool flag14 = UnityEngine.Event.current.type == EventType.KeyUp;
        if (flag14)
        {
            int num2 = KeyMapper.MapKey(UnityEngine.Event.current.keyCode);
            bool flag15 = num2 != 0;
            bool flag16 = flag15;
            if (flag16)
            {
                GameClient.Session.KeyReleased(num2);
            }
        }
        bool flag17 = Main.isPC;
        bool flag18 = flag17;
        if (flag18)
        {
            // The wheel axis is scaled by 10 and truncated, so 0.1 becomes 1 and any movement
            // under 0.1 becomes 0.
            GameClient.Session.ScrollMouse((int)(UnityEngine.Input.GetAxis("Mouse ScrollWheel") * 10f));
            float x = UnityEngine.Input.mousePosition.x;
            float y = UnityEngine.Input.mousePosition.y;
            // x is cast to int before the integer division, so 101.7 at Scale 2 gives 50. Unlike
            // press, drag and release, move events get no scroll offset.
            int num3 = (int)x / UiPainter.Scale;
            int num4 = (UnityEngine.Screen.height - (int)y) / UiPainter.Scale;
            GameClient.Session.PointerMoved(num3, num4);
        }
    }

    public static void setBackupIcloud(string path)
    {
    }

    /// <summary>
    /// Hides and drops the native keyboard only when keyboards are allowed and one is open.
    /// OnApplicationPause repeats the same steps.
    /// </summary>
    public static void closeKeyBoard()
    {
        bool isKeyboardAllowed = KeyboardHelper.IsKeyboardAllowed;
        bool flag = isKeyboardAllowed;
        if (flag && TextInputField.NativeKeyboard != null)
        {
            TextInputField.NativeKeyboard.active = false;
            TextInputField.NativeKeyboard = null;
        }
    }

    public static bool checkCanSendSMS()
    {
        // The last test compares the enum's underlying value, so it depends on the order of
        // DeviceGeneration members.
        return Device.generation == DeviceGeneration.iPhone3GS || Device.generation == DeviceGeneration.iPhone4 || (int)Device.generation > 9;
    }

    public static bool detectCompactDevice()
    {
        // Returns true for every generation except the four listed, including unknown or non-iOS
        // values.
        return Device.generation != DeviceGeneration.iPhone && Device.generation != DeviceGeneration.iPhone3G && Device.generation != DeviceGeneration.iPodTouch1Gen && Device.generation != DeviceGeneration.iPodTouch2Gen;
    }

    /// <summary>
    /// Only sets a flag. The app actually quits in OnApplicationPause, the next time the app is
    /// paused or resumed.
    /// </summary>
    public static void RequestAutoQuit()
    {
        Main.isQuitApp = true;
    }

    public static void exit()
    {
        bool isPC = Main.isPC;
        if (isPC)
        {
            // Main.main is set in setsizeChange, so this path depends on setup having run.
            Main.main.OnApplicationQuit();
        }
        else
        {
            Main.divisor = 0;
        }
    }

    private void OnGUI()
    {
        // offFrame is raised only by FixedUpdate, and setup runs in the same step in which it
        // reaches 10. So nothing here runs before CurrentSession and the client exist.
        bool flag = this.offFrame >= 10;
        bool flag2 = flag;
        if (flag2)
        {
            // Unity calls OnGUI once per GUI event, so countFrame counts events rather than
            // rendered frames. When more than 1000 ms have passed since lastTime, the count is
            // saved to lastFpsFrame and counting restarts.
            bool flag3 = this.countFrame == 0;
            bool flag4 = flag3;
            if (flag4)
            {
                this.lastTime = GameHelper.CurrentUnixMillis();
            }
            else
            {
                bool flag5 = GameHelper.CurrentUnixMillis() - this.lastTime > 1000L;
                bool flag6 = flag5;
                if (flag6)
                {
                    this.lastFpsFrame = this.countFrame;
                    this.countFrame = 0;
                    this.lastTime = GameHelper.CurrentUnixMillis();
                }
            }
            this.countFrame++;
            this.HandleInput();
            SessionClient.ProcessInbox();
            GameClient2.FlushPendingPackets();
            // Painting happens only on Repaint events and only while paintCount has not passed
            // updateCount, so paints cannot outrun fixed updates. For example, with updateCount 5
            // and paintCount 5 a paint runs and paintCount becomes 6; the next repaint is skipped
            // until updateCount reaches 6.
            bool flag7 = UnityEngine.Event.current.type.Equals(EventType.Repaint) && this.paintCount <= this.updateCount;
            if (flag7)
            {
                GameClient.Session.Paint(Main.CurrentSession);
                this.paintCount++;
                Main.CurrentSession.ClearClipState();
            }
        }
    }

    private void FixedUpdate()
    {
        // Pending saves are flushed on every step, including the ten warm-up steps.
        SaveStorage.ProcessPendingWrite();
        this.offFrame++;
        bool flag2 = this.offFrame >= 10;
        bool flag3 = flag2;
        if (flag3)
        {
            // Keeps the same once-per-second counter as OnGUI, but for fixed steps.
            bool flag4 = this.countFrameFix == 0;
            bool flag5 = flag4;
            if (flag5)
            {
                this.lastTimeFix = GameHelper.CurrentUnixMillis();
            }
            else
            {
                bool flag6 = GameHelper.CurrentUnixMillis() - this.lastTimeFix > 1000L;
                bool flag7 = flag6;
                if (flag7)
                {
                    this.lastFpsFrameFix = this.countFrameFix;
                    this.countFrameFix = 0;
                    this.lastTimeFix = GameHelper.CurrentUnixMillis();
                }
            }
            this.countFrameFix++;
            // Called on every step, but its body runs only once, guarded by sizeInitialized.
            this.setsizeChange();
            this.updateCount++;
            KeyboardInputController.UpdateOnDone();
            GameClient.Session.Update();
            PixelImage.ProcessPendingRequest();
            ResourceLoader.ProcessPendingFour();
            RequestSender.PollPowerRequest();
            // Cycles through 0..8. After the increment, a value of 9 is reset to 0.
            Main.frameIndex++;
            bool flag8 = Main.frameIndex > 8;
            if (flag8)
            {
                Main.frameIndex = 0;
            }
            bool flag9 = !Main.isPC;
            if (flag9)
            {
                int num = 1 / Main.divisor;
            }
        }
    }

    public void setsizeChange()
    {
        bool sizeInitialized = this.sizeInitialized;
        bool flag = !sizeInitialized;
        if (flag)
        {
            // Runs the one-time setup. It fixes landscape orientation, keeps the app running in
            // the background and targets 60 fps.
            UnityEngine.Screen.orientation = ScreenOrientation.LandscapeLeft;
            UnityEngine.Application.runInBackground = true;
            UnityEngine.Application.targetFrameRate = 60;
            this.useGUILayout = false;
            Main.isCompactDevice = Main.detectCompactDevice();
            // Only the first instance to finish setup becomes Main.main.
            bool flag2 = Main.main == null;
            if (flag2)
            {
                Main.main = this;
            }
            this.sizeInitialized = true;
            GuiScaler.InitReferenceSize5();
            bool isPC = Main.isPC;
            if (isPC)
            {
                // IMEI holds the Unity device identifier on PC. On mobile it holds the first
                // non-empty MAC address, or an empty string if there is none.
                Main.IMEI = SystemInfo.deviceUniqueIdentifier;
            }
            else
            {
                Main.IMEI = this.GetMacAddress();
            }
            bool isPC2 = Main.isPC;
            bool flag3 = isPC2;
            if (flag3)
            {
                UnityEngine.Screen.fullScreen = false;
            }
            // These checks run in order and later ones win. An iPhone build ends as IP_APPSTORE
            // even if an earlier check matched, and with no match typeClient keeps its initial
            // value of 4 (PC_VERSION).
            bool isWindowsPhone = Main.isWindowsPhone;
            bool flag4 = isWindowsPhone;
            if (flag4)
            {
                Main.typeClient = Main.WINDOWSPHONE;
            }
            bool isPC3 = Main.isPC;
            bool flag5 = isPC3;
            if (flag5)
            {
                Main.typeClient = Main.PC_VERSION;
            }
            bool iphoneVersionApp = Main.IphoneVersionApp;
            bool flag6 = iphoneVersionApp;
            if (flag6)
            {
                Main.typeClient = Main.IP_APPSTORE;
            }
            bool flag7 = Device.generation == DeviceGeneration.iPodTouch4Gen;
            bool flag8 = flag7;
            if (flag8)
            {
                Main.isIpod = true;
            }
            bool flag9 = Device.generation == DeviceGeneration.iPhone4;
            bool flag10 = flag9;
            if (flag10)
            {
                Main.isIphone4 = true;
            }
            // The painter and client are created before the texture loaders that follow. OnGUI
            // paints through CurrentSession as soon as warm-up ends.
            Main.CurrentSession = new UiPainter();
            Main.midlet = new GameClient();
            TileMapRenderer.LoadTextureImages();
            ScreenRenderer.LoadButtonImages();
            MenuItem.LoadTextures();
            Level.LoadTextures();
            CharacterController.GetRootInstance().ResetFrameTable();
            BeanSession.LoadTextures();
            ItemListMenu.SetMenuTextureLabels();
            PcInputLayouts.ApplyPcLayout45();
            SettingsMenu.GetInstance().LoadSoundTable(TileMapRenderer.CurrentKey);
        }
    }

    /// <summary>
    /// Returns the first interface whose address text is non-empty. If no interface has one, it
    /// returns string.Empty.
    /// </summary>
    public string GetMacAddress()
    {
        string result = string.Empty;
        foreach (NetworkInterface networkInterface in NetworkInterface.GetAllNetworkInterfaces())
        {
            PhysicalAddress physicalAddress = networkInterface.GetPhysicalAddress();
            bool flag = physicalAddress.ToString() != string.Empty;
            if (flag)
            {
                return physicalAddress.ToString();
            }
        }
        return result;
    }

    public void doClearRMS()
    {
        bool isPC = Main.isPC;
        // On PC, a change in the stored zoom level wipes all saved files. The zoom and window-size
        // bytes are written after the wipe so they are kept; writing them first would erase them.
        bool flag = isPC && SaveStorage.ReadFirstByteFromFile("lastZoomlevel") != UiPainter.Scale;
        if (flag)
        {
            SaveStorage.ClearAllRmsFiles();
            SaveStorage.WriteByteDirect("lastZoomlevel", UiPainter.Scale);
            SaveStorage.WriteByteDirect("levelScreenKN", this.levelScreen);
        }
    }

    /// <summary>
    /// Stops the game loop and closes both network clients. The explicit Application.Quit is done
    /// only on PC.
    /// </summary>
    private void OnApplicationQuit()
    {
        UnityEngine.Debug.LogWarning("APP QUIT");
        GameState.IsRunning = false;
        SessionClient.GetInstanceG().Detach();
        GameClient2.GetSharedClient().CloseSession();
        bool isPC = Main.isPC;
        bool flag = isPC;
        if (flag)
        {
            UnityEngine.Application.Quit();
        }
    }

    /// <summary>
    /// isResume is cleared on every call and set only when the app returns from pause. The native
    /// keyboard is closed in both directions.
    /// </summary>
    private void OnApplicationPause(bool paused)
    {
        Main.isResume = false;
        bool flag = paused;
        bool flag2 = flag;
        if (flag2)
        {
            // Pausing sets the quit flag only when GameState asks for it. A flag set earlier by
            // RequestAutoQuit also triggers the quit below.
            bool flag3 = GameState.ShouldQuitOnPause();
            bool flag4 = flag3;
            if (flag4)
            {
                Main.isQuitApp = true;
            }
        }
        else
        {
            Main.isResume = true;
        }
        bool flag5 = KeyboardHelper.IsKeyboardAllowed;
        bool flag6 = flag5;
        if (flag6 && TextInputField.NativeKeyboard != null)
        {
            TextInputField.NativeKeyboard.active = false;
            TextInputField.NativeKeyboard = null;
        }
        bool isQuitApp = Main.isQuitApp;
        bool flag7 = isQuitApp;
        if (flag7)
        {
            UnityEngine.Application.Quit();
        }
    }

    public static Main main;

    public static UiPainter CurrentSession;

    public static GameClient midlet;

    /// <summary>
    /// Holds the name given to the thread that ran the first Start, which is forced to "Main".
    /// </summary>
    public static string mainThreadName;

    public static bool started;

    public static bool isIpod;

    public static bool isIphone4;

    public static bool isPC;

    public static bool isWindowsPhone;

    public static bool isIPhone;

    public static bool IphoneVersionApp;

    public static string res = "res";

    public static int numberQuit = 1;

    public static string IMEI;

    /// <summary>
    /// Takes one of the sbyte client codes declared below. setsizeChange overwrites it by platform.
    /// </summary>
    public static int typeClient = 4;

    public static bool isMiniApp = true;

    public static int versionIp;

    public static int divisor = 1;

    public static bool isCompactDevice = true;

    /// <summary>
    /// Counts fixed steps. OnGUI and the game update stay idle until it reaches 10.
    /// </summary>
    private int offFrame;

    public const sbyte PC_VERSION = 4;

    public const sbyte IP_APPSTORE = 5;

    public const sbyte WINDOWSPHONE = 6;

    /// <summary>
    /// Window-size choice read from and written to the "levelScreenKN" save file. 1 means the small
    /// window.
    /// </summary>
    private int levelScreen;

    public const sbyte IP_JB = 3;

    /// <summary>
    /// updateCount and paintCount together keep OnGUI from painting more than one frame ahead of
    /// FixedUpdate.
    /// </summary>
    private int updateCount;

    private int paintCount;

    private int countFrameFix;

    private int lastFpsFrameFix;

    private int countFrame;

    private int lastFpsFrame;

    private long lastTimeFix;

    private long lastTime;

    private bool sizeInitialized;

    public static int waitTick;

    public static int frameIndex;

    public static bool isResume;

    public static bool isQuitApp;

    /// <summary>
    /// Last pointer position in scaled units, with Y measured from the bottom and shifted by the
    /// scroll offset.
    /// </summary>
    private UnityEngine.Vector2 mousePoint;

    public AudioSource backgroundMusic;
}
