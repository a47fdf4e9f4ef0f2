/*
 * The context a BattleMoveAnimator is started with and hands to its battler. Nothing reads it.
 */
public class PlayerProfile
{
}
