/*
 * Chooses a display scale from a resolution and platform flags, reads reference sizes from
 * GuiScaler, and forwards input values and coordinate pairs to a GameState sink. The constructor
 * runs the scale choice on the reference size, so the static UiPainter.Scale, shared by all
 * instances, is set before scaled reads or relays use it. A sink must be attached before any Relay
 * method runs, since each calls Sink directly.
 */
using UnityEngine;
public class ScaledInputRouter
{
    public static ScaledInputRouter Instance;
    public GameState Sink;
    public PixelImage Source;
    /// <summary>
    /// Replaces any earlier sink. SetListener, AssignSink and BindSink make the same assignment, so
    /// whichever runs last wins.
    /// </summary>
    public void SetSink(GameState sink)
    {
        this.Sink = sink;
    }

    protected void RelayPrimaryValue(int value)
    {
        Sink.ReceiveValueA(value);
    }

    public int ReadOpenCode()
    {
        return (int)GuiScaler.ReferenceHeight;
    }

    protected void RelaySecondaryValue(int value)
    {
        Sink.ReceiveValueA(value);
    }

    public int ReadScaledOpenCode()
    {
        var size = ReadSecondaryCodeB();
        // Integer division then adds back the remainder: width 1081 at scale 4 gives 270 + 1 =
        // 271, and 1080 gives exactly 270.
        return size / UiPainter.Scale + size % UiPainter.Scale;
    }

    protected void RelayTertiaryValue(int value)
    {
        Sink.ReceiveValueA(value);
    }

    public int ReadOpenCodeAlt()
    {
        return (int)GuiScaler.ReferenceHeight;
    }

    public int ReadPrimaryCode()
    {
        return (int)GuiScaler.ReferenceHeight;
    }

    protected void RelayScaledPair(int x, int y)
    {
        // Integer division truncates, so with scale 3 the point (1079, 640) reaches the sink as
        // (359, 213).
        x /= UiPainter.Scale;
        y /= UiPainter.Scale;
        Sink.ReceivePairA(x, y);
    }

    public int ReadSecondaryCode()
    {
        return (int)GuiScaler.ReferenceWidth;
    }

    public int ReadTertiaryCode()
    {
        return (int)GuiScaler.ReferenceHeight;
    }

    protected void RelayScaledPairA(int x, int y)
    {
        x /= UiPainter.Scale;
        y /= UiPainter.Scale;
        Sink.ReceivePairB(x, y);
    }

    protected void RelayDdnjValue(int value)
    {
        Sink.ReceiveValueC(value);
    }

    /// <summary>
    /// Picks the scale from the pixel count width * height. For example, 1920 x 1080 is 2073600,
    /// which selects 4 on every branch that tests it.
    /// </summary>
    public void ChooseScaleForResolution(int width, int height)
    {
        // Windows Phone starts at 2 and rises to 3 only when the count exceeds 384000, so 800 x
        // 480, exactly 384000, stays at 2.
        if (Main.isWindowsPhone)
        {
            UiPainter.Scale = 2;
            if (width * height >= 2073600)
            {
                UiPainter.Scale = 4;
                return;
            }

            if (width * height > 384000)
            {
                UiPainter.Scale = 3;
                return;
            }

            return;
        }

        // Non-PC devices: iPod is fixed at 2, and others step at 2073600, 691200 and above 153600.
        // A count of 153600 or less, such as 480 x 320, leaves Scale at whatever it held before.
        if (!Main.isPC)
        {
            if (Main.isIpod)
            {
                UiPainter.Scale = 2;
                return;
            }

            if (width * height >= 2073600)
            {
                UiPainter.Scale = 4;
                return;
            }

            if (width * height >= 691200)
            {
                UiPainter.Scale = 3;
                return;
            }

            if (width * height > 153600)
            {
                UiPainter.Scale = 2;
                return;
            }
        }
        else if (Application.platform == RuntimePlatform.Android ||
                 Application.platform == RuntimePlatform.IPhonePlayer)
        {
            // When isPC is set but the runtime reports Android or iPhone, only 4 or 3 is assigned,
            // and below 691200 the previous Scale stays.
            if (width * height >= 2073600)
            {
                UiPainter.Scale = 4;
                return;
            }

            if (width * height >= 691200)
            {
                UiPainter.Scale = 3;
                return;
            }
        }
        else
        {
            // Remaining desktop players get 2, dropping to 1 below 480000 pixels; 800 x 600 is
            // exactly 480000 and so keeps 2.
            UiPainter.Scale = 2;
            if (width * height < 480000)
            {
                UiPainter.Scale = 1;
            }
        }
    }

