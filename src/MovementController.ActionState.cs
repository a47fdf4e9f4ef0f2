/*
 * Sets the shared static pointer fields (TargetX, TargetY, HasTarget, MoveMode, Mode, IsVisible,
 * IsActive2, IsBlocked, IsLocked) from the player's current task stage and step.
 * UpdateCharacterState and UpdateActionState each first reset these fields to their own defaults,
 * then branch on the stage. An open dialog or a given ActionId parks the pointer near the bottom
 * of the screen; otherwise the position comes from the client panel layout and cursor, the level
 * entrance or the shop, or from helper methods. The helpers scan Level.Items for an item the
 * player owns, or Level.Monsters for a hidden monster, and write its position into the same
 * fields. All state is static, so within one call the last assignment wins and the order of the
 * steps decides the result.
 */
using UnityEngine;

public partial class MovementController {

	/// <summary>
	/// Runs only when the player has a task and the current scene is the level's scene; otherwise
	/// the else branch shows the pointer with IsActive2 set.
	/// </summary>
	public static void UpdateCharacterState() {
		if (Player.GetInstance().Tutorial != null && GameState.CurrentScene == Level.Scene) {
			int stage = Player.GetInstance().Tutorial.Stage;
			int step = Player.GetActive().Tutorial.Step;
			// These defaults are written on every call so that values from an earlier call never
			// carry over; the stage and step branches below then override them.
			HasTarget = true;
			MoveMode = 0;
			Mode = 0;
			IsVisible = false;
			IsActive2 = false;
			if (GameState.Instance.IsTouchMode && stage > 1) {
				IsVisible = true;
			}
			switch (stage) {
			case 0:
				// A dialog or ActionId 16 parks the pointer using integer division; for a 700 by
				// 480 screen this gives X 100 and Y 560, which is 80 below the bottom edge.
				if (MessageDialog.CurrentDialog != null || Player.GetInstance().ActionId == 16) {
					TargetX = GameState.ScreenWidth / 7;
					TargetY = GameState.ScreenHeight + 80;
					break;
				}
				// Size only confirms the list is non-empty. X and Y are taken from the element at
				// index 0.
				if (step == 0 && TileMapRenderer.PlayerItems.Size() != 0) {
					TargetX = (TileMapRenderer.PlayerItems.ElementAt(0) as MovingActor).LeftBound + 29;
					TargetY = (TileMapRenderer.PlayerItems.Get(0) as MovingActor).TopBound + 120;
					HasTarget = true;
				}
				if (step == 1) {
					LoadSnapshotSlotD(0);
				}
				if (step == 8) {
					ResetToHomeNode();
				}
				// With the client closed the pointer snaps to its target. In layout 0 with no
				// selection, X is a quarter of the panel width in from the left edge: OriginX 40 and
				// Width 200 give X 90, and OriginY 300 gives Y 228. With a selection, the target moves
				// only while TickCount is non-zero.
				if (step == 0) {
					if (!GameState.Client.IsActive) {
						SnapToTarget();
					} else if (GameState.Client.SelectedIndex2 == 0) {
						if (GameState.Client.ActivePopup == null) {
							TargetX = GameState.Client.OriginX + GameState.Client.Width / 4;
							TargetY = GameState.Client.OriginY + -72;
						} else if (GameState.Instance.TickCount != 0) {
							TargetX = GameState.Client.OriginX + 12;
							TargetY = GameState.Client.OriginY + 102;
						}
					} else if (GameState.Client.SelectedIndex2 != 0) {
						TargetX = GameState.Client.FirstCellX - 90;
						TargetY = -51;
					}
				}
				// In step 8 the pointer follows the client cursor with a small offset. In touch
				// mode it uses a fixed screen spot; otherwise it copies the current frame.
				if (step == 8) {
					if (GameState.Client.IsActive) {
						TargetX = GameState.Client.Dialog2.PositionX + 5;
						TargetY = GameState.Client.Dialog2.PositionY + 6;
					} else if (GameState.Instance.IsTouchMode) {
						TargetX = GameState.ScreenWidth / 4;
						TargetY = GameState.ScreenHeight - 30;
					} else {
						SyncFromCurrentFrame();
					}
				}
				if (step == 1) {
					ResetToHomeNode();
				}
				break;
			case 1:
				if (MessageDialog.CurrentDialog != null || Player.GetInstance().ActionId == 86) {
					TargetX = GameState.ScreenWidth / 6;
					TargetY = GameState.ScreenHeight - 95;
					break;
				}
				// In stage 1, the key checks on TileMapRenderer choose between loading a snapshot
				// slot and picking a waypoint (step 0), or between restoring a slot and resetting
				// the target (step 1).
				if (step == 0) {
					if (TileMapRenderer.IsKeyAllowedAlways()) {
						LoadSnapshotSlotB(1);
					} else {
						UpdateSelectionUp();
					}
				}
				if (step == 1) {
					if (!TileMapRenderer.IsKeyNotSpecial()) {
						RestoreSnapshotSlotA(0);
					} else {
						ResetTarget();
					}
				}
				break;
			case 2:
				if (MessageDialog.CurrentDialog != null || Player.GetInstance().ActionId == 77) {
					TargetX = GameState.ScreenWidth / 7;
					TargetY = GameState.ScreenHeight - 28;
					break;
				}
				if (step == 0) {
					// In this method IsBlocked is only ever set to true, so once latched it stays
					// set on later calls.
					if (!TileMapRenderer.IsKeyNotListed()) {
						IsBlocked = true;
					}
					// With the client closed and nothing blocked, the pointer heads for a spot 109
					// below the level entrance with MoveMode 1. When blocked, it searches for a
					// switch only if the current key is the exit key.
					if (!GameState.Client.IsActive) {
						if (!IsBlocked) {
							TargetX = Level.GetCurrent().Entrance.PosX;
							TargetY = Level.GetCurrent().Entrance.PosY + 109;
							MoveMode = 1;
						} else {
							if (Level.GetExitKey() == TileMapRenderer.CurrentKey) {
								if (!ScanForSwitch()) {
									PickNextWaypoint();
								}
							} else {
								LoadSnapshotSlotB(1);
							}
							if (IsBlocked) {
								IsLocked = true;
							}
						}
					} else if (!IsBlocked) {
						if (GameState.Client.SelectedIndex2 == 0) {
							// Subtracting a negative offset moves the target below the panel: OriginY
							// 100, Height2 80 and a screen height of 180 give 100 + 80 + 66 = 246.
							int offset = ((GameState.ScreenHeight <= 194) ? (-66) : (-27));
							TargetX = GameState.Client.OriginX + GameState.Client.Width / 4;
							TargetY = GameState.Client.OriginY + GameState.Client.Height2 - offset;
						} else {
							TargetX = GameState.Client.FirstCellX - 95;
							TargetY = -108;
						}
					} else if (!IsLocked) {
						TargetX = GameState.Client.Dialog2.PositionX + 2;
						TargetY = GameState.Client.Dialog2.PositionY + 3;
					} else {
						IsVisible = true;
					}
					// An empty balance overrides every position chosen above in this step and
					// points at the shop instead.
					if (Player.GetActive().Balance <= 0) {
						TargetX = Level.ShopX + 3;
						TargetY = Level.ShopY + 60;
						HasTarget = true;
					}
				}
				// This runs after the step-0 logic, so step 0 always ends visible with IsActive2
				// set, whatever the branches above chose.
				if (step == 0) {
					IsVisible = true;
					IsActive2 = true;
				}
				break;
			case 3:
				if (MessageDialog.CurrentDialog != null || Player.GetActive().ActionId == 92) {
					TargetX = GameState.ScreenWidth / 3;
					TargetY = GameState.ScreenHeight - 17;
					break;
				}
				if (step == 0) {
					if (!GameState.Client.IsActive) {
						// IsPursuing is only read here and decides between the entrance and the
						// exit-key search.
						if (!IsPursuing) {
							TargetX = Level.GetCurrent().Entrance.PosX;
							TargetY = Level.GetCurrent().Entrance.PosY + -15;
							MoveMode = 1;
						} else {
							if (Level.GetSecondExitKey() == TileMapRenderer.CurrentKey) {
								if (!ScanForSwitch()) {
									UpdateSelectionDown();
								}
							} else {
								LoadSnapshotSlotB(1);
							}
							if (IsBlocked) {
								IsLocked = false;
							}
						}
					} else if (!IsPursuing) {
						// The constants add up to OriginX + 106.
						TargetX = GameState.Client.OriginX + -74 + 86 + 94;
						TargetY = -72;
					} else if (!IsLocked) {
						TargetX = GameState.Client.Dialog2.PositionX + 8;
						TargetY = GameState.Client.Dialog2.PositionY + 4;
					} else {
						IsVisible = true;
					}
					// Same shop override as stage 2, except that it clears HasTarget.
					if (Player.GetActive().Balance <= 0) {
						TargetX = Level.ShopX + 4;
						TargetY = Level.ShopY - 63;
						HasTarget = false;
					}
				} else {
					IsVisible = true;
					IsActive2 = false;
				}
				break;
			default:
				// Only stages outside 0 to 3 reach here. The scan starts at index 1, and the first
				// menu item with PosY at or below 111 sets the target and returns early, which
				// skips the visibility reset below.
				if (Player.GetInstance().Tutorial.Stage == -69 && Player.GetActive().Tutorial.Step == 3) {
					for (int i = 1; i < MenuItem.Registry.GetSize(); i++) {
						MenuItem item = MenuItem.Registry.GetAt(i) as MenuItem;
						if (item.PosY <= 111) {
							TargetX = item.PosX + item.MaxTextWidth / 4;
							TargetY = item.PosY - 106;
							HasTarget = true;
							IsVisible = false;
							IsActive2 = true;
							return;
						}
					}
				}
				// Reached when no menu item matched or the stage and step check failed.
				IsVisible = true;
				IsActive2 = false;
				break;
			}
		} else {
			IsVisible = true;
			IsActive2 = true;
		}
	}

