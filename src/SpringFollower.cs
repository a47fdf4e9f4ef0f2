public partial class SpringFollower
{
	public int Id;

	public int FrameCountdown;

	public int CurrentX = 0;

	public int CurrentY = 0;

	public int TargetX;

	public int TargetY;

	public int ForceX;

	public int ForceY;

	public int VelocityX;

	public int VelocityY;

	public Player Target;

	public void Draw(UiPainter painter)
	{
		// The vector from the current position to the target decides which direction's frame is
		// drawn.
		int dx = TargetX - CurrentX;
		int dy = TargetY - CurrentY;
		int direction = FindAngleBandIndex(MathTables.Atan2Degrees(dx, -dy));
		// Draws anchored top-left at the current position.
		SpriteCache.DrawEntry(painter, SpriteFrames[DirectionIndex[direction]], CurrentX, CurrentY, SpriteOffsets[direction], UiPainter.AnchorTop | UiPainter.AnchorLeft);
	}
}
