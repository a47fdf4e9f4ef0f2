/*
 * Runs one enemy as a per-tick state machine keyed on CurrentState and draws it with a shadow and
 * a health bar. UpdateBehavior is the per-tick entry: it loads animation patterns, shows status
 * effects, fires at qualifying players, delivers any pending strike, then dispatches on
 * CurrentState to idle, patrol, strike, falling or death logic. A chase starts in
 * StartChaseMonster or LockOnPlayer and resolves in MoveAlongPattern, which applies one melee hit
 * or one bullet per attack and clears NeedsSync. Sprite data lives in the static MonsterTable
 * shared by every instance, and ApplyMonsterData, SpawnHistory and CullOldMonsters limit how many
 * sprite sets stay loaded. DrawBackground reads currentFrame, wobbleOffset and the shadow point
 * that the update step leaves behind.
 */
using System;

public class Monster : IScreenRegion {
	public const sbyte StateIdle=0;
	public const sbyte StateWalk=1;
	public const sbyte StateAlert=2;
	public const sbyte StateAttack=3;
	public const sbyte StateHurt=4;
	public const sbyte StateDie=5;

	/// <summary>
	/// Per-type records indexed by TypeIndex and shared by all monsters. Item holds the SpriteSet
	/// that ApplyMonsterData loads, Slot is the patrol half-range around HomeX, Flags selects the
	/// movement kind, Stack the step speed, and Price the hit points restored on respawn.
	/// </summary>
	public static ItemRecord[] MonsterTable;

	public const sbyte AnimIdle=0;
	public const sbyte AnimWalk=1;
	public const sbyte AnimAlert=2;
	public const sbyte AnimStrike=3;
	public const sbyte AnimRecover=4;
	public const sbyte AnimDrop=5;
	public const sbyte AnimFlash=6;
	public const sbyte AnimDeath=7;

	public bool IsControlled;
	public short ControlPower;
	public bool IsHidden;
	public string DisplayName;
	public int Experience;
	public int ChainCount;
	public int AttackCooldown;
	public bool IsFrozen;
	public int FreezeTicks;
	public long LastFreezeTick;
	public long ReloadTimestamp;
	public int StatusEffectId;
	public long CurrentHp;
	public long MaxHp;
	public int PosX;
	public int PosY;
	public int CurrentState;
	public int StateTimer;
	public int MoveSpeed;
	public int PathTimer;
	public int HomeX;
	public int HomeY;
	public int ReserveY;
	public int ReserveCounter;
	public int HalfWidth;
	public int HalfHeight;
	public long LastAttackTick;
	public int RetreatDistance;
	public int SubState;
	public int Uid;
	public bool IsAirborne;
	public bool IsPersistent;
	public bool IsGrounded;
	public bool IsWalking;
	public bool IsCrouching;
	public bool IsBlocking;
	public bool IsAttacking;
	public bool ShouldRespawn;
	public bool IsPaused;
	public long SpawnTick;
	public string AnimationName;
	public int TypeIndex;
	public short SpawnX;
	public short SpawnY;
	public Player TargetPlayer;
	public long KnockbackX;
	public long KnockbackY;
	public int Level;
	public sbyte OverlayLevel;
	public sbyte Tier;
	public bool IsEnraged;
	public bool ClearOthersOnRespawn;
	public bool IsRemoved;
	public int DrawOffsetY;
	public int DrawAlpha;
	public int PathTargetX;
	public int PathTargetY;
	/// <summary>
	/// Working state for UpdateShadow's downward scan, which stops after at most 10 steps of 24
	/// pixels.
	/// </summary>
	private bool shadowScanActive;
	private int shadowScanSteps;
	/// <summary>
	/// frameIndex is the position in the active pattern array and is advanced by ApplyPattern;
	/// currentFrame is the sprite frame that DrawBackground draws.
	/// </summary>
	private int frameIndex;
	private int currentFrame;
	/// <summary>
	/// Wobble state is advanced only in case 5 while frozen with Flags 4; wobbleOffset is added to
	/// the drawn Y, and its direction flips every 10 ticks.
	/// </summary>
	private bool wobbleReversed;
	private int wobbleCounter;
	private int wobbleOffset;
	private int wobbleTicks;
	public int EffectKind;
	public PixelImage Icon;
	/// <summary>
	/// Amount subtracted from ShownHealthPercent per drawn frame. UpdateHealthBar resets it to 0
	/// and DrawBackground caps it at 3.
	/// </summary>
	private int healthBarDecay;
	public bool IsRenderDisabled;
	public Player AggroPlayer;
	public bool IsFirstSpawn;
	public Monster TargetMonster;
	public int RecoverTimer;
	public bool IsBurning;
	public bool IsStunned;
	public long LastHitTick;
	public int DropValue;

	/// <summary>
	/// SpawnHistory keeps type keys in load order so that ApplyMonsterData can evict the oldest.
	/// RegisteredKeys gets one string key per type the constructor has seen.
	/// </summary>
	public static ObjectList SpawnHistory = new ObjectList();
	public static ObjectList RegisteredKeys = new ObjectList();
	public static PixelImage SharedHealthTexture=GameState.LoadImage("/mainImage/myTexture2dmobHP.png");

	public int FacingDirection = 1;
	public int BobDirection = 1;
	public ObjectList Effects = new ObjectList();
	public bool UsesPathfinding = true;
	public bool NeedsSync = true;
	/// <summary>
	/// Each entry is a sprite frame index for one tick. The constructor replaces these per type
	/// class, and LoadPatternsIfNeeded can replace them with fetched arrays.
	/// </summary>
	public int[] IdlePattern= new int[]{0,0,0,0,0,0,0,0,1,1,1,1};
	public int[] WalkPattern= new int[]{1,1,1,1,2,2,2,2,3,3,3,3,2,2,2};
	public int[] ChasePattern= new int[]{1,1,2,2,3,3,2};
	public int[] AttackPattern=new int[]{4,5,6};
	public int[] SpecialPattern=new int[]{7,8,9};
	public int[] HitPattern=new int[1];
	private int healthBarColor = 8421504;
	public int HealthBarWidth = 24;
	public int HealthBarMaxWidth = 24;
	public int HealthPercent = 100;
	public int ShownHealthPercent = 100;
	public byte Layer = 4;
	/// <summary>
	/// Six placeholder patterns. Entries 0 to 5 map to Idle, Walk, Chase, Attack, Special and Hit
	/// when LoadPatternsIfNeeded swaps in the fetched set; patternsPending limits that swap to once
	/// per instance.
	/// </summary>
	private int[][] loadedPatterns = new int[][]{
		new int[]{0,0,0,0,1,1,1,1},
		new int[]{0,0,0,0,1,1,1,1},
		new int[]{0,0,0,0,1,1,1,1},
		new int[]{0,0,0,0,1,1,1,1},
		new int[]{0,0,0,0,1,1,1,1},
		new int[]{0,0,0,0,1,1,1,1}};
	private bool patternsPending = true;