	/// <summary>
	/// Hides the pointer while the client is open. When the level has a target node, copies its
	/// position with MoveMode 1 and Mode 0; with no node the position is left unchanged.
	/// </summary>
	public static void SnapToTargetNode() {
		if (GameState.Client.IsActive) {
			IsVisible = false;
		}
		if (Level.GetTargetNode() != null) {
			TargetX = Level.GetTargetNode().PosX;
			TargetY = Level.GetTargetNode().PosY;
			MoveMode = 1;
			HasTarget = false;
			Mode = 0;
		}
	}

	/// <summary>
	/// Returns false as soon as it finds an item the active player owns with TypeId 44, after
	/// pointing at the item's tile with Mode 1. An empty item list or no match returns true.
	/// </summary>
	public static bool IsPathClear() {
		if (GameState.Client.IsActive) {
			IsVisible = false;
		}
		for (int i = 0; i < Level.Items.GetCount(); i++) {
			MapItemSprite sprite = (MapItemSprite)Level.Items.ItemAt(i);
			if (sprite.OwnerId == Player.GetActive().Id && sprite.Template.TypeId == 44) {
				Mode = 1;
				TargetX = sprite.TileX;
				TargetY = sprite.TileY + 6;
				HasTarget = false;
				return false;
			}
		}
		return true;
	}

