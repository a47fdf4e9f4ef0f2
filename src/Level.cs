/*
 * The in-game world screen. One instance (GetInstance, also reached as Instance)
 * becomes the current screen through MenuItem2.Enter, which LoadGameScene calls once the map is
 * loaded. Each tick (UpdateRadarState) it walks the local player, ticks the monsters, NPCs, map
 * items and other players held in its lists, moves the camera towards the player and works out
 * which tile columns and rows are visible. UpdateHover reads the direction keys and taps: a held
 * key or a tap on the map sets the local player's MoveTarget, and the move is sent through
 * GameClient3.SendCharacterMove when the walk ends. DrawHighlight (KIFAFNNINJI) paints the tiles,
 * the actors, the info board and the bottom bar.
 * Most static fields are the world's shared state, read and written by the screens and handlers
 * under the names they use; where several names stand for one value (the camera's left edge is
 * CameraX, ScrollX, ViewX and ViewLeft) the other names are properties of the first.
 */
using UnityEngine;

public class Level : MenuItem2, IValueStore
{
	/// <summary>
	/// The game's own camera state: while IsFollowing is set and IsLocked is not, the world screen
	/// moves CameraX/CameraY towards the local player every tick.
	/// </summary>
	public class GameCamera
	{
		public bool IsFollowing = true;

		public bool IsLocked;
	}

	/// <summary>
	/// A queue of text lines shown one at a time at the top of the world: the current line stays
	/// for its Duration in ticks, then the next pending one replaces it.
	/// </summary>
	public class InfoBoard
	{
		public ObjectList PendingItems = new ObjectList();

		public TextElement CurrentItem;

		public int Time;

		public bool IsShowing;

		public void Update()
		{
			if (CurrentItem == null)
			{
				if (PendingItems.Size() == 0)
				{
					IsShowing = false;
					return;
				}
				CurrentItem = (TextElement)PendingItems.PeekItem(0);
				PendingItems.RemoveAt(0);
				Time = 0;
				IsShowing = true;
			}
			Time++;
			if (Time >= CurrentItem.Duration)
			{
				CurrentItem = null;
			}
		}

		public void Paint(UiPainter painter)
		{
			if (CurrentItem == null)
			{
				return;
			}
			painter.SetColorFromInt(0);
			painter.FillRect(0, 0, ViewWidth, 14);
			TextRenderer.PrimaryFont.DrawString(painter, CurrentItem.Label, ViewWidth / 2, 2, 2);
		}

		public void AddMessage(string text, int kind)
		{
			TextElement element = new TextElement(text);
			if (kind != 0)
			{
				element.IsHighlighted = true;
			}
			PendingItems.AddEntry(element);
		}

		public void ShowMessage(string text, int kind)
		{
			AddMessage(text, kind);
		}

		public void AddNotice(string text, int kind)
		{
			AddMessage(text, kind);
		}

		public void ShowNotice(string text, int kind)
		{
			AddMessage(text, kind);
		}

		public void Show(string text, int kind)
		{
			AddMessage(text, kind);
		}

		/// <summary>
		/// The text of the index-th line waiting on the board, or null.
		/// </summary>
		public string this[int index]
		{
			get
			{
				TextElement element = (TextElement)PendingItems.PeekItem(index);
				return (element == null) ? null : element.Label;
			}
		}
	}

	/// <summary>
	/// The info line of the world: its board, and whether it is being updated.
	/// </summary>
	public class InfoLine
	{
		public InfoBoard Board = new InfoBoard();

		public bool IsUpdating = true;

		public bool IsBusy { get { return Board.CurrentItem != null; } }

		public void AddInfo(string text, int kind)
		{
			Board.AddMessage(text, kind);
		}
	}

	/// <summary>
	/// Holds the reply button a chat bubble puts beside itself in touch mode; the world screen
	/// paints it and fires it when it is tapped.
	/// </summary>
	public class ChatListener
	{
		public MenuButton ConfirmButton;
	}

	public static Level Instance;

	public static GameCamera Camera = new GameCamera();

	public static InfoLine Info = new InfoLine();

	public static InfoBoard InfoBox = Info.Board;

	public static InfoBoard NoticeBox = new InfoBoard();

	public static InfoBoard InfoPanel = Info.Board;

	public static InfoBoard Notices = NoticeBox;

	public static InfoBoard Notifier = Info.Board;

	public static ChatListener ChatPanel = new ChatListener();

	/// <summary>
	/// Monsters (Monster and its subclasses), NPCs (AnimatedSprite), dropped items
	/// (MapItemSprite) and the other players (Player) of the current map.
	/// </summary>
	public static ObjectList MonsterList = new ObjectList();

	public static ObjectList NpcList = new ObjectList();

	public static ObjectList MapItemList = new ObjectList();

	public static ObjectList PlayerList = new ObjectList();

	public static ObjectList Monsters { get { return MonsterList; } }

	public static ObjectList Sprites { get { return NpcList; } }

	public static ObjectList Actors { get { return NpcList; } }

	public static ObjectList Items { get { return MapItemList; } }

	public static ObjectList Markers { get { return MapItemList; } }

	public static ObjectList MapItems { get { return MapItemList; } }

	public static ObjectList Players { get { return PlayerList; } }

	public static ObjectList RemotePlayers { get { return PlayerList; } }

	public static ObjectList Characters { get { return PlayerList; } }

	public static ObjectList Units { get { return PlayerList; } }

	/// <summary>
	/// The camera's top-left corner in map pixels.
	/// </summary>
	public static int CameraX;

	public static int CameraY;


	public static int ScrollX { get { return CameraX; } set { CameraX = value; } }

	public static int ViewX { get { return CameraX; } }

	public static int ViewLeft { get { return CameraX; } }


	public static int ScrollY { get { return CameraY; } set { CameraY = value; } }

	public static int ViewY { get { return CameraY; } }

	public static int ViewTop { get { return CameraY; } }