	public Monster(int uid, bool isGrounded, bool isWalking, bool isCrouching, bool isBlocking, bool isAttacking, int typeIndex, int level, long currentHp, sbyte tier, long maxHp, short spawnX, short spawnY, sbyte state, sbyte overlayLevel)
	{
		this.IsGrounded=isGrounded;
		this.IsWalking=isWalking;
		this.IsCrouching=isCrouching;
		this.IsBlocking=isBlocking;
		this.IsAttacking=isAttacking;
		this.Level=level;
		this.Uid=uid;
		this.TypeIndex=typeIndex;
		this.CurrentHp=currentHp;
		this.Tier=tier;
		// The home point, the current position and the spawn point all begin at the spawn
		// coordinates.
		HomeX=PosX=SpawnX=spawnX;
		HomeY=PosY=SpawnY=spawnY;
		this.CurrentState=state;
		// Type 70 skips culling and sprite loading, so its HalfWidth and HalfHeight keep their
		// default of 0 here.
		if(TypeIndex!=70){
			CullOldMonsters();
			// On the first monster of a type, ApplyMonsterData only starts the load and returns
			// before it copies sizes, so HalfWidth and HalfHeight stay 0 for that instance.
			ApplyMonsterData();
		}
		if(!IsRegistered(TypeIndex.ToString()+"")){
			RegisteredKeys.JoinEntry(TypeIndex.ToString()+"");
		}
		// MaxHp is set before UpdateHealthBar because that method divides by it, so MaxHp must be
		// nonzero.
		MaxHp=maxHp;
		OverlayLevel=overlayLevel;
		UpdateHealthBar();
		// UpdateHealthBar copies ShownHealthPercent only at 100 or more, so the constructor sets
		// it directly; for example 50 of 200 hit points gives 25.
		ShownHealthPercent=(int)(CurrentHp*100L/MaxHp);
		ShouldRespawn=false;
		PathTargetX=spawnX;
		PathTargetY=spawnY;
		// Pattern sets are chosen by type class in this order: type 76, then types 73 and up, then
		// 58 to 65, 67 and 68, then every other type.
		if(IsSpecialType()){
			IdlePattern=new int[]{0,0,0,0,0,1,1,1,1,1,2,2,2,2,2,2,2};
			WalkPattern=new int[]{0,0,0,0,0,1,1,1,1,1,2,2,2,2,2,2,2};
			ChasePattern=new int[]{0,0,0,0,0,1,1,1,1,1,2,2,2,2,2,2,2};
			AttackPattern=new int[]{3,3,3,3,4,4,4,4,5,5,5,5};
			SpecialPattern=new int[]{3,3,3,3,4,4,4,4,5,5,5,5};
		}else if(IsLargeType()){
			IdlePattern=new int[]{0,0,0,0,0,0,0,0,1,1,1,1};
			WalkPattern=new int[]{1,1,1,1,2,2,2,2,1,1,1,1,3,3,3,3};
			ChasePattern=new int[]{1,1,2,2,1,1,3,3};
			AttackPattern=new int[]{4,4,4,5,5,5,6,6,6,6,6};
			SpecialPattern=new int[]{7,7,7,8,8,8,9,9,9,9,9};
		}else if(IsAltFrameType()){
			IdlePattern=new int[]{0,0,0,0,0,0,0,0,1,1,1,1};
			WalkPattern=new int[]{2,2,3,3,2,2,4,4,2,2,3,3,2,2,4,4};
			ChasePattern=new int[]{2,2,3,3,2,2,4,4};
			AttackPattern=new int[]{5,6,7,8,9,10,11,12};
			SpecialPattern=new int[]{5,12,13,14};
		}else{
			IdlePattern=new int[]{0,0,0,0,0,0,0,0,1,1,1,1};
			WalkPattern=new int[]{1,1,1,1,2,2,2,2,3,3,3,3,2,2,2};
			ChasePattern=new int[]{1,1,2,2,3,3,2};
			AttackPattern=new int[]{4,5,6};
			SpecialPattern=new int[]{7,8,9};
		}
	}

	public Monster() {
	}

	public void UpdateHealthBar(){
		// The percentage is scaled to bar pixels with integer division. For example, 37 of 120 hit
		// points gives 30 percent, and 30 times 24 divided by 100 gives 7 pixels.
		HealthBarWidth=(int)(CurrentHp*100L/MaxHp*HealthBarMaxWidth)/100;
		HealthPercent=(int)(CurrentHp*100L/MaxHp);
		// Below full health ShownHealthPercent keeps its old value, so DrawBackground can drain it
		// down toward the new HealthPercent.
		if(HealthPercent>=100){
			ShownHealthPercent=HealthPercent;
		}
		healthBarDecay=0;
		// The thresholds pick the bar colour and icon: below 30 percent, below 60 percent,
		// otherwise the third set.
		if(HealthPercent<30){
			healthBarColor=15473700;
			Icon=global::Level.HealthBarLow;
		}else if(HealthPercent<60){
			healthBarColor=16744448;
			Icon=global::Level.HealthBarMedium;
		}else{
			healthBarColor=11992374;
			Icon=global::Level.HealthBarHigh;
		}
	}

	/// <summary>
	/// Enters strike state 3 against another monster and resets the frame, timer and MoveSpeed
	/// counters that MoveAlongPattern counts from.
	/// </summary>
	public void StartChaseMonster(Monster monster){
		this.TargetMonster=monster;
		NeedsSync=true;
		TargetPlayer=null;
		StateTimer=0;
		MoveSpeed=0;
		CurrentState=3;
		frameIndex=0;
		FacingDirection=monster.PosX > PosX ? 1 : -1;
		int targetX=monster.PosX;
		int targetY=monster.PosY;
		// When the target lies within twice the half extents on both axes, the monster snaps to
		// one HalfWidth beside it and PathTimer 0 selects a melee strike. For example, with
		// HalfWidth 20 and the target 30 to the right, 30 is less than 40, so PosX becomes targetX
		// minus 20. Otherwise PathTimer 1 selects the ranged pattern and a bullet.
		if(MathTables.AbsoluteMagnitude(targetX-PosX) < HalfWidth*2 && MathTables.AbsoluteMagnitude(targetY-PosY) < HalfHeight*2){
			if(PosX<targetX){
				PosX=targetX-HalfWidth;
			}else{
				PosX=targetX+HalfWidth;
			}
			PathTimer=0;
			return;
		}
		PathTimer=1;
	}

