/*
 * Holds one level's grid of tile numbers and a parallel grid of behaviour bit flags, and paints
 * the visible part of that grid. LoadMapFile reads the size and tile numbers and zeroes the flags.
 * LoadLayerData then turns the per-layer tables TileEffectIds/TileEffectValues into flags, so it
 * must run after the map and those tables are in place. LoadCharacterImages, reached through
 * RefreshLayerIfChanged, fills TileImages for CurrentLevel. The Draw methods walk the column and
 * row ranges kept in Level and read TileIds, TileFlags, TileImages and the water images. All of
 * these are static fields shared by every caller.
 */
using System;

public class TileMapRenderer
{
	/// <summary>
	/// Bit flags stored per cell in TileFlags. They combine with |, and a test such as HasTileFlags
	/// needs every requested bit to be set.
	/// </summary>
	public const int FlagNone = 0;
	public const int FlagFloor = 2;
	public const int FlagWater = 4;
	public const int FlagRoof = 8;
	public const int FlagStart = 0x10;
	public const int FlagSolid = 0x20;
	public const int FlagSpawn = 0x40;
	public const int FlagItem = 0x80;
	public const int FlagDoor = 0x100;
	public const int FlagLadder = 0x200;
	public const int FlagSpike = 0x400;
	public const int FlagCeiling = 0x800;
	public const int FlagWall = 0x1000;
	public const int FlagBridge = 0x2000;
	public const int FlagHazard = 0x4000;
	public const int FlagPortal = 0x8000;
	public const int FlagBlock = 0x10000;
	public const int FlagCoin = 0x20000;
	public const int FlagGem = 0x40000;
	public const int FlagSign = 0x80000;
	/// <summary>
	/// The lowest bit. It is separate from FlagNone, which is zero and sets nothing.
	/// </summary>
	public const int FlagBlocked = 1;

	public static int MapWidth;

	public static int MapHeight;

	public static int PixelWidth;

	public static int PixelHeight;

	public static int CurrentLevel;

	public static int LastLevel = -1;

	public static sbyte TileSize = 24;

	/// <summary>
	/// Row-major tile numbers, indexed as y * MapWidth + x. The draw code subtracts one from a
	/// value to get the image index, so a stored 0 means an empty cell; for example, id 7 draws
	/// image 6.
	/// </summary>
	public static int[] TileIds;

	/// <summary>
	/// Parallel to TileIds with the same indexing. LoadMapFile allocates it all zero, and
	/// LoadLayerData and the Add/Clear/Set methods then change it.
	/// </summary>
	public static int[] TileFlags;

	/// <summary>
	/// Holds either one image, in which case the draw methods pass tileIndex * TileSize as an
	/// offset into it, or 100 separate images indexed by tileIndex. Every draw method does nothing
	/// while this is null.
	/// </summary>
	public static PixelImage[] TileImages;

	public static bool IsMenuOpen = false;

	public static string StatusText = string.Empty;

	public static sbyte ScaleFactor = 1;

	public static int SelectedIndex = -1;

	public static int HoverIndex = -1;

	public static sbyte FocusIndex = -1;

	public static ObjectList PlayerItems = new ObjectList();

	public static ObjectList MapItems = new ObjectList();

	public static ObjectList ActiveEffects = new ObjectList();

	public static sbyte SelectedSlot = 0;

	public static PixelImage[] SlotImages = new PixelImage[8];

	public static ObjectList PendingItems = new ObjectList();

	/// <summary>
	/// Three key checks read these values with their loops starting at index 1, and IsExcludedKey
	/// reads them from index 0.
	/// </summary>
	public static int[] ExcludedKeys = new int[] {
		21,
		22,
		23,
		39,
		40,
		41
	};

	public static int[] IncludedKeys = new int[] {
		21,
		22,
		23,
		24,
		25,
		26
	};

	public static int[] SpecialKeys = new int[] {
		0,
		7,
		14
	};

	/// <summary>
	/// Runs in the class's static initialiser. LoadTextureImages may load the same path again.
	/// </summary>
	public static PixelImage LightImage = GameState.LoadImage("/bg/light.png");

	public static int RowCount = 2;

	public static PixelImage FrameImage;

	public static PixelImage ExtraTileImage;

	public static PixelImage SolidTileImage;

	public static PixelImage ChatTileImage;

	public static PixelImage WebsiteTileImage;

	public static PixelImage DownloadTileImage;

	public static PixelImage ServerTileImage;

	public static PixelImage BackdropImage;

	public static PixelImage OverlayImage;

	/// <summary>
	/// Scratch values for the sway calculation in DrawWorldLayer. They are overwritten for every
	/// FlagStart cell and keep no meaning between calls.
	/// </summary>
	private static int swayBaseX;

	private static int swayDeltaX;

	private static int swayDrawX;

	private static int swayScaledX;

	public static string[] LabelTexts;

	public static int[] AnimationFrames;

	public static int[] TileVariants;

	public static int[] TileRotations;

	public static int FrameTimer;

	public static int CurrentKey;

	public static int PreviousKey;

	public static int PlayerX;

	public static int PlayerY;

	public static int MoveSpeed;

	public static sbyte SoundVolume;

	public static long LastUpdateTime;

	public static string[] MenuItems;

	public static PixelImage TextureImage;

	public const int ModeIdle = 0;

	public const int ModeWalk = 1;

	public const int ModeRun = 2;

	public const int ModeJump = 3;

	public const int ModeFall = 5;

	public const int ModeAttack = 4;

	public const int ModeHurt = 6;

	public const int ModeDie = 7;

	public const int ModeRevive = 8;

	public const int ModeTalk = 9;

	public const int ModeTrade = 10;

	public const int ModeCraft = 11;

	public const int ModeBuild = 12;

	public const int ModeFish = 13;

	public const int ModeMine = 15;

	public const int ModeCook = 16;

	public const int ModeBoss = 19;

	/// <summary>
	/// Indexed as [layer - 1][j]. Entry j of TileEffectIds is the flag to set, and
	/// TileEffectValues[layer - 1][j] lists the tile numbers that receive it.
	/// </summary>
	public static int[][] TileEffectIds;

	public static int[][][] TileEffectValues;

	public static int ViewStartX;

	public static int ViewEndX;

	public static int ViewStartY;

	public static int ViewEndY;

	public static int CameraX;

	public static int CameraY;

