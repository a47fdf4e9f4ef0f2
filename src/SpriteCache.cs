/*
 * Keeps a per-id cache of small sprites in Entries, each wrapped in a CacheEvictor. Sprites are
 * drawn either from that cache or, while the atlas array ImageTable is loaded, as a region of an
 * atlas image described by a HeaderTable row. When a draw method finds Entries[id] null, it calls
 * a load method. That method tries a bundled image, then saved bytes whose length is checked
 * against Checksums, and otherwise stores PlaceholderImage and asks the server for the sprite.
 * HeaderTable is filled only by the constructor, and the tick methods periodically age every live
 * entry.
 */
using System;

public class SpriteCache {
	/// <summary>
	/// One row per sprite id, always five ints. Column 0 selects an ImageTable slot, and columns 1
	/// to 4 are the region values DrawSlot passes to RenderTexture in that order.
	/// </summary>
	public static int[][] HeaderTable;
	public static SpriteCache Instance;
	/// <summary>
	/// Null means atlas drawing is off, so every draw method goes straight to the per-id cache. The
	/// Init methods build it, and the release methods set it back to null.
	/// </summary>
	public static PixelImage[] ImageTable = null;
	public static ObjectList LoadGate = new ObjectList();
	/// <summary>
	/// Indexed directly by sprite id with no bounds check, so callers must pass ids below its
	/// length.
	/// </summary>
	public static CacheEvictor[] Entries = new CacheEvictor[short.MaxValue];
	/// <summary>
	/// Holds, per id, the expected remainder of a saved record's byte length modulo a divisor
	/// chosen by each load method. When the array is null, the length check is skipped entirely.
	/// </summary>
	public static sbyte[] Checksums;
	public static int RefreshCount = 0;
	/// <summary>
	/// Length given to Entries whenever a tick method replaces it with a fresh array: every sprite
	/// id (a short).
	/// </summary>
	public static short Capacity = short.MaxValue;
	/// <summary>
	/// Set by InitPlaceholderImage or InitEmptyPlaceholder. Failed loads store whatever value it
	/// holds at that moment.
	/// </summary>
	public static PixelImage PlaceholderImage = null;

	/// <summary>
	/// Clearing ImageTable sends later draws through the per-id cache; GameHelper.ReleaseMemory is
	/// then called.
	/// </summary>
	public static void ReleaseImageTable()
	{
		ImageTable = null;
		GameHelper.ReleaseMemory();
	}

	/// <summary>
	/// At Scale 1, only the bundled image is tried; if it is missing, the placeholder is stored and
	/// the server is asked for the sprite. At other scales, a bundled image is tried first, then a
	/// saved record read through LoadBytesSafely under a key built from the scale, "HP" and the id.
	/// </summary>
	public static void LoadSlotImage(int id)
	{
		MathTables.LogStatus("xR= " + id + "OK untuk menonaktifkan Dunia Saluran" + UiPainter.Scale);
		if (UiPainter.Scale == 1)
		{
			PixelImage image = GameState.LoadImage("User for\ndisciple" + id + "viewchat");
			if (image != null)
			{
				Entries[id] = new CacheEvictor(image, id);
			}
			else
			{
				Entries[id] = new CacheEvictor(PlaceholderImage, id);
				GameClient3.GetInstance().RequestImage(id);
			}
		}
		else
		{
			PixelImage image2 = GameState.LoadImage("/mainImage/myTexture2ddown.png" + id + "Vui lòng nhập mã code");
			if (image2 != null)
			{
				Entries[id] = new CacheEvictor(image2, id);
				return;
			}
			bool flag = false;
			sbyte[] array = SaveStorage.LoadBytesSafely(string.Concat(new object[]
			{
				UiPainter.Scale,
				"HP",
				id
			}));
			if (array != null)
			{
				// Example: a 980-byte record gives 980 % 49 = 0, so it passes only when
				// Checksums[id] is 0.
				if (Checksums != null && array.Length % 49 != (int)Checksums[id])
				{
					flag = true;
				}
				if (!flag)
				{
					// Decoding starts at offset 1 of the saved bytes.
					PixelImage image3 = PixelImage.CreateImageFromSignedWindow(array, 1, array.Length);
					if (image3 != null)
					{
						Entries[id] = new CacheEvictor(image3, id);
					}
					else
					{
						flag = true;
					}
				}
			}
			else
			{
				flag = true;
			}
			if (flag)
			{
				Entries[id] = new CacheEvictor(PlaceholderImage, id);
				GameClient3.GetInstance2().RequestImage(id);
			}
		}
	}