	/// <summary>
	/// Same as StartChaseMonster but aims at a player and leaves the position unchanged even at
	/// close range.
	/// </summary>
	public void LockOnPlayer(Player player){
		NeedsSync=true;
		TargetMonster=null;
		this.TargetPlayer=player;
		StateTimer=0;
		MoveSpeed=0;
		CurrentState=3;
		frameIndex=0;
		FacingDirection=player.PosX > PosX ? 1 : -1;
		int targetX=player.PosX;
		int targetY=player.PosY;
		// The same extent test as StartChaseMonster picks melee with PathTimer 0 or ranged with
		// PathTimer 1.
		if(MathTables.AbsoluteMagnitude(targetX-PosX) < HalfWidth*2 && MathTables.AbsoluteMagnitude(targetY-PosY) < HalfHeight*2){
			PathTimer=0;
			return;
		}
		PathTimer=1;
	}

	public bool IsEnabled()
	{
		return CurrentState==0||CurrentState==1;
	}

	/// <summary>
	/// When IsControlled is set, DrawBackground draws SpriteCache slot ControlPower instead of the
	/// type's sprite set.
	/// </summary>
	public virtual void ClearControl(){
		IsControlled=false;
	}

	public virtual void ApplyControl(short power)
	{
		IsControlled=true;
		ControlPower=power;
	}

	public virtual void SetControlled(){
		IsControlled=true;
	}

	public virtual void StopControl(){
		IsControlled=true;
	}

	public int GetWidth2()
	{
		return HalfWidth;
	}

	public bool IsInView()
	{
		// Visible only inside the horizontal span that starts at Level.CameraX and is
		// Level.ViewWidth wide, and the vertical span that starts at Level.CameraY with 30
		// extra pixels below. A loaded image and a state other than 0 are also required.
		if(PosX < global::Level.CameraX) return false;
		if(PosX > global::Level.CameraX + global::Level.ViewWidth) return false;
		if(PosY < global::Level.CameraY) return false;
		if(PosY > global::Level.CameraY + global::Level.ViewHeight + 30) return false;
		if(MonsterTable[TypeIndex]==null) return false;
		if(MonsterTable[TypeIndex].Item==null) return false;
		if(MonsterTable[TypeIndex].Item.Image==null) return false;
		if(CurrentState==0) return false;
		return true;
	}

	public virtual void UpdateBehavior(){
		AutomationHelpers.ResetCounterWhenSet(this);
		// A removed monster does nothing further this tick.
		if(IsRemoved)return;
		LoadPatternsIfNeeded();
		if(IsBurning && GameState.FrameCount%5==0){
			Creep.SpawnPositionedBurstSimple(113,PosX,PosY,1);
		}
		if(IsStunned && GameState.FrameCount%10==0){
			EntityDispatcher.InsertEntityFront(new AnimationPlayer(41,PosX,PosY,3,1,1));
		}
		// Each monster fires on its own period of 15 + 2·Uid values of GameState.FrameCount; for
		// example Uid 3 fires on every 21st value. It never fires in states 0 or 1.
		if( !GameState.IsLowGraphics
			&& CurrentState!=1
			&& CurrentState!=0
			&& GameState.FrameCount %(15+Uid*2) == 0)
		{
			for(int i=0;i<global::Level.PlayerList.ItemCount();i++){
				Player player=(Player)global::Level.PlayerList.PeekItem(i);
				if(player!=null && player.LCKOCAAONNP && player.KHGHILLBNDD==32){
					// A throwaway Player serves only as the aim point, raised by BodyHeight from
					// the real player's position.
					Player aim=new Player();
					aim.PosX=player.PosX;
					aim.PosY=player.PosY - player.BodyHeight;
					if(player.EINPBFKJLIF==0){
						Bullet.PushTargetedBullet(PosX + FacingDirection*HalfWidth, PosY, CanFire(), -100L, -100L, aim, 25);
					}
				}
			}
			if(Player.GetLocal().LCKOCAAONNP && Player.GetLocal().KHGHILLBNDD==32){
				Player aim=new Player();
				aim.PosX=Player.GetLocal().PosX;
				aim.PosY=Player.GetLocal().PosY - Player.GetLocal().BodyHeight;
				if(Player.GetLocal().EINPBFKJLIF==0){
					Bullet.PushTargetedBullet(PosX + FacingDirection*HalfWidth, PosY, CanFire(), -100L, -100L, aim, 25);
				}
			}
		}
		if(StatusEffectId!=0 && GameState.FrameCount%5==0){
			EntityDispatcher.InsertEntityFront(new AnimationPlayer(StatusEffectId,PosX,PosY+24,3,5,1));
		}
		if(IsFrozen){
			if(GameState.FrameCount%5==0){
				Creep.SpawnPositionedBurstSimple(113,PosX,PosY,1);
			}
			// The freeze counts down by wall clock, one FreezeTicks per 1000 ms or more. It ends
			// only when the count drops below zero, so FreezeTicks 3 lasts four decrements.
			long now=GameHelper.CurrentUnixMillis();
			if(now-LastFreezeTick>=1000L){
				FreezeTicks--;
				LastFreezeTick=now;
				if(FreezeTicks<0){
					IsFrozen=false;
					FreezeTicks=0;
				}
			}
			if(UsesCustomPatterns())
			{
				currentFrame=HitPattern[GameState.FrameCount%HitPattern.Length];
			}else if(IsSpecialType())
			{
				currentFrame=AttackPattern[GameState.FrameCount%AttackPattern.Length];
			}else if(IsLargeType()){
				// While frozen, large and default types show one frame on 14 of every 20 counter
				// values and the other frame on the remaining 6.
				if(GameState.FrameCount%20>5){
					currentFrame=11;
				}else{
					currentFrame=10;
				}
			}else if(IsAltFrameType()){
				if(GameState.FrameCount%20>5){
					currentFrame=1;
				}else{
					currentFrame=15;
				}
			}else{
				if(GameState.FrameCount%20>5){
					currentFrame=11;
				}else{
					currentFrame=10;
				}
			}
		}
		// Everything below needs a loaded sprite set and a state other than 0.
		if(!HasSpriteData())
		{
			return;
		}
		if(UsesPathfinding)UpdateShadow();
		if(Effects==null && MonsterTable[TypeIndex].Slot!=0)
		{
			return;
		}
		// If the monster left strike state 3 while a strike was still pending, the strike is
		// delivered here to whichever target is set, then cleared so that it is not applied twice.
		if(CurrentState!=3 && NeedsSync)
		{
			if(TargetPlayer!=null)
			{
				TargetPlayer.IOPKDEKAENJ(KnockbackX,KnockbackY,false,true);
			}
			else if(TargetMonster!=null)
			{
				TargetMonster.EnterDying();
			}
			NeedsSync=false;
		}
		if(OverlayLevel>0)
		{
			DrawEffectOverlay();
		}
		switch(CurrentState)
		{
		case 1:
			// Case 1 is a ballistic fall. StateTimer acts as the vertical speed and grows each
			// tick, and MoveSpeed eases toward ±1 on every other tick.
			IsGrounded=false;
			IsWalking=false;
			IsCrouching=false;
			IsBlocking=false;
			IsAttacking=false;
			PosY += StateTimer;//下へ移動
			if(GameState.FrameCount%2==0)
			{
				if(MoveSpeed>1)
				{
					MoveSpeed--;
				}else if(MoveSpeed < -1)
				{
					MoveSpeed++;
				}
			}
			PosX+=MoveSpeed;//X方向に移動
			if(UsesCustomPatterns()){
				currentFrame=HitPattern[GameState.FrameCount%HitPattern.Length];
			}else if(IsSpecialType()){
				currentFrame=AttackPattern[GameState.FrameCount%AttackPattern.Length];
			}else if(IsLargeType()){
				currentFrame=11;
			}else if(IsAltFrameType()){
				currentFrame=15;
			}else{
				currentFrame=11;
			}
			// ShouldRespawn was set on an earlier tick when PathTimer ran out. The reset moves the
			// monster to (0,0) in state 0 and restores its hit points from the type's Price.
			if(ShouldRespawn)
			{
				ShouldRespawn=false;
				if(ClearOthersOnRespawn)
				{
					// Removes from Level.MonsterList the entries that share this monster's Uid.
					for(int i=0;i<global::Level.MonsterList.ItemCount();i++)
					{
						if(((Monster)global::Level.MonsterList.PeekItem(i)).Uid==Uid)
						{
							global::Level.MonsterList.UnlinkAt(i);
						}
					}
				}
				StateTimer=0;
				MoveSpeed=0;
				PosX=PosY=0;
				CurrentHp=GetMonsterData().Price;//ポイント
				CurrentState=0;
				SubState=0;
				break;
			}
			// On a tile whose flags include bit 2, the vertical speed bounces up with a limit of
			// 4; for example 7 becomes -4 and 3 becomes -3. The first bounce arms a 16-tick
			// countdown to respawn.
			if((TileMapRenderer.ReadPixelFlagsSafe(PosX,PosY)&2)==2)
			{
				StateTimer =StateTimer <= 4 ? -StateTimer : -4;
				if(PathTimer == 0)
				{
					PathTimer = 16;
				}
			}else
			{
				StateTimer++;
			}
			if(PathTimer > 0)
			{
				PathTimer--;
				if(PathTimer==0)
				{
					ShouldRespawn=true;
				}
			}
			break;
		case 2:
			if(StatusEffectId==0 && !IsFrozen && !IsBurning && !IsStunned)
			{
				SubState=0;
				UpdateIdle();
			}
			break;
		// Case 4 waits 40 + Uid%5 ticks, then lifts the monster 2 pixels and hands it to patrol
		// state 5.
		case 4:
			if(StatusEffectId==0 && !IsBurning && !IsStunned && !IsFrozen)
			{
				SubState=0;
				StateTimer++;
				if(StateTimer > 40+Uid%5)
				{
					PosY -= 2;
					CurrentState=5;
					StateTimer=0;
				}
			}
			break;
		case 3:
			if(StatusEffectId==0 && !IsBurning && !IsStunned && !IsFrozen)
			{
				MoveAlongPattern();
			}
			break;
		// In case 5 a frozen monster of kind 4 only wobbles; otherwise TryAttack moves it along
		// its patrol.
		case 5:
			if(StatusEffectId==0 && !IsBurning && !IsStunned)
			{
				if(IsFrozen)
				{
					if(MonsterTable[TypeIndex].Flags==4)
					{
						wobbleTicks++;
						wobbleCounter++;
						wobbleOffset+=!wobbleReversed?1:-1;
						if(wobbleCounter==10)
						{
							wobbleCounter=0;
							wobbleReversed=!wobbleReversed;
						}
					}
				}else
				{
					SubState=0;
					TryAttack();
				}
			}
			break;
		case 6:
			// Case 6 falls with growing speed until it reaches HomeY, then resumes patrol.
			SubState=0;
			StateTimer++;
			PosY+=StateTimer;
			if(PosY>=HomeY)
			{
				PosY=HomeY;
				StateTimer=0;
				CurrentState=5;
			}
			break;
		case 7:
			UpdateDeath();
			break;
		}
	}