	/// <summary>
	/// Nonzero once DrawSpawnMarkers has placed its label. Nothing in this class sets it back to
	/// zero.
	/// </summary>
	public static int labelY = 0;

	/// <summary>
	/// ORs flag into the cell at index when that cell's tile number appears in ids. The loop stops
	/// at the first match because further matches would set the same bit again.
	/// </summary>
	public static void ApplyTileFlags(int index, int[] ids, int flag)
	{
		for (int i = 0; i < ids.Length; i++)
		{
			if (TileMapRenderer.TileIds[index] == ids[i])
			{
				TileMapRenderer.TileFlags[index] |= flag;
				break;
			}
		}
	}

	/// <summary>
	/// The layer number is 1-based, so layer 1 reads row 0 of TileEffectIds and TileEffectValues.
	/// Each of the MapWidth * MapHeight cells is checked against every effect of that layer. Flags
	/// are only ORed in, so running this twice for the same layer changes nothing more. Any
	/// exception, such as null tables or a layer with no row, is caught and leads to the error sync
	/// and client exit below.
	/// </summary>
	public static void LoadLayerData(int layer)
	{
		TileMapRenderer.PixelHeight = TileMapRenderer.MapHeight * TileMapRenderer.TileSize;
		TileMapRenderer.PixelWidth = TileMapRenderer.MapWidth * TileMapRenderer.TileSize;
		MathTables.LogStatus("load tile ID= " + TileMapRenderer.CurrentLevel.ToString());
		int num = layer - 1;
		try
		{
			for (int i = 0; i < TileMapRenderer.MapWidth * TileMapRenderer.MapHeight; i++)
			{
				for (int j = 0; j < TileMapRenderer.TileEffectIds[num].Length; j++)
				{
					TileMapRenderer.ApplyTileFlags(i, TileMapRenderer.TileEffectValues[num][j], TileMapRenderer.TileEffectIds[num][j]);
				}
			}
		}
		catch (Exception)
		{
			SharedStateSyncer.SyncSharedSlot008("Error Load Map");
			GameClient.Instance.HandleClientSixExit();
		}
	}

	/// <summary>
	/// Integer division drops the remainder, so this gives the left or top pixel of the tile
	/// holding pixel. With TileSize 24, 50 gives 48. Because division truncates toward zero, -10
	/// gives 0.
	/// </summary>
	public static int SnapToTileX(int pixel)
	{
		return pixel / TileMapRenderer.TileSize * TileMapRenderer.TileSize;
	}

	public static int SnapToTileY(int pixel)
	{
		return pixel / TileMapRenderer.TileSize * TileMapRenderer.TileSize;
	}

	public static int SnapToTileGrid(int pixel)
	{
		return pixel / TileMapRenderer.TileSize * TileMapRenderer.TileSize;
	}

	public static int SnapToTileLeft(int pixel)
	{
		return pixel / TileMapRenderer.TileSize * TileMapRenderer.TileSize;
	}

	public static int SnapToTileTop(int pixel)
	{
		return pixel / TileMapRenderer.TileSize * TileMapRenderer.TileSize;
	}

	public static int SnapToTileStart(int pixel)
	{
		return pixel / TileMapRenderer.TileSize * TileMapRenderer.TileSize;
	}

	public static int SnapToTileCoord(int pixel)
	{
		return pixel / TileMapRenderer.TileSize * TileMapRenderer.TileSize;
	}

	/// <summary>
	/// Reads the tile number at cell (x, y). If the index is outside TileIds, it returns -178
	/// instead of throwing. Each ReadTileId method uses its own fallback value, so a caller has to
	/// test for the value of the method it calls. Only the combined index is checked: an x past the
	/// end of a row reads a cell of the next row.
	/// </summary>
	public static int ReadTileIdFallback(int x, int y)
	{
		int result;
		try
		{
			result = TileMapRenderer.TileIds[y * TileMapRenderer.MapWidth + x];
		}
		catch (Exception)
		{
			result = -178;
		}
		return result;
	}

	public static int ReadTileIdSafe(int x, int y)
	{
		int result;
		try
		{
			result = TileMapRenderer.TileIds[y * TileMapRenderer.MapWidth + x];
		}
		catch (Exception)
		{
			result = -95;
		}
		return result;
	}

	public static int ReadTileIdGuarded(int x, int y)
	{
		int result;
		try
		{
			result = TileMapRenderer.TileIds[y * TileMapRenderer.MapWidth + x];
		}
		catch (Exception)
		{
			result = 1000;
		}
		return result;
	}

	public static int ReadTileIdChecked(int x, int y)
	{
		int result;
		try
		{
			result = TileMapRenderer.TileIds[y * TileMapRenderer.MapWidth + x];
		}
		catch (Exception)
		{
			result = 123;
		}
		return result;
	}

	public static int ReadTileFlagsChecked(int x, int y)
	{
		int result;
		try
		{
			result = TileMapRenderer.TileFlags[y * TileMapRenderer.MapWidth + x];
		}
		catch (Exception)
		{
			result = -32;
		}
		return result;
	}

	/// <summary>
	/// The draw methods use this for every flag test. Its fallback of 1000 is what they receive for
	/// a cell off the grid, such as the row above row 0.
	/// </summary>
	public static int GetTileFlags(int x, int y)
	{
		int result;
		try
		{
			result = TileMapRenderer.TileFlags[y * TileMapRenderer.MapWidth + x];
		}
		catch (Exception)
		{
			result = 1000;
		}
		return result;
	}

	/// <summary>
	/// Turns pixel coordinates into a cell by dividing each by TileSize, then requires every bit in
	/// flags. For example, with TileSize 24, pixel (50, 30) is cell (2, 1), and asking for
	/// FlagSolid | FlagWall is true only if both bits are set. It returns false when the index is
	/// outside the array.
	/// </summary>
	public static bool HasTileFlags(int pixelX, int pixelY, int flags)
	{
		bool result;
		try
		{
			result = (TileMapRenderer.TileFlags[pixelY / TileMapRenderer.TileSize * TileMapRenderer.MapWidth + pixelX / TileMapRenderer.TileSize] & flags) == flags;
		}
		catch (Exception)
		{
			result = false;
		}
		return result;
	}