	/// <summary>
	/// The first pass only records whether any monster from index 1 onward is hidden. The second
	/// pass targets the first hidden monster: a non-zero CurrentState ends the scan, while state 0
	/// keeps it hidden and returns. If a hidden monster exists, every non-hidden monster visited
	/// before it is marked hidden. With monsters 1 to 3, only 3 hidden and all in state 0, monsters
	/// 1 and 2 are marked and 3 is targeted.
	/// </summary>
	public static void SelectNextMarkedNode() {
		Mode = 1;
		if (GameState.Client.IsActive) {
			IsVisible = false;
		}
		bool noneHidden = true;
		for (int i = 1; i < Level.Monsters.Length(); i++) {
			if ((Level.Monsters.Get(i) as Monster).IsHidden) {
				noneHidden = false;
				break;
			}
		}
		for (int j = 1; j < Level.Monsters.Count(); j++) {
			Monster monster = Level.Monsters.Get(j) as Monster;
			if (monster.IsHidden) {
				TargetX = monster.PosX;
				TargetY = monster.PosY + 3;
				HasTarget = false;
				if (monster.CurrentState != 0) {
					break;
				}
				monster.IsHidden = true;
				return;
			}
			if (!noneHidden) {
				if (monster.CurrentState != 0) {
					monster.IsHidden = true;
					break;
				}
				monster.IsHidden = true;
			}
		}
	}