	public int GetYPosition()
	{
		return PosY;
	}

	public void MoveAlongPattern()
	{
		// A nonzero PathTimer, which marks a ranged strike, uses SpecialPattern; melee uses
		// AttackPattern.
		int[] frames=PathTimer!=0?SpecialPattern:AttackPattern;
		if(frameIndex < frames.Length)
		{
			ApplyPattern(frames);
			// The sound plays only for melee, only while PosX is within the horizontal span, and
			// only on every other tick.
			if(PosX >= global::Level.CameraX && PosX <= global::Level.CameraX+GameState.Width && PathTimer==0 && GameState.FrameCount%2==0)
			{
				SettingsMenu.GetInstance().PlayRandomSound(false,0.05f);
			}
		}
		// In phase StateTimer 0, MoveSpeed counts ticks. Exactly one TargetPlayer or TargetMonster
		// must be set, because one of them is read here.
		if(StateTimer==0)
		{
			int targetX=0;
			int targetY=0;
			targetX=TargetPlayer==null?TargetMonster.PosX:TargetPlayer.PosX;
			targetY=TargetPlayer==null?TargetMonster.PosY:TargetPlayer.PosY;
			if(!IsLargeType()){
				// Leaving HomeX ± Slot ends the windup early, except for large types.
				if(PosX>HomeX+MonsterTable[TypeIndex].Slot){
					StateTimer=1;
				}
				if(PosX<HomeX-MonsterTable[TypeIndex].Slot){
					StateTimer=1;
				}
			}
			// Flying kinds 4 and 5 close 1/20 of the vertical gap to the target each tick unless
			// IsWalking is set.
			if(MonsterTable[TypeIndex].Flags==4 || MonsterTable[TypeIndex].Flags==5)
			{
				if(!IsWalking){
					PosY+=(targetY-PosY)/20;
				}
			}
			MoveSpeed++;
			// The strike lands once MoveSpeed passes the pattern's last index. With a 3-frame
			// AttackPattern, MoveSpeed reaches 1, 2 and 3, and it fires on the third tick.
			if(MoveSpeed>frames.Length-1 || StateTimer==1)
			{
				StateTimer=1;
				// Melee applies the hit directly; ranged fires a bullet at the player, or at a
				// throwaway Player placed at the target monster. Clearing NeedsSync stops
				// UpdateBehavior from delivering the strike again.
				if(PathTimer==0)
				{
					if(TargetPlayer!=null)
					{
						TargetPlayer.IOPKDEKAENJ(KnockbackX,KnockbackY,false,true);
					}
					else
					{
						TargetMonster.EnterDying();
					}
					NeedsSync=false;
				}else
				{
					if(TargetPlayer!=null)
					{
						Bullet.PushTargetedBullet(PosX + FacingDirection*HalfWidth, PosY, CanFire(), KnockbackX, KnockbackY, TargetPlayer,(int)GetMonsterData().Category);
					}else{
						Player aim =new Player();
						aim.PosX=TargetMonster.PosX;
						aim.PosY=TargetMonster.PosY;
						aim.CharacterId=-100;
						Bullet.PushTargetedBullet(PosX + FacingDirection*HalfWidth, PosY, CanFire(), KnockbackX, KnockbackY, aim,(int)GetMonsterData().Category);
					}
					NeedsSync=false;
				}
			}
			FacingDirection=PosX<targetX?1:-1;//方向転換
		}else if(StateTimer==1)
		{
			if(frameIndex == frames.Length)
			{
				CurrentState=2;
				StateTimer=0;
				MoveSpeed=0;
				frameIndex=0;
			}
		}
		// At frameIndex 5, if the target's CharacterId matches that of Player.GetLocal(), types
		// 88 (ranged only) and 89 set Level.FNMNODNOIKJ to 2.
		if(frameIndex == 5 && TargetPlayer!=null && TargetPlayer.CharacterId == Player.GetLocal().CharacterId)
		{
			if(TypeIndex == 88 && PathTimer != 0)
			{
				global::Level.FNMNODNOIKJ=2;
			}
			if(TypeIndex == 89)
			{
				global::Level.FNMNODNOIKJ=2;
			}
		}
	}