	public static bool HasTileFlagsSafe(int pixelX, int pixelY, int flags)
	{
		bool result;
		try
		{
			result = (TileMapRenderer.TileFlags[pixelY / TileMapRenderer.TileSize * TileMapRenderer.MapWidth + pixelX / TileMapRenderer.TileSize] & flags) == flags;
		}
		catch (Exception)
		{
			result = false;
		}
		return result;
	}

	public static int ReadPixelFlagsSafe(int pixelX, int pixelY)
	{
		int result;
		try
		{
			result = TileMapRenderer.TileFlags[pixelY / TileMapRenderer.TileSize * TileMapRenderer.MapWidth + pixelX / TileMapRenderer.TileSize];
		}
		catch (Exception)
		{
			result = 1000;
		}
		return result;
	}

	public static int ReadPixelFlags(int pixelX, int pixelY)
	{
		int result;
		try
		{
			result = TileMapRenderer.TileFlags[pixelY / TileMapRenderer.TileSize * TileMapRenderer.MapWidth + pixelX / TileMapRenderer.TileSize];
		}
		catch (Exception)
		{
			result = 93;
		}
		return result;
	}

	public static int ReadTileFlagsSafe(int x, int y)
	{
		int result;
		try
		{
			result = TileMapRenderer.TileFlags[y * TileMapRenderer.MapWidth + x];
		}
		catch (Exception)
		{
			result = -118;
		}
		return result;
	}

	public static int ReadTileFlagsGuarded(int x, int y)
	{
		int result;
		try
		{
			result = TileMapRenderer.TileFlags[y * TileMapRenderer.MapWidth + x];
		}
		catch (Exception)
		{
			result = -5;
		}
		return result;
	}

	/// <summary>
	/// Takes the masked drawing path. With one strip image it passes tileIndex * TileSize as the
	/// offset; otherwise it draws TileImages[tileIndex]. In both cases the position is the cell
	/// coordinate multiplied by TileSize.
	/// </summary>
	public static void DrawMirroredTile(UiPainter painter, int tileIndex, int tileX, int tileY)
	{
		if (TileMapRenderer.TileImages != null)
		{
			if (TileMapRenderer.TileImages.Length == 1)
			{
				painter.RenderTextureMasked(TileMapRenderer.TileImages[0], 0, tileIndex * TileMapRenderer.TileSize, TileMapRenderer.TileSize, TileMapRenderer.TileSize, 1, tileX * TileMapRenderer.TileSize, tileY * TileMapRenderer.TileSize, 1);
			}
			else
			{
				painter.DrawTextureMaskedFlip(TileMapRenderer.TileImages[tileIndex], tileX * TileMapRenderer.TileSize, tileY * TileMapRenderer.TileSize, 0);
			}
		}
	}

	/// <summary>
	/// The four listed codes, and the listed CurrentKey values, always give false. Otherwise it
	/// counts the ActiveEffects entries whose ExtraCounter equals code and returns true only when
	/// there are three or more. Every entry is cast to Creature, so an entry of another type
	/// throws.
	/// </summary>
	public static bool IsRestrictedEvent(int code)
	{
		switch (code)
		{
		case 156:
		case 330:
		case 334:
		case 345:
			return false;
		}
		if (TileMapRenderer.CurrentKey == 54 || TileMapRenderer.CurrentKey == 55 || TileMapRenderer.CurrentKey == 56 || TileMapRenderer.CurrentKey == 57 || TileMapRenderer.CurrentKey == 58 || TileMapRenderer.CurrentKey == 59 || TileMapRenderer.CurrentKey == 103)
		{
			return false;
		}
		int num = 0;
		for (int i = 0; i < TileMapRenderer.ActiveEffects.ItemCount(); i++)
		{
			if (((Creature)TileMapRenderer.ActiveEffects.PeekItem(i)).ExtraCounter == code)
			{
				num++;
			}
		}
		return num > 2;
	}

	public static bool IsNotKeyA()
	{
		int num = 1;
		while (num < TileMapRenderer.ExcludedKeys.Length)
		{
			if (TileMapRenderer.CurrentKey == TileMapRenderer.ExcludedKeys[num])
			{
				return false;
			}
			num++;
		}
		return true;
	}

	public static bool IsNotExcludedKey()
	{
		int num = 1;
		while (num < TileMapRenderer.ExcludedKeys.Length)
		{
			if (TileMapRenderer.CurrentKey == TileMapRenderer.ExcludedKeys[num])
			{
				return false;
			}
			num++;
		}
		return true;
	}

	public static bool IsExcludedKey()
	{
		int i = 0;
		while (i < TileMapRenderer.ExcludedKeys.Length)
		{
			if (TileMapRenderer.CurrentKey == TileMapRenderer.ExcludedKeys[i])
			{
				return true;
			}
			i++;
		}
		return false;
	}

	public static bool IsKeyAllowed()
	{
		int num = 1;
		while (num < TileMapRenderer.ExcludedKeys.Length)
		{
			if (TileMapRenderer.CurrentKey == TileMapRenderer.ExcludedKeys[num])
			{
				return false;
			}
			num++;
		}
		return true;
	}

	/// <summary>
	/// The loop limit comes from ExcludedKeys while the values come from IncludedKeys. Both arrays
	/// have six entries now; if IncludedKeys became shorter, this would throw.
	/// </summary>
	public static bool IsSpecialKeyMapped()
	{
		for (int i = 0; i < TileMapRenderer.ExcludedKeys.Length; i++)
		{
			if (TileMapRenderer.CurrentKey == TileMapRenderer.IncludedKeys[i])
			{
				return true;
			}
		}
		return false;
	}

	public static bool IsExtendedActionKey()
	{
		int currentKey = TileMapRenderer.CurrentKey;
		if (currentKey != 51 && currentKey != 103 && currentKey != 112 && currentKey != 113 && currentKey != 129 && currentKey != 130)
		{
			return false;
		}
		return true;
	}

	// Further names callers use for the key checks, the layer number and two methods.
	public static bool IsKeyAllowedAlways() => IsKeyAllowed();
	public static bool IsKeyNotListed() => IsNotExcludedKey();
	public static bool IsUnlistedKey() => IsNotExcludedKey();
	public static bool IsKeyNotSpecial() => IsNotSpecialKey();
	public static bool IsSpecialKeyAlways() => IsSpecialKeyListed();
	public static int Phase { get => CurrentLevel; set => CurrentLevel = value; }
	public static void RefreshMapIfChanged() => RefreshLayerIfChanged();
	public static void DrawLightLayer(UiPainter painter) => DrawWorldLayer(painter);