	/// <summary>
	/// The size of the world view, which is the game's logical screen.
	/// </summary>
	public static int ViewWidth { get { return GameState.Width; } }

	public static int ViewHeight { get { return GameState.Height; } }

	public static int ScreenWidth { get { return ViewWidth; } }

	public static int ScreenHeight { get { return ViewHeight; } }


	public static int Width { get { return ViewWidth; } }


	/// <summary>
	/// Half the view: the distance from the camera's edge to the point it centres on.
	/// </summary>
	public static int CameraMarginX { get { return ViewWidth / 2; } }

	public static int CameraMarginY { get { return ViewHeight / 2; } }

	public static int CameraBaseX { get { return CameraMarginX; } }

	public static int CameraBaseY { get { return CameraMarginY; } }



	/// <summary>
	/// Where the camera is heading: the followed point minus half the view.
	/// </summary>
	public static int CameraTargetX;

	public static int CameraTargetY;

	/// <summary>
	/// The visible tile range, columns FirstVisibleColumn to EndVisibleColumn and rows FirstVisibleRow to
	/// EndVisibleRow (end exclusive), which TileMapRenderer walks.
	/// </summary>
	public static int FirstVisibleColumn;

	public static int EndVisibleColumn;

	public static int FirstVisibleRow;

	public static int EndVisibleRow;

	/// <summary>
	/// The largest camera X before the map's last column comes into view.
	/// </summary>
	public static int LastColumnThresholdX;

	/// <summary>
	/// The local player as the world knows it; the character load points it at the local player.
	/// </summary>
	public static Player LocalPlayer;

	/// <summary>
	/// Body-part image sets, indexed by the part ids of a character's head, body and legs.
	/// </summary>
	public static TileSet[] TileSets;


	public static PixelImage ShadowImage;

	public static PixelImage HealthBarFrame;

	/// <summary>
	/// Walking speed in pixels per tick; moved is set while a walk of the local player is under
	/// way and not yet sent.
	/// </summary>
	public const int WalkSpeed = 4;

	private bool moved;

	private TouchAimController joystick;

	/// <summary>
	/// The left soft key (F1, or a tap on the bar's left strip) opens the in-game panel, the right
	/// one (F2, or the right strip) asks for the shop (SettingsMenu.OpenShopFromMenu); the keys have
	/// no listener, so their presses come back through HandleWorldCommand.
	/// </summary>
	public const int OpenMenuCommand = 1;

	public const int OpenShopCommand = 2;

	public Level()
	{
		Left = new MenuButton(GameCommandMenu.MenuLabel, OpenMenuCommand);
		Down = new MenuButton(GameCommandMenu.ShopLabel, OpenShopCommand);
	}

	public static Level GetInstance()
	{
		if (Instance == null)
		{
			Instance = new Level();
		}
		return Instance;
	}

	public static void LoadTextures()
	{
		ShadowImage = GameState.LoadImage("/mainImage/shadowBig.png");
		HealthBarFrame = GameState.LoadImage("/mainImage/myTexture2dmobHP.png");
	}

	/// <summary>
	/// The player with the given id: the local player when the id is its own, else the other
	/// player of the map with that id, or null.
	/// </summary>
	public static Player FindPlayer(int id)
	{
		if (Player.GetLocal().CharacterId == id)
		{
			return Player.GetLocal();
		}
		for (int i = 0; i < PlayerList.Size(); i++)
		{
			Player player = (Player)PlayerList.PeekItem(i);
			if (player.CharacterId == id)
			{
				return player;
			}
		}
		return null;
	}

	public static Player FindRemotePlayer(int id)
	{
		return FindPlayer(id);
	}

	public static Player GetPlayer(int id)
	{
		return FindPlayer(id);
	}

	public static Player GetUnit(int id)
	{
		return FindPlayer(id);
	}

	public static Player GetRemotePlayer(int id)
	{
		return FindPlayer(id);
	}

	/// <summary>
	/// The monster of the map with the given uid, or null.
	/// </summary>
	public static Monster FindMonster(int uid)
	{
		for (int i = 0; i < MonsterList.Size(); i++)
		{
			Monster monster = (Monster)MonsterList.PeekItem(i);
			if (monster.Uid == uid)
			{
				return monster;
			}
		}
		return null;
	}

	/// <summary>
	/// Puts the camera on the local player at once (or on x when it is not -1) and works out the
	/// visible tiles; smooth leaves the camera where it is and only retargets it.
	/// </summary>
	public static void ResetView(bool smooth, int x, int y)
	{
		Player player = Player.GetLocal();
		CameraTargetX = ((x == -1) ? player.PosX : x) - CameraMarginX;
		CameraTargetY = player.PosY - CameraMarginY;
		if (!smooth)
		{
			CameraX = CameraTargetX;
			CameraY = CameraTargetY;
		}
		ClampCamera();
		UpdateViewRange();
	}

	/// <summary>
	/// Takes the painter back to screen coordinates with the whole screen as the clip.
	/// </summary>
	public static void ResetView(UiPainter painter)
	{
		painter.OffsetBy(-painter.GetOffsetYScaled(), -painter.GetOffsetY());
		painter.SetClipRect(0, 0, GameState.Width, GameState.Height + 1);
	}

	public static void LoadBackground(bool smooth, int x, int y)
	{
		ResetView(smooth, x, y);
	}

	public static void ResetClip(UiPainter painter)
	{
		ResetView(painter);
	}

	public static void ResetTranslate(UiPainter painter)
	{
		ResetView(painter);
	}

	private static void ClampCamera()
	{
		int maxX = TileMapRenderer.MapWidth * TileMapRenderer.TileSize - ViewWidth;
		int maxY = TileMapRenderer.MapHeight * TileMapRenderer.TileSize - ViewHeight;
		LastColumnThresholdX = maxX - TileMapRenderer.TileSize;
		if (CameraX > maxX)
		{
			CameraX = maxX;
		}
		if (CameraY > maxY)
		{
			CameraY = maxY;
		}
		if (CameraX < 0)
		{
			CameraX = 0;
		}
		if (CameraY < 0)
		{
			CameraY = 0;
		}
	}

