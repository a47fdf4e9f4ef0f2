/*
 * A character of the world: the local player, the other players of the map, and (through
 * AnimatedSprite and AnimatedActor) the NPCs. There is one local player; every static accessor
 * (GetLocal, GetCurrent, GetMyPlayer ...) returns it, creating it on
 * first use so the character load can fill it in. A character stands at PosX/PosY in map pixels;
 * X, PositionX and DrawX (and their Y partners) are other names of that point. Update
 * walks it towards MoveTarget and, on arrival, fires ArrivalAction; Draw3 paints its body parts
 * from Level.TileSets with the pose table Offsets.
 * The many plain fields are the character's data as the handlers and screens store and read it.
 */
using UnityEngine;

public class Player : IScreenRegion
{
	private static Player local;

	/// <summary>
	/// Pose table: Offsets[pose][part] is { tile index, x offset, y offset } for part 0 (head),
	/// 1 (legs) and 2 (body).
	/// </summary>
	public static int[][][] Offsets;

	/// <summary>
	/// Where the character stands, in map pixels.
	/// </summary>
	public int PosX;

	public int PosY;

	public int X { get { return PosX; } set { PosX = value; } }

	public int Y { get { return PosY; } set { PosY = value; } }

	public int PositionX { get { return PosX; } set { PosX = value; } }

	public int PositionY { get { return PosY; } set { PosY = value; } }



	public int DrawX { get { return PosX; } set { PosX = value; } }

	public int DrawY { get { return PosY; } set { PosY = value; } }

	public int CenterX { get { return PosX; } }

	public int CenterY { get { return PosY - Height / 2; } }

	/// <summary>
	/// The character's id as the server numbers players.
	/// </summary>
	public int CharacterId;

	public int Id { get { return CharacterId; } set { CharacterId = value; } }

	public int CharId { get { return CharacterId; } }

	public int PlayerId { get { return CharacterId; } }

	/// <summary>
	/// Part ids of the head, body and legs, indexes into Level.TileSets.
	/// </summary>
	public int AvatarId;

	public int BodyId;

	public int LegId;

	public int HeadId { get { return AvatarId; } set { AvatarId = value; } }



	/// <summary>
	/// A point the character walks to, 1 or -1 as it faces right or left, and the button fired
	/// when it gets there.
	/// </summary>
	public Viewport MoveTarget;

	public int FacingDirection = 1;

	public MenuButton ArrivalAction;

	public int PoseIndex;

	public int Width;

	public int Height;

	public string Name = string.Empty;

	public static Player GetLocal()
	{
		if (local == null)
		{
			local = new Player();
		}
		return local;
	}

	public static Player GetCurrent()
	{
		return GetLocal();
	}

	public static Player GetLocalPlayer()
	{
		return GetLocal();
	}

	public static Player GetMyPlayer()
	{
		return GetLocal();
	}

	public static Player GetInstance()
	{
		return GetLocal();
	}

	public static Player GetMain()
	{
		return GetLocal();
	}

	public static Player GetMainPlayer()
	{
		return GetLocal();
	}

	public static Player GetRecord()
	{
		return GetLocal();
	}

	public static Player Current()
	{
		return GetLocal();
	}

	public static Player GetActive()
	{
		return GetLocal();
	}

	public static Player MyPlayer()
	{
		return GetLocal();
	}

	public static Player GetProfile()
	{
		return GetLocal();
	}

	public static Player GetFocused()
	{
		return GetLocal();
	}

	public static Player GetSelf()
	{
		return GetLocal();
	}

	public static Player GetLocalAlt()
	{
		return GetLocal();
	}

	public static Player GetStats()
	{
		return GetLocal();
	}

	public static Player MainPlayer()
	{
		return GetLocal();
	}

	public static Player GetPrimary()
	{
		return GetLocal();
	}

	public static Player GetCurrentPlayer()
	{
		return GetLocal();
	}

	public static Player GetLocalPlayer2()
	{
		return GetLocal();
	}

	public static Player GetCompanion()
	{
		return GetLocal();
	}

	public static Player GetAccount()
	{
		return GetLocal();
	}