	public static bool IsFireKey()
	{
		int currentKey = TileMapRenderer.CurrentKey;
		if (currentKey != 45 && currentKey != 46 && currentKey != 48)
		{
			return false;
		}
		return true;
	}

	/// <summary>
	/// Width and height are each read as an unsigned 16-bit value. The tile array is sized from a
	/// separate integer in the file, but only the first MapWidth * MapHeight entries are filled.
	/// TileFlags is created new and all zero, which drops every earlier flag, so LoadLayerData has
	/// to run afterwards.
	/// </summary>
	public static void LoadMapFile(int mapId)
	{
		ResourceLoader reader = null;
		reader = SafeAssetLoader.TryLoadAsset13("/mymap/" + mapId.ToString());
		TileMapRenderer.MapWidth = (int)((ushort)reader.SkipBytes());
		TileMapRenderer.MapHeight = (int)((ushort)reader.SkipBytes());
		TileMapRenderer.TileIds = new int[reader.ReadIntTail()];
		for (int num = 0; num < TileMapRenderer.MapWidth * TileMapRenderer.MapHeight; num++)
		{
			TileMapRenderer.TileIds[num] = (int)((ushort)reader.SkipBytes());
		}
		TileMapRenderer.TileFlags = new int[TileMapRenderer.TileIds.Length];
	}

	/// <summary>
	/// Clears the given bits and leaves the others as they are. Unlike the read methods, it catches
	/// nothing, so a pixel outside the map throws.
	/// </summary>
	public static void ClearTileFlagsAtIndex(int pixelX, int pixelY, int flags)
	{
		TileMapRenderer.TileFlags[pixelY / TileMapRenderer.TileSize * TileMapRenderer.MapWidth + pixelX / TileMapRenderer.TileSize] &= ~flags;
	}

	public static void ClearTileFlagsAtPixel(int pixelX, int pixelY, int flags)
	{
		TileMapRenderer.TileFlags[pixelY / TileMapRenderer.TileSize * TileMapRenderer.MapWidth + pixelX / TileMapRenderer.TileSize] &= ~flags;
	}

	public static void ClearTileFlagsAtCell(int pixelX, int pixelY, int flags)
	{
		TileMapRenderer.TileFlags[pixelY / TileMapRenderer.TileSize * TileMapRenderer.MapWidth + pixelX / TileMapRenderer.TileSize] &= ~flags;
	}

	public static void ClearTileFlagsAtGrid(int pixelX, int pixelY, int flags)
	{
		TileMapRenderer.TileFlags[pixelY / TileMapRenderer.TileSize * TileMapRenderer.MapWidth + pixelX / TileMapRenderer.TileSize] &= ~flags;
	}

	/// <summary>
	/// Sets the given bits without clearing any. A pixel outside the map throws.
	/// </summary>
	public static void AddPixelFlags(int pixelX, int pixelY, int flags)
	{
		TileMapRenderer.TileFlags[pixelY / TileMapRenderer.TileSize * TileMapRenderer.MapWidth + pixelX / TileMapRenderer.TileSize] |= flags;
	}

	public static void AddTileFlags(int pixelX, int pixelY, int flags)
	{
		TileMapRenderer.TileFlags[pixelY / TileMapRenderer.TileSize * TileMapRenderer.MapWidth + pixelX / TileMapRenderer.TileSize] |= flags;
	}

	public static void ClearTileFlagsAtTile(int pixelX, int pixelY, int flags)
	{
		TileMapRenderer.TileFlags[pixelY / TileMapRenderer.TileSize * TileMapRenderer.MapWidth + pixelX / TileMapRenderer.TileSize] &= ~flags;
	}