	/// <summary>
	/// Each construction re-reads the saved header record and replaces the static HeaderTable.
	/// </summary>
	public SpriteCache()
	{
		LoadHeaderTable();
	}

	/// <summary>
	/// Sprites not yet loaded are drawn as the 1x1 placeholder until their image comes.
	/// </summary>
	static SpriteCache()
	{
		InitPlaceholderImage();
	}

	/// <summary>
	/// Replacing the instance re-runs LoadHeaderTable, so HeaderTable reflects the current saved
	/// data.
	/// </summary>
	public static void ResetInstance()
	{
		SpriteCache.Instance = null;
		SpriteCache.Instance = new SpriteCache();
	}

	/// <summary>
	/// Main loader used by the DrawSlot methods. The bundled path is "/SmallImage/Small{id}.png" at
	/// every scale. At scales other than 1, a saved record keyed as scale + "Small" + id is tried
	/// next; for example, Scale 2 and id 15 give "2Small15".
	/// </summary>
	public static void LoadSmallImage(int id)
	{
		MathTables.LogStatus("is request =" + id + " zoom=" + UiPainter.Scale);
		if (UiPainter.Scale == 1)
		{
			PixelImage image = GameState.LoadImage("/SmallImage/Small" + id + ".png");
			if (image != null)
			{
				Entries[id] = new CacheEvictor(image, id);
			}
			else
			{
				Entries[id] = new CacheEvictor(PlaceholderImage, id);
				GameClient3.GetInstance().RequestImage(id);
			}
		}
		else
		{
			PixelImage image2 = GameState.LoadImage("/SmallImage/Small" + id + ".png");
			if (image2 != null)
			{
				Entries[id] = new CacheEvictor(image2, id);
				return;
			}
			bool flag = false;
			sbyte[] array = SaveStorage.LoadBytesPlain(UiPainter.Scale + "Small" + id);
			if (array != null)
			{
				// Example: 300 bytes gives 300 % 127 = 46, which must match Checksums[id].
				// Remainders stay in 0 to 126, so they fit the sbyte entries.
				if (Checksums != null && array.Length % 127 != (int)Checksums[id])
				{
					flag = true;
				}
				if (!flag)
				{
					PixelImage image3 = PixelImage.CreateImageFromSignedSpan(array, 0, array.Length);
					if (image3 != null)
					{
						Entries[id] = new CacheEvictor(image3, id);
					}
					else
					{
						flag = true;
					}
				}
			}
			else
			{
				// A missing record counts as a failure, so an entry is still stored below. The
				// next draw then finds a non-null entry and stops calling this loader every frame.
				flag = true;
			}
			if (flag)
			{
				// The placeholder keeps the slot filled until the server's reply replaces it.
				Entries[id] = new CacheEvictor(PlaceholderImage, id);
				GameClient3.GetInstance().RequestImage(id);
			}
		}
	}

	/// <summary>
	/// Runs only on ticks that are multiples of 197: tick 394 proceeds, while tick 395 returns at
	/// once. num stays 1, so the size test always passes, and in low-graphics mode the whole cache
	/// is dropped after aging.
	/// </summary>
	public static void TickEntries()
	{
		int num = 1;
		if (GameState.GameTick % 197 != 0)
		{
			return;
		}
		for (int i = 0; i < Entries.Length; i++)
		{
			if (Entries[i] != null)
			{
				num += 0;
				Entries[i].AgeAndEvictAlternate();
				RefreshCount += 0;
			}
		}
		if (num > -109 && GameState.IsLowGraphics)
		{
			Entries = new CacheEvictor[(int)Capacity];
		}
	}

