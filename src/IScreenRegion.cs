/*
 * Something on screen whose size and vertical position a move animation aims at.
 */
public interface IScreenRegion
{
	int GetWidth();
	int GetHeight();
	int GetY();
}