	private bool IsAltFrameType(){
		if(TypeIndex>=58 && TypeIndex<=65 || (TypeIndex==67 || TypeIndex==68)){
			return true;
		}
		return false;
	}

	public bool IsSubclassType(){
		return this is Monster2 || this is Fighter || this is Character || this is ActorState;
	}

	public void DrawEffectOverlay(){
		// EffectKind 0, 1 and 2 pick an effect id and a period of 25, 4 or 7 counter values.
		if(EffectKind==0 && GameState.FrameCount%25==0){
			Creep.SpawnFollowing(114,this,1);
		}
		if(EffectKind==1 && GameState.FrameCount%4==0){
			Creep.SpawnFollowing(132,this,1);
		}
		if(EffectKind==2 && GameState.FrameCount%7==0){
			Creep.SpawnFollowing(131,this,1);
		}
	}

	public bool CanShoot(){
		// Both enraged monsters and overlay levels above 1 return false.
		if(IsEnraged || OverlayLevel>1){
			return false;
		}
		return true;
	}

	public int GetYOffset(){
		return PosY;
	}

	public static void RemoveHealer()
	{
		// Removes only the first Character found, then stops.
		for(int i=0;i<global::Level.MonsterList.ItemCount();i++)
		{
			Monster monster=(Monster)global::Level.MonsterList.PeekItem(i);
			if(monster is Character)
			{
				global::Level.MonsterList.StrikeItem(monster);
				return;
			}
		}
	}

	private bool IsLargeType(){
		if(TypeIndex>=73 && !IsSpecialType()){
			return true;
		}
		return false;
	}

	/// <summary>
	/// Acts only in patrol state 5, dropping back to idle with a 50-tick RecoverTimer hold.
	/// </summary>
	public void Reset()
	{
		if(CurrentState==5)
		{
			CurrentState=2;
			StateTimer=MoveSpeed=PathTimer=0;
			RecoverTimer=50;
		}
	}

	public void ApplyStun(){
		IsStunned=true;
	}

	public void EnterDying(){
		// Ignored at 0 hit points, during a strike, or when already in death state 7. SubState 4
		// starts the countdown that UpdateDeath runs down. Moving kinds within 30 pixels of home
		// are pushed back 10 pixels against their facing.
		if(CurrentHp>0L && CurrentState!=3 && CurrentState!=7){
			SubState=4;
			CurrentState=7;
			if(GetMonsterData().Flags!=0 && MathTables.AbsoluteMagnitude(PosX-HomeX)<30){
				PosX-=10*FacingDirection;
			}
		}
	}

	public static bool IsRegistered(string key){
		for(int i=0;i<RegisteredKeys.ItemCount();i++){
			if(((string)RegisteredKeys.PeekItem(i)).Equals(key)){
				return true;
			}
		}
		return false;
	}

	public static Monster2 FindSummonerFirst()
	{
		// The loop is bounded by SafeCountOne, not ItemCount.
		for(int i=0;i<global::Level.MonsterList.SafeCountOne();i++)
		{
			Monster monster=(Monster)global::Level.MonsterList.PeekItem(i);
			if(monster is Monster2)
			{
				return (Monster2)monster;
			}
		}
		return null;
	}

	/// <summary>
	/// Takes the entry through RetrieveItem, whereas LookupSentinel uses PeekItem; each returns
	/// null when the entry is not an ActorState.
	/// </summary>
	public static ActorState GetSentinel(sbyte index)
	{
		Monster monster=(Monster)global::Level.MonsterList.RetrieveItem(index);
		if(monster is ActorState)
		{
			return (ActorState)monster;
		}
		return null;
	}

	public static Character FindHealerAny()
	{
		for(int i=0;i<global::Level.MonsterList.ItemCount();i++)
		{
			Monster monster=(Monster)global::Level.MonsterList.PeekItem(i);
			if(monster is Character)
			{
				return (Character)monster;
			}
		}
		return null;
	}

	public static Fighter FindGuardianAny()
	{
		for(int i=0;i<global::Level.MonsterList.ItemCount();i++)
		{
			Monster monster=(Monster)global::Level.MonsterList.PeekItem(i);
			if(monster is Fighter)
			{
				return (Fighter)monster;
			}
		}
		return null;
	}

	public static Monster2 FindSummonerAny()
	{
		for(int i=0;i<global::Level.MonsterList.ItemCount();i++)
		{
			Monster monster=(Monster)global::Level.MonsterList.PeekItem(i);
			if(monster is Monster2)
			{
				return (Monster2)monster;
			}
		}
		return null;
	}

	public static ActorState LookupSentinel(sbyte index)
	{
		Monster monster=(Monster)global::Level.MonsterList.PeekItem(index);
		if(monster is ActorState)
		{
			return (ActorState)monster;
		}
		return null;
	}

	/// <summary>
	/// The four getters return HalfWidth, HalfHeight, PosX and PosY in that order, whatever their
	/// names say.
	/// </summary>
	public int GetX()
	{
		return HalfWidth;
	}

	public int GetY()
	{
		return HalfHeight;
	}

	public int GetWidth()
	{
		return PosX;
	}

	public int GetHeight()
	{
		return PosY;
	}

	public void LoadPatternsIfNeeded(){
		// Runs once per instance, only for custom-pattern types whose sprite set exists. The
		// fetched int[][] must hold at least six arrays.
		if(patternsPending && UsesCustomPatterns() && MonsterTable[TypeIndex].Item!=null){
			loadedPatterns=(int[][])GameMessageHandler.DataSender.Get(TypeIndex.ToString()+"");
			IdlePattern=loadedPatterns[0];
			WalkPattern=loadedPatterns[1];
			ChasePattern=loadedPatterns[2];
			AttackPattern=loadedPatterns[3];
			SpecialPattern=loadedPatterns[4];
			HitPattern=loadedPatterns[5];
			patternsPending=false;
		}
	}