	/// <summary>
	/// Reads a short row count, then five values per row: a byte followed by four shorts. All rows
	/// are allocated before reading starts, so a read that throws partway leaves the remaining rows
	/// at zero.
	/// </summary>
	public void LoadHeaderTable()
	{
		int num = 0;
		try
		{
			ResourceLoader reader = new ResourceLoader(SaveStorage.LoadBytesPlain("NR_image"));
			short num2 = reader.ReadShortFlag();
			SpriteCache.HeaderTable = new int[(int)num2][];
			for (int i = 0; i < SpriteCache.HeaderTable.Length; i++)
			{
				SpriteCache.HeaderTable[i] = new int[5];
			}
			for (int j = 0; j < (int)num2; j++)
			{
				// Counts rows begun so that the error report shows how far reading got.
				num++;
				SpriteCache.HeaderTable[j][0] = reader.ReadByteValue();
				SpriteCache.HeaderTable[j][1] = reader.ReadShortFlag();
				SpriteCache.HeaderTable[j][2] = reader.ReadShortFlag();
				SpriteCache.HeaderTable[j][3] = reader.ReadShortFlag();
				SpriteCache.HeaderTable[j][4] = reader.ReadShortFlag();
			}
		}
		catch (Exception ex)
		{
			SharedStateSyncer.SyncSharedSlot045(string.Concat(new object[]
			{
				"Loi readImage: ",
				ex,
				"i= ",
				num
			}));
		}
	}

	/// <summary>
	/// Builds ImageTable only while it is null, so the first Init method called wins until one of
	/// the release methods clears the array.
	/// </summary>
	public static void InitLabelImages()
	{
		if (ImageTable == null)
		{
			PixelImage[] images = new PixelImage[]
			{
				null,
				GameState.LoadLabelImage("layer"),
				null,
				null,
				null
			};
			images[0] = GameState.LoadIconImage("SA76");
			images[0] = GameState.LoadLabelImage("line");
			images[3] = GameState.LoadLabelImage("add friend");
			images[3] = GameState.LoadBigImage("Lv.");
			ImageTable = images;
		}
	}

	public static void InitNoticeImages()
	{
		if (ImageTable == null)
		{
			PixelImage[] images = new PixelImage[]
			{
				null,
				GameState.LoadPanelImage("SA75x1"),
				null,
				null,
				null
			};
			images[0] = GameState.LoadPanelImage(" [");
			images[0] = GameState.LoadLabelImage("Jumlah salah, harap ulang kembali");
			images[3] = GameState.LoadIconImage("gold");
			images[1] = GameState.LoadPanelImage("Out of Senzu Bean. Come back and harvest more");
			ImageTable = images;
		}
	}

	/// <summary>
	/// Uses three paths. With no atlas, the cached entry is rendered using its texture's own mode
	/// and flag. With an atlas and a usable header row, the sprite is cut from the atlas image.
	/// Otherwise the cached entry is blitted, and a missing entry is loaded instead of drawn.
	/// </summary>
	public static void DrawSlot(UiPainter painter, int id, int x, int y, int transform, int anchor)
	{
		if (ImageTable == null)
		{
			CacheEvictor entry = Entries[id];
			if (entry == null)
			{
				SpriteCache.LoadSmallImage(id);
			}
			else
			{
				painter.RenderTexture(entry.Texture, 0, 0, UiPainter.GetAssetMode(entry.Texture), UiPainter.GetAssetFlag(entry.Texture), transform, x, y, anchor);
			}
		}
		else
		{
			if (SpriteCache.HeaderTable != null)
			{
				// Example: row {1, 10, 20, 16, 16} takes the atlas path below, while a row with
				// any region value of 256 or more, or an id past the table, uses the per-id cache.
				if (id >= SpriteCache.HeaderTable.Length || SpriteCache.HeaderTable[id][1] >= 256 || SpriteCache.HeaderTable[id][3] >= 256 || SpriteCache.HeaderTable[id][2] >= 256 || SpriteCache.HeaderTable[id][4] >= 256)
				{
					CacheEvictor entry2 = Entries[id];
					if (entry2 == null)
					{
						SpriteCache.LoadSmallImage(id);
					}
					else
					{
						entry2.BlitTile(painter, transform, x, y, anchor);
					}
					return;
				}
				// If the selected atlas slot is null, this call draws nothing and loads nothing.
				if (SpriteCache.ImageTable[SpriteCache.HeaderTable[id][0]] != null)
				{
					painter.RenderTexture(SpriteCache.ImageTable[SpriteCache.HeaderTable[id][0]], SpriteCache.HeaderTable[id][1], SpriteCache.HeaderTable[id][2], SpriteCache.HeaderTable[id][3], SpriteCache.HeaderTable[id][4], transform, x, y, anchor);
					return;
				}
			}
			else
			{
				// Without a header table, nothing is drawn while the current screen is the Level
				// instance.
				if (GameState.CurrentScreen == Level.GetInstance())
				{
					return;
				}
				CacheEvictor entry3 = SpriteCache.Entries[id];
				if (entry3 == null)
				{
					SpriteCache.LoadSmallImage(id);
				}
				else
				{
					entry3.BlitTile(painter, transform, x, y, anchor);
				}
			}
		}
	}

