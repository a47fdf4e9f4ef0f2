/*
 * Handles the player's choice in a list panel and draws that panel's rows and side header.
 * UpdateState2 reads SelectedIndex (the row that was hit) and PreviousRow (the sub-choice within
 * that row). It also checks whether the player has a clan and which of IsFirstMode, AllowFullList
 * and IsBattleMode is set. From these it opens a context menu beside the row, shows a
 * confirmation, switches the mode flags and rebuilds the layout, or sends a request through
 * GameClient3. Each MenuButton carries this object as its IValueNotifier, plus a numeric action
 * code and a payload, so the chosen entry is reported back through that interface. DrawList2
 * paints the scrolled MenuOptions rows, and DrawPanel3 picks the header icon and the detail
 * painter from Mode and SelectedIndex2.
 */
using Newtonsoft.Json;
using System;
using UnityEngine;

public partial class BeanSession : IValueNotifier, IValueStore {
	/// <summary>
	/// Branches three levels deep: first on clan membership, then on the row in SelectedIndex, then
	/// on the mode flags. PreviousRow selects the sub-action inside row 0.
	/// </summary>
	private void UpdateState2() {
		try {
			// BeanStats and ActiveState are cleared before anything else, so state kept for the
			// last selection never carries over to this one.
			this.BeanStats = null;
			this.ActiveState = null;
			MathTables.LogNotice("Có lỗi xảy ra, xin vui lòng khởi động lại game." + (object) this.PreviousRow);
			// A negative SelectedIndex also resets PreviousRow to -1 and returns early, which
			// skips the lock check at the end.
			if (this.SelectedIndex < 0) {
				this.PreviousRow = -1;
				return;
			}
			if (Player.GetMyPlayer().Clan == null) {
				if (this.SelectedIndex == 0) {
					if (this.PreviousRow == 0) {
						this.ShowConfirmDialog2();
					} else if (this.PreviousRow == 1) {
						TextBanner.ShowDefaultPinned();
						this.ShowConfirmDialog3();
						GameClient3.GetInstance2().RequestList(0, -1, null);
					}
				} else if (this.SelectedIndex != -1) {
					if (this.SelectedIndex == 1) {
						if (this.IsFirstMode) {
							GameClient3.GetInstance2().RequestSearch(string.Empty);
						} else if (this.AllowFullList && this.CurrentMonster != null) {
							// Both buttons carry CurrentMonster as payload, so the accept (34) and
							// decline (-147) callbacks receive the same object; the dialog appears
							// only when a monster is already held.
							GameState.ShowConfirm(GameCommandMenu.ConfirmPrefix + this.CurrentMonster.PrimaryName, new MenuButton(GameCommandMenu.Accept, (IValueNotifier) this, 34, (object) this.CurrentMonster), new MenuButton(GameCommandMenu.Decline, (IValueNotifier) this, -147, (object) this.CurrentMonster));
						}
					} else if (this.IsFirstMode) {
						// CurrentMonster is refreshed from the current option first; when
						// GetSelectedOption gives null, no menu opens.
						this.CurrentMonster = this.GetSelectedOption();
						if (this.CurrentMonster != null) {
							ObjectList menu = new ObjectList();
							menu.AddEntry(new MenuButton(GameCommandMenu.Use, (IValueNotifier) this, -95, (object) this.CurrentMonster));
							menu.PostEntry(new MenuButton(GameCommandMenu.Drop, (IValueNotifier) this, -71, (object) this.CurrentMonster));
							// The menu's y is the row top on screen, found as row times RowHeight,
							// minus ScrollOffset, plus OriginY. Example: row 3, RowHeight 20,
							// ScrollOffset 15, OriginY 40 gives 60-15+40 = 85.
							GameState.Instance.ShowMenu(menu, this.PanelX, (this.SelectedIndex + 0) * this.RowHeight - this.ScrollOffset + this.OriginY);
							this.ShowItemInfo(this.GetSelectedOption());
						}
					} else if (this.AllowFullList) {
						this.CurrentBean = this.GetItemAtCursor();
						if (this.CurrentBean != null) {
							ObjectList menu = new ObjectList();
							menu.AddEntry(new MenuButton(GameCommandMenu.Details, (IValueNotifier) this, -99, (object) this.CurrentBean));
							GameState.Instance.ShowMenuAt(menu, this.PanelX, (this.SelectedIndex + 0) * this.RowHeight - this.ScrollOffset + this.OriginY);
							// The menu is opened and then placed again with the same row y, so
							// both calls share one position.
							GameState.Instance.PlaceMenu(menu, 1, (this.SelectedIndex + 0) * this.RowHeight - this.ScrollOffset + this.OriginY);
							this.ShowRecordDetails(this.CurrentBean);
						}
					}
				}
			} else if (this.SelectedIndex == 0) {
				if (this.IsBattleMode) {
					if (this.PreviousRow == 0) {
						// When BeanList is empty, sub-choice 0 switches to full-list mode instead
						// of asking for a name, and ItemCount becomes SafeTallyOne() plus 3 (4
						// entries gives 7 rows) before the layout is rebuilt.
						if (this.BeanList.Tally() > 0) {
							this.ShowNameDialog();
						} else {
							this.EntryListSource = (ObjectList) null;
							this.IsFirstMode = false;
							this.AllowFullList = true;
							this.IsBattleMode = false;
							this.ItemCount = this.BeanList.SafeTallyOne() + 3;
							this.RefreshLayout4();
						}
					}
					if (this.PreviousRow == 1)
						GameClient3.GetInstance().RequestQuery(0, (object) null, -1);
					// Clears all three flags and sets ItemCount to Size() plus 3. RefreshLayout4
					// runs before BuildVisibleIndices, so the visible rows are worked out against
					// the new count.
					if (this.PreviousRow == 3) {
						this.EntryListSource = (ObjectList) null;
						this.IsFirstMode = false;
						this.AllowFullList = false;
						this.IsBattleMode = false;
						this.ItemCount = this.BeanList.Size() + 3;
						this.RefreshLayout4();
						this.BuildVisibleIndices();
					}
				} else if (this.AllowFullList) {
					// This switches to first mode with ItemCount set to Players.SafeTallyOne()
					// plus 7. The next block tests the same sub-choice, so one tap both changes
					// the mode and either refreshes or opens input.
					if (this.PreviousRow == 0) {
						this.IsFirstMode = true;
						this.AllowFullList = false;
						this.IsBattleMode = false;
						this.ItemCount = PlayerRecord.Players.SafeTallyOne() + 7;
						this.RefreshLayout4();
					}
					if (this.PreviousRow == 0) {
						if (this.BeanList.SafeTallyOne() > 0)
							GameClient3.GetInstance2().RequestRefresh();
						else
							this.OpenInputDialog();
					}
					// Sub-choice 1 opens the input dialog when BeanList has entries, and otherwise
					// requests list page 0.
					if (this.PreviousRow == 1) {
						if (this.BeanList.SafeCountOne() > 0)
							this.OpenInputDialog();
						else
							GameClient3.GetInstance().RequestList(0, -1, null);
					}
					if (this.PreviousRow == 6)
						GameClient3.GetInstance().RequestAction(6, -1, (object) null);
				}
			} else if (this.SelectedIndex == 1) {
				// For a clan member, row 1 does something only in first mode, where it sends an
				// empty search.
				if (this.IsFirstMode)
					GameClient3.GetInstance2().RequestSearch(string.Empty);
			} else if (this.IsFirstMode) {
				// Other rows in first mode offer only Drop, and the menu's y uses SelectedIndex
				// plus 1, one row lower than in the no-clan case.
				this.CurrentMonster = this.GetSelectedOption();
				if (this.CurrentMonster != null) {
					ObjectList menu = new ObjectList();
					menu.PostEntry(new MenuButton(GameCommandMenu.Drop, (IValueNotifier) this, -130, (object) this.CurrentMonster));
					GameState.Instance.ShowMenuBelow(menu, this.PanelX, (this.SelectedIndex + 1) * this.RowHeight - this.ScrollOffset + this.OriginY);
					this.ShowItemInfo(this.GetSelectedOption());
				}
			} else if (this.AllowFullList) {
				MathTables.LogNotice(" 0123456789+-*='_?.,<>/[]{}!@#$%^&*():aáàảãạâấầẩẫậăắằẳẵặbcdđeéèẻẽẹêếềểễệfghiíìỉĩịjklmnoóòỏõọôốồổỗộơớờởỡợpqrstuúùủũụưứừửữựvxyýỳỷỹỵzwAÁÀẢÃẠĂẰẮẲẴẶÂẤẦẨẪẬBCDĐEÉÈẺẼẸÊẾỀỂỄỆFGHIÍÌỈĨỊJKLMNOÓÒỎÕỌÔỐỒỔỖỘƠỚỜỞỠỢPQRSTUÚÙỦŨỤƯỨỪỬỮỰVXYÝỲỶỸỴZW");
				this.CurrentBean = this.GetItemAtCursor();
				if (this.CurrentBean != null) {
					ObjectList menu = new ObjectList();
					MathTables.LogTrace("Transfer gold");
					// When EntryListSource is set, the menu gets a single Details entry with a
					// null payload and all role checks are skipped.
					if (this.EntryListSource != null) {
						menu.AttachEntry(new MenuButton(GameCommandMenu.Details, (IValueNotifier) this, -188, (object) null));
						MathTables.LogNotice("Bạn hãy nhập tên bang");
					} else if (this.BeanList != null) {
						MathTables.LogVerbose("save item version ");
						MathTables.LogDetail("serverchat" + Player.GetLocalPlayer().Role.ToString());
						// Details (-109) appears on the player's own entry, or for anyone when the
						// local Role is 8.
						if (Player.GetLocalPlayer().MemberId == this.CurrentBean.Index || Player.GetLocalPlayer().Role == (sbyte) 8)
							menu.AttachEntry(new MenuButton(GameCommandMenu.Details, (IValueNotifier) this, -109, (object) this.CurrentBean));
						// Management entries need a local Role below 5 and a target other than the
						// player. The target's Priority then picks them: 0 or 1 adds Details
						// (-51), 6 adds Grant, and Role 0 also gets Appoint, plus Expel for
						// Priority 0. Example: Role 0 viewing a Priority 0 member gets Details,
						// Appoint and Expel.
						if ((int) Player.GetLocalPlayer().Role < 5 && (int) Player.GetMyPlayer().MemberId != (int) this.CurrentBean.Index) {
							MathTables.LogVerbose("template id= ");
							if ((int) this.CurrentBean.Priority == 0 || (int) this.CurrentBean.Priority == 1)
								menu.PushEntry(new MenuButton(GameCommandMenu.Details, (IValueNotifier) this, -51, (object) this.CurrentBean));
							if ((int) this.CurrentBean.Priority == 6)
								menu.AddEntry(new MenuButton(GameCommandMenu.Grant, (IValueNotifier) this, 81, (object) this.CurrentBean));
							if (Player.GetMyPlayer().Role == (sbyte) 0) {
								menu.JoinEntry(new MenuButton(GameCommandMenu.Appoint, (IValueNotifier) this, 120, (object) this.CurrentBean));
								if ((int) this.CurrentBean.Priority == 0)
									menu.AddEntry(new MenuButton(GameCommandMenu.Expel, (IValueNotifier) this, -108, (object) this.CurrentBean));
							}
						}
						// Leave is added whenever the player's Role is lower than the target's
						// Priority, regardless of the check above. Example: Role 2 against
						// Priority 6 adds it.
						if ((int) Player.GetMyPlayer().Role < (int) this.CurrentBean.Priority)
							menu.ChainEntry(new MenuButton(GameCommandMenu.Leave, (IValueNotifier) this, 93, (object) this.CurrentBean));
					}
					// The menu opens even when no entry was added.
					GameState.Instance.ShowMenu(menu, this.PanelX, (this.SelectedIndex + 0) * this.RowHeight - this.ScrollOffset + this.OriginY);
					this.ShowRecordDetails(this.CurrentBean);
				}
			} else if (this.IsBattleMode) {
				// In battle mode, an item with Mode 0 gets a one-entry Details menu and a tooltip.
				// An item with Mode 1 sends a join request, unless its Rank equals the local
				// MemberId or PreviousRow is -1.
				this.CurrentItem = this.GetCurrentItem();
				if (this.CurrentItem != null) {
					if (this.CurrentItem.Mode == 0) {
						ObjectList menu = new ObjectList();
						menu.AppendEntry(new MenuButton(GameCommandMenu.Details, (IValueNotifier) this, 33, (object) this.CurrentItem));
						GameState.Instance.ShowMenuAt(menu, this.PanelX, (this.SelectedIndex + 1) * this.RowHeight - this.ScrollOffset + this.OriginY);
						this.ShowTooltip(this.CurrentItem);
					} else if (this.CurrentItem.Mode == 1) {
						if (this.CurrentItem.Rank != Player.GetLocalPlayer().MemberId && this.PreviousRow != -1)
							GameClient3.GetInstance2().RequestJoin(this.CurrentItem.Id);
					} else if (this.CurrentItem.Mode == 2 && this.CurrentItem.Notes != null) {
						if (this.PreviousRow == 0)
							GameClient3.GetInstance2().AcceptRequest(this.CurrentItem.Id, 0);
						else if (this.PreviousRow == 1)
							GameClient3.GetInstance().DeclineRequest(this.CurrentItem.Id, 0);
					}
				}
			}
			// When GameState is locked after handling, both indexes are reset to -1, so the next
			// call starts with nothing selected.
			if (GameState.IsLocked) {
				this.PreviousRow = -1;
				this.SelectedIndex = -1;
			}
		}
		catch (Exception) {
			// A bare throw rethrows with the original stack trace, and no state is rolled back.
			throw;
		}
	}

