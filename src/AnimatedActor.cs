public partial class AnimatedActor:AnimatedSprite,IValueNotifier{
/// <summary>
/// Static, so one image is shared by every AnimatedActor instance instead of each figure holding
/// its own.
/// </summary>
public static PixelImage BackgroundImage;

public int Level;

public int LayoutSlot;

public int ReserveCount;

public int HoldFrames;

public int CurrentCount;

public int MinCount;

public int MaxCount;

public string Caption;

public string Label;

public int Padding;

public bool IsComplete;

/// <summary>
/// Has no initializer, so it stays null until it is assigned; check it before indexing.
/// </summary>
public int[] OffsetsX;

public int[] OffsetsY;

private int Progress;

public MenuItem Dialog;

public bool ShowMessage;

public bool IsMoving;

public int Stamina;

public long LastTick;

public long CurrentTick;

private int BlinkPhase;

private bool IsBlinking;

private int timerTicks;}