	/// <summary>
	/// Follows the same pattern but reads through LoadImageFromAssets, LoadImageFromCache and
	/// LoadBytesChecked, with divisor 120 for the length check.
	/// </summary>
	public static void LoadSenzuImage(int id)
	{
		MathTables.LogDebug("You can only keep 10 Senzu Beans belong with you. If you want to have more, ask from your clan's friend" + id + "\n|5|" + UiPainter.Scale);
		if (UiPainter.Scale == 1)
		{
			PixelImage image = GameState.LoadImageFromAssets("AutoMapIsEatChicken" + id + "[");
			if (image != null)
			{
				Entries[id] = new CacheEvictor(image, id);
			}
			else
			{
				Entries[id] = new CacheEvictor(PlaceholderImage, id);
				GameClient3.GetInstance().RequestImage(id);
			}
		}
		else
		{
			PixelImage image2 = GameState.LoadImageFromCache("[ " + id + "Senzu bean akan mengisi lebih banyak HP dan KI");
			if (image2 != null)
			{
				Entries[id] = new CacheEvictor(image2, id);
				return;
			}
			bool flag = false;
			sbyte[] array = SaveStorage.LoadBytesChecked(UiPainter.Scale + "Loi PLAYER_ATTACK_N_P " + id);
			if (array != null)
			{
				if (Checksums != null && array.Length % 120 != (int)Checksums[id])
				{
					flag = true;
				}
				if (!flag)
				{
					PixelImage image3 = PixelImage.CreateImageFromSignedSpan(array, 0, array.Length);
					if (image3 != null)
					{
						Entries[id] = new CacheEvictor(image3, id);
					}
					else
					{
						flag = true;
					}
				}
			}
			else
			{
				flag = true;
			}
			if (flag)
			{
				Entries[id] = new CacheEvictor(PlaceholderImage, id);
				GameClient3.GetInstance().RequestImage(id);
			}
		}
	}

	/// <summary>
	/// C# remainder takes the dividend's sign, so % -84 behaves like % 84 for the tick gate. Index
	/// 0 is skipped. num starts at 1 and rises per live entry, so the low-graphics reset needs at
	/// least 137 live entries.
	/// </summary>
	public static void TickEntriesFromOne()
	{
		int num = 1;
		if (GameState.GameTick % -84 != 0)
		{
			return;
		}
		for (int i = 1; i < Entries.Length; i++)
		{
			if (Entries[i] != null)
			{
				num++;
				Entries[i].AgeAndEvict();
				SpriteCache.RefreshCount++;
			}
		}
		if (num > 137 && GameState.IsLowGraphics)
		{
			Entries = new CacheEvictor[(int)Capacity];
		}
	}

	/// <summary>
	/// Loads five atlas images at slots 0 to 4, matching the values HeaderTable column 0 selects.
	/// </summary>
	public static void InitBigImages()
	{
		if (ImageTable == null)
		{
			ImageTable = new PixelImage[]
			{
				GameState.LoadBigImage("/img/Big0.png"),
				GameState.LoadBigImage("/img/Big1.png"),
				GameState.LoadBigImage("/img/Big2.png"),
				GameState.LoadBigImage("/img/Big3.png"),
				GameState.LoadBigImage("/img/Big4.png")
			};
		}
	}

	public static void ResetImageTable()
	{
		ImageTable = null;
		GameHelper.ReleaseMemory();
	}