	private static void UpdateViewRange()
	{
		FirstVisibleColumn = CameraX / TileMapRenderer.TileSize;
		EndVisibleColumn = (CameraX + ViewWidth) / TileMapRenderer.TileSize + 1;
		FirstVisibleRow = CameraY / TileMapRenderer.TileSize;
		EndVisibleRow = (CameraY + ViewHeight) / TileMapRenderer.TileSize + 1;
		if (EndVisibleColumn > TileMapRenderer.MapWidth)
		{
			EndVisibleColumn = TileMapRenderer.MapWidth;
		}
		if (EndVisibleRow > TileMapRenderer.MapHeight)
		{
			EndVisibleRow = TileMapRenderer.MapHeight;
		}
	}

	/// <summary>
	/// Moves the camera half the way to the local player each tick while it follows him.
	/// </summary>
	private static void UpdateCamera()
	{
		if (Camera.IsFollowing && !Camera.IsLocked)
		{
			CameraTargetX = Player.GetLocal().PosX - CameraMarginX;
			CameraTargetY = Player.GetLocal().PosY - CameraMarginY;
			CameraX += (CameraTargetX - CameraX) / 2;
			CameraY += (CameraTargetY - CameraY) / 2;
		}
		ClampCamera();
		UpdateViewRange();
	}

	public override void UpdateRadarState()
	{
		IAFFHMGCEJI();
	}

	/// <summary>
	/// One tick of the world; the screens shown over it (AttendancePage, MenuScreen2, BattleScreen)
	/// call it so the world goes on beneath them.
	/// </summary>
	public void IAFFHMGCEJI()
	{
		Player.GetLocal().Update();
		for (int i = 0; i < MonsterList.Size(); i++)
		{
			((Monster)MonsterList.PeekItem(i)).UpdateBehavior();
		}
		for (int i = 0; i < NpcList.Size(); i++)
		{
			((Player)NpcList.PeekItem(i)).Update();
		}
		for (int i = 0; i < PlayerList.Size(); i++)
		{
			((Player)PlayerList.PeekItem(i)).Update();
		}
		for (int i = 0; i < MapItemList.Size(); i++)
		{
			((MapItemSprite)MapItemList.PeekItem(i)).TickFollow();
		}
		Info.Board.Update();
		CharacterController.GetSharedInstance().UpdateBehavior();
		NoticeBox.Update();
		UpdateFlyingTexts();
		// The scene objects (shots, the server's message dialogs) step each tick; one may remove
		// itself as it steps.
		for (int i = 0; i < SceneBase.Handlers.Size(); i++)
		{
			((SceneBase)SceneBase.Handlers.PeekItem(i)).OnReset();
		}
		UpdateCamera();
		MenuItem.RunAllHoverUpdates();
		MovementController.AdvanceAnimation();
		LogTutorialHand();
	}

	private static string tutorialHand;

	/// <summary>
	/// Logs where the tutorial hand points (MovementController) each time that changes.
	/// </summary>
	private static void LogTutorialHand()
	{
		string hand = !MovementController.IsVisible ? "hidden" : "at " + MovementController.TargetX + "," + MovementController.TargetY + (MovementController.HasTarget ? " on the map" : " on the screen");
		if (hand != tutorialHand)
		{
			tutorialHand = hand;
			MathTables.LogStatus("tutorial hand " + hand);
		}
	}

	public void UpdateForward()
	{
		IAFFHMGCEJI();
	}

	public void UpdateBackward()
	{
		IAFFHMGCEJI();
	}

	public void UpdateAnimation()
	{
		IAFFHMGCEJI();
	}

	/// <summary>
	/// Direction keys walk the local player one step further each tick they are held; a tap on
	/// the map above the bottom bar sends him there. The move is sent when the walk ends.
	/// </summary>
	public override void UpdateHover()
	{
		// An open message dialog takes the keys and taps until it closes.
		if (Player.ActiveDialog != null)
		{
			Player.ActiveDialog.HandleMenuInput();
			return;
		}
		Player player = Player.GetLocal();
		// With the analog setting on (touch devices), a drag in the lower part of the screen works
		// the on-screen joystick, which holds the direction keys read below.
		if (joystick == null)
		{
			joystick = new TouchAimController();
		}
		joystick.UpdateAimTargetLow();
		if (ChatPanel.ConfirmButton != null && ChatPanel.ConfirmButton.ClickAtPoint())
		{
			ChatPanel.ConfirmButton.RefreshAndNotifyCalm();
			ChatPanel.ConfirmButton = null;
		}
		int step = 0;
		if (GameState.keyHeld[!global::Main.isPC ? 4 : 23])
		{
			step = -WalkSpeed;
		}
		else if (GameState.keyHeld[!global::Main.isPC ? 6 : 24])
		{
			step = WalkSpeed;
		}
		if (step != 0)
		{
			player.MoveTarget = new Viewport(player.PosX + step, player.PosY);
			player.FacingDirection = (step > 0) ? 1 : -1;
			moved = true;
		}
		else if (GameState.PointerPressed && GameState.IsPointerReleased && GameState.pointerY < GameState.Height - OffsetY - 5)
		{
			GameState.IsPointerReleased = false;
			player.MoveTarget = new Viewport(GameState.pointerX + CameraX, GameState.pointerY + CameraY);
			player.FacingDirection = (player.PosX - player.MoveTarget.X <= 0) ? 1 : -1;
			moved = true;
		}
		if (moved && player.MoveTarget == null)
		{
			moved = false;
			GameClient3.GetInstance().SendCharacterMove();
		}
		base.UpdateHover();
	}

	public override void DrawHighlight(UiPainter painter)
	{
		KIFAFNNINJI(painter);
		base.DrawHighlight(painter);
	}

	/// <summary>
	/// The world painted behind a window or as the first step of another screen's painting.
	/// </summary>
	public void DrawBackground(UiPainter painter)
	{
		KIFAFNNINJI(painter);
	}