	public static Player GetFocus()
	{
		return GetLocal();
	}

	public static Player GetPartner()
	{
		return GetLocal();
	}

	public static Player GetStorage()
	{
		return GetLocal();
	}

	public static Player GetMe()
	{
		return GetLocal();
	}

	public static Player GetOther()
	{
		return GetLocal();
	}

	public static Player GetCurrentShared()
	{
		return GetLocal();
	}

	public static Player GetSaveData()
	{
		return GetLocal();
	}

	public static Player GetInventory()
	{
		return GetLocal();
	}

	public static Player GetActiveInstance()
	{
		return GetLocal();
	}

	/// <summary>
	/// Walks one step towards MoveTarget; on arrival the target is dropped and ArrivalAction, if
	/// any, is fired once.
	/// </summary>
	public virtual void Update()
	{
		if (MoveTarget == null)
		{
			return;
		}
		int distance = MoveTarget.X - PosX;
		if (distance > Level.WalkSpeed || distance < -Level.WalkSpeed)
		{
			FacingDirection = (distance > 0) ? 1 : -1;
			PosX += FacingDirection * Level.WalkSpeed;
			return;
		}
		PosX = MoveTarget.X;
		MoveTarget = null;
		if (ArrivalAction != null)
		{
			MenuButton action = ArrivalAction;
			ArrivalAction = null;
			action.RefreshAndNotifyCalm();
		}
	}

	/// <summary>
	/// Paints the head, legs and body of the current pose, mirrored when facing left, once the part
	/// sets and the pose table are loaded.
	/// </summary>
	public virtual void Draw3(UiPainter painter)
	{
		if (Level.ShadowImage != null)
		{
			painter.DrawTexture(Level.ShadowImage, PosX, PosY, UiPainter.AnchorLeft | UiPainter.AnchorTop);
		}
		TextRenderer.SecondaryFont.DrawString(painter, Name, PosX, PosY - Height - 50, 2);
		if (Level.TileSets == null || Offsets == null || PoseIndex >= Offsets.Length)
		{
			return;
		}
		int[] parts = new int[] { AvatarId, LegId, BodyId };
		for (int part = 0; part < parts.Length; part++)
		{
			if (parts[part] < 0 || parts[part] >= Level.TileSets.Length || Level.TileSets[parts[part]] == null)
			{
				continue;
			}
			TileData tile = Level.TileSets[parts[part]].Tiles[Offsets[PoseIndex][part][0]];
			if (FacingDirection == 1)
			{
				SpriteCache.DrawSlot(painter, tile.SpriteId, PosX + Offsets[PoseIndex][part][1] + tile.OffsetX, PosY - Offsets[PoseIndex][part][2] + tile.OffsetY, 0, 0);
			}
			else
			{
				SpriteCache.DrawSlot(painter, tile.SpriteId, PosX - Offsets[PoseIndex][part][1] - tile.OffsetX, PosY - Offsets[PoseIndex][part][2] + tile.OffsetY, 2, 24);
			}
		}
	}

	/// <summary>
	/// As a screen region a character answers its position (GetWidth is its x, GetHeight its y)
	/// and its height, as Monster and MapItemSprite do.
	/// </summary>
	public int GetWidth()
	{
		return PosX;
	}

	public int GetHeight()
	{
		return PosY;
	}

	public int GetY()
	{
		return Height;
	}

	/// <summary>
	/// Takes damage hit points off the character; at none left it is dead (State 14, as a
	/// character read with no hit points is).
	/// </summary>
	public void ApplyDamage(int damage, long mp, bool isCritical, bool fromMonster)
	{
		TakeDamage(damage, mp, isCritical, fromMonster);
	}

	public void TakeDamage(long damage, long mp, bool isCritical, bool fromMonster)
	{
		Hp -= damage;
		if (Hp <= 0L)
		{
			Hp = 0L;
			State = 14;
		}
	}

	public void IOPKDEKAENJ(long damage, long mp, bool isCritical, bool fromMonster)
	{
		TakeDamage(damage, mp, isCritical, fromMonster);
	}