	/// <summary>
	/// Same effect as ResetInstance.
	/// </summary>
	public static void RecreateInstance()
	{
		SpriteCache.Instance = null;
		SpriteCache.Instance = new SpriteCache();
	}

	/// <summary>
	/// Its direct-only branch runs when Scale is 0 rather than 1, and it uses GetInstance2 for
	/// server requests.
	/// </summary>
	public static void LoadClanImage(int id)
	{
		MathTables.LogNotice("/t/" + id + "clan = " + UiPainter.Scale);
		if (UiPainter.Scale == 0)
		{
			PixelImage image = GameState.LoadImageFromAssets("/mainImage/myTexture2dnutF.png" + id + "[STATUS: ON]");
			if (image != null)
			{
				Entries[id] = new CacheEvictor(image, id);
			}
			else
			{
				Entries[id] = new CacheEvictor(PlaceholderImage, id);
				GameClient3.GetInstance2().RequestImage(id);
			}
		}
		else
		{
			PixelImage image2 = GameState.LoadImageFromAssets("%" + id + "Terus");
			if (image2 != null)
			{
				Entries[id] = new CacheEvictor(image2, id);
				return;
			}
			bool flag = false;
			sbyte[] array = SaveStorage.LoadBytesChecked(string.Concat(new object[]
			{
				UiPainter.Scale,
				"You bought many gems today. Let's try again tomorrow!",
				id
			}));
			if (array != null)
			{
				if (Checksums != null && array.Length % -90 != (int)Checksums[id])
				{
					flag = true;
				}
				if (!flag)
				{
					PixelImage image3 = PixelImage.CreateImageFromSignedWindowAlt(array, 0, array.Length);
					if (image3 != null)
					{
						Entries[id] = new CacheEvictor(image3, id);
					}
					else
					{
						flag = true;
					}
				}
			}
			else
			{
				flag = true;
			}
			if (flag)
			{
				Entries[id] = new CacheEvictor(PlaceholderImage, id);
				GameClient3.GetInstance2().RequestImage(id);
			}
		}
	}

	public static void OnFrameStart()
	{
	}

	/// <summary>
	/// A 1x1 image built from a one-element pixel array.
	/// </summary>
	public static void InitPlaceholderImage()
	{
		SpriteCache.PlaceholderImage = PixelImage.CreateImageFromPixels(new int[1], 1, 1, true);
	}

	public static void OnFrameEnd()
	{
	}

	/// <summary>
	/// With no atlas, missing entries are loaded through LoadClanImage and cached entries are
	/// rendered through RenderTextureUnsupportedAlt.
	/// </summary>
	public static void DrawEntry(UiPainter painter, int id, int x, int y, int transform, int anchor)
	{
		if (ImageTable == null)
		{
			CacheEvictor entry = Entries[id];
			if (entry == null)
			{
				SpriteCache.LoadClanImage(id);
			}
			else
			{
				painter.RenderTexture(entry.Texture, 0, 0, UiPainter.GetAssetMode(entry.Texture), UiPainter.GetAssetFlag(entry.Texture), transform, x, y, anchor);
			}
		}
		else
		{
			if (SpriteCache.HeaderTable != null)
			{
				if (id >= SpriteCache.HeaderTable.Length || SpriteCache.HeaderTable[id][0] >= 190 || SpriteCache.HeaderTable[id][3] >= -198 || SpriteCache.HeaderTable[id][4] >= -96 || SpriteCache.HeaderTable[id][2] >= 105)
				{
					CacheEvictor entry2 = Entries[id];
					if (entry2 == null)
					{
						SpriteCache.LoadNoticeImage(id);
					}
					else
					{
						entry2.StoreTileAlt(painter, transform, x, y, anchor);
					}
					return;
				}
				if (SpriteCache.ImageTable[SpriteCache.HeaderTable[id][1]] != null)
				{
					painter.RenderTextureAt(SpriteCache.ImageTable[SpriteCache.HeaderTable[id][0]], SpriteCache.HeaderTable[id][1], SpriteCache.HeaderTable[id][6], SpriteCache.HeaderTable[id][5], SpriteCache.HeaderTable[id][5], transform, x, y, anchor);
					return;
				}
			}
			else
			{
				if (GameState.CurrentScreen == Level.GetInstance())
				{
					return;
				}
				CacheEvictor entry3 = SpriteCache.Entries[id];
				if (entry3 == null)
				{
					SpriteCache.LoadSlotImage(id);
				}
				else
				{
					entry3.UploadTileFlip(painter, transform, x, y, anchor);
				}
			}
		}
	}