    protected void RelayNkcgValue(int value)
    {
        Sink.ReceiveValueB(value);
    }

    public int ReadScaledPrimaryCode()
    {
        // Uses the same divide-plus-remainder as ReadScaledOpenCode, applied to the reference
        // height: 1081 at scale 2 gives 540 + 1 = 541.
        int size = ReadOpenCode();
        return size / UiPainter.Scale + size % UiPainter.Scale;
    }

    protected void RelayScaleConfig(UiPainter painter)
    {
        Sink.ReceivePainter(painter);
    }

    protected void RelayNkcgValueB(int value)
    {
        Sink.ReceiveValueB(value);
    }

    protected void RelayCfoValue(int value)
    {
        Sink.ReceiveValueA(value);
    }

    protected void RelayNkcgValueC(int value)
    {
        Sink.ReceiveValueB(value);
    }

    protected void RelayBgkScaleConfig(UiPainter painter)
    {
        Sink.ReceivePainterAlt(painter);
    }

    protected void RelayScaledPairHbfj(int x, int y)
    {
        x /= UiPainter.Scale;
        y /= UiPainter.Scale;
        Sink.ReceivePairC(x, y);
    }

    public int ReadSecondaryCodeAlt()
    {
        return (int)GuiScaler.ReferenceWidth;
    }

    public int ScaleDivisor = 1;

    public ScaledInputRouter()
    {
        ChooseScaleForResolution(ReadSecondaryCodeAlt(), ReadPrimaryCode());
    }

    protected void RelayScaledPairHbfjB(int x, int y)
    {
        x /= UiPainter.Scale;
        y /= UiPainter.Scale;
        Sink.ReceivePairC(x, y);
    }

    public int ReadPrimaryCodeAlt()
    {
        return (int)GuiScaler.ReferenceHeight;
    }

    public void SetListener(GameState sink)
    {
        this.Sink = sink;
    }

    public int ReadScaledOpenCodeB()
    {
        var size = ReadSecondaryCodeB();
        return size / UiPainter.Scale + size % UiPainter.Scale;
    }

    public int ReadScaledSecondaryCode()
    {
        var size = ReadSecondaryCodeAlt();
        return size / UiPainter.Scale + size % UiPainter.Scale;
    }

    public int ReadScaledOpenCodeC()
    {
        var size = ReadOpenCode();
        return size / UiPainter.Scale + size % UiPainter.Scale;
    }

    public void AssignSink(GameState sink)
    {
        this.Sink = sink;
    }

    protected void RelayScaledPairHbfjC(int x, int y)
    {
        x /= UiPainter.Scale;
        y /= UiPainter.Scale;
        Sink.ReceivePairC(x, y);
    }

    public int ReadScaledPrimaryCodeB()
    {
        var size = ReadPrimaryCode();
        return size / UiPainter.Scale + size % UiPainter.Scale;
    }

    protected void RelayScaledPairNhil(int x, int y)
    {
        x /= UiPainter.Scale;
        y /= UiPainter.Scale;
        Sink.ReceivePairD(x, y);
    }

    protected void RelayJilohValue(int value)
    {
        Sink.ReceiveValueD(value);
    }

    protected void RelayCfoValueB(int value)
    {
        Sink.ReceiveValueA(value);
    }

    public int ReadSecondaryCodeB()
    {
        return (int)GuiScaler.ReferenceWidth;
    }

    protected void RelayCfoValueC(int value)
    {
        Sink.ReceiveValueA(value);
    }

    protected void RelayScaledPairMcmh(int x, int y)
    {
        x /= UiPainter.Scale;
        y /= UiPainter.Scale;
        Sink.ReceivePairA(x, y);
    }

    public void BindSink(GameState sink)
    {
        this.Sink = sink;
    }

    protected void RelayScaledPairNhilB(int x, int y)
    {
        x /= UiPainter.Scale;
        y /= UiPainter.Scale;
        // Like the other pair relays, truncates both coordinates before calling ReceivePairD, and
        // a scale of 1 passes them unchanged.
        Sink.ReceivePairD(x, y);
    }

    public int ReadOpenCodeC()
    {
        return (int)GuiScaler.ReferenceHeight;
    }
}