	/// <summary>
	/// Draws nothing while Player.IsFullLayout is set. The rings of the MapItemSprite objects are
	/// drawn before the tiles, so the tiles paint over them. The main loop skips columns 0 and
	/// MapWidth - 1; the two loops at the end draw those edge columns separately.
	/// </summary>
	public static void DrawWorldLayer(UiPainter painter)
	{
		if (Player.IsFullLayout)
		{
			return;
		}
		Level.GetInstance().EFAJPNPNOCN(painter, 1);
		int num;
		for (int i = 0; i < Level.MapItemList.ItemCount(); i++)
		{
			((MapItemSprite)Level.MapItemList.PeekItem(i)).DrawDriftRing(painter);
		}
		for (int j = Level.FirstVisibleColumn; j < Level.EndVisibleColumn; j++)
		{
			for (int k = Level.FirstVisibleRow; k < Level.EndVisibleRow; k++)
			{
				if (j != 0 && j != TileMapRenderer.MapWidth - 1)
				{
					int num2 = TileMapRenderer.TileIds[k * TileMapRenderer.MapWidth + j] - 1;
					// Door cells are left out of this layer completely.
					if ((TileMapRenderer.GetTileFlags(j, k) & TileMapRenderer.FlagDoor) != TileMapRenderer.FlagDoor)
					{
						if ((TileMapRenderer.GetTileFlags(j, k) & TileMapRenderer.FlagSolid) == TileMapRenderer.FlagSolid)
						{
							// (GameState.FrameCount % 8) >> 1 goes from 0 to 3, so the four
							// frames 24 pixels apart each stay for two counts. For example, a
							// count of 13 gives 5 >> 1 = 2, which is offset 48.
							painter.RenderTexture(TileMapRenderer.SolidTileImage, 0, 24 * (GameState.FrameCount % 8 >> 1), 24, 24, 0, j * TileMapRenderer.TileSize, k * TileMapRenderer.TileSize, 0);
						}
						else if ((TileMapRenderer.GetTileFlags(j, k) & TileMapRenderer.FlagItem) == TileMapRenderer.FlagItem)
						{
							painter.RenderTexture(TileMapRenderer.ChatTileImage, 0, 24 * (GameState.FrameCount % 8 >> 1), 24, 24, 0, j * TileMapRenderer.TileSize, k * TileMapRenderer.TileSize, 0);
						}
						else if (TileMapRenderer.CurrentLevel != TileMapRenderer.ModeFish || num2 == -1)
						{
							// Ladder cells on level 2 get this extra pass. The ladder branch below
							// draws them again.
							if (TileMapRenderer.CurrentLevel == 2 && (TileMapRenderer.GetTileFlags(j, k) & TileMapRenderer.FlagLadder) == TileMapRenderer.FlagLadder && num2 != -1)
							{
								TileMapRenderer.DrawTileSprite(painter, num2, j * TileMapRenderer.TileSize, k * TileMapRenderer.TileSize, 24, 1);
								TileMapRenderer.DrawTileSprite(painter, num2, j * TileMapRenderer.TileSize, k * TileMapRenderer.TileSize + 1, 24, 24);
							}
							if ((TileMapRenderer.GetTileFlags(j, k) & TileMapRenderer.FlagStart) == TileMapRenderer.FlagStart)
							{
								// Moves the tile toward Level.CameraMarginX by a factor of 22/24 in
								// coordinates relative to Level.CameraX. For example, with
								// column 10, OALOLHGFCID = 100 and CameraMarginX = 80: base 140,
								// delta 60, scaled 55, so it is drawn at 235 instead of 240.
								TileMapRenderer.swayBaseX = j * TileMapRenderer.TileSize - Level.CameraX;
								TileMapRenderer.swayDeltaX = TileMapRenderer.swayBaseX - Level.CameraMarginX;
								TileMapRenderer.swayScaledX = (TileMapRenderer.TileSize - 2) * TileMapRenderer.swayDeltaX / TileMapRenderer.TileSize;
								TileMapRenderer.swayDrawX = TileMapRenderer.swayScaledX + Level.CameraMarginX;
								TileMapRenderer.DrawTileSprite(painter, num2, TileMapRenderer.swayDrawX + Level.CameraX, k * TileMapRenderer.TileSize, 24, 24);
							}
							else if ((TileMapRenderer.GetTileFlags(j, k) & TileMapRenderer.FlagLadder) == TileMapRenderer.FlagLadder)
							{
								if (num2 != -1)
								{
									// Draws the tile once at its row and again one pixel lower.
									TileMapRenderer.DrawTileSprite(painter, num2, j * TileMapRenderer.TileSize, k * TileMapRenderer.TileSize, 24, 1);
									TileMapRenderer.DrawTileSprite(painter, num2, j * TileMapRenderer.TileSize, k * TileMapRenderer.TileSize + 1, 24, 24);
								}
							}
							else if (num2 != -1)
							{
								TileMapRenderer.DrawTileAt(painter, num2, j, k);
							}
						}
					}
				}
			}
		}
		// Column 0 is drawn using the tile of column 1.
		if (Level.CameraX < 24)
		{
			for (int num3 = Level.FirstVisibleRow; num3 < Level.EndVisibleRow; num3++)
			{
				int num2 = TileMapRenderer.TileIds[num3 * TileMapRenderer.MapWidth + 1] - 1;
				if (num2 != -1)
				{
					TileMapRenderer.DrawTileAt(painter, num2, 0, num3);
				}
			}
		}
		if (Level.CameraX <= Level.LastColumnThresholdX)
		{
			return;
		}
		// The last column, MapWidth - 1, is drawn using the tile of column MapWidth - 2.
		num = TileMapRenderer.MapWidth - 2;
		for (int l = Level.FirstVisibleRow; l < Level.EndVisibleRow; l++)
		{
			int num2 = TileMapRenderer.TileIds[l * TileMapRenderer.MapWidth + num] - 1;
			if (num2 != -1)
			{
				TileMapRenderer.DrawTileAt(painter, num2, num + 1, l);
			}
		}
	}

	/// <summary>
	/// Every visible cell gets its own tile first, then water or a marker on top. Here the solid
	/// water animation uses FrameCount % 4, so it moves one frame per count, which is faster than
	/// in DrawWorldLayer.
	/// </summary>
	public static void DrawTiles(UiPainter painter)
	{
		for (int i = Level.FirstVisibleColumn; i < Level.EndVisibleColumn; i++)
		{
			for (int j = Level.FirstVisibleRow; j < Level.EndVisibleRow; j++)
			{
				int num = TileMapRenderer.TileIds[j * TileMapRenderer.MapWidth + i] - 1;
				if (num != -1)
				{
					TileMapRenderer.DrawTileAt(painter, num, i, j);
				}
				if ((TileMapRenderer.GetTileFlags(i, j) & TileMapRenderer.FlagSolid) == TileMapRenderer.FlagSolid)
				{
					painter.RenderTexture(TileMapRenderer.SolidTileImage, 0, 24 * (GameState.FrameCount % 4), 24, 24, 0, i * TileMapRenderer.TileSize, j * TileMapRenderer.TileSize, 0);
				}
				else if ((TileMapRenderer.GetTileFlags(i, j) & TileMapRenderer.FlagSpawn) == TileMapRenderer.FlagSpawn)
				{
					// Checks the cell above for solid water or wall. On row 0 that lookup goes
					// through GetTileFlags' fallback.
					if ((TileMapRenderer.GetTileFlags(i, j - 1) & TileMapRenderer.FlagSolid) == TileMapRenderer.FlagSolid)
					{
						painter.RenderTexture(TileMapRenderer.SolidTileImage, 0, 24 * (GameState.FrameCount % 4), 24, 24, 0, i * TileMapRenderer.TileSize, j * TileMapRenderer.TileSize, 0);
					}
					else if ((TileMapRenderer.GetTileFlags(i, j - 1) & TileMapRenderer.FlagWall) == TileMapRenderer.FlagWall)
					{
						// Tile image 21 is used as the base beneath a spawn cell whose upper
						// neighbour is a wall.
						TileMapRenderer.DrawTileAt(painter, 21, i, j);
					}
					PixelImage image = null;
					// Level 5 uses DownloadTileImage, level 8 uses ServerTileImage, and every
					// other level uses WebsiteTileImage.
					image = ((TileMapRenderer.CurrentLevel == 5) ? TileMapRenderer.DownloadTileImage : ((TileMapRenderer.CurrentLevel != 8) ? TileMapRenderer.WebsiteTileImage : TileMapRenderer.ServerTileImage));
					// (FrameCount % 8) >> 2 is 0 or 1, so this shows two frames that each last
					// four counts.
					painter.RenderTexture(image, 0, (GameState.FrameCount % 8 >> 2) * 24, 24, 24, 0, i * TileMapRenderer.TileSize, j * TileMapRenderer.TileSize, 0);
				}
				if ((TileMapRenderer.GetTileFlags(i, j) & TileMapRenderer.FlagCeiling) == TileMapRenderer.FlagCeiling)
				{
					if ((TileMapRenderer.GetTileFlags(i, j - 1) & TileMapRenderer.FlagSolid) == TileMapRenderer.FlagSolid)
					{
						painter.RenderTexture(TileMapRenderer.SolidTileImage, 0, 24 * (GameState.FrameCount % 4), 24, 24, 0, i * TileMapRenderer.TileSize, j * TileMapRenderer.TileSize, 0);
					}
					else if ((TileMapRenderer.GetTileFlags(i, j - 1) & TileMapRenderer.FlagWall) == TileMapRenderer.FlagWall)
					{
						TileMapRenderer.DrawTileAt(painter, 21, i, j);
					}
					TileMapRenderer.DrawTileAt(painter, TileMapRenderer.TileIds[j * TileMapRenderer.MapWidth + i] - 1, i, j);
				}
			}
		}
	}