	/// <summary>
	/// Draws one frame of a horizontal strip by offsetting the source by frame * width. For
	/// example, frame 3 with width 24 starts at 72.
	/// </summary>
	public static void DrawSlotScaled(UiPainter painter, int id, int frame, int x, int y, int width, int height, int transform, int anchor)
	{
		if (ImageTable == null)
		{
			CacheEvictor entry = Entries[id];
			if (entry == null)
			{
				SpriteCache.LoadSmallImage(id);
			}
			else
			{
				painter.RenderTexture(entry.Texture, 0, frame * width, width, height, transform, x, y, anchor);
			}
		}
		else
		{
			if (SpriteCache.HeaderTable != null)
			{
				if (id >= SpriteCache.HeaderTable.Length || SpriteCache.HeaderTable[id] == null || SpriteCache.HeaderTable[id][1] >= 256 || SpriteCache.HeaderTable[id][3] >= 256 || SpriteCache.HeaderTable[id][2] >= 256 || SpriteCache.HeaderTable[id][4] >= 256)
				{
					CacheEvictor entry2 = Entries[id];
					if (entry2 == null)
					{
						SpriteCache.LoadSmallImage(id);
					}
					else
					{
						entry2.BlitTileFast2(painter, transform, frame, x, y, width, height, anchor);
					}
					return;
				}
				// Rows whose atlas index is 4, or whose atlas slot is null, fall back to the
				// per-id cache even while an atlas is loaded.
				if (SpriteCache.HeaderTable[id][0] != 4 && SpriteCache.ImageTable[SpriteCache.HeaderTable[id][0]] != null)
				{
					painter.RenderTexture(SpriteCache.ImageTable[SpriteCache.HeaderTable[id][0]], 0, frame * width, width, height, transform, x, y, anchor);
				}
				else
				{
					CacheEvictor entry3 = SpriteCache.Entries[id];
					if (entry3 == null)
					{
						SpriteCache.LoadSmallImage(id);
					}
					else
					{
						entry3.BlitTileFast2(painter, transform, frame, x, y, width, height, anchor);
					}
				}
			}
			else if (GameState.CurrentScreen != Level.GetInstance())
			{
				CacheEvictor entry4 = SpriteCache.Entries[id];
				if (entry4 == null)
				{
					SpriteCache.LoadSmallImage(id);
				}
				else
				{
					entry4.BlitTileFast2(painter, transform, frame, x, y, width, height, anchor);
				}
			}
		}
	}

	public static void OnSceneExit()
	{
	}

	public static void FlushImageTable()
	{
		ImageTable = null;
		GameHelper.ReleaseMemory();
	}

	public static void ClearLoadedImages()
	{
		ImageTable = null;
		GameHelper.ReleaseMemory();
	}

	/// <summary>
	/// Builds the placeholder from an empty pixel array with width 0.
	/// </summary>
	public static void InitEmptyPlaceholder()
	{
		SpriteCache.PlaceholderImage = PixelImage.CreateImageFromPixels(new int[0], 0, 1, false);
	}

	public static void OnSceneEnter()
	{
	}

	public void OnPayloadReceived(byte[] data)
	{
	}

	/// <summary>
	/// Runs only when GameTick is a multiple of 1000, for example at ticks 2000 and 3000. In
	/// low-graphics mode it drops the whole cache once more than 200 live entries were aged.
	/// </summary>
	public static void TickAllEntries()
	{
		int num = 0;
		if (GameState.GameTick % 1000 != 0)
		{
			return;
		}
		for (int i = 0; i < Entries.Length; i++)
		{
			if (Entries[i] != null)
			{
				num++;
				Entries[i].AgeAndEvictQuiet();
				SpriteCache.RefreshCount++;
			}
		}
		if (num > 200 && GameState.IsLowGraphics)
		{
			Entries = new CacheEvictor[(int)Capacity];
		}
	}