	private void DrawShadow(UiPainter painter){
		// Picks a clip rectangle from the tile flags around the shadow point, draws the shadow
		// texture there, then restores the clip to the level view. Tile snapping truncates; for
		// example, with a tile size of 24, PathTargetX 50 snaps to 48.
		int tile=TileMapRenderer.TileSize;
		if(TileMapRenderer.HasTileFlags(PathTargetX+tile/2,PathTargetY+1,4)){
			painter.SetClipRect(PathTargetX/tile*tile,(PathTargetY-30)/tile*tile,tile,100);
		}else if(TileMapRenderer.GetTileFlags((PathTargetX-tile/2)/tile,(PathTargetY+1)/tile)==0){
			painter.SetClipRect(PathTargetX/tile*tile,(PathTargetY-30)/tile*tile,100,100);
		}else if(TileMapRenderer.GetTileFlags((PathTargetX+tile/2)/tile,(PathTargetY+1)/tile)==0){
			painter.SetClipRect(PathTargetX/tile*tile,(PathTargetY-30)/tile*tile,tile,100);
		}else if(TileMapRenderer.HasTileFlags(PathTargetX-tile/2,PathTargetY+1,8)){
			painter.SetClipRect(PathTargetX/24*tile,(PathTargetY-30)/tile*tile,tile,100);
		}
		painter.DrawTexture(TileMapRenderer.TextureImage,PathTargetX,PathTargetY,3);
		painter.SetClipRect(global::Level.CameraX,global::Level.CameraY-GameState.PaintOffsetY,global::Level.ViewWidth,global::Level.ViewHeight+2*GameState.PaintOffsetY);
	}

	public int GetFlashColor()
	{
		return 16711680;
	}

	public void ApplyMonsterData(){
		// The first call for a type installs an empty SpriteSet, loads /Mob/<type> when the local
		// asset exists or otherwise asks GameClient3, and returns before reading sizes. Later
		// calls copy Width and Height.
		if(MonsterTable[TypeIndex].Item==null){
			MonsterTable[TypeIndex].Item=new SpriteSet();
			string path="/Mob/"+TypeIndex.ToString();
			if(SafeAssetLoader.TryLoadAsset13(path)!=null){
				MonsterTable[TypeIndex].Item.LoadResolved(path+"/data");
				MonsterTable[TypeIndex].Item.Image=GameState.LoadImage(path+"/img.png");
			}else{
				GameClient3.GetInstance().RequestMonsterSprite(TypeIndex);
			}
			// With more than 15 entries, the oldest type's sprite set is dropped before the new
			// key is added, so the history holds at most 16.
			if(SpawnHistory.ItemCount()>15){
				MonsterTable[int.Parse((string)SpawnHistory.PeekItem(0))].Item=null;
				SpawnHistory.UnlinkAt(0);
			}
			SpawnHistory.JoinEntry(TypeIndex.ToString()+"");
			return;
		}
		HalfWidth=MonsterTable[TypeIndex].Item.Width;
		HalfHeight=MonsterTable[TypeIndex].Item.Height;
	}

	private void UpdateDeath(){
		// Every fourth counter value, once the strike is no longer pending, the death animation
		// toggles between two frames.
		if(!NeedsSync && GameState.FrameCount%4==0){
			if(UsesCustomPatterns()){
				currentFrame=HitPattern[GameState.FrameCount%HitPattern.Length];
			}else if(IsSpecialType()){
				currentFrame=AttackPattern[GameState.FrameCount%AttackPattern.Length];
			}else if(IsLargeType()){
				currentFrame=currentFrame!=10?10:11;
			}else if(IsAltFrameType()){
				currentFrame=currentFrame!=1?1:15;
			}else{
				currentFrame=currentFrame!=10?10:11;
			}
		}
		SubState--;
		if(SubState<=0){
			// The death ends only after the SubState countdown and only while the second frame of
			// the pair (11, or 15 for alt types) is showing; otherwise it retries on later ticks.
			if(UsesCustomPatterns() || IsSpecialType() || (IsLargeType() && currentFrame==11 || (IsAltFrameType() && currentFrame==15 || !IsAltFrameType() && currentFrame==11))){
				// A first-spawn monster with an aggro player, or one at 0 hit points, is knocked
				// into the state 1 fall at twice AggroPlayer.FacingSign horizontally. Otherwise
				// it resumes patrol facing opposite that value, or idles when within 24 pixels of
				// that player.
				if(AggroPlayer!=null && IsFirstSpawn || CurrentHp==0L){
					CurrentState=1;
					MoveSpeed=AggroPlayer.FacingSign<<1;
					StateTimer=-3;
					PathTimer=0;
				}else{
					CurrentState=5;
					if(AggroPlayer!=null){
						FacingDirection=-AggroPlayer.FacingSign;
						if(MathTables.AbsoluteMagnitude(PosX-AggroPlayer.PosX)<24){
							CurrentState=2;
						}
					}
					StateTimer=MoveSpeed=PathTimer=0;
					SubState=0;
				}
				AggroPlayer=null;
				return;
			}
		}
		// Moving kinds are pushed away from the aggro player while inside HomeX ± Slot.
		if(MonsterTable[TypeIndex].Flags!=0 && AggroPlayer!=null){
			int push=-AggroPlayer.FacingSign<<1;
			if(PosX>HomeX-MonsterTable[TypeIndex].Slot && PosX<HomeX+MonsterTable[TypeIndex].Slot){
				PosX-=push;
			}
		}
	}

	private bool UsesCustomPatterns()
	{
		if(MonsterTable[TypeIndex].Item !=null
			 && MonsterTable[TypeIndex].Item.Reserved == 2)
		{
			return true;
		}
		return false;
	}

	public ItemRecord GetMonsterData()
	{
		return MonsterTable[TypeIndex];
	}

	public void ClearStun(){
		IsStunned=false;
	}

	private void UpdateShadow() {
		// Recomputes the ground point under the monster for DrawShadow. PathTargetY keeps its last
		// value while it already sits on a bit-2 tile.
		int tile=TileMapRenderer.TileSize;
		PathTargetX=PosX;
		shadowScanSteps=0;
		if(PathTargetY <=0 || TileMapRenderer.HasTileFlags(PathTargetX,PathTargetY,2)){
			return;
		}
		if(TileMapRenderer.GetTileFlags(PathTargetX/tile,PathTargetY/tile)==0){
			shadowScanActive=true;
		}else if(!TileMapRenderer.HasTileFlags(PathTargetX,PathTargetY,2)){
			PathTargetX=PosX;
			PathTargetY=PosY;
			shadowScanActive=false;
		}
		// Scans down 24 pixels at a time and snaps to a multiple of 24. For example, from 100 it
		// tries 124, then 148; if 148 is flagged, it becomes 144.
		while(shadowScanActive && shadowScanSteps<10)
		{
			shadowScanSteps++;
			PathTargetY+=24;
			if(TileMapRenderer.HasTileFlags(PathTargetX,PathTargetY,2)){
				if(PathTargetY%24!=0){
					PathTargetY-=PathTargetY%24;
				}
				return;
			}
		}
	}