	/// <summary>
	/// Does nothing when GameState.IsLowGraphics is set. Each spawn cell is drawn with the same
	/// per-level image choice as in DrawTiles. When IsNotCombatKey is false, frame 0 is first drawn
	/// 1 and 3 pixels up.
	/// </summary>
	public static void DrawSpawnMarkers(UiPainter painter)
	{
		if (GameState.IsLowGraphics)
		{
			return;
		}
		for (int i = Level.FirstVisibleColumn; i < Level.EndVisibleColumn; i++)
		{
			for (int j = Level.FirstVisibleRow; j < Level.EndVisibleRow; j++)
			{
				if ((TileMapRenderer.GetTileFlags(i, j) & TileMapRenderer.FlagSpawn) == TileMapRenderer.FlagSpawn)
				{
					PixelImage image = null;
					image = ((TileMapRenderer.CurrentLevel == 5) ? TileMapRenderer.DownloadTileImage : ((TileMapRenderer.CurrentLevel != 8) ? TileMapRenderer.WebsiteTileImage : TileMapRenderer.ServerTileImage));
					if (!TileMapRenderer.IsNotCombatKey())
					{
						painter.RenderTexture(image, 0, 0, 24, 24, 0, i * TileMapRenderer.TileSize, j * TileMapRenderer.TileSize - 1, 0);
						painter.RenderTexture(image, 0, 0, 24, 24, 0, i * TileMapRenderer.TileSize, j * TileMapRenderer.TileSize - 3, 0);
					}
					// ModeBuild (12) serves here as a pixel offset, so the animated frame appears
					// 12 pixels above the top of the cell.
					painter.RenderTexture(image, 0, (GameState.FrameCount % 8 >> 2) * 24, 24, 24, 0, i * TileMapRenderer.TileSize, j * TileMapRenderer.TileSize - TileMapRenderer.ModeBuild, 0);
					// Runs only for the first spawn cell found while labelY is 0. For example, a
					// cell in row 5 gives labelY = 120 - 12 = 108, and the sprite is placed at 108
					// + ModeMine (15) = 123.
					if (TileMapRenderer.labelY == 0 && TileMapRenderer.IsNotCombatKey())
					{
						TileMapRenderer.labelY = j * TileMapRenderer.TileSize - TileMapRenderer.ModeBuild;
						// The default colour is replaced according to the value of
						// GameState.BackgroundKind; ModeBoss (19) picks the last choice.
						int color = 16777215;
						if (GameState.BackgroundKind == 2)
						{
							color = 10871287;
						}
						else if (GameState.BackgroundKind == 4)
						{
							color = 8111470;
						}
						else if (GameState.BackgroundKind == 7)
						{
							color = 5693125;
						}
						else if (GameState.BackgroundKind == TileMapRenderer.ModeBoss)
						{
							color = 16711680;
						}
						Sprite.SpawnAt3(color, TileMapRenderer.labelY + TileMapRenderer.ModeMine);
					}
				}
			}
		}
		Sprite.DrawAllRear(painter);
	}

	/// <summary>
	/// The only tile drawer that passes 1 as the second argument and as the last flag. It uses
	/// width, not TileSize, for the offset and for both source sizes.
	/// </summary>
	public static void DrawTileSlice(UiPainter painter, int tileIndex, int x, int y, int width, int height)
	{
		if (TileMapRenderer.TileImages != null)
		{
			if (TileMapRenderer.TileImages.Length == 1)
			{
				painter.RenderTexture(TileMapRenderer.TileImages[0], 1, tileIndex * width, width, width, 0, x, y, 0);
			}
			else
			{
				painter.DrawTextureMaskedFlip(TileMapRenderer.TileImages[tileIndex], x, y, 1);
			}
		}
	}

	/// <summary>
	/// The height parameter is not read. The single-image path uses width for both sides.
	/// </summary>
	public static void DrawTileSprite(UiPainter painter, int tileIndex, int x, int y, int width, int height)
	{
		if (TileMapRenderer.TileImages != null)
		{
			if (TileMapRenderer.TileImages.Length == 1)
			{
				painter.RenderTexture(TileMapRenderer.TileImages[0], 0, tileIndex * width, width, width, 0, x, y, 0);
			}
			else
			{
				painter.DrawTexture(TileMapRenderer.TileImages[tileIndex], x, y, 0);
			}
		}
	}

	/// <summary>
	/// The standard drawer for one cell: tileIndex is 0-based, and tileX/tileY are cell coordinates
	/// multiplied by TileSize.
	/// </summary>
	public static void DrawTileAt(UiPainter painter, int tileIndex, int tileX, int tileY)
	{
		if (TileMapRenderer.TileImages != null)
		{
			if (TileMapRenderer.TileImages.Length == 1)
			{
				painter.RenderTexture(TileMapRenderer.TileImages[0], 0, tileIndex * TileMapRenderer.TileSize, (int)TileMapRenderer.TileSize, (int)TileMapRenderer.TileSize, 0, tileX * TileMapRenderer.TileSize, tileY * TileMapRenderer.TileSize, 0);
			}
			else
			{
				painter.DrawTexture(TileMapRenderer.TileImages[tileIndex], tileX * TileMapRenderer.TileSize, tileY * TileMapRenderer.TileSize, 0);
			}
		}
	}