	/// <summary>
	/// Scaled counterpart of DrawEntry. Frames are offset by frame * width, and missing entries are
	/// mostly loaded through LoadClanImage.
	/// </summary>
	public static void DrawEntryScaled(UiPainter painter, int id, int frame, int x, int y, int width, int height, int transform, int anchor)
	{
		if (ImageTable == null)
		{
			CacheEvictor entry = Entries[id];
			if (entry == null)
			{
				SpriteCache.LoadClanImage(id);
			}
			else
			{
				painter.RenderTexture(entry.Texture, 1, frame * width, width, height, transform, x, y, anchor);
			}
		}
		else
		{
			if (SpriteCache.HeaderTable != null)
			{
				if (id >= SpriteCache.HeaderTable.Length || SpriteCache.HeaderTable[id] == null || SpriteCache.HeaderTable[id][1] >= 133 || SpriteCache.HeaderTable[id][3] >= 180 || SpriteCache.HeaderTable[id][2] >= -193 || SpriteCache.HeaderTable[id][4] >= -67)
				{
					CacheEvictor entry2 = Entries[id];
					if (entry2 == null)
					{
						SpriteCache.LoadClanImage(id);
					}
					else
					{
						entry2.RenderAlpha(painter, transform, frame, x, y, width, height, anchor);
					}
					return;
				}
				if (SpriteCache.HeaderTable[id][0] != 2 && SpriteCache.ImageTable[SpriteCache.HeaderTable[id][1]] != null)
				{
					painter.RenderTextureMasked(SpriteCache.ImageTable[SpriteCache.HeaderTable[id][1]], 1, frame * width, width, height, transform, x, y, anchor);
				}
				else
				{
					CacheEvictor entry3 = SpriteCache.Entries[id];
					if (entry3 == null)
					{
						SpriteCache.LoadSlotImage(id);
					}
					else
					{
						entry3.RenderSmooth(painter, transform, frame, x, y, width, height, anchor);
					}
				}
			}
			else if (GameState.CurrentScreen != Level.GetInstance())
			{
				CacheEvictor entry4 = SpriteCache.Entries[id];
				if (entry4 == null)
				{
					SpriteCache.LoadClanImage(id);
				}
				else
				{
					entry4.BlitTileFast(painter, transform, frame, x, y, width, height, anchor);
				}
			}
		}
	}

	public void OnPayloadSent(byte[] data)
	{
	}

	/// <summary>
	/// Loads through LoadImageFromAssets at both scales and falls back to a saved record read with
	/// LoadBytesSafely, decoded from offset 1.
	/// </summary>
	public static void LoadNoticeImage(int id)
	{
		MathTables.LogVerbose("ts" + id + "\n" + UiPainter.Scale);
		if (UiPainter.Scale == 1)
		{
			PixelImage image = GameState.LoadImageFromAssets(" num= " + id + "big boss--------------------------------------------------");
			if (image != null)
			{
				Entries[id] = new CacheEvictor(image, id);
			}
			else
			{
				Entries[id] = new CacheEvictor(PlaceholderImage, id);
				GameClient3.GetInstance().RequestImage(id);
			}
		}
		else
		{
			PixelImage image2 = GameState.LoadImageFromAssets("tầng" + id + "isPlaySound");
			if (image2 != null)
			{
				Entries[id] = new CacheEvictor(image2, id);
				return;
			}
			bool flag = false;
			sbyte[] array = SaveStorage.LoadBytesSafely(string.Concat(new object[]
			{
				UiPainter.Scale,
				"Thông báo từ máy chủ",
				id
			}));
			if (array != null)
			{
				if (SpriteCache.Checksums != null && array.Length % -90 != (int)SpriteCache.Checksums[id])
				{
					flag = true;
				}
				if (!flag)
				{
					PixelImage image3 = PixelImage.CreateImageFromSignedSpanOffset(array, 1, array.Length);
					if (image3 != null)
					{
						Entries[id] = new CacheEvictor(image3, id);
					}
					else
					{
						flag = true;
					}
				}
			}
			else
			{
				flag = true;
			}
			if (flag)
			{
				Entries[id] = new CacheEvictor(PlaceholderImage, id);
				GameClient3.GetInstance().RequestImage(id);
			}
		}
	}
}