	/// <summary>
	/// Back to the world when a page shown over it closes.
	/// </summary>

	public void Close()
	{
		Enter();
	}

	/// <summary>
	/// The key of the map the world shows.
	/// </summary>
	public static int GetCurrentMapId()
	{
		return TileMapRenderer.CurrentKey;
	}

	public bool IsChatFocused()
	{
		return ChatWindow.GetPanelInstance().IsActive;
	}

	/// <summary>
	/// Puts the local player at a point of the map, as when he is sent back to a return point.
	/// </summary>
	public void MoveTo(int x, int y)
	{
		Player.GetLocal().PosX = x;
		Player.GetLocal().PosY = y;
		Player.GetLocal().MoveTarget = null;
	}

	/// <summary>
	/// The head of the map-info message, read before the rest is kept for the map template: the
	/// map (its key, whose name in the map data the map load's banner shows) and its zone, the
	/// map's tile set, then that set's row of the tile tables LoadLayerData applies (a count; per
	/// entry the flag bits, a count and the tile numbers that get them). A new map drops what the
	/// one before it held: its creatures, NPCs, items, other players, regions and their captions.
	/// </summary>
	public static void ReadMapHead(SignedByteReader reader)
	{
		ClearMonstersAndNpcs();
		MapItemList.ClearAll();
		PlayerList.ClearAll();
		TileMapRenderer.PlayerItems.ClearAll();
		MenuItem.Registry.ClearAll();
		TileMapRenderer.CurrentKey = reader.ReadSByteOrThrow();
		TileMapRenderer.PreviousKey = reader.ReadSByteOrThrow();
		TileMapRenderer.StatusText = TileMapRenderer.MenuItems[TileMapRenderer.CurrentKey];
		TileMapRenderer.CurrentLevel = reader.ReadSByteOrThrow();
		int set = TileMapRenderer.CurrentLevel - 1;
		if (TileMapRenderer.TileEffectIds == null || TileMapRenderer.TileEffectIds.Length <= set)
		{
			System.Array.Resize(ref TileMapRenderer.TileEffectIds, set + 1);
			System.Array.Resize(ref TileMapRenderer.TileEffectValues, set + 1);
		}
		TileMapRenderer.TileEffectIds[set] = new int[reader.ReadSByteOrThrow()];
		TileMapRenderer.TileEffectValues[set] = new int[TileMapRenderer.TileEffectIds[set].Length][];
		for (int i = 0; i < TileMapRenderer.TileEffectIds[set].Length; i++)
		{
			TileMapRenderer.TileEffectIds[set][i] = reader.ReadInt32BigEndian();
			TileMapRenderer.TileEffectValues[set][i] = new int[reader.ReadSByteOrThrow()];
			for (int j = 0; j < TileMapRenderer.TileEffectValues[set][i].Length; j++)
			{
				TileMapRenderer.TileEffectValues[set][i][j] = reader.ReadByteOffsetWrap();
			}
		}
	}

	/// <summary>
	/// Paints the visible part of the world: background, tiles, items, NPCs, monsters, the other
	/// players and the local player, then the info lines and the chat reply button on top.
	/// </summary>
	public void KIFAFNNINJI(UiPainter painter)
	{
		painter.SetColorFromInt(0);
		painter.FillRect(0, 0, GameState.Width, GameState.Height);
		if (TileMapRenderer.TileIds == null)
		{
			return;
		}
		painter.OffsetBy(-CameraX, -CameraY);
		TileMapRenderer.DrawWorldLayer(painter);
		for (int i = 0; i < MapItemList.Size(); i++)
		{
			((MapItemSprite)MapItemList.PeekItem(i)).DrawStandingSprite(painter);
		}
		// NPCs are drawn from the body-part sets and the pose table, as Player.Draw3 is, once loaded.
		for (int i = 0; TileSets != null && Player.Offsets != null && i < NpcList.Size(); i++)
		{
			((Player)NpcList.PeekItem(i)).Draw3(painter);
		}
		for (int i = 0; i < MonsterList.Size(); i++)
		{
			((Monster)MonsterList.PeekItem(i)).DrawBackground(painter);
		}
		for (int i = 0; i < PlayerList.Size(); i++)
		{
			((Player)PlayerList.PeekItem(i)).Draw3(painter);
		}
		Player.GetLocal().Draw3(painter);
		GameHelper.DispatchAllEffects(painter);
		MenuItem.DrawAllOverlays(painter);
		ResetView(painter);
		MovementController.DrawPlayer(painter);
		ResetView(painter);
		if (joystick != null)
		{
			joystick.DrawStartAndEndGuides(painter);
		}
		DrawHud(painter);
		Info.Board.Paint(painter);
		NoticeBox.Paint(painter);
		// The open message dialog, on top; earlier pages wait in SceneBase.Handlers for their time.
		if (Player.ActiveDialog != null)
		{
			Player.ActiveDialog.OnDraw(painter);
		}
		CharacterController.GetSharedInstance().DrawBackground(painter);
		if (ChatPanel.ConfirmButton != null)
		{
			ChatPanel.ConfirmButton.DrawStandard(painter);
		}
	}

	/// <summary>
	/// The HUD in the top-left corner, under the info line: the local player's name and his gold
	/// as the character load formats it.
	/// </summary>
	private static void DrawHud(UiPainter painter)
	{
		TextRenderer.PrimaryFont.DrawString(painter, Player.GetLocal().Name, 5, 18, 0);
		TextRenderer.PrimaryFont.DrawString(painter, Player.GetLocal().MoneyText + GameCommandMenu.GoldSuffix, 5, 34, 0);
	}

	/// <summary>
	/// Closes the dialog left open over the world, such as the wait box of the login.
	/// </summary>
	public void CloseDialogs()
	{
		GameState.CloseDialogs();
	}

	/// <summary>
	/// The world is the listener of the chat window: typed text is sent as a chat message.
	/// </summary>
	public void SetValue(string text, string channel)
	{
		if (text == null || text.Equals(string.Empty))
		{
			return;
		}
		GameClient3.GetInstance().SendMessage(text);
	}