	/// <summary>
	/// False when Level.TargetMapLink is null, so this never dereferences a missing target.
	/// </summary>
	public static bool IsTargetKeyMatch()
	{
		return Level.TargetMapLink != null && TileMapRenderer.CurrentKey == Level.TargetMapLink.LinkedMapKey;
	}

	public static bool IsNotTargetCode()
	{
		return Level.TargetMapLink == null || TileMapRenderer.CurrentKey != Level.TargetMapLink.LinkedMapKey;
	}

	public static bool IsNotSelectedTarget()
	{
		return Level.TargetMapLink == null || TileMapRenderer.CurrentKey != Level.TargetMapLink.LinkedMapKey;
	}

	public static bool CanUseSkillKey()
	{
		return TileMapRenderer.CurrentKey != -97 && TileMapRenderer.CurrentKey != 81 && TileMapRenderer.CurrentKey != -76 && TileMapRenderer.CurrentKey != -26 && TileMapRenderer.CurrentKey != -150 && TileMapRenderer.CurrentKey != -144;
	}

	public static bool IsDirectionKey()
	{
		return TileMapRenderer.CurrentKey == -94 || TileMapRenderer.CurrentKey == 34 || TileMapRenderer.CurrentKey == -34 || TileMapRenderer.CurrentKey == -23 || TileMapRenderer.CurrentKey == -131 || TileMapRenderer.CurrentKey == 161;
	}

	public static bool IsNotMoveKey()
	{
		return TileMapRenderer.CurrentKey != 114 && TileMapRenderer.CurrentKey != -21 && TileMapRenderer.CurrentKey != -94 && TileMapRenderer.CurrentKey != -53 && TileMapRenderer.CurrentKey != 26 && TileMapRenderer.CurrentKey != -33;
	}

	public static bool IsNotCombatKey()
	{
		return TileMapRenderer.CurrentKey != 54 && TileMapRenderer.CurrentKey != 55 && TileMapRenderer.CurrentKey != 56 && TileMapRenderer.CurrentKey != 57 && TileMapRenderer.CurrentKey != 138 && TileMapRenderer.CurrentKey != 167;
	}

	public static bool IsNotHealKey()
	{
		int currentKey = TileMapRenderer.CurrentKey;
		return currentKey != 121 && currentKey != -122 && currentKey != 127;
	}

	public static bool IsNumericKey()
	{
		// ModeMine (15) is compared here as a key value.
		return TileMapRenderer.CurrentKey == 1 || TileMapRenderer.CurrentKey == TileMapRenderer.ModeMine || TileMapRenderer.CurrentKey == -20;
	}

	public static bool IsSpecialTypeKey()
	{
		int currentKey = TileMapRenderer.CurrentKey;
		return currentKey == 122 || currentKey == 31 || currentKey == 115 || currentKey == 0 || currentKey == -77 || currentKey == 39;
	}

	public static bool IsSymbolKey()
	{
		int currentKey = TileMapRenderer.CurrentKey;
		return currentKey == 61 || currentKey == 94 || currentKey == 123;
	}

	public static bool IsSpecialKeyListed()
	{
		int i = 0;
		while (i < TileMapRenderer.SpecialKeys.Length)
		{
			if (TileMapRenderer.CurrentKey == TileMapRenderer.SpecialKeys[i])
			{
				return true;
			}
			i++;
		}
		return false;
	}

	public static bool IsNotSpecialKey()
	{
		int num = 1;
		while (num < TileMapRenderer.SpecialKeys.Length)
		{
			if (TileMapRenderer.CurrentKey == TileMapRenderer.SpecialKeys[num])
			{
				return false;
			}
			num++;
		}
		return true;
	}

	public static bool IsSkillKey()
	{
		int currentKey = TileMapRenderer.CurrentKey;
		if (currentKey != 39 && currentKey != 40 && currentKey != 41)
		{
			return false;
		}
		return true;
	}

	/// <summary>
	/// True whenever IsMenuOpen is set, whatever the key.
	/// </summary>
	public static bool IsActionKey()
	{
		return TileMapRenderer.IsMenuOpen || TileMapRenderer.CurrentKey == 45 || TileMapRenderer.CurrentKey == 46 || TileMapRenderer.CurrentKey == 48 || TileMapRenderer.CurrentKey == 51 || TileMapRenderer.CurrentKey == 52 || TileMapRenderer.CurrentKey == 103 || TileMapRenderer.CurrentKey == 112 || TileMapRenderer.CurrentKey == 113 || TileMapRenderer.CurrentKey == 115 || TileMapRenderer.CurrentKey == 117 || TileMapRenderer.CurrentKey == 118 || TileMapRenderer.CurrentKey == 119 || TileMapRenderer.CurrentKey == 120 || TileMapRenderer.CurrentKey == 121 || TileMapRenderer.CurrentKey == 125 || TileMapRenderer.CurrentKey == 129 || TileMapRenderer.CurrentKey == 130;
	}

	/// <summary>
	/// Returns the first MapItems entry whose ExtraCounter equals code, or null. Every entry is
	/// cast to Creature.
	/// </summary>
	public static Creature FindObjectById(int code)
	{
		for (int i = 0; i < TileMapRenderer.MapItems.ItemCount(); i++)
		{
			Creature creature = (Creature)TileMapRenderer.MapItems.PeekItem(i);
			if (creature.ExtraCounter == code)
			{
				return creature;
			}
		}
		return null;
	}

	public static Creature FindItemByCode(int code)
	{
		for (int i = 1; i < TileMapRenderer.MapItems.NumItems(); i++)
		{
			Creature creature = (Creature)TileMapRenderer.MapItems.GetItem(i);
			if (creature.ExtraCounter == code)
			{
				return creature;
			}
		}
		return null;
	}

	public static void LoadTextureImages()
	{
		TileMapRenderer.TextureImage = GameState.LoadImage("/mainImage/myTexture2dbong.png");
		if (UiPainter.Scale != 1 && !Main.isIpod && !Main.isIphone4)
		{
			TileMapRenderer.LightImage = GameState.LoadImage("/bg/light.png");
		}
	}

	/// <summary>
	/// After this, every draw method skips tiles until LoadCharacterImages runs again. LastLevel is
	/// left as it was, so RefreshLayerIfChanged will not reload for the same level.
	/// </summary>
	public static void UnloadTileImages()
	{
		TileMapRenderer.TileImages = null;
		GameHelper.ReleaseMemory();
	}

