/// <summary>
/// Holds one send job's state; Sequence stays -1 and Priority 1 unless the two-argument constructor
/// sets Sequence to 0 and takes a priority.
/// </summary>
public class SendJob {
    public PixelImage Connection;
    public int Retries;
    public int Attempts;
    public long Offset;
    public long Sequence = -1L;
    public sbyte Priority = 1;
    public long CreatedAt = GameHelper.CurrentUnixMillis();
    public SendJob(PixelImage connection, sbyte priority) {
        Connection = connection;
        Sequence = 0L;
        this.Priority = priority;
    }
    public SendJob() {
    }
}