	public void IOPKDEKAENJ()
	{
	}

	/// <summary>
	/// What the character says, shown in a bubble over its head.
	/// </summary>
	public void ShowChat(string text)
	{
		Bubble = new SpeechBubble(text);
	}

	public void ShowText(string text)
	{
		ShowChat(text);
	}

	/// <summary>
	/// Whether the character stands inside the camera's view (30 pixels below it still count).
	/// </summary>
	public bool IsInView()
	{
		return PosX >= Level.CameraX && PosX <= Level.CameraX + Level.ViewWidth && PosY >= Level.CameraY && PosY <= Level.CameraY + Level.ViewHeight + 30;
	}

	/// <summary>
	/// Steps the character along its path towards PathTargetX/PathTargetY.
	/// </summary>
	public void FollowPath()
	{
		PosX += Step(PathTargetX - PosX);
		PosY += Step(PathTargetY - PosY);
	}

	private static int Step(int distance)
	{
		if (distance > Level.WalkSpeed)
		{
			return Level.WalkSpeed;
		}
		if (distance < -Level.WalkSpeed)
		{
			return -Level.WalkSpeed;
		}
		return distance;
	}

	public int PathTargetX;

	public int PathTargetY;

	// ReadPlayerInfo reads the head (HeadId) under this name, where the character load reads
	// AvatarId.

	public int IconId;

	public int CurrentLevel;

	public int GetAvatarId()
	{
		return AvatarId;
	}

	public int GetIconId()
	{
		return IconId;
	}

	public int GetLevel()
	{
		return CurrentLevel;
	}

	/// <summary>
	/// Back on its feet with full hit points.
	/// </summary>
	public void Respawn()
	{
		Hp = MaxHp;
		DisplayHp = Hp;
	}

	/// <summary>
	/// Animations sent for the character are played by the entity dispatcher, as the other
	/// effects of the world are.
	/// </summary>
	public void PlayAnimation(AnimationPlayer animation)
	{
		EntityDispatcher.QueueEntityMain(animation);
	}

	public void AddAnimation(AnimationPlayer animation)
	{
		EntityDispatcher.QueueEntityMain(animation);
	}

	public void StartAnimation(AnimationPlayer animation)
	{
		EntityDispatcher.QueueEntityMain(animation);
	}

	public void AddEffect(AnimationPlayer animation)
	{
		EntityDispatcher.QueueEntityMain(animation);
	}

	/// <summary>
	/// A hit landing on the character: who dealt it, with which skill and flags.
	/// </summary>
	public object HitSource;

	public int HitSkill;

	public int HitFlags;

	public void ApplyHit(object source, long damage, int skill, int flags)
	{
		TakeDamage(damage, 0L, false, false);
	}

	public int BodyWidth;

	public int LPNCBBOMBGG;

	public class SpeechBubble
	{
		public string Text;

		public SpeechBubble(string text)
		{
			Text = text;
		}

		public void DrawAt(UiPainter painter, int x, int y, int facing)
		{
			TextRenderer.PrimaryFont.DrawString(painter, Text, x, y, 2);
		}
	}

	/// <summary>
	/// A step of a guide, a quest or a task: its stage and the step in it.
	/// </summary>
	public class StepData
	{
		public int Stage;

		public int Step;
	}

	/// <summary>
	/// A quest or task in progress: its steps, their targets and texts, and how far it has got.
	/// </summary>
	public class QuestData
	{
		public int[] StepTargets = new int[0];

		public string[] StepTexts = new string[0];

		public string[] TitleLines = new string[0];

		public string[] RewardLines = new string[0];

		public int[] Goals = new int[0];

		public int[] Steps = new int[0];

		public int CurrentStep;

		public int StepIndex;

		public int Step;

		public int Progress;
	}

	public class ConversationData
	{
		public string[] Lines = new string[0];

		public int LineIndex;
	}

	public class AccountData
	{
		public int Rank;
	}

	public class OptionData
	{
		public int OptionValue;
	}

	public class TreeData
	{
		public StateChecker[] Nodes = new StateChecker[0];

