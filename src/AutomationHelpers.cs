/*
 * Hooks a Monster calls at the start of UpdateBehavior and of Reinitialize. Nothing in the code
 * shows which of the monster's values they touch, so they change nothing.
 */
public class AutomationHelpers
{
	public static void ResetCounterWhenSet(Monster monster)
	{
	}

	public static void StepTickToTen(Monster monster)
	{
	}
}