	public void Flush()
	{
	}

	/// <summary>
	/// The world's status panel: a flag the actors raise while they hold the player, a table of
	/// per-class values, and its offset from the camera. Its lines go to the info board.
	/// </summary>
	public class StatusPanel
	{
		public bool IsPlayerCarried;

		public bool PIDKCFIMBCD;

		public int[][] NMJBOCCLBJB = new int[GameCommandMenu.CategoryNames.Length][];

		public int OALOLHGFCID;

		public int OLBFLMHFDEP;

		public void AddInfoLine(string text, int kind)
		{
			Info.AddInfo(text, kind);
		}

		public void ShowInfoLine(string text, int kind)
		{
			Info.AddInfo(text, kind);
		}
	}

	/// <summary>
	/// An animation of the world (an effect, an emote, an item icon): its frames, each an image
	/// with an offset from the point it is drawn at.
	/// </summary>
	public class EffectTemplate
	{
		public class Frame
		{
			public int SpriteId;

			public int OffsetX;

			public int OffsetY;

			public int ImageId { get { return SpriteId; } }

			public int ImageIndex { get { return SpriteId; } }

			public int IconId { get { return SpriteId; } }

			public int ExtraSpacing { get { return OffsetX; } }

			public int BottomMargin { get { return OffsetY; } }
		}

		public Frame[] Frames = new Frame[0];
	}

	/// <summary>
	/// A link to another map, known by its map key.
	/// </summary>
	public class MapLink
	{
		public int LinkedMapKey;

		public int FEMJKCIBKMK;

		public int FOHIIDOGAPA;
	}

	/// <summary>
	/// A point of the map; the names the guide code reads are views of X and Y.
	/// </summary>
	public class MapPoint
	{
		public int X;

		public int Y;

		public int PosX { get { return X; } }

		public int PosY { get { return Y; } }

		public int TargetX { get { return X; } }

		public int TargetY { get { return Y; } }

		public int TileX { get { return X / TileMapRenderer.TileSize; } }

		public int TileY { get { return Y / TileMapRenderer.TileSize; } }
	}

	/// <summary>
	/// The world screen under the names the screens compare GameState.CurrentScene with.
	/// </summary>
	public static Level CMLJIBMOHIG { get { return GetInstance(); } }

	public static Level Current { get { return GetInstance(); } }

	public static Level Main { get { return GetInstance(); } }

	public static Level Scene { get { return GetInstance(); } }

	public static Level SceneInstance { get { return GetInstance(); } }

	public static Level MainScene { get { return GetInstance(); } }

	public static Level PlayLevel { get { return GetInstance(); } }

	public static Level GetCurrent()
	{
		return GetInstance();
	}

	public static Level GetCurrentRoom()
	{
		return GetInstance();
	}

	public static Level GetScene()
	{
		return GetInstance();
	}

	public static Level GetMain()
	{
		return GetInstance();
	}

	public static Player CurrentPlayer { get { return Player.GetLocal(); } }

	public MapPoint Entrance = new MapPoint();

	public MapPoint Marker = new MapPoint();

	public MapPoint Spawn = new MapPoint();

	public static Player Companion;

	public static Player GetCompanion()
	{
		return Companion;
	}

	/// <summary>
	/// Eight slots of text flying over the map: FlyingTextAges is the slot's age in ticks (-1 when the
	/// slot is free), FlyingTextX/FlyingTextY its map position, FlyingTextLabels the text and
	/// FlyingTextKinds its kind of lettering (one of TextRenderer's kind codes). A text rises one pixel a tick and lasts FlyTime ticks.
	/// </summary>
	public static int[] FlyingTextAges = new int[] { -1, -1, -1, -1, -1, -1, -1, -1 };

	public static int[] FlyingTextX = new int[8];

	public static int[] FlyingTextY = new int[8];

	public static string[] FlyingTextLabels = new string[8];

	public static int[] FlyingTextKinds = new int[8];

	public const int FlyTime = 20;

	public static void AddFlyingText(string text, int x, int y, int dx, int dy, int kind)
	{
		for (int i = 0; i < FlyingTextAges.Length; i++)
		{
			if (FlyingTextAges[i] == -1)
			{
				FlyingTextAges[i] = 0;
				FlyingTextX[i] = x;
				FlyingTextY[i] = y;
				FlyingTextLabels[i] = text;
				FlyingTextKinds[i] = kind;
				return;
			}
		}
	}

	public static void AddFloatingText(string text, int x, int y, int dx, int dy, TextRenderer font)
	{
		AddFlyingText(text, x, y, dx, dy, TextRenderer.DefaultEffectKind);
	}

	public static void ShowFloatingText(string text, int x, int y, int dx, int dy, TextRenderer font)
	{
		AddFlyingText(text, x, y, dx, dy, TextRenderer.DefaultEffectKind);
	}

	public static void DrawLabel(string text, int x, int y, int dx, int dy, TextRenderer font)
	{
		AddFlyingText(text, x, y, dx, dy, TextRenderer.DefaultEffectKind);
	}

	public static void AddEffect(string text, int x, int y, int dx, int dy, TextRenderer font)
	{
		AddFlyingText(text, x, y, dx, dy, TextRenderer.DefaultEffectKind);
	}

	private static void UpdateFlyingTexts()
	{
		for (int i = 0; i < FlyingTextAges.Length; i++)
		{
			if (FlyingTextAges[i] != -1)
			{
				FlyingTextAges[i]++;
				FlyingTextY[i]--;
				if (FlyingTextAges[i] > FlyTime)
				{
					FlyingTextAges[i] = -1;
				}
			}
		}
	}