		// The Stats tab's rows past the sixth are the nodes: drawn as Nodes, tapped as Slots,
		// counted as Entries.
		public StateChecker[] Slots { get => Nodes; set => Nodes = value; }

		public StateChecker[] Entries { get => Nodes; set => Nodes = value; }

		public int Length;
	}

	public class MarkData
	{
		public int OAILFGOHJAC;

		public int OALOLHGFCID;

		public int OLBFLMHFDEP;

		public int Facing;
	}

	public class MountData
	{
		public int TemplateId;

		public int IconId;
	}

	public class MapData
	{
		public int MapId;

		public int Phase;
	}

	public class SkillSlot
	{
		public int TypeId;

		public int Index;
	}

	/// <summary>
	/// The area of the monster the character aims at: x, y, width and height.
	/// </summary>
	public class FocusRegion
	{
		public int FEMJKCIBKMK;

		public int FOHIIDOGAPA;

		public int PPLAJJLOELD;

		public int HAGPBLIODEH;

		public bool JAMACMJMCEL;
	}

	public class ClanData
	{
		public int LMMMEECCPIK;
	}

	public class ProfileData
	{
		public int Level;
	}

	public class TargetSlot
	{
		public bool IsReachable;

		public bool IsLocked;
	}

	// The character's data under the names the handlers and screens use.
	public static MenuButton ActiveCommand;
	public static MessageDialog ActiveDialog;
	public static ObjectList ActiveEffects = new ObjectList();
	public static ObjectList DFIOHDLMMLH = new ObjectList();
	public static bool GIIJEODOBFK;
	public static bool HasSpecialSpawn;
	public static short[] IAMHBLPFBKC;
	public static bool IsCaptured;
	public static bool IsControllable;
	public static bool IsDialogOpen;
	public static bool IsFullLayout;
	public static bool IsInputBlocked;
	public static bool IsInputLocked;
	public static bool IsInWorld;
	public static bool IsLevelExited;
	public static bool IsPaused;
	public static bool IsWaiting;
	public static bool IsWaitingResponse;
	public static int[][] ItemTable;
	public static short[] MAFEGGEEHHF;
	public static Player PendingTarget;
	public static bool ShowAura;
	public static bool ShowSecondAura;
	public static int[][] ValueTable;
	public static bool WasTakenAway;
	public AccountData Account;
	public long AccountId;
	public string AccountName;
	public int ActionCode;
	public int ActionId;
	public int ActionState;
	public BattleMoveAnimator ActiveAnimator;
	public BeanTreePanel ActiveBean;
	public Level.EffectTemplate ActiveEffect;
	public OptionData ActiveItem;
	public BeanTreePanel ActivePanel { get => ActiveBean; set => ActiveBean = value; }
	public QuestData ActiveQuest;
	public ClientOptions ActiveScenario;
	public QuestData ActiveTask;
	public int ActivityState;
	public short AEBIHFMBMNM;
	public short AHDAMBBONIE;
	public long TotalExperience;
	public object FocusedMapItem;
	public Level.EffectTemplate Animation;
	public byte AnimationFrame;
	public int AnimationGroup;
	public int AnimationState;
	public int AnimIndex;
	public int AppearanceIndex;
	public int AppearanceMode;
	public int AreaId;
	public object AttackTarget;
	public sbyte BagId;
	// The bag, the worn equipment and the box, as the character load (GameMessageHandler sub-command 0)
	// fills them under their other names; the panel lists the equipment first, then the bag (Items).
	public ItemInstance[] BagItems;
	public int Balance;
	public int FacingSign;
	public int BCNKOANINNC;
	// The player's panels, one per planted node of the bean tree (ReceivedPanels as the character
	// load adds them, Beans as HandleSkillUpdate updates them); StoredBeans are the ones it qualifies.
	public ObjectList Beans = new ObjectList();
	// The bean tree's nodes, as the skill data (GameMessageHandler.ReadSkillData) brings them.
	public TreeData BeanTree = new TreeData();
	public BeanTreePanel[] BeanTreePanels;
	public BeanTreePanel[] BeanTrees;
	public long BestScore;
	public MarkData BJEPKKKNIFO;
	public bool BLCHKILPDNI;
	public ItemInstance[] BonusItems { get => EquippedItems; set => EquippedItems = value; }
	public int BonusPercent;
	public object BonusUpgrades;
	public ItemInstance[] BoxItems;
	public SpeechBubble Bubble;
	public bool CanDrop;
	public bool CanMove;
	public bool CanUpgrade;
	public ItemInstance[] CardItems { get => EquippedItems; set => EquippedItems = value; }
	public ItemInstance[] Cards { get => BagItems; set => BagItems = value; }
	public bool IsInAircraft;
	// The player's id, as the clan board's records name their sender (GameMessageHandler.GameDataReaders.cs;
	// PlayerId in its twin, .6.cs).
	public short CharacterIndex;
	public string CharName { get { return Name; } set { Name = value; } }
	public sbyte CHBOIPFDMNN;
	public short CJLHMPMLBLA;
	/// <summary>
	/// The player's clan (ActiveScenario), null while he has none.
	/// </summary>
	public ClientOptions Clan { get { return ActiveScenario; } set { ActiveScenario = value; } }
	public int ClassId;
	public int ClassIndex;
	public int ClassType;
	public short CLJHACPPIFH;
	public long CNOJLGDFFKD;
	public MountData Companion;
	public ItemInstance[] CompanionItems;
	public int ContentHeight;
	public PlayerProfile Context;
	public ConversationData Conversation;
	public string Coupons;
	public int CritChance;
	public int CritPercent { get => CritChance; set => CritChance = value; }
	public object Currency;
	public MapData CurrentMap;
	public object CurrentMove;
	public SkillSlot CurrentTarget;
	public int Damage;
	public int Defense;
	public Player FocusedPlayer;
	public int Direction;
	public byte DisplayFrame;
	public long DisplayHp;
	public string DisplayName;
	public short DPBHMEOIPGJ;
	public string DPMNMGFAHEM;
	public Level.EffectTemplate Effect;
	public Level.EffectTemplate EffectAnimation;
	public int EffectFrame;
	public int EffectMode;
	public ObjectList Effects = new ObjectList();
	public int ActionStatus;
	public int EINPBFKJLIF;
	public int ElementType;
	public Level.EffectTemplate Emote;
	public int EmoteFrame;
	public ItemInstance[] Equipment { get => EquippedItems; set => EquippedItems = value; }
	public ItemInstance[] EquippedItems;
	public int Exp;
	public int Experience;
	public int ExperienceMax;
	public int ExpPercent;
	public int ExpToNext;
	public ItemInstance[] ExtraItems { get => EquippedItems; set => EquippedItems = value; }
	public int Facing;
	public int FacingDir;
	public int TeamFlag;
	public int FirstItemCount;
	public long FirstItemPrice { get => FirstStatLevel; set => FirstStatLevel = value; }
	public long FirstStatLevel;
	public object FirstStatUpgrades;
	public bool FJFHBGGIDEM;
	public int Flags;
	public int FMDPFACJIAD;
	public Monster OwnedMonster;
	public object Focus;
	public AnimatedSprite FocusedNpc;
	public AnimatedSprite FocusedSprite;
	public IScreenRegion FocusTarget;
	public sbyte FOOEICGDAJM;
	public int FourthItemCount;
	public long FourthStatLevel;
	public object FourthStatUpgrades;
	public byte Frame;
	public int FrameIndex;
	public int FrameToggle;
	public ItemInstance[][] FusionPages;
	public TreeData Garden { get => BeanTree; set => BeanTree = value; }
	public string Gems;
	public long Gold { get => Money; set => Money = value; }
	public short GPDGFGPGNNB;
	public int GrabX;
	public int GrabY;
	public ClientOptions Group { get { return ActiveScenario; } set { ActiveScenario = value; } }
	public bool HasAltMenu { get => HasExtraOption; set => HasExtraOption = value; }
	public bool HasEntryEffect;
	public bool HasExtraItem { get => HasExtraOption; set => HasExtraOption = value; }
	// The in-game menu's extra gold-reward row (its labels and its actions read it under these names).
	public bool HasExtraOption;
	public bool HasFocus;
	public bool HasReward;
	public bool HasSpecialEffect;
	public bool HasStatusFormat;
	public long Health { get => Hp; set => Hp = value; }
	public object HeldObject;
	public int HeldX;
	public int HeldY;
	public int HHCGOIDEGJG;
	public int HHEAJHEAGBP;
	public string HNEJJIGPNBD;
	public long Hp;
	public int HurtTicks;
	public int HurtTimer;
	public int IEGFNCOJCKM;
	public short IJNNEKBGBNA;
	public int IMMLODEIHJL;
	public TreeData Inventory { get => BeanTree; set => BeanTree = value; }
	public ItemInstance[] InventoryItems { get => BagItems; set => BagItems = value; }
	public bool IsAlive;
	public bool IsAttached;
	public bool IsBusy;
	public bool IsCasting;
	public bool IsCharged;
	public bool IsDead;
	public bool IsGrabbed;
	public bool IsHeld;
	public bool IsHidden;
	public bool IsInfoLoaded;
	public bool IsLocked;
	public bool IsMe;
	public bool IsNearBottom;
	public bool IsRepositioned;
	public bool IsTimedStateOn;
	public bool IsVisible;
	public ItemInstance[][] ItemPages { get => ShopTabs; set => ShopTabs = value; }
	public ItemInstance[] Items
	{
		get
		{
			ItemInstance[] worn = EquippedItems ?? new ItemInstance[0];
			ItemInstance[] bag = BagItems ?? new ItemInstance[0];
			ItemInstance[] all = new ItemInstance[worn.Length + bag.Length];
			worn.CopyTo(all, 0);
			bag.CopyTo(all, worn.Length);
			return all;
		}
	}
	public object[][] ItemsByTab;
	public object ItemTarget;
	public long JCBFBLMNNCG;
	public long JCGCLELOPNK;
	public short JCNNIHJDDIA;
	public FocusRegion FocusedMonster;
	public ItemInstance[] KEMMMEEIBAA;
	public int KeyCount;
	public int KGCHPHEIOEH;
	public int KHGHILLBNDD;
	public int BodyHeight;
	public int Kind;
	public ClanData ClanInfo { get { return ActiveScenario == null ? null : new ClanData { LMMMEECCPIK = ActiveScenario.PrimaryLimit }; } }
	public string MoneyText;
	public bool LCKOCAAONNP;
	public sbyte LevelChoice;
	public int LevelState;
	public int LifeState;
	public int AttachedEffectId;
	public bool MAFIOGCMODH;
	public string MAPHPNODHDL;
	public int MapId;
	public long MaxHp;
	public long MaxMp;
	public int MaxValue;
	// The clan menu (BeanSession.ClanMemberActions.cs) finds the player's own row by his id and reads his rank in
	// the clan (ReadClan's Tier), as its twin in BeanSession.GroupListActions.cs does.
	public int MemberId { get => CharacterId; set => CharacterId = value; }
	public MenuSlot[] MenuSlots;
	public object MHMCBBLDFND;
	public int MHNGBAJJEIN;
	public short MKDBKPAHPEE;
	public object MobTarget;
	public long Money;
	public int MorphId;
	public MountData Mount;
	public long Mp;
	public int NpcId;
	public object NpcTarget;
	public ObjectList Objectives = new ObjectList();
	public object OGFBPNMFNCH;
	public ClientOptions Opponent { get { return ActiveScenario; } set { ActiveScenario = value; } }
	public ClientOptions Options;
	public int OverrideMode;
	public int[][] PageIcons;
	public ItemInstance[][] Pages;
	public string[][] PageTexts;
	public bool PAGLGNNFDPN;
	public sbyte PEDDNNDEDOB;
	public bool PendingImpact;
	public object PendingPath;
	public long PendingReward;
	public int PKPEPNLBGCD;
	public int PkType;
	public long Points;
	public int Pose;
	public int PoseFrame;
	public int PoseTimer;
	public int Posture;
	public int Potential;
	public long Power;
	public long PriceMultiplier;
	public string PrimaryStat;
	public ProfileData Profile;
	public StepData Progress;
	public ObjectList QualifiedPanels { get => StoredBeans; set => StoredBeans = value; }
	public int QuestId;
	public StepData QuestInfo;
	public int Race;
	public int Rank;
	public ObjectList ReceivedPanels { get => Beans; set => Beans = value; }
	public int RenderMode;
	public sbyte Role { get => (sbyte)Tier; set => Tier = value; }
	public long Score;
	public int ScreenId;
	public int ScreenX;
	public int ScreenY;
	public string SecondaryStat;
	public int SecondItemCount;
	public long SecondItemPrice { get => SecondStatLevel; set => SecondStatLevel = value; }
	public long SecondStatLevel;
	public object SecondStatUpgrades;
	public int SelectedId;
	public Player SelectedTarget;
	public int Selection;
	public ItemInstance[][] ShopItems { get => ShopTabs; set => ShopTabs = value; }
	public ItemInstance[][] ShopPages { get => ShopTabs; set => ShopTabs = value; }
	public ItemInstance[][] ShopTabs;
	public object SkillTarget;
	public MenuSlot[] Slots;
	public ObjectList Spawns = new ObjectList();
	public int SpawnX;
	public int SpawnY;
	public int Stance;
	public int State;
	public int StateId;
	public int StateTimer;
	public int Status;
	public int StatusCode;
	public int StatusFlag;
	public int StatusId;
	public int statusId;
	public string StatusText;
	public short StatusValue;
	public ObjectList StoredBeans = new ObjectList();
	public ItemInstance[][] TabItems { get => ShopTabs; set => ShopTabs = value; }
	public Player Target;
	public TargetSlot[] Targets;
	public int TargetX;
	public int TargetY;
	public StepData TaskInfo;
	public string TertiaryStat;
	public int ThirdItemCount;
	public long ThirdItemPrice { get => ThirdStatLevel; set => ThirdStatLevel = value; }
	public long ThirdStatLevel;
	public object ThirdStatUpgrades;
	public int Tier;
	public int TierLevel { get => BonusPercent; set => BonusPercent = value; }
	public int TileSetIndex;
	public float TimedStateDuration;
	public int TimedStateElapsed;
	public string Title;
	public string TitleName;
	public string TitleText;
	public int TransformId;
	/// <summary>
	/// How far the character is in the tutorial (the main task line): its stage and the step in it,
	/// as the server last sent them (GameMessageHandler.ReadTutorial); null until then.
	/// </summary>
	public StepData Tutorial;
	public int UpgradeLevel { get => (int)FourthStatLevel; set => FourthStatLevel = value; }
	public bool UseAltTitle;
	public bool UseCustomTitle;
	public bool UsesPathfinding;
	public int Variant;
	public int VelocityY;

