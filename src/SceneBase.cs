/// <summary>
/// Base for scenes, with reset and draw hooks that do nothing by default, plus static listener,
/// handler, sprite, timer, sound and input lists shared by all scenes.
/// </summary>
public abstract class SceneBase
{
    public virtual void OnReset()
    {
    }
    public virtual void OnDraw(UiPainter painter)
    {
    }
    protected SceneBase()
    {
    }
    public static ObjectList Listeners = new ObjectList();
    public static ObjectList Handlers = new ObjectList();
    public static ObjectList SceneSprites = new ObjectList();
    public static ObjectList SceneTimers = new ObjectList();
    public static ObjectList SceneSounds = new ObjectList();
    public static ObjectList SceneInputs = new ObjectList();
}
