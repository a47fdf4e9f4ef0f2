/*
 * One row of BeanSession.BagItems: its label and description, whether it is switched on, and the
 * level whose text names its saved flag.
 */
public class SettingsRecord
{
	public string Label;
	public string Description;
	public bool IsEnabled;
	public int Level;
}
