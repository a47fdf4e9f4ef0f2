/// <summary>
/// Draws a one-frame effect at a map point, clipped by nearby tile flags, and keeps it in the scene
/// only until its expiry time. The static spawner sets position, transform, frame and expiry, then
/// adds the sprite; each OnReset removes it once expired.
/// </summary>
public class TimedSprite : SceneBase {
	
	private int x;
	private int y;
	private int transform;
	/// <summary>
	/// Expiry time in Unix milliseconds.
	/// </summary>
	private long dueTime;
	private bool useFirstFrame;
	
	public static PixelImage MoveFrameOne = GameState.GetResource("/mainImage/myTexture2dmove-1.png");
	public static PixelImage MoveFrameThree = GameState.GetResource("/mainImage/myTexture2dmove-3.png");
	
	
	public override void OnDraw(UiPainter painter) {
		int tileSize = TileMapRenderer.TileSize;
		if (TileMapRenderer.HasTileFlags(x + tileSize / 2, y + 1, 4)) {
			// Clip origin snaps down to tile boundaries; with tileSize 24, x=50 gives 48, and the
			// top starts 30 pixels above y.
			painter.SetClipRect(x / tileSize * tileSize, (y - 30) / tileSize * tileSize, tileSize, 100);
		} else if (TileMapRenderer.GetTileFlags((x - tileSize / 2) / tileSize, (y + 1) / tileSize) == 0) {
			painter.SetClipRect(x / tileSize * tileSize, (y - 30) / tileSize * tileSize, 100, 100);
		} else if (TileMapRenderer.GetTileFlags((x + tileSize / 2) / tileSize, (y + 1) / tileSize) == 0) {
			painter.SetClipRect(x / tileSize * tileSize, (y - 30) / tileSize * tileSize, tileSize, 100);
		} else if (TileMapRenderer.HasTileFlags(x - tileSize / 2, y + 1, 8)) {
			painter.SetClipRect(x / 24 * tileSize, (y - 30) / tileSize * tileSize, tileSize, 100);
		}
		painter.RenderTexture(!useFirstFrame ? MoveFrameThree : MoveFrameOne, 0, 0, MoveFrameOne.ScaledWidthAlt(), MoveFrameOne.ScaledHeight(), transform, x, y, UiPainter.AnchorBottom | UiPainter.AnchorLeft);
		// Restores a level-wide clip so later drawing is not limited to this effect's clip.
		painter.SetClipRect(Level.CameraX, Level.CameraY - GameState.PaintOffsetY, Level.ViewWidth, Level.ViewHeight + 2 * GameState.PaintOffsetY);
	}
	
	
	public static void SpawnOnGameClockSlow(int x, int y, int transform, int delaySeconds, bool useFirstFrame) {
		var sprite = new TimedSprite();
		sprite.x = x;
		sprite.y = y;
		sprite.transform = transform;
		sprite.useFirstFrame = useFirstFrame;
		// A delay of 2 seconds expires 2000 ms after spawning.
		sprite.dueTime = GameHelper.CurrentUnixMillis() + delaySeconds * 1000;
		SceneBase.SceneInputs.Add(sprite);
	}
	
	
	public override void OnReset() {
		if (GameHelper.CurrentUnixMillis() - dueTime > 0) {
			SceneBase.SceneInputs.Remove(this);
		}
	}
}