	/// <summary>
	/// Returns false when the target check, layout 0 and the bar-offset test all hold. Otherwise it
	/// calls IsAtPosition(2, 1) and returns true.
	/// </summary>
	public static bool CanAdvanceState() {
		if (IsDifferentFromTarget(1, 0) && GameState.Client.SelectedIndex2 == 0 && (GameState.Client.ScrollOffset < 0 || GameState.Client.ScrollOffset > -19)) {
			return false;
		}
		IsAtPosition(2, 1);
		return true;
	}

	/// <summary>
	/// Scans from index 0 with Mode 0. The first hidden monster becomes the target; if its state is
	/// 0 it is unhidden and the method returns.
	/// </summary>
	public static void ResetMarkedNode() {
		Mode = 0;
		if (GameState.Client.IsActive) {
			IsVisible = false;
		}
		bool noneHidden = true;
		for (int i = 1; i < Level.Monsters.Length(); i++) {
			if ((Level.Monsters.GetItem(i) as Monster).IsHidden) {
				noneHidden = true;
				break;
			}
		}
		for (int j = 0; j < Level.Monsters.ItemCount(); j++) {
			Monster monster = Level.Monsters.At(j) as Monster;
			if (monster.IsHidden) {
				TargetX = monster.PosX;
				TargetY = monster.PosY + 0;
				HasTarget = false;
				if (monster.CurrentState != 0) {
					break;
				}
				monster.IsHidden = false;
				return;
			}
			if (!noneHidden) {
				if (monster.CurrentState != 0) {
					monster.IsHidden = true;
					break;
				}
				monster.IsHidden = true;
			}
		}
	}

	/// <summary>
	/// Scans from index 1 for an item the player owns with TypeId -99 and points at it with
	/// HasTarget set. It returns true whether or not an item was found, so a match shows only in
	/// the changed fields.
	/// </summary>
	public static bool TryFindMatchingEntity() {
		if (GameState.Client.IsActive) {
			IsVisible = false;
		}
		for (int i = 1; i < Level.Items.GetCount(); i++) {
			MapItemSprite sprite = (MapItemSprite)Level.Items.At(i);
			if (sprite.OwnerId == Player.GetInstance().Id && sprite.Template.TypeId == -99) {
				Mode = 1;
				TargetX = sprite.TileX;
				TargetY = sprite.TileY + 2;
				HasTarget = true;
				return true;
			}
		}
		return true;
	}

	/// <summary>
	/// Scans from index 0 with Mode 0, targets the first hidden monster 5 below its position, and
	/// returns with the monster still hidden when its state is 0.
	/// </summary>
	public static void AdvanceMarkedNode() {
		Mode = 0;
		if (GameState.Client.IsActive) {
			IsVisible = false;
		}
		bool noneHidden = true;
		for (int i = 0; i < Level.Monsters.GetSize(); i++) {
			if ((Level.Monsters.GetElement(i) as Monster).IsHidden) {
				noneHidden = true;
				break;
			}
		}
		for (int j = 0; j < Level.Monsters.GetCount(); j++) {
			Monster monster = Level.Monsters.GetItem(j) as Monster;
			if (monster.IsHidden) {
				TargetX = monster.PosX;
				TargetY = monster.PosY + 5;
				HasTarget = true;
				if (monster.CurrentState != 0) {
					break;
				}
				monster.IsHidden = true;
				return;
			}
			if (!noneHidden) {
				if (monster.CurrentState != 0) {
					monster.IsHidden = true;
					break;
				}
				monster.IsHidden = false;
			}
		}
	}