	private void UpdateIdle(){
		ApplyPattern(IdlePattern);
		// Kinds 0 to 3 wait 10 + Uid%10 ticks and kinds 4 and 5 wait Uid%3 ticks; either then
		// patrols, but only while every set target is more than 80 pixels away.
		switch(MonsterTable[TypeIndex].Flags){
			case 0:
			case 1:
			case 2:
			case 3:
				StateTimer++;
				if(StateTimer > 10 + Uid%10
				 && (TargetPlayer==null || MathTables.AbsoluteMagnitude(TargetPlayer.PosX - PosX) > 80)
				 && (TargetMonster==null || MathTables.AbsoluteMagnitude(TargetMonster.PosX - PosX) > 80))
				{
					CurrentState=5;
				}
				break;
			case 4:
			case 5:
				StateTimer++;
				if(StateTimer > Uid%3
				 && (TargetPlayer==null || MathTables.AbsoluteMagnitude(TargetPlayer.PosX - PosX) > 80)
				 && (TargetMonster==null || MathTables.AbsoluteMagnitude(TargetMonster.PosX - PosX) > 80))
				{
					CurrentState=5;
				}
				break;
		}
		// Re-faces the target at irregular intervals of 10 to 29 counter values.
		if(TargetPlayer!=null && GameState.FrameCount%(10+StateTimer%20)==0){
			if(TargetPlayer.PosX > PosX)
			FacingDirection=1;
			else
			FacingDirection=-1;
		}else if(TargetMonster !=null && GameState.FrameCount%(10+StateTimer%20)==0){
			if(TargetMonster.PosX > PosX)
			FacingDirection=1;
			else
			FacingDirection=-1;
		}
		// A running RecoverTimer overrides the transition above and keeps the monster idle.
		if(RecoverTimer>0){
			RecoverTimer--;
			CurrentState=2;
		}
	}

	public virtual void DrawBackground(UiPainter painter)
	{
		if(IsRenderDisabled){
			return;
		}
		if(IsRemoved){
			// Removed monsters are drawn with DrawOffsetY and DrawAlpha in the places where the
			// live draw passes PosX and PosY.
			if(!IsControlled){
				MonsterTable[TypeIndex].Item.DrawBackLayer(painter,currentFrame,DrawOffsetY,DrawAlpha,FacingDirection==1?0:1,2);
				return;
			}
			SpriteCache.DrawSlot(painter,(int)ControlPower,DrawOffsetY,DrawAlpha,FacingDirection!=1?2:0,UiPainter.AnchorBottom | UiPainter.AnchorLeft);
			return;
		}
		if(UsesPathfinding && CurrentState!=0){
			DrawShadow(painter);
		}
		// During a state 1 fall with PathTimer running, every third tick is skipped, which makes
		// the monster blink.
		if(!IsInView() || CurrentState==1 && PathTimer>0 && GameState.FrameCount%3==0){
			return;
		}
		// The vertical offset GameState.PaintOffsetY is applied for the sprite and undone right
		// after.
		painter.OffsetBy(0,GameState.PaintOffsetY);
		if(!IsControlled){
			MonsterTable[TypeIndex].Item.DrawBackLayer(painter,currentFrame,PosX,PosY+wobbleOffset,FacingDirection==1?0:1,2);
		}else{
			SpriteCache.DrawSlot(painter,(int)ControlPower,PosX,PosY+wobbleOffset-9,FacingDirection!=1?2:0,UiPainter.AnchorBottom | UiPainter.AnchorLeft);
		}
		painter.OffsetBy(0,-GameState.PaintOffsetY);
		// The health bar is drawn only for the monster equal to Player.GetLocal().FocusedMonster,
		// while it is alive, not falling, and has an icon.
		if(Player.GetLocal().FocusedMonster==null || !Player.GetLocal().FocusedMonster.Equals(this) || CurrentState==1 || CurrentHp<=0L || Icon==null){
			return;
		}
		int width=UiPainter.GetAssetMode(Icon);
		int height=UiPainter.GetAssetFlag(Icon);
		int barWidth=width*HealthPercent/100;
		int shownWidth=barWidth;
		// The trailing bar drains by healthBarDecay, which grows by one on counter values where %6
		// is above 3, up to 3. It never drops below HealthPercent; for example, 80 draining toward
		// 50 drops by 0, 1, 2 and then 3 per frame.
		if(ShownHealthPercent>=HealthPercent){
			int decay;
			if(GameState.FrameCount%6>3){
				decay=healthBarDecay++;
			}else{
				decay=healthBarDecay;
			}
			ShownHealthPercent-=decay;
			shownWidth=width*ShownHealthPercent/100;
			if(ShownHealthPercent<=0){
				ShownHealthPercent=0;
			}
			if(ShownHealthPercent<HealthPercent){
				ShownHealthPercent=HealthPercent;
			}
			if(healthBarDecay>=3){
				healthBarDecay=3;
			}
		}
		// Draws the frame, then a white fill for the trailing width, then the icon cropped to the
		// current width.
		painter.DrawTexture(global::Level.HealthBarBackground,PosX-(width>>1),PosY-HalfHeight-5,UiPainter.FlagTint | UiPainter.FlagFlipX);
		painter.SetColorFromInt(16777215);
		painter.FillRect(PosX-(width>>1),PosY-HalfHeight-5,shownWidth,2);
		painter.RenderTexture(Icon,0,0,barWidth,height,0,PosX-(width>>1),PosY-HalfHeight-5,UiPainter.FlagTint | UiPainter.FlagFlipX);
	}

	public bool HasSpriteData()
	{
		if(MonsterTable[TypeIndex]==null) return false;
		if(MonsterTable[TypeIndex].Item==null) return false;
		if(CurrentState==0) return false;
		return true;
	}

	public void Reinitialize(){
		// Knocks the monster into the state 1 fall at 0 hit points, rising at first and moving
		// against its facing. IsFirstSpawn makes TryAttack and UpdateDeath route it into state 1
		// again.
		AutomationHelpers.StepTickToTen(this);
		SpawnTick=GameHelper.CurrentUnixMillis();
		CurrentHp=0L;
		IsFirstSpawn=true;
		CurrentHp=0L;
		CurrentState=1;
		MathTables.LogStatus("MOB DIEEEEEEEEEEEEEEEEEEEEEEEEEEEEEEe");
		StateTimer=-3;
		MoveSpeed=-FacingDirection;
		PathTimer=0;
	}

	public bool CanFire(){
		if(IsEnraged || OverlayLevel>0){
			return true;
		}
		return false;
	}

	public void ClearBurning(){
		IsBurning=false;
	}

	private bool IsSpecialType()
	{
		return TypeIndex==76;
	}