	/// <summary>
	/// A bar of width pixels: the left and right caps with the middle image stretched between
	/// them, cut to amount percent of the width.
	/// </summary>
	public static void DrawProgressBar(PixelImage left, PixelImage middle, PixelImage right, int x, int y, int width, float amount, UiPainter painter)
	{
		int filled = (int)(width * amount / 100f);
		if (left == null || middle == null || right == null || filled <= 0)
		{
			return;
		}
		int capWidth = left.GetWidth();
		painter.DrawTexture(left, x, y, 0);
		painter.DrawTexture(middle, x + capWidth, y, filled - capWidth - right.GetWidth(), middle.GetHeight(), 0);
		painter.DrawTexture(right, x + filled - right.GetWidth(), y, 0);
	}

	/// <summary>
	/// Shows the world screen again.
	/// </summary>
	public static void Open()
	{
		GetInstance().Enter();
	}

	public static new void Show()
	{
		Open();
	}

	/// <summary>
	/// Empties the monsters and NPCs of the map; the character load clears the other lists itself.
	/// </summary>
	public static void ClearMonstersAndNpcs()
	{
		MonsterList.ClearAll();
		NpcList.ClearAll();
	}

	public static int touchControls;

	public static int AnalogMode;

	/// <summary>
	/// The on-screen joystick is on while the analog setting is.
	/// </summary>
	public static void ApplyAnalogMode()
	{
		touchControls = AnalogMode;
	}

	// The world's shared values under the names the screens and handlers use.
	public static sbyte ActiveFlag;
	public static int AGMFFAGLCHG;
	public static LevelData[] LoopedAnimations;
	public static int AnimationTick;
	public static PixelImage Arrow;
	public static PixelImage ArrowImage;
	public static PixelImage ArrowSelected;
	public static PixelImage ArrowTexture;
	public static int BackgroundX;
	public static int BackgroundY;
	public static int BadgeMode;
	public static PixelImage BarBackground;
	public static PixelImage BarBackLeft;
	public static PixelImage BarBackMiddle;
	public static PixelImage BarBackRight;
	public static PixelImage BarFill;
	public static PixelImage BarFillLeft;
	public static PixelImage BarFillMiddle;
	public static PixelImage BarFillRight;
	public static int BarOffset;
	public static int BBPGJOLALHK;
	public static PixelImage ActionGaugeRight;
	public static string[] RaceNames = GameCommandMenu.CategoryNames;
	public static TileMapData[] BulletTypes;
	public static PixelImage ButtonFocusImage;
	public static PixelImage ButtonImage;
	public static PixelImage ButtonImageFocused;
	public static PixelImage ButtonPressedImage;
	public static PixelImage ButtonTexture;
	public static int CameraOffsetX;
	public static int CameraOffsetY;
	public static long[] CaptionThresholds;
	public static PixelImage HealthBarLow;
	public static PixelImage HealthBarHigh;
	public static long CLEGHFBJFJP;
	public static PixelImage CommandFocusedImage;
	public static PixelImage CommandImage;
	public static int CreepDrawCount;
	public static ItemRecord2 CurrentItem;
	public static ItemRecord2 CurrentTrade;
	public static sbyte DataVersion = (sbyte)SaveStorage.ReadFirstByteFromFile("NRdataVersion");
	public static PixelImage HealthBarBackground;
	public static PixelImage DHBEDDDHJNM;
	/// <summary>
	/// Whether the world's guide (CharacterController) and the speech bubbles it shows are drawn.
	/// </summary>
	public static bool EEMCBODHIJI = true;
	public static EffectTemplate[] Effects;
	public static int EffectY;
	public static int AuraPanelX;
	public static PixelImage GaugeRight;
	public static StatusPanel WorldStatus = new StatusPanel();
	public static PixelImage ELANIGPKCME;
	public static bool EMHLJEDJHLD;
	public static EffectTemplate[] EmoteAnimations;
	public static BeanTreePanel[] EquippedBeans = new BeanTreePanel[0];
	public static int ExitX;
	public static int ExitY;
	public static PixelImage ExpBarBack;
	public static PixelImage ExpBarFill;
	// The saved data's check (GameMessageHandler.DataTables.cs) compares what the login's twin
	// (GameMessageHandler.cs sub 4) does: the server's versions (Expected*) with the client's (Received*).
	public static sbyte ExpectedSessionId { get => ServerItemVersion; set => ServerItemVersion = value; }
	public static sbyte ExpectedVersionA { get => ServerDataVersion; set => ServerDataVersion = value; }
	public static sbyte ExpectedVersionB { get => ServerMapVersion; set => ServerMapVersion = value; }
	public static sbyte ExpectedVersionC { get => ServerSkillVersion; set => ServerSkillVersion = value; }
	public static long[] ExpTable;
	public static bool FEGDLBHOLPA;
	public static int FNMNODNOIKJ;
	public static int FocusOffsetX;
	public static int FocusOffsetY;
	// The map data's version, as ReadGameData names it.
	public static sbyte GameDataVersion { get => MapVersion; set => MapVersion = value; }
	public static PixelImage GaugeLeft;
	public static int GJGMNMOAOOM;
	public static int AuraPanelWidth;
	public static PixelImage GaugeMiddle;
	public static bool HasExtraMenu;
	public static bool HasPending;
	public static int AuraPanelHeight;
	public static PixelImage ActionGaugeMiddle;
	public static bool HideServerChat;
	public static PixelImage HintBubble;
	public static PixelImage HintBubbleAlt;
	public static int HomeX;
	public static int HomeY;
	public static PixelImage HealthBarMedium;
	public static int IconMode;
	public static PixelImage ActionGaugeLeft;
	public static bool IsBannerHidden;
	public static bool InputLocked;
	public static int WalkerDrawCount;
	public static bool IsDataLoaded;
	public static bool IsDataLoading;
	public static bool IsDataPending;
	public static bool IsDataReady;
	public static bool IsFrozen;
	public static bool IsGameDataLoaded;
	public static bool IsMapReady;
	public static bool IsTutorial;
	public static bool IsVisible;
	public static int[] ItemIds;
	public static EffectTemplate[] ItemTemplates;
	public static PixelImage SelectorArrow;
	public static bool JJAHCBGBFJC;
	public static MapLink TargetMapLink;
	public static PixelImage joystickBase;
	public static PixelImage joystickKnob;
	public static int LayoutPadding;
	public static int AuraPanelY;
	public static PixelImage SelectedCellImage;
	public static PixelImage LockImage;
	public static long LOFAGAOPKBI;
	public static int[] MapRegions;
	public static sbyte MapVersion = (sbyte)SaveStorage.ReadFirstByteFromFile("NRmapVersion");
	public static int MapWidth;
	public static int MarginBottom;
	public static int MarginLeft;
	public static int MarginRight;
	public static int MarginTop;
	public static InfoBoard Messages = new InfoBoard();
	public static PixelImage CellImage;
	public static int[] MountTypes;
	public static TileMapData[] Moves;
	public static bool NeedsRedraw;
	public static int ODHMILPABBF;
	public static int PanelHeight;
	public static int PanelWidth;
	public static int PanelX;
	public static int PanelY;
	public static LevelData[] Paths;
	public static sbyte PBDKOEAECIA;
	public static object PMPEIHFAEJL;
	/// <summary>
	/// A player's title by the rank index ReadPlayerInfo reads. No table of them comes with the
	/// game, so each is named as the rank notice (HandleServerMessage 20) names a rank.
	/// </summary>
	public static string[] RankNames = System.Linq.Enumerable.ToArray(System.Linq.Enumerable.Select(System.Linq.Enumerable.Range(0, 128), i => GameCommandMenu.TextRankLabel + " " + i));
	public static sbyte ReceivedVersionA { get => DataVersion; set => DataVersion = value; }
	public static sbyte ReceivedVersionB { get => MapVersion; set => MapVersion = value; }
	public static sbyte ReceivedVersionC { get => SkillVersion; set => SkillVersion = value; }
	// The data's version, as ReadNetworkResources names it.
	public static sbyte ResourceVersion { get => DataVersion; set => DataVersion = value; }
	public static int RespawnX;
	public static int RespawnY;
	public static PixelImage RowFrame;
	public static int ScreenMode;
	public static int ScreenShake;
	public static int ScrollOffset;
	public static BeanTreePanel[] SelectedBeans = new BeanTreePanel[0];
	public static PixelImage SelectedButtonImage;
	public static PixelImage SelectedTabTexture;
	public static sbyte ServerDataVersion;
	public static sbyte ServerFlag;
	public static sbyte ServerItemVersion;
	public static sbyte ServerMapVersion;
	// The item version the server announced, as the second login handler names it.
	public static sbyte ServerSessionId { get => ServerItemVersion; set => ServerItemVersion = value; }
	public static sbyte ServerSkillVersion;
	public static sbyte SessionId = (sbyte)SaveStorage.ReadFirstByteFromFile("NRitemVersion");
	public static int ShakeAmount;
	public static int ShakeOffset;
	public static int ShakeTime;
	public static int ShakeTimer;
	public static int ShopX;
	public static int ShopY;
	public static bool ShowChatAlert;
	public static bool ShowNotice;
	public static bool ShowRecordInfo;
	public static sbyte SkillVersion = (sbyte)SaveStorage.ReadFirstByteFromFile("NRskillVersion");
	public static bool SkipCachedLoad;
	public static PixelImage SlotFrameTexture;
	public static int SpawnX;
	public static int SpawnY;
	public static int SubScreen;
	public static PixelImage TabTexture;
	public static int TickCount;
	public static ObjectList TimedNotices = new ObjectList();
	public static int TopY;
	public MapLink CABJJNMBCEC;
	public long LastHp;
	public MenuButton EMMBBDMEOFN;
	public bool HasReturnPoint;
	public MenuButton HEABEOONOMN;
	public long LastMp;
	// The item option templates (item data block 0), as LocalizedStrings reads them.
	public int InteractionMode;
	public bool IsBusy;
	public bool IsClosing;
	public bool IsHidden;
	public bool IsInputLocked;
	public bool IsPaused;
	public object KNGGAMLEAGD;
	public string[] LeaderNames;
	public int[] LeaderRanks;
	public int LoadingStep;
	public int MapTimer;
	public bool NeedsRefresh;
	public TextRecord[] OptionTemplates;
	public MenuButton PendingButton;
	public AnimatedActor PHMLEANBALC;
	public int[] Progress;
	public int[] RankKinds;
	public int[] Ranks;
	public TextRecord[] Records;
	public int ReturnMapKey;
	public int ReturnX;
	public int ReturnY;
	public int ReturnZoneKey;
	public MenuButton RightButton;
	public string[] RunnerNames;
	public int[] RunnerRanks;
	public int SavedX;
	public int SavedY;
	public int[] Targets;
	public TextRecord[] TextRecords;
	public TextRecord[] TextTable;