	/// <summary>
	/// The player's panel on a node of the bean tree, matched by the node's id as HandleSkillUpdate
	/// matches them, or null while the node is not planted.
	/// </summary>
	public BeanTreePanel FindProgress(StateChecker checker)
	{
		for (int i = 0; i < Beans.Size(); i++)
		{
			BeanTreePanel panel = (BeanTreePanel)Beans.ElementAt(i);
			if (panel.Context.Id == checker.Id)
			{
				return panel;
			}
		}
		return null;
	}

	public BeanTreePanel FindTreePanel(StateChecker checker)
	{
		return FindProgress(checker);
	}

	// Named by their callers without a sign of what they do: they do nothing here.
	public void AddItem(object value, int value2) { }
	public void AIACLGMOANH() { }
	public int CheckGems() { return 0; }
	public void DKNNHBDPJMC() { }
	public void DrawAvatar(UiPainter painter, int value, int value2, int value3, int value4, bool flag) { }
	public void DrawCurrency(UiPainter painter, int value, int value2, int value3, object value4, bool flag) { }
	public void DrawHead(UiPainter painter, int value, int value2, int value3, int value4, bool flag) { }
	public void DrawItemPreview(UiPainter painter, short[] value, int value2, int value3, int value4, bool flag) { }
	public void DrawPortrait(UiPainter painter, int value, int value2, int value3, int value4, bool flag) { }
	public void EKJFMDHLCCM() { }
	public void EPFEIALNNJE() { }
	public void FinishMove() { }
	public string FormatStatus() { return null; }
	public string GetAltTitle() { return null; }
	public string GetCustomTitle() { return null; }
	public object GetFocusedItem() { return null; }
	public object GetFocusedTarget() { return null; }
	public long GetGems() { return 0; }
	public void Highlight(int value, int value2, int value3, int value4) { }
	public void HighlightArea(int value, int value2, int value3, int value4) { }
	public void IIEKBNPHIBC() { }
	public void JGGEMBMLJKP() { }
	public void JJIAIHMJGGE(UiPainter painter, int value, int value2, int value3, int value4, bool flag) { }
	/// <summary>
	/// Whether this other player now shares the local player's non-zero flag (HandlePacket 35,
	/// whose scan then clears the local player's other targets for that player).
	/// </summary>
	public bool SharesLocalTeamFlag() { return TeamFlag != 0 && TeamFlag == GetLocal().TeamFlag; }
	public void OnAnimationFinished(int value, int value2) { StopAnimation(value, value2); }
	public void OnEffectFinished(int value, int value2) { StopAnimation(value, value2); }
	/// <summary>
	/// The level the experience just read (TotalExperience) reaches: 1, plus one for each threshold of
	/// the table the login sent (Level.CaptionThresholds) that it has reached.
	/// </summary>
	public void UpdateLevelFromExperience()
	{
		CurrentLevel = 1;
		for (int i = 0; Level.CaptionThresholds != null && i < Level.CaptionThresholds.Length && TotalExperience >= Level.CaptionThresholds[i]; i++)
		{
			CurrentLevel++;
		}
	}
	public void RefreshStats() { }
	public void Reset() { }
	public void ResetActions() { }
	/// <summary>
	/// A body or legs of -1 (ReadPlayerInfo) go back to the parts of the worn tier 0 and tier 1
	/// items, as the character load (GameMessageHandler.CharacterProfile.cs, sub-command 0) sets them.
	/// </summary>
	public void ResetBody() { BodyId = WornPart(0, BodyId); }
	public void ResetHead() { }
	public void ResetLeg() { LegId = WornPart(1, LegId); }
	private int WornPart(int tier, int part)
	{
		foreach (ItemInstance item in EquippedItems ?? new ItemInstance[0])
		{
			if (item != null && item.Template.Tier == tier)
			{
				part = item.Template.MaxLevel;
			}
		}
		return part;
	}
	public void ResetState() { }
	public void ResumeIdle() { }
	public void SetAction(int value, int value2, int value3) { }
	public void SetActionState(int value, int value2) { StopAnimation(value, value2); }
	public void SetAnimationState(int value, int value2) { StopAnimation(value, value2); }
	public void SetAutoMode(bool flag) { }
	public void SetFocusRect(int value, int value2, int value3, int value4) { }
	public void SetHighlight(int value, int value2, int value3, int value4) { }
	public void SetPose(int value, int value2, int value3) { }
	public void ShowMessage(object value, int value2) { }
	public void StopActions() { }
	/// <summary>
	/// Takes the character's effect of this id (played through PlayAnimation …) off the world's
	/// effects, or all of them with a kind of -1, as the messages that played them stop them.
	/// </summary>
	public void StopAnimation(int kind, int id)
	{
		for (int i = EntityDispatcher.Entities.ItemCount() - 1; i >= 0; i--)
		{
			AnimationPlayer effect = (AnimationPlayer)EntityDispatcher.Entities.PeekItem(i);
			if (effect.Owner == this && (kind == -1 || effect.SpriteId == id))
			{
				EntityDispatcher.Entities.StrikeItem(effect);
			}
		}
	}
	public void UpdateEffectCount(int value, int value2) { StopAnimation(value, value2); }
	public bool UsesSlot(int value) { return false; }
}