	public static void ClearMenuItems()
	{
		TileMapRenderer.TileImages = null;
		GameHelper.ReleaseMemory();
	}

	public static void ClearTileImages()
	{
		TileMapRenderer.TileImages = null;
		GameHelper.ReleaseMemory();
	}

	/// <summary>
	/// Loads each image only while its field is null, so later calls keep the images already
	/// loaded.
	/// </summary>
	public static void LoadWaterImages()
	{
		if (TileMapRenderer.SolidTileImage == null)
		{
			TileMapRenderer.SolidTileImage = GameState.LoadImage("/tWater/wtf.png");
		}
		if (TileMapRenderer.ChatTileImage == null)
		{
			TileMapRenderer.ChatTileImage = GameState.LoadImage("/tWater/twtf.png");
		}
		if (TileMapRenderer.WebsiteTileImage == null)
		{
			TileMapRenderer.WebsiteTileImage = GameState.LoadImage("/tWater/wts.png");
		}
		if (TileMapRenderer.DownloadTileImage == null)
		{
			TileMapRenderer.DownloadTileImage = GameState.LoadImage("/tWater/wtsN.png");
		}
		if (TileMapRenderer.ServerTileImage == null)
		{
			TileMapRenderer.ServerTileImage = GameState.LoadImage("/tWater/wtsN2.png");
		}
		GameHelper.ReleaseMemory();
	}

	/// <summary>
	/// Replaces the whole flag word of cell (x, y), unlike AddTileFlags and ClearTileFlagsAtTile,
	/// which change only some bits. An index outside the array throws.
	/// </summary>
	public static void SetTileFlags(int x, int y, int flags)
	{
		TileMapRenderer.TileFlags[y * TileMapRenderer.MapWidth + x] = flags;
	}

	public static void ForceTileFlags(int x, int y, int flags)
	{
		TileMapRenderer.TileFlags[y * TileMapRenderer.MapWidth + x] = flags;
	}

	public static void SetTileFlagsByIndex(int x, int y, int flags)
	{
		TileMapRenderer.TileFlags[y * TileMapRenderer.MapWidth + x] = flags;
	}

	public static void SetTileFlagsRaw(int x, int y, int flags)
	{
		TileMapRenderer.TileFlags[y * TileMapRenderer.MapWidth + x] = flags;
	}

	/// <summary>
	/// LastLevel starts at -1, so the first call always loads. After that, it loads only when
	/// CurrentLevel differs from the level loaded last time.
	/// </summary>
	public static void RefreshLayerIfChanged()
	{
		if (TileMapRenderer.LastLevel != TileMapRenderer.CurrentLevel)
		{
			TileMapRenderer.LoadCharacterImages();
			TileMapRenderer.LastLevel = TileMapRenderer.CurrentLevel;
		}
	}

	public static void LoadCharacterImages()
	{
		PixelImage image;
		// When typeClient is 3, Scale 1 loads one strip image per level. Other scales load 100
		// images named 1.png to 100.png inside the level folder.
		if (Main.typeClient == 3)
		{
			if (UiPainter.Scale == 1)
			{
				TileMapRenderer.TileImages = new PixelImage[1];
				TileMapRenderer.TileImages[0] = GameState.LoadImage("/t/" + TileMapRenderer.CurrentLevel.ToString() + ".png");
				return;
			}
			TileMapRenderer.TileImages = new PixelImage[100];
			for (int i = 0; i < TileMapRenderer.TileImages.Length; i++)
			{
				TileMapRenderer.TileImages[i] = GameState.LoadImage("/t/" + TileMapRenderer.CurrentLevel.ToString() + "/" + (i + 1).ToString() + ".png");
			}
			return;
		}
		if (UiPainter.Scale == 1)
		{
			// Drops each old image's texture before building the new array.
			if (TileMapRenderer.TileImages != null)
			{
				for (int j = 0; j < TileMapRenderer.TileImages.Length; j++)
				{
					if (TileMapRenderer.TileImages[j] != null)
					{
						TileMapRenderer.TileImages[j].Texture = null;
						TileMapRenderer.TileImages[j] = null;
					}
				}
				GameHelper.ReleaseMemory();
			}
			TileMapRenderer.TileImages = new PixelImage[100];
			string text = string.Empty;
			for (int k = 0; k < TileMapRenderer.TileImages.Length; k++)
			{
				// File names use two digits: k = 6 gives t_07, and k = 9 gives t_10.
				if (k >= 9)
				{
					text = "/t/" + TileMapRenderer.CurrentLevel.ToString() + "/t_" + (k + 1).ToString();
				}
				else
				{
					text = "/t/" + TileMapRenderer.CurrentLevel.ToString() + "/t_0" + (k + 1).ToString();
				}
				TileMapRenderer.TileImages[k] = GameState.LoadImage(text);
			}
			return;
		}
		// First tries the numbered set beginning with $1.png, and if that exists loads all 100
		// images. Otherwise it falls back to a single strip image. If neither is found, TileImages
		// keeps its previous value.
		image = GameState.LoadImage("/t/" + TileMapRenderer.CurrentLevel.ToString() + "$1.png");
		if (image != null)
		{
			SaveStorage.DeleteFileByName("x" + UiPainter.Scale.ToString() + "t" + TileMapRenderer.CurrentLevel.ToString());
			TileMapRenderer.TileImages = new PixelImage[100];
			for (int l = 0; l < TileMapRenderer.TileImages.Length; l++)
			{
				TileMapRenderer.TileImages[l] = GameState.LoadImage("/t/" + TileMapRenderer.CurrentLevel.ToString() + "$" + (l + 1).ToString() + ".png");
			}
			return;
		}
		image = GameState.LoadImage("/t/" + TileMapRenderer.CurrentLevel.ToString() + ".png");
		if (image != null)
		{
			SaveStorage.DeleteFileByName("$");
			TileMapRenderer.TileImages = new PixelImage[1];
			TileMapRenderer.TileImages[0] = image;
		}
	}

	/// <summary>
	/// The body is empty, so calling this changes no state.
	/// </summary>
	public static void ReleaseMapCache()
	{
	}

	public static void ReleaseItemCache()
	{
	}

	public static void ReleaseFrameCache()
	{
	}

	public static void ReleaseTileCache()
	{
	}
}
