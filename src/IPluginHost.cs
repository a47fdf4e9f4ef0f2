/*
 * Marks GameClient2; nothing is called through it.
 */
public interface IPluginHost
{
}
