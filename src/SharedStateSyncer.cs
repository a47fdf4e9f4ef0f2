/// <summary>
/// Holds a single static counter, starting at zero, shared by all users. The SyncSharedSlot
/// methods are report lines: each hands its message to MathTables.LogStatus, which writes it only
/// while GameHelper.IsEnabled is true.
/// </summary>
public class SharedStateSyncer {
    public static int SharedCounter = 0;
    public static void SyncSharedSlot001(string message) { MathTables.LogStatus(message); }
    public static void SyncSharedSlot002(string message) { MathTables.LogStatus(message); }
    public static void SyncSharedSlot003(string message) { MathTables.LogStatus(message); }
    public static void SyncSharedSlot004(string message) { MathTables.LogStatus(message); }
    public static void SyncSharedSlot006(string message) { MathTables.LogStatus(message); }
    public static void SyncSharedSlot008(string message) { MathTables.LogStatus(message); }
    public static void SyncSharedSlot010(string message) { MathTables.LogStatus(message); }
    public static void SyncSharedSlot012(string message) { MathTables.LogStatus(message); }
    public static void SyncSharedSlot015(string message) { MathTables.LogStatus(message); }
    public static void SyncSharedSlot023(string message) { MathTables.LogStatus(message); }
    public static void SyncSharedSlot026(string message) { MathTables.LogStatus(message); }
    public static void SyncSharedSlot029(string message) { MathTables.LogStatus(message); }
    public static void SyncSharedSlot030(string message) { MathTables.LogStatus(message); }
    public static void SyncSharedSlot034(string message) { MathTables.LogStatus(message); }
    public static void SyncSharedSlot039(string message) { MathTables.LogStatus(message); }
    public static void SyncSharedSlot041(string message) { MathTables.LogStatus(message); }
    public static void SyncSharedSlot042(string message) { MathTables.LogStatus(message); }
    public static void SyncSharedSlot045(string message) { MathTables.LogStatus(message); }
    public static void SyncSharedSlot048(string message) { MathTables.LogStatus(message); }
    public static void SyncSharedSlot050(string message) { MathTables.LogStatus(message); }
    public static void SyncSharedSlot052(string message) { MathTables.LogStatus(message); }
    public static void SyncSharedSlot062(string message) { MathTables.LogStatus(message); }
    public static void SyncSharedSlot063(string message) { MathTables.LogStatus(message); }
    public static void SyncSharedSlot066(string message) { MathTables.LogStatus(message); }
    public static void SyncSharedSlot068(string message) { MathTables.LogStatus(message); }
    public static void SyncSharedSlot075(string message) { MathTables.LogStatus(message); }
    public static void SyncSharedSlot078(string message) { MathTables.LogStatus(message); }
    public static void SyncSharedSlot079(string message) { MathTables.LogStatus(message); }
    public static void SyncSharedSlot080(string message) { MathTables.LogStatus(message); }
    public static void SyncSharedSlot082(string message) { MathTables.LogStatus(message); }
    public static void SyncSharedSlot089(string message) { MathTables.LogStatus(message); }
    public static void SyncSharedSlot090(string message) { MathTables.LogStatus(message); }
    public static void SyncSharedSlot091(string message) { MathTables.LogStatus(message); }
    public static void SyncSharedSlot094(string message) { MathTables.LogStatus(message); }
    public static void SyncSharedSlot102(string message) { MathTables.LogStatus(message); }
    public static void SyncSharedSlot105(string message) { MathTables.LogStatus(message); }
    public static void SyncSharedSlot107(string message) { MathTables.LogStatus(message); }
    public static void SyncSharedSlot108(string message) { MathTables.LogStatus(message); }
    public static void SyncSharedSlot110(string message) { MathTables.LogStatus(message); }
    public static void SyncSharedSlot111(string message) { MathTables.LogStatus(message); }
    public static void SyncSharedSlot116(string message) { MathTables.LogStatus(message); }
    public static void SyncSharedSlot119(string message) { MathTables.LogStatus(message); }
    public static void SyncSharedSlot121(string message) { MathTables.LogStatus(message); }
    public static void SyncSharedSlot123(string message) { MathTables.LogStatus(message); }
    public static void SyncSharedSlot124(string message) { MathTables.LogStatus(message); }
    public static void SyncSharedSlot125(string message) { MathTables.LogStatus(message); }
    public static void SyncSharedSlot127(string message) { MathTables.LogStatus(message); }
    public static void SyncSharedSlot132(string message) { MathTables.LogStatus(message); }
}