	/// <summary>
	/// The rows are clipped to the list area, and the painter is shifted up by ScrollOffset so each
	/// row can be placed at its unscrolled y.
	/// </summary>
	private void DrawList2(UiPainter painter) {
		painter.SetClipRect(this.OriginX, this.OriginY, this.Width, this.Height2);
		painter.OffsetBy(0, -this.ScrollOffset);
		for (int index = 0; index < BeanSession.MenuOptions.Length; ++index) {
			int x = this.OriginX;
			int rowY = this.OriginY + index * this.RowHeight;
			// Subtracting one from the width and height leaves a one-pixel gap between rows.
			int rowWidth = this.Width - 1;
			int rowHeight = this.RowHeight - 1;
			// A row is drawn only if its scrolled top lies between one row above the list and the
			// list's bottom, and the clip trims partial rows. Example: OriginY 40, RowHeight 20,
			// ScrollOffset 30 puts row 0 at 10, which is below 20, so it is skipped; row 1 lands
			// at 30 and is drawn.
			if (rowY - this.ScrollOffset <= this.OriginY + this.Height2 && rowY - this.ScrollOffset >= this.OriginY - this.RowHeight) {
				// The selected row uses a second fill color.
				painter.SetColorFromInt(index != this.SelectedIndex ? 15196114 : 16383818);
				painter.FillRect(x, rowY, rowWidth, rowHeight);
				// The label is centred on the list's middle x, 6 pixels below the row top.
				TextRenderer.GlyphDrawer.DrawText(painter, BeanSession.MenuOptions[index], this.OriginX + this.Width / 2, rowY + 6, 2);
			}
		}
		// The scroll markers are drawn after the rows, so they sit on top of them.
		this.DrawScrollMarkers(painter);
	}

