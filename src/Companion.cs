public partial class Companion
{
	public static int posX;
	public static int posY;
	public static int targetX;
	public static int targetY;
	public static int ForceX;
	public static int ForceY;
	public static int velocityX;
	public static int velocityY;
	public static int frameIndex;
	public static int frameTick;
	public static PixelImage MessageImage;

	public static void StepMotionStiff()
	{
		if (posY != targetY)
		{
			// Distance times four (subtraction binds before the shift) feeds velocity; each whole
			// sixteen moves the position, and the low four bits carry into the next tick.
			ForceY = targetY - posY << 2;
			velocityY += ForceY;
			posY += velocityY >> 4;
			velocityY &= 15;
		}
		if (posX != targetX)
		{
			ForceX = targetX - posX << 2;
			velocityX += ForceX;
			posX += velocityX >> 4;
			velocityX &= 15;
		}
		frameTick++;
		// Every fifth tick advances the walk frame, cycling 0, 1, 2.
		if (frameTick == 5)
		{
			frameTick = 0;
			frameIndex++;
			if (frameIndex > 2)
			{
				frameIndex = 0;
			}
		}
	}

	public static void LoadSpriteSheet()
	{
		MessageImage = GameState.LoadImage("Lihat");
	}
}