	/// <summary>
	/// The pages drawn over the world (attendance, daily reward, radar) call it after their offsets
	/// and after each clipped block: it takes the painter back to screen coordinates and the whole
	/// screen.
	/// </summary>

	// Named by their callers without a sign of what they do: they do nothing here.
	public static void DrawEffects(UiPainter painter) { }
	public static void DrawForeground(UiPainter painter) { }
	public static Player FindNearestNode() { return null; }
	public static sbyte GetActiveKind() { return 0; }
	public static sbyte GetActorIndex() { return 0; }
	public static int GetAreaIndex() { return 0; }
	public static Player GetCurrentFrame() { return null; }
	public static int GetCurrentKey() { return 0; }
	public static sbyte GetCurrentKind() { return 0; }
	public static int GetExitKey() { return 0; }
	public static Player GetFocusedItem() { return null; }
	public static sbyte GetHighlightedKind() { return 0; }
	public static Player GetHomeNode() { return null; }
	public static int GetKey() { return 0; }
	public static int GetMapKey() { return 0; }
	public static int GetPrimaryKey() { return 0; }
	public static int GetSecondaryKey() { return 0; }
	public static int GetSecondExitKey() { return 0; }
	public static sbyte GetSelectedKind() { return 0; }
	public static sbyte GetTargetKind() { return 0; }
	public static Player GetTargetNode() { return null; }
	public static void OpenScreen(short value, short value2, int value3, int value4, int value5, int value6, int value7, int value8, object value9) { }
	public static void ShowResult(short value, short value2, int value3, int value4, int value5, int value6, int value7, int value8, object value9) { }
	public bool CILMLEBGEFC(object value) { return false; }
	public void ClearState() { }
	public void DJIGLBMGFJN() { }
	public void HandleWorldCommand(int value, object value2)
	{
		if (value == OpenMenuCommand)
		{
			GameState.Client.OpenMenu();
		}
		if (value == OpenShopCommand)
		{
			SettingsMenu.GetInstance().OpenShopFromMenu();
		}
	}
	public void EFAJPNPNOCN(UiPainter painter, int value) { }
	public void EMHNJGJOANI() { }
	public void FNLHHAEPAPC() { }
	public void GFNKDPGBCIG(sbyte[] data) { }
	public void GONDFEMMICH() { }
	public void HAOFFLIBEJI() { }
	/// <summary>
	/// The image HandlePacket 116 sends under the path TileMapRenderer.LoadTextureImages loads it
	/// from: the one drawn under the world's sprites.
	/// </summary>
	public void SetTextureImage(sbyte[] data) { TileMapRenderer.TextureImage = PixelImage.CreateImageFromBytes(GameClient2.ToBytesWrap256(data)); }
	public bool IsCutscene() { return false; }
	public void JMOFJOJLGGM() { }
	public void LBMOMCOIAJB() { }
	public void LoadData() { LoadDataCache(); }

