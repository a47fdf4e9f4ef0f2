/*
 * Element type of BeanTreePanel.Items; nothing reads a member of it.
 */
public class ClientTextCache
{
}
