/*
 * The player's place in the tutorial (the main task line) as the server sends it: a stage and the
 * step in it. The tutorial hand (MovementController) points at the target of that step, and the
 * map load shows some NPCs only from a given stage on.
 */
using System;

public partial class GameMessageHandler : IWidgetControl
{
    public void ReadTutorial(Frame frame)
    {
        try
        {
            Player.StepData tutorial = new Player.StepData();
            tutorial.Stage = frame.GetHeader().ReadSByteOrThrow();
            tutorial.Step = frame.GetHeader().ReadSByteOrThrow();
            Player.GetLocal().Tutorial = tutorial;
            MathTables.LogStatus("tutorial stage " + tutorial.Stage + " step " + tutorial.Step);
        }
        catch (Exception)
        {
        }
    }
}