	public void TryAttack()
	{
		int step=0;
		// step records how far the patrol got; any exception is swallowed and reported with that
		// step.
		try{
			// For a first-spawn monster, this launches the fall at eight times
			// AggroPlayer.FacingSign and then still runs the patrol below.
			if(IsFirstSpawn){
				CurrentState=1;
				MoveSpeed=AggroPlayer.FacingSign<<3;
				StateTimer=-5;
				PathTimer=0;
			}
			step=1;
			if(IsBlocking)
			{
				return;
			}
			if(IsWalking || IsAttacking)
			{
				ApplyPattern(IdlePattern);
				return;
			}
			sbyte kind=MonsterTable[TypeIndex].Flags;
			switch(kind)
			{
				case 0:
				{
					if(IsSpecialType())
					{
						currentFrame=IdlePattern[GameState.FrameCount%IdlePattern.Length];
					}else{
						currentFrame=0;
					}
					step=2;
					break;
				}
				case 1:
				case 2:
				case 3:
				{
					step=3;
					// For Stack 1 the monster moves only on even counter values. Above 2 it gains
					// Uid%2, and otherwise it loses one on odd values; for example, Stack 2
					// alternates steps of 2 and 1, and Stack 3 with an odd Uid steps 4.
					sbyte speed=MonsterTable[TypeIndex].Stack;
					if(speed==1 && GameState.FrameCount%2==1)
					{
						break;
					}
					if(speed>2)
					{
						speed+=(sbyte)(Uid%2);
					}else if(speed!=1 && GameState.FrameCount%2==1)
					{
						speed--;
					}
					PosX+=speed*FacingDirection;
					if(PosX > HomeX + MonsterTable[TypeIndex].Slot)
					{
						FacingDirection=-1;
					}else if(PosX < HomeX - MonsterTable[TypeIndex].Slot)
					{
						FacingDirection=1;
					}
					// Near the local player and inside its range, the monster faces them, backs
					// off 10 pixels when within 20, and idles for 20 ticks.
					if(MathTables.AbsoluteMagnitude(PosX - Player.GetLocal().PosX) < 40
					 && MathTables.AbsoluteMagnitude(PosX - HomeX) < MonsterTable[TypeIndex].Slot)
					{
						FacingDirection=PosX<=Player.GetLocal().PosX?1:-1;
						if(MathTables.AbsoluteMagnitude(PosX - Player.GetLocal().PosX) < 20)
						{
							PosX -=FacingDirection*10;
						}
						CurrentState=2;
						RecoverTimer=20;
					}
					// Narrow sprites (HalfWidth 30 or less) use ChasePattern while walking.
					ApplyPattern(HalfWidth<=30? ChasePattern : WalkPattern);
					break;
				}
				case 4:
				{
					step=4;
					// Kind 4 flies at Stack + Uid%2, bobs vertically on 7 of every 10 counter
					// values, and pauses 20 to 39 ticks at each end of its range.
					sbyte speed=MonsterTable[TypeIndex].Stack;
					speed+=(sbyte)(Uid%2);
					PosX+=speed*FacingDirection;
					if(GameState.FrameCount % 10 >2)
					{
						PosY+=speed*BobDirection;
					}
					speed+=(sbyte)((GameState.FrameCount+Uid)%2);
					if(PosX > HomeX + MonsterTable[TypeIndex].Slot)
					{
						FacingDirection=-1;
						CurrentState=2;
						RecoverTimer=GameState.FrameCount%20+20;
						StateTimer=0;
					}else if(PosX < HomeX - MonsterTable[TypeIndex].Slot)
					{
						FacingDirection=1;
						CurrentState=2;
						RecoverTimer=GameState.FrameCount%20+20;
						StateTimer=0;
					}
					// The bob turns back more than 24 pixels below home, and 20 to 29 pixels above
					// it.
					if(PosY > HomeY+24)
					{
						BobDirection=-1;
					}else if(PosY < HomeY - (20 + GameState.FrameCount % 10))
					{
						BobDirection=1;
					}
					ApplyPattern(WalkPattern);
					break;
				}
				case 5:
				{
					step=5;
					// Kind 5 bobs with the speed already increased, and it can land: on a bit-2
					// tile it snaps to the tile and enters state 4 on some ticks, otherwise it
					// turns upward.
					sbyte speed=MonsterTable[TypeIndex].Stack;
					speed+=(sbyte)(Uid%2);
					PosX+=speed*FacingDirection;
					speed+=(sbyte)((GameState.FrameCount+Uid)%2);
					if(GameState.FrameCount % 10 >2)
					{
						PosY+=speed*BobDirection;
					}
					if(PosX > HomeX + MonsterTable[TypeIndex].Slot)
					{
						FacingDirection=-1;
						CurrentState=2;
						RecoverTimer=GameState.FrameCount%20+20;
						StateTimer=0;
					}else if(PosX < HomeX - MonsterTable[TypeIndex].Slot)
					{
						FacingDirection=1;
						CurrentState=2;
						RecoverTimer=GameState.FrameCount%20+20;
						StateTimer=0;
					}
					if(PosY > HomeY+24)
					{
						BobDirection=-1;
					}else if(PosY < HomeY - (20 + GameState.FrameCount % 10))
					{
						BobDirection=1;
					}
					if(TileMapRenderer.HasTileFlags(PosX,PosY,2))
					{
						if(GameState.FrameCount % 10 >5){
							PosY=TileMapRenderer.SnapToTileY(PosY);
							CurrentState=4;
							StateTimer=0;
							BobDirection=-1;
						}else{
							BobDirection=-1;
						}
					}
					break;
				}
			}
		}catch(Exception){
			SharedStateSyncer.SyncSharedSlot008("lineee: "+step.ToString());
		}
	}

	public void ResetStun(){
		IsStunned=false;
	}

	public void ClearFireId(){
		if(StatusEffectId!=0){
			StatusEffectId=0;
		}
	}

	public void ApplyPattern(int[] pattern){
		// Wraps before indexing. A 3-frame pattern yields indices 0, 1, 2, then resets to 0 on the
		// fourth call; an empty array throws IndexOutOfRangeException.
		if(frameIndex>pattern.Length-1){
			frameIndex=0;
		}
		currentFrame=pattern[frameIndex];
		frameIndex++;
	}

	public void CullOldMonsters(){
		// Does nothing below ten loaded sprite sets. At ten or more, the second pass clears loaded
		// Items in table order until five remain. Every MonsterTable entry must be non-null
		// here.
		int loaded=0;
		for(int i=0;i<MonsterTable.Length;i++){
			if(MonsterTable[i].Item!=null){
				loaded++;
			}
		}
		if(loaded<10){
			return;
		}
		for(int i=0;i<MonsterTable.Length;i++){
			if(MonsterTable[i].Item!=null && loaded>5){
				MonsterTable[i].Item=null;
				loaded--;
			}
		}
	}
}