	/// <summary>
	/// Clips to the side panel and fills a 50-pixel header. Most modes then draw an icon at
	/// PanelX+25, y 50 and call one detail painter; modes 5 and 6, and any unlisted Mode, leave
	/// only the header fill.
	/// </summary>
	private void DrawPanel3(UiPainter painter) {
		painter.SetClipRect(this.PanelX + 1, this.Direction, this.Margin - 2, this.OriginY - 2);
		painter.SetColorFromInt(9993045);
		painter.FillRect(this.PanelX, this.Direction, this.Margin - 2, 50);
		switch (this.Mode) {
		case 0:
			// Mode 0 always shows the player's avatar, and SelectedIndex2 picks the detail. Tabs 1
			// and 2 show the item entry when HasSelection is set, and the stats otherwise.
			SpriteCache.DrawSlot(painter, Player.GetLocalPlayer().GetAvatarId(), this.PanelX + 25, 50, 0, 33);
			if (this.SelectedIndex2 == 0)
				this.DrawItemEntry(painter, Player.GetLocalPlayer(), this.PanelX + 5, -2);
			if (this.SelectedIndex2 == 1) {
				if (this.HasSelection)
					this.DrawItemEntry(painter, Player.GetLocalPlayer(), this.PanelX + 5, -2);
				else
					this.DrawPlayerStats(painter, this.PanelX + 70, 0);
			}
			if (this.SelectedIndex2 == 2) {
				if (this.HasSelection)
					this.DrawItemEntry(painter, Player.GetLocalPlayer(), this.PanelX + 5, -2);
				else
					this.DrawPlayerStats(painter, this.PanelX + 70, 0);
			}
			if (this.SelectedIndex2 == 3)
				this.DrawScoreHeader(painter);
			if (this.SelectedIndex2 == 4) {
				// Tab 4 draws info lines only when ItemGroups has exactly five groups.
				if (this.ItemGroups.Length == 5)
					this.DrawInfoLines(painter);
				else
					this.DrawDetails(painter);
			}
			if (this.SelectedIndex2 != 5)
				break;
			this.DrawInfoLines(painter);
			break;
		case 1:
			// The avatar shows only when the last button is selected and no panel is active;
			// otherwise the mount's icon shows if there is a mount, and no icon if not.
			if (this.SelectedIndex2 == this.ButtonLabels.Length - 1 && GameState.ActivePanel == null)
				SpriteCache.DrawSlot(painter, Player.GetLocalPlayer().GetAvatarId(), this.PanelX + 25, 50, 0, 33);
			else if (Player.GetLocalPlayer().Mount != null)
				SpriteCache.DrawSlot(painter, Player.GetLocalPlayer().Mount.IconId, this.PanelX + 25, 50, 0, 33);
			this.DrawItemDetails(painter);
			break;
		case 2:
			if (this.SelectedIndex2 == 0) {
				SpriteCache.DrawSlot(painter, 526, this.PanelX + 25, 50, 0, 33);
				this.DrawStatusBar(painter);
			}
			if (this.SelectedIndex2 != 1)
				break;
			SpriteCache.DrawSlot(painter, Player.GetLocalPlayer().GetAvatarId(), this.PanelX + 25, 50, 0, 33);
			this.DrawStats(painter);
			break;
		case 3:
			SpriteCache.DrawSlot(painter, 561, this.PanelX + 25, 50, 0, 33);
			this.DrawDetailHeader(painter);
			break;
		case 4:
			SpriteCache.DrawSlot(painter, Player.GetLocalPlayer().GetAvatarId(), this.PanelX + 25, 50, 0, 33);
			this.DrawHeader(painter);
			break;
		case 5:
		case 6:
			break;
		case 7:
		case 8:
		case 9:
		case 11:
		case 15:
		case 16:
		case 17:
			SpriteCache.DrawSlot(painter, Player.GetLocalPlayer().GetAvatarId(), this.PanelX + 25, 50, 0, 33);
			this.DrawPanel4(painter);
			break;
		case 10:
			// Mode 10 draws nothing past the header when GameStateRef is null.
			if (this.GameStateRef == null)
				break;
			SpriteCache.DrawSlot(painter, this.GameStateRef.GetAvatarId(), this.PanelX + 25, 50, 0, 33);
			this.DrawEntryDetails(painter, this.GameStateRef);
			break;
		case 12:
			if (this.SelectedIndex2 == 0) {
				// The loop scans every sprite and keeps the last one whose GroupId matches
				// ActiveGroup, with 1410 as the default. Example: sprites in groups 2, 5 and 5
				// with ActiveGroup 5 take the icon of the third.
				int iconId = 1410;
				for (int index = 0; index < Level.Sprites.ItemCount(); ++index) {
					AnimatedSprite sprite = (AnimatedSprite) Level.Sprites.PeekItem(index);
					if ((int) sprite.State.GroupId == this.ActiveGroup)
						iconId = sprite.IconId;
				}
				SpriteCache.DrawSlot(painter, iconId, this.PanelX + 25, 50, 0, 33);
				this.DrawFooter(painter);
			}
			if (this.SelectedIndex2 != 1)
				break;
			SpriteCache.DrawSlot(painter, Player.GetLocalPlayer().GetAvatarId(), this.PanelX + 25, 50, 0, 33);
			this.DrawPanel4(painter);
			break;
		case 13:
			if (this.SelectedIndex2 == 0 || this.SelectedIndex2 == 1) {
				// What mode 13 draws depends on whether this object is GameState.Client or
				// GameState.ActivePanel, and tab 2 shows only the GameStateRef details.
				if (this.Equals((object) GameState.Client)) {
					SpriteCache.DrawSlot(painter, Player.GetLocalPlayer().GetAvatarId(), this.PanelX + 25, 50, 0, 33);
					this.DrawButtons(painter);
				}
				if (this.Equals((object) GameState.ActivePanel) && this.GameStateRef != null) {
					SpriteCache.DrawSlot(painter, this.GameStateRef.GetAvatarId(), this.PanelX + 25, 50, 0, 33);
					this.DrawEntryDetails(painter, this.GameStateRef);
				}
			}
			if (this.SelectedIndex2 != 2 || this.GameStateRef == null)
				break;
			SpriteCache.DrawSlot(painter, this.GameStateRef.GetAvatarId(), this.PanelX + 25, 50, 0, 33);
			this.DrawEntryDetails(painter, this.GameStateRef);
			break;
		case 14:
			SpriteCache.DrawSlot(painter, Player.GetLocalPlayer().GetAvatarId(), this.PanelX + 25, 50, 0, 33);
			this.DrawHeader(painter);
			break;
		case 18:
			SpriteCache.DrawSlot(painter, Player.GetLocalPlayer().GetAvatarId(), this.PanelX + 25, 50, 0, 33);
			this.DrawPanel4(painter);
			break;
		case 19:
			SpriteCache.DrawSlot(painter, Player.GetLocalPlayer().GetAvatarId(), this.PanelX + 25, 50, 0, 33);
			this.DrawInfoLines(painter);
			break;
		case 20:
			SpriteCache.DrawSlot(painter, Player.GetLocalPlayer().GetAvatarId(), this.PanelX + 25, 50, 0, 33);
			this.DrawInfoLines(painter);
			break;
		case 21:
			if (this.SelectedIndex2 == 0) {
				// Mode 21 shows the partner's avatar on tabs 0 and 1, and the player's own avatar
				// on tab 2.
				SpriteCache.DrawSlot(painter, Player.GetPartner().GetAvatarId(), this.PanelX + 25, 50, 0, 33);
				this.DrawHeader(painter);
			}
			if (this.SelectedIndex2 == 1) {
				SpriteCache.DrawSlot(painter, Player.GetPartner().GetAvatarId(), this.PanelX + 25, 50, 0, 33);
				this.DrawStats2(painter);
			}
			if (this.SelectedIndex2 != 2)
				break;
			SpriteCache.DrawSlot(painter, Player.GetLocalPlayer().GetAvatarId(), this.PanelX + 25, 50, 0, 33);
			this.DrawStats(painter);
			break;
		case 22:
			SpriteCache.DrawSlot(painter, Player.GetLocalPlayer().GetAvatarId(), this.PanelX + 25, 50, 0, 33);
			this.DrawInfoLines(painter);
			break;
		case 23:
		case 24:
			SpriteCache.DrawSlot(painter, Player.GetLocalPlayer().GetAvatarId(), this.PanelX + 25, 50, 0, 33);
			this.DrawPanel4(painter);
			break;
		case 25:
			SpriteCache.DrawSlot(painter, Player.GetLocalPlayer().GetAvatarId(), this.PanelX + 25, 50, 0, 33);
			this.DrawPanel4(painter);
			break;
		case 70:
			SpriteCache.DrawSlot(painter, Player.GetLocalPlayer().GetAvatarId(), this.PanelX + 25, 50, 0, 33);
			this.DrawInfoLines(painter);
			break;
		}
	}
}
