/*
 * A point of the map a character is sent to: Player.MoveTarget holds one while the character
 * walks there.
 */
public class Viewport
{
	public int X;

	public int Y;

	public Viewport(int x, int y)
	{
		this.X = x;
		this.Y = y;
	}
}
