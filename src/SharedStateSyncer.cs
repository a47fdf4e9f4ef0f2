/// <summary>
/// Holds a single static counter, starting at zero, shared by all users.
/// </summary>
public class SharedStateSyncer {
    public static int SharedCounter = 0;
}