	/// <summary>
	/// Reads the saved NR_part table: the body-part sets and the pose table characters are drawn
	/// with. A short count of sets, each an sbyte kind (TileSet gives its tile count) and per tile
	/// a short image id and sbyte x and y offsets; then an sbyte count of poses, each the head, legs
	/// and body as sbyte tile index, x and y offset.
	/// </summary>
	public void LoadDataCache()
	{
		try
		{
			SignedByteReader reader = new SignedByteReader(SaveStorage.LoadBytesPlain("NR_part"));
			TileSets = new TileSet[reader.ReadInt16BigEndian()];
			for (int i = 0; i < TileSets.Length; i++)
			{
				TileSets[i] = new TileSet(reader.ReadSByteOrThrow());
				for (int t = 0; t < TileSets[i].Tiles.Length; t++)
				{
					TileSets[i].Tiles[t] = new TileData { Flags = reader.ReadInt16BigEndian(), OffsetX = reader.ReadSByteOrThrow(), OffsetY = reader.ReadSByteOrThrow() };
				}
			}
			Player.Offsets = new int[reader.ReadSByteOrThrow()][][];
			for (int pose = 0; pose < Player.Offsets.Length; pose++)
			{
				Player.Offsets[pose] = new int[3][];
				for (int part = 0; part < 3; part++)
				{
					Player.Offsets[pose][part] = new int[] { reader.ReadSByteOrThrow(), reader.ReadSByteOrThrow(), reader.ReadSByteOrThrow() };
				}
			}
		}
		catch (System.Exception ex)
		{
			UnityEngine.Debug.LogError("NR_part: " + ex.Message);
		}
	}
	public void LoadDataTables() { LoadDataCache(); }

	/// <summary>
	/// Reads the item data back from the files its update saved, as the login does when the item
	/// version is unchanged: NRitem0 and NRitem1, the NRitem files of NRtotal's range, NRitem100.
	/// </summary>
	public void LoadItemCache()
	{
		GameMessageHandler handler = GameMessageHandler.GetInstance();
		sbyte[] range = SaveStorage.LoadBytesPlain("NRtotal");
		handler.ReadItemBlock(new SignedByteReader(SaveStorage.LoadBytesPlain("NRitem0")), 0, false);
		handler.ReadItemBlock(new SignedByteReader(SaveStorage.LoadBytesPlain("NRitem1")), 1, false);
		for (int i = range[0]; i <= range[1]; i++)
		{
			handler.ReadItemBlock(new SignedByteReader(SaveStorage.LoadBytesPlain("NRitem" + i)), 2, false);
		}
		handler.ReadItemBlock(new SignedByteReader(SaveStorage.LoadBytesPlain("NRitem100")), 100, false);
	}
	public void LoadItems() { LoadItemCache(); }
	public void LoadItemTables() { LoadItemCache(); }
	public void LoadMap() { LoadMapCache(); }
	// The map data (map names, actions, monsters) and the skill data, read back from the files
	// their updates saved.
	public void LoadMapCache() { GameMessageHandler.GetInstance().ReadGameData(new SignedByteReader(SaveStorage.LoadBytesPlain("NRmap"))); }
	public void LoadMapObjects() { }
	public void LoadMapTables() { LoadMapCache(); }
	public void LoadSkillCache() { GameMessageHandler.GetInstance().ReadSkillData(new SignedByteReader(SaveStorage.LoadBytesPlain("NRskill"))); }
	public void LoadSkills() { LoadSkillCache(); }
	public void LoadSkillTables() { LoadSkillCache(); }
	public void MMFOEKJPKDD(sbyte[] data) { }
	public void OnScheduledTimeout(int value, object value2) { }
	public void PEGLNHAEGOL() { }
	public void PerformAction(int value, object value2) { }
	public void PFJNDNCLEHO() { }
	public void ReloadSkills() { LoadSkillCache(); }
	public void ResetScreen() { }
	public void ResetState() { }
	public void RestoreZoom() { }
	public void ShowDetail(StateChecker checker) { }
	public void ShowHint(int value, int value2) { }
	public void ShowTouchDetail(StateChecker checker) { }
	public void SpawnImpact(int value, int value2) { }
	public void TriggerAlarm(int value, int value2) { }
	public void TriggerAt(int value, int value2) { }
	public void TriggerEventAt(int value, int value2) { }
}