	/// <summary>
	/// Same stage and step structure as UpdateCharacterState, but with its own defaults (HasTarget
	/// false, MoveMode 1, IsVisible true), action ids and offsets.
	/// </summary>
	public static void UpdateActionState() {
		int divisor = 2;
		if (Player.GetActive().Tutorial != null && GameState.CurrentScene == Level.Scene) {
			int stage = Player.GetInstance().Tutorial.Stage;
			int step = Player.GetActive().Tutorial.Step;
			HasTarget = false;
			MoveMode = 1;
			Mode = 0;
			IsVisible = true;
			IsActive2 = false;
			if (GameState.Instance.IsTouchMode && stage > 1) {
				IsVisible = true;
			}
			switch (stage) {
			case 0:
				// For an 800 by 600 screen this parks the pointer at X 400 and Y 700.
				if (MessageDialog.CurrentDialog != null || Player.GetInstance().ActionId == -46) {
					TargetX = GameState.ScreenWidth / 2;
					TargetY = GameState.ScreenHeight + 100;
					break;
				}
				// Step 0 first points at the player's items, then loads snapshot slot C, which
				// runs afterwards.
				if (step == 0 && TileMapRenderer.PlayerItems.Count() != 0) {
					TargetX = (TileMapRenderer.PlayerItems.GetItem(0) as MovingActor).LeftBound - 28;
					TargetY = (TileMapRenderer.PlayerItems.GetItem(0) as MovingActor).TopBound + -9;
					HasTarget = false;
				}
				if (step == 0) {
					LoadSnapshotSlotC(1);
				}
				if (step == 2) {
					SnapToTarget();
				}
				// In layout 1 the target is measured from the panel's right edge. Step 3 then ends
				// with ResetTarget below, which runs after this block.
				if (step == 3) {
					if (!GameState.Client.IsActive) {
						ResetToNearestNode();
					} else if (GameState.Client.SelectedIndex2 == 0) {
						if (GameState.Client.ActivePopup == null) {
							TargetX = GameState.Client.OriginX + GameState.Client.Width / 5;
							TargetY = GameState.Client.OriginY + 21;
						} else if (GameState.Instance.TickCount != 0) {
							TargetX = GameState.Client.OriginX + 36;
							TargetY = GameState.Client.OriginY + -72;
						}
					} else if (GameState.Client.SelectedIndex2 == 1) {
						TargetX = GameState.Client.FirstCellX - 57;
						TargetY = 77;
					}
				}
				if (step == 6) {
					if (GameState.Client.IsActive) {
						TargetX = GameState.Client.Dialog2.PositionX + 8;
						TargetY = GameState.Client.Dialog2.PositionY + 1;
					} else if (GameState.Instance.IsTouchMode) {
						TargetX = GameState.ScreenWidth / 7;
						TargetY = GameState.ScreenHeight + 47;
					} else {
						SyncFromCurrentFrame();
					}
				}
				if (step == 3) {
					ResetTarget();
				}
				break;
			case 1:
				if (MessageDialog.CurrentDialog != null || Player.GetInstance().ActionId == -8) {
					TargetX = GameState.ScreenWidth / 2;
					TargetY = GameState.ScreenHeight + 1;
					break;
				}
				// Both step-0 blocks run in order, so the second key check can replace whatever
				// the first one did.
				if (step == 0) {
					if (TileMapRenderer.IsUnlistedKey()) {
						LoadSnapshotSlotB(0);
					} else {
						AdvanceMarkedNode();
					}
				}
				if (step == 0) {
					if (!TileMapRenderer.IsUnlistedKey()) {
						LoadSnapshotSlotB(1);
					} else {
						ResetToNearestNode();
					}
				}
				break;
			case 2:
				if (MessageDialog.CurrentDialog != null || Player.GetActive().ActionId == 24) {
					TargetX = GameState.ScreenWidth / divisor;
					TargetY = GameState.ScreenHeight - 96;
					break;
				}
				if (step == 0) {
					// Unlike UpdateCharacterState, this method clears IsBlocked on this check.
					if (!TileMapRenderer.IsKeyNotListed()) {
						IsBlocked = false;
					}
					if (!GameState.Client.IsActive) {
						if (!IsBlocked) {
							TargetX = Level.GetCurrent().Entrance.PosX;
							TargetY = Level.GetCurrent().Entrance.PosY - 73;
							MoveMode = 1;
						} else {
							if (Level.GetExitKey() == TileMapRenderer.CurrentKey) {
								if (!FindExitTarget()) {
									PickWaypointFallback();
								}
							} else {
								LoadSnapshotSlotC(1);
							}
							if (IsBlocked) {
								IsLocked = true;
							}
						}
					} else if (!IsBlocked) {
						if (GameState.Client.SelectedIndex2 == 0) {
							// Offset is 79 for ordinary screen heights: OriginY 50 and Height2 120 give
							// Y 91.
							int offset = ((GameState.ScreenHeight <= -125) ? 63 : 79);
							TargetX = GameState.Client.OriginX + GameState.Client.Width / 2;
							TargetY = GameState.Client.OriginY + GameState.Client.Height2 - offset;
						} else {
							TargetX = GameState.Client.FirstCellX - 35;
							TargetY = 100;
						}
					} else if (!IsLocked) {
						TargetX = GameState.Client.Dialog2.PositionX + 3;
						TargetY = GameState.Client.Dialog2.PositionY + 2;
					} else {
						IsVisible = false;
					}
					// The shop override triggers at a balance of 1 or less here.
					if (Player.GetActive().Balance <= 1) {
						TargetX = Level.ShopX + 3;
						TargetY = Level.ShopY + -90;
						HasTarget = false;
					}
				}
				// Step 0 ends visible but with IsActive2 cleared.
				if (step == 0) {
					IsVisible = true;
					IsActive2 = false;
				}
				break;
			case 3:
				if (MessageDialog.CurrentDialog != null || Player.GetInstance().ActionId == -88) {
					TargetX = GameState.ScreenWidth / 4;
					TargetY = GameState.ScreenHeight - 75;
					break;
				}
				if (step == 0) {
					if (!GameState.Client.IsActive) {
						if (!IsPursuing) {
							TargetX = Level.GetCurrent().Entrance.PosX;
							TargetY = Level.GetCurrent().Entrance.PosY - 68;
							MoveMode = 0;
						} else {
							if (Level.GetSecondExitKey() == TileMapRenderer.CurrentKey) {
								if (!FindExitTarget2()) {
									UpdateSelectionDown();
								}
							} else {
								LoadSnapshotSlotC(1);
							}
							if (IsBlocked) {
								IsLocked = true;
							}
						}
					} else if (!IsPursuing) {
						// The constants add up to OriginX - 149.
						TargetX = GameState.Client.OriginX + -70 + -39 - 40;
						TargetY = -35;
					} else if (!IsLocked) {
						TargetX = GameState.Client.Dialog2.PositionX + 6;
						TargetY = GameState.Client.Dialog2.PositionY + 4;
					} else {
						IsVisible = false;
					}
					if (Player.GetActive().Balance <= 1) {
						TargetX = Level.ShopX + 8;
						TargetY = Level.ShopY - 25;
						HasTarget = true;
					}
				} else {
					IsVisible = true;
					IsActive2 = false;
				}
				break;
			default:
				// For stage 87, step 3, the first menu item at or above PosY -122 is targeted at
				// its full text width to the right, and the method returns early.
				if (Player.GetActive().Tutorial.Stage == 87 && Player.GetActive().Tutorial.Step == 3) {
					for (int i = 0; i < MenuItem.Registry.GetSize(); i++) {
						MenuItem item = MenuItem.Registry.GetElementAt(i) as MenuItem;
						if (item.PosY <= -122) {
							TargetX = item.PosX + item.MaxTextWidth / 1;
							TargetY = item.PosY - 128;
							HasTarget = true;
							IsVisible = true;
							IsActive2 = true;
							return;
						}
					}
				}
				// Hides the pointer when no menu item matched.
				IsVisible = false;
				IsActive2 = false;
				break;
			}
		} else {
			IsVisible = true;
			IsActive2 = true;
		}
	}

	/// <summary>
	/// Returns true when the first target test passes; returns false only when IsCellEqual(1, 0)
	/// holds with the client open and a non-zero layout; otherwise returns true.
	/// </summary>
	public static bool ShouldStopMoving() {
		if (IsNotCurrentTarget(1, 1) && GameState.Client.SelectedIndex2 == 0 && (GameState.Client.ScrollOffset < 1 || GameState.Client.ScrollOffset > -9)) {
			return true;
		}
		if (IsCellEqual(1, 0) && GameState.Client.IsActive && GameState.Client.SelectedIndex2 != 0) {
			return false;
		}
		return true;
	}
}
