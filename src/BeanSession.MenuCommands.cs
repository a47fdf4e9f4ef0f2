public partial class BeanSession : IValueNotifier, IValueStore
{
	/// <summary>
	/// Runs the one action that matches commandId. Each branch casts data to the type that command
	/// expects, so a mismatched object throws InvalidCastException. Only 2010, 4000 and 4001 check
	/// data for null. The branches are separate if statements rather than an else chain, but since
	/// every id is distinct, at most one of them runs. The returns inside 6000 and 7000 leave the
	/// whole method.
	/// </summary>
	public void Notify(int commandId, object data)
	{
		if (commandId == 12751)
		{
			UnityEngine.Debug.Log(data);
			// Logs the payload and asks the server for a refresh. Nothing here reads data beyond
			// logging it.
			GameClient3.GetInstance().SendRefresh();
		}
		if (commandId == 9999)
		{
			ImageInfo imageInfo = (ImageInfo)data;
			// Only the Width of the ImageInfo is sent. Its other fields are ignored here.
			GameClient3.GetInstance().RequestImage(imageInfo.Width);
		}
		if (commandId == 170391)
		{
			// Clears every saved file first and then writes levelScreenKN back. If the order were
			// reversed, the clear would erase the value just written.
			SaveStorage.ClearAllRmsFiles();
			// Stores 1 when UiPainter.Scale is above 1 and 0 otherwise, so a scale of 2 saves 1
			// and a scale of 1 saves 0.
			if (UiPainter.Scale > 1)
			{
				SaveStorage.WriteByteDirect("levelScreenKN", 1);
			}
			else
			{
				SaveStorage.WriteByteDirect("levelScreenKN", 0);
			}
			GameClient.Instance.HandleClientSixExit();
		}
		if (commandId == 6001)
		{
			ItemInstance item = (ItemInstance)data;
			// Clearing IsBound before removal keeps the flag in step with the item's membership in
			// Dialogs.
			item.IsBound = false;
			GameState.Client.Dialogs.RemoveElement(item);
			// The layout is rebuilt only when SelectedIndex2 is 0. Under any other value the list
			// changes without a redraw.
			if (GameState.Client.SelectedIndex2 == 0)
			{
				GameState.Client.UpdateLayout2();
			}
		}
		if (commandId == 6000)
		{
			ItemInstance item = (ItemInstance)data;
			// Duplicates are detected by Template.Id, not by reference. A second item with the
			// same template shows TextAlreadyAdded, returns, and leaves IsBound unchanged.
			for (int i = 0; i < GameState.Client.Dialogs.Size(); i++)
			{
				if (((ItemInstance)GameState.Client.Dialogs.ElementAt(i)).Template.Id == item.Template.Id)
				{
					GameState.ShowMessage(GameCommandMenu.TextAlreadyAdded);
					return;
				}
			}
			item.IsBound = true;
			GameState.Client.Dialogs.AddElement(item);
			if (GameState.Client.SelectedIndex2 == 0)
			{
				GameState.Client.UpdateLayout2();
			}
		}
		if (commandId == 7000)
		{
			// While IsExpanded is true, nothing can be added, and the method returns before data
			// is even cast.
			if (IsExpanded)
			{
				GameState.ShowMessage(GameCommandMenu.TextSlotLocked);
				return;
			}
			ItemInstance item = (ItemInstance)data;
			// FrontSlots entries are matched by SlotIndex. Two different items can share a
			// template but still not share a slot.
			for (int j = 0; j < GameState.Client.FrontSlots.Size(); j++)
			{
				if (((ItemInstance)GameState.Client.FrontSlots.ElementAt(j)).SlotIndex == item.SlotIndex)
				{
					GameState.ShowMessage(GameCommandMenu.TextAlreadyAdded);
					return;
				}
			}
			// Items above grade 1 stop here and go to ShowConfirmDialog instead of being added.
			// Grade 0 and grade 1 items continue.
			if (item.Grade > 1)
			{
				ShowConfirmDialog();
				return;
			}
			item.IsBound = true;
			// A new ItemInstance is put in FrontSlots instead of the original. It takes its
			// Template, Options, SlotIndex and Grade from the source item, and IsBound is set on the
			// source item only.
			ItemInstance slotItem = new ItemInstance();
			slotItem.Template = item.Template;
			slotItem.Options = item.Options;
			slotItem.SlotIndex = item.SlotIndex;
			slotItem.Grade = item.Grade;
			GameState.Client.FrontSlots.AddElement(slotItem);
			// The cast to sbyte wraps slot indexes above 127. For example, 130 becomes -126. The
			// other arguments are fixed at 2 and -1.
			GameClient3.GetInstance().SendSlotAction(2, -1, (sbyte)slotItem.SlotIndex, slotItem.Grade);
		}
		if (commandId == 7001)
		{
			ItemInstance item = (ItemInstance)data;
			item.IsBound = false;
			// Removal goes through RemoveElement with the object passed in data.
			GameState.Client.FrontSlots.RemoveElement(item);
			// This refresh depends on SelectedIndex2 being 1, while the Dialogs branches use 0. It
			// also passes true to UpdateLayout.
			if (GameState.Client.SelectedIndex2 == 1)
			{
				GameState.Client.UpdateLayout(true);
			}
			GameClient3.GetInstance().SendSlotAction(4, -1, (sbyte)item.SlotIndex, -1);
		}
		if (commandId == 7002)
		{
			// IsLoaded is set before the menu closes and the request goes out. UpdateScreen runs
			// last, so it sees the new flag.
			IsLoaded = true;
			GameState.HideMenu();
			GameClient3.GetInstance().SendSlotAction(7, -1, -1, -1);
			UpdateScreen();
		}
		if (commandId == 8000)
		{
			ShowRowDetails(data);
		}
		if (commandId == 8003)
		{
			TextElement element = (TextElement)data;
			// 8003, 8002 and 8004 each read only the target's CharId from the TextElement's
			// Effect. They differ in the action code or the request method.
			GameClient3.GetInstance().SendPlayerAction(1, element.Effect.CharId);
		}
		if (commandId == 8002)
		{
			TextElement element = (TextElement)data;
			GameClient3.GetInstance().SendPlayerAction(2, element.Effect.CharId);
		}
		if (commandId == 8004)
		{
			TextElement element = (TextElement)data;
			GameClient3.GetInstance().SendPlayerRequest(element.Effect.CharId);
		}
		if (commandId == 8001)
		{
			MathTables.LogStatus("chat player");
			TextElement element = (TextElement)data;
			// The ChatWindow is built once and then shared with 10012 and 10013. Its Listener is
			// set only at creation, so the branch that creates it first decides the Listener.
			if (Dialog == null)
			{
				Dialog = new ChatWindow();
				// The input box sits 35 pixels above the bottom edge plus the panel input box
				// height. With ScreenHeight 720 and Height 40, PosY is 645.
				Dialog.InputBox.PosY = GameState.ScreenHeight - 35 - ChatWindow.GetPanelInstance().InputBox.Height;
				Dialog.BuildLayout();
				Dialog.Listener = GameState.Client;
			}
			Dialog.TitlePrefix = GameCommandMenu.TextChatTitle;
			// The hint joins TextChatWith, a space and the target's CharName.
			Dialog.InputBox.EmptyHint = GameCommandMenu.TextChatWith + " " + element.Effect.CharName;
			Dialog.ChannelName = string.Empty;
			Dialog.IsActive = true;
			Dialog.InputBox.IsActive = true;
			Dialog.InputBox.SetInputModeDefaultLength(TextInputField.ModeText);
			// On Windows Phone the title is copied into Placeholder. Every platform other than PC
			// also gets a chat preview opened with this session.
			if (Main.isWindowsPhone)
			{
				Dialog.InputBox.Placeholder = Dialog.TitlePrefix;
			}
			if (!Main.isPC)
			{
				Dialog.ShowChatPreview(this, string.Empty);
			}
		}
		if (commandId == 1000)
		{
			// ComputeItemIndex uses only the selection and the page. The branches that call
			// ComputeSlotIndex also pass an item array.
			GameClient3.GetInstance().RequestItemInfo(ModeIdle, (sbyte)ComputeItemIndex(SelectedIndex, CurrentPage), isBonus: false);
		}
		if (commandId == 1001)
		{
			// The slot index comes past the current player's EquippedItems and is cast to sbyte before
			// it is sent with ModeMoveUp.
			sbyte itemType = (sbyte)ComputeSlotIndex(SelectedIndex, CurrentPage, Player.GetCurrent().EquippedItems);
			GameClient3.GetInstance().RequestItemInfo(ModeMoveUp, itemType, isBonus: false);
		}
		if (commandId == 1003)
		{
			UpdateScreen();
		}
		if (commandId == 1002)
		{
			GameClient3.GetInstance().RequestItemInfo(ModeSelect, (sbyte)ComputeItemIndex(SelectedIndex, CurrentPage), isBonus: false);
		}
		if (commandId == 2011)
		{
			GameClient3.GetInstance().SendUseItem(1, 2, (sbyte)ComputeItemIndex(SelectedIndex, CurrentPage), -1, false);
		}
		if (commandId == 2010)
		{
			GameClient3.GetInstance().SendUseItem(0, 2, (sbyte)ComputeItemIndex(SelectedIndex, CurrentPage), -1, false);
			ItemInstance item = (ItemInstance)data;
			// data may be null here. The extra UpdateScreen runs only for template ids 193 and
			// 194.
			if (item != null && (item.Template.Id == 193 || item.Template.Id == 194))
			{
				GameState.Client.UpdateScreen();
			}
		}
		if (commandId == 2000)
		{
			ItemInstance[] bagItems = Player.GetCurrent().EquippedItems;
			// The bag-based index is always computed first. If HasSelection is true, it is then
			// replaced by SelectedItem.SlotIndex.
			sbyte itemType2 = (sbyte)ComputeSlotIndex(SelectedIndex, CurrentPage, bagItems);
			if (HasSelection)
			{
				itemType2 = (sbyte)SelectedItem.SlotIndex;
			}
			GameClient3.GetInstance().RequestItemInfo(ModePause, itemType2, isBonus: false);
		}
		if (commandId == 25102003)
		{
			// Same as 2000, but the index is taken from BonusItems and the request is flagged
			// isBonus.
			ItemInstance[] bonusItems = Player.GetCurrent().BonusItems;
			sbyte itemType3 = (sbyte)ComputeSlotIndex(SelectedIndex, CurrentPage, bonusItems);
			if (HasSelection)
			{
				itemType3 = (sbyte)SelectedItem.SlotIndex;
			}
			GameClient3.GetInstance().RequestItemInfo(ModePause, itemType3, isBonus: true);
		}
		if (commandId == 2001)
		{
			MathTables.LogStatus("use item");
			ItemInstance item = (ItemInstance)data;
			// IsCardAvailable chooses both the index method and the category. True gives
			// ComputeItemIndex with category 0, and false gives ComputeSlotIndex past EquippedItems
			// with category 1.
			bool isHeroItem = IsCardAvailable(SelectedIndex, CurrentPage, Player.GetCurrent().EquippedItems);
			sbyte indexItem = 0;
			indexItem = ((!isHeroItem) ? ((sbyte)ComputeSlotIndex(SelectedIndex, CurrentPage, Player.GetCurrent().EquippedItems)) : ((sbyte)ComputeItemIndex(SelectedIndex, CurrentPage)));
			// With a selection, the category comes from CurrentPage instead: page 0 sends 0 and
			// any other page sends 1.
			if (HasSelection)
			{
				indexItem = (sbyte)SelectedItem.SlotIndex;
				sbyte category = 0;
				if (CurrentPage != 0)
				{
					category = 1;
				}
				GameClient3.GetInstance().SendUseItem(0, category, indexItem, -1, false);
			}
			else
			{
				GameClient3.GetInstance().SendUseItem(0, (sbyte)(isHeroItem ? 0 : 1), indexItem, -1, false);
			}
			// item is dereferenced without a null check. Template ids 193 and 194 cause a full
			// screen update after the use request.
			if (item.Template.Id == 193 || item.Template.Id == 194)
			{
				GameState.Client.UpdateScreen();
			}
		}
		if (commandId == 2002)
		{
			// With a selection, HoldCounter is sent as the index instead of a computed one, again
			// cast to sbyte.
			if (HasSelection)
			{
				GameClient3.GetInstance().RequestItemInfo(ModeBonus, (sbyte)HoldCounter, isBonus: false);
			}
			else
			{
				GameClient3.GetInstance().RequestItemInfo(ModeBonus, (sbyte)ComputeItemIndex(SelectedIndex, CurrentPage), isBonus: false);
			}
		}
		if (commandId == 25102004)
		{
			if (HasSelection)
			{
				GameClient3.GetInstance().RequestItemInfo(ModeBonus, (sbyte)HoldCounter, isBonus: true);
			}
			else
			{
				GameClient3.GetInstance().RequestItemInfo(ModeBonus, (sbyte)ComputeItemIndex(SelectedIndex, CurrentPage), isBonus: true);
			}
		}
		if (commandId == 2003)
		{
			MathTables.LogStatus("remove item");
			// Picks the index and category the same way as 2001 without a selection, but sends
			// action 1 instead of 0.
			bool isHeroItem2 = IsCardAvailable(SelectedIndex, CurrentPage, Player.GetCurrent().EquippedItems);
			sbyte indexItem2 = 0;
			indexItem2 = ((!isHeroItem2) ? ((sbyte)ComputeSlotIndex(SelectedIndex, CurrentPage, Player.GetCurrent().EquippedItems)) : ((sbyte)ComputeItemIndex(SelectedIndex, CurrentPage)));
			GameClient3.GetInstance().SendUseItem(1, (sbyte)(isHeroItem2 ? 0 : 1), indexItem2, -1, false);
		}
		if (commandId == 2004)
		{
			GameState.HideMenu();
			ServerConfig config = (ServerConfig)data;
			// FirstValue becomes the category and Id becomes the index, both cast to sbyte.
			sbyte firstValue = (sbyte)config.FirstValue;
			sbyte itemId = (sbyte)config.Id;
			// A non-zero SecondValue sends action 2, and zero sends action 3.
			GameClient3.GetInstance().SendUseItem((sbyte)((config.SecondValue != 0) ? 2 : 3), firstValue, itemId, -1, false);
		}
		if (commandId == 2005)
		{
			sbyte itemType4 = (sbyte)ComputeSlotIndex(SelectedIndex, CurrentPage, Player.GetCurrent().EquippedItems);
			// Uses the bag slot index with ModeResult. Unlike 2000, there is no override from the
			// selection.
			GameClient3.GetInstance().RequestItemInfo(ModeResult, itemType4, isBonus: false);
		}
		if (commandId == 2006)
		{
			_ = Player.GetCompanion().BagItems;
			// SelectedIndex is sent directly as the index, without any page calculation.
			sbyte selected = (sbyte)SelectedIndex;
			GameClient3.GetInstance().RequestItemInfo(ModeClosing, selected, isBonus: false);
		}
		if (commandId == 30001)
		{
			MathTables.LogStatus("nhan do");
			// 30001, 30002 and 30003 send shop actions 0, 1 and 2 for SelectedIndex. In 3000 and
			// later, the item's Template.Id is sent instead.
			GameClient3.GetInstance().SendShopAction(0, SelectedIndex, 0);
		}
		if (commandId == 30002)
		{
			MathTables.LogStatus("xoa do");
			GameClient3.GetInstance().SendShopAction(1, SelectedIndex, 0);
		}
		if (commandId == 30003)
		{
			MathTables.LogStatus("nhan tat");
			GameClient3.GetInstance().SendShopAction(2, SelectedIndex, 0);
		}
		if (commandId == 3000)
		{
			MathTables.LogStatus("mua do");
			ItemInstance item = (ItemInstance)data;
			GameClient3.GetInstance().SendShopAction(0, item.Template.Id, 0);
		}
		if (commandId == 3001)
		{
			ItemInstance item = (ItemInstance)data;
			// The shop panel is closed before action 1 is sent for this template.
			GameState.ShopPanel.Close();
			GameClient3.GetInstance().SendShopAction(1, item.Template.Id, 0);
		}
		if (commandId == 3002)
		{
			GameState.HideMenu();
			bool isHeroItem3 = IsCardAvailable(SelectedIndex, CurrentPage, Player.GetCurrent().BagItems);
			sbyte indexItem3 = 0;
			// Uses the same index and category rule as 2001 without a selection, sent as sale
			// action 0.
			indexItem3 = ((!isHeroItem3) ? ((sbyte)ComputeSlotIndex(SelectedIndex, CurrentPage, Player.GetCurrent().BagItems)) : ((sbyte)ComputeItemIndex(SelectedIndex, CurrentPage)));
			GameClient3.GetInstance().SendSaleAction(0, (sbyte)(isHeroItem3 ? 0 : 1), indexItem3);
		}
		if (commandId == 3003)
		{
			GameState.HideMenu();
			ServerConfig config = (ServerConfig)data;
			// SecondValue is cast to sbyte and Id is narrowed to short. An Id above 32767 wraps to
			// a negative number.
			GameClient3.GetInstance().SendSaleAction(1, (sbyte)config.SecondValue, (short)config.Id);
		}
		if (commandId == 3004)
		{
			ItemInstance item = (ItemInstance)data;
			// 3004 and 3005 send the same shop action 3. The only difference is that 3005 writes a
			// log line.
			GameClient3.GetInstance().SendShopAction(3, item.Template.Id, 0);
		}
		if (commandId == 3005)
		{
			MathTables.LogStatus("mua do");
			ItemInstance item = (ItemInstance)data;
			GameClient3.GetInstance().SendShopAction(3, item.Template.Id, 0);
		}
		if (commandId == 4000)
		{
			ClientOptions options = (ClientOptions)data;
			// A null options object makes the command do nothing.
			if (options != null)
			{
				GameState.HideMenu();
				GameClient3.GetInstance().SendOptionRequest(2, null, options.PrimaryLimit);
			}
		}
		if (commandId == 4001)
		{
			ClientOptions options = (ClientOptions)data;
			if (options != null)
			{
				// A pinned banner and the TextPleaseWait subtitle are shown before the join
				// request, so the screen shows waiting until a reply arrives.
				TextBanner.ShowDefaultPinned();
				SubtitleText = GameCommandMenu.TextPleaseWait;
				GameClient3.GetInstance().SendOptionJoin(options.PrimaryLimit);
			}
		}
		if (commandId == 4005)
		{
			GameState.HideMenu();
		}
		if (commandId == 4007)
		{
			GameState.HideMenu();
		}
		if (commandId == 4006)
		{
			PlayerRecord record = (PlayerRecord)data;
			// Only the record's Id is sent.
			GameClient3.GetInstance().SendPlayerRecordRequest(record.Id);
		}
		if (commandId == 5001)
		{
			TextLookup lookup = (TextLookup)data;
			// 5001 to 5004 send the lookup Index with choices 0, 1, 2 and -1 respectively.
			GameClient3.GetInstance().SendTextChoice(lookup.Index, 0);
		}
		if (commandId == 5002)
		{
			TextLookup lookup = (TextLookup)data;
			GameClient3.GetInstance().SendTextChoice(lookup.Index, 1);
		}
		if (commandId == 5003)
		{
			TextLookup lookup = (TextLookup)data;
			GameClient3.GetInstance().SendTextChoice(lookup.Index, 2);
		}
		if (commandId == 5004)
		{
			TextLookup lookup = (TextLookup)data;
			GameClient3.GetInstance().SendTextChoice(lookup.Index, -1);
		}
		if (commandId == 9000)
		{
			// 9000, 9006 and 9007 differ only in the amount sent: 1, 10 and 100.
			GameClient3.GetInstance().SendAmountRequest(SelectedIndex, 1L);
			GameState.HideMenu();
			TextBanner.ShowDefaultPinned();
		}
		if (commandId == 9006)
		{
			GameClient3.GetInstance().SendAmountRequest(SelectedIndex, 10L);
			GameState.HideMenu();
			TextBanner.ShowDefaultPinned();
		}
		if (commandId == 9007)
		{
			GameClient3.GetInstance().SendAmountRequest(SelectedIndex, 100L);
			GameState.HideMenu();
			TextBanner.ShowDefaultPinned();
		}
		if (commandId == 9002)
		{
			BeanTreePanel panel = (BeanTreePanel)data;
			// When IsState4Alt2 is true, a fixed message is shown. Otherwise the text joins
			// TextTreePrefix, Anchor, TextTreeMiddle, Label and TextTreeSuffix in that order.
			if (panel.Context.IsState4Alt2())
			{
				GameState.ShowMessage(GameCommandMenu.TextTreeReady);
			}
			else
			{
				GameState.ShowMessage(GameCommandMenu.TextTreePrefix + panel.Anchor.ToString() + GameCommandMenu.TextTreeMiddle + panel.Label + GameCommandMenu.TextTreeSuffix);
			}
		}
		if (commandId == 9003)
		{
			// The touch version of the detail view is used only on touch screens that are not PC.
			// Every other case gets ShowDetail.
			if (GameState.IsTouchScreen && !Main.isPC)
			{
				Level.GetInstance().ShowTouchDetail((StateChecker)data);
			}
			else
			{
				Level.GetInstance().ShowDetail((StateChecker)data);
			}
		}
		if (commandId == 9004)
		{
			BeanTreePanel panel = (BeanTreePanel)data;
			if (panel.Context.IsState4Alt2())
			{
				GameState.ShowMessage(GameCommandMenu.TextTreeReady2);
			}
			else
			{
				GameState.ShowMessage(GameCommandMenu.TextTreePrefix + panel.Anchor.ToString() + GameCommandMenu.TextTreeMiddle + panel.Label + GameCommandMenu.TextTreeSuffix);
			}
		}
		if (commandId == 10000)
		{
			TextElement element = (TextElement)data;
			GameClient3.GetInstance().SendPlayerCommand(1, element.Effect.CharId);
			// The list is refreshed right after the request, without waiting for a reply.
			GameState.Client.RefreshList();
		}
		if (commandId == 10001)
		{
			TextElement element = (TextElement)data;
			GameClient3.GetInstance().SendPlayerCommand(2, element.Effect.CharId);
			TextBanner.ShowDefaultPinned();
		}
		if (commandId == 10012)
		{
			if (Dialog == null)
			{
				Dialog = new ChatWindow();
				Dialog.InputBox.PosY = GameState.ScreenHeight - 35 - ChatWindow.GetPanelInstance().InputBox.Height;
				Dialog.BuildLayout();
				// A new window listens to GameState.OverrideListener when one is set, and to
				// GameState.Client otherwise.
				Dialog.Listener = ((GameState.OverrideListener != null) ? GameState.OverrideListener : GameState.Client);
			}
			Dialog.InputBox.SetInputModeDefaultLength(TextInputField.ModeNumberPad);
			// The box is cleared every time, so a value typed earlier never carries over into a
			// new entry.
			Dialog.InputBox.SetText(string.Empty);
			// Grade 1 items get the TextSlot27 title and TextEnterCount hint. All other grades get
			// TextEnterAmount plus one space.
			if (SelectedItem.Grade == 1)
			{
				Dialog.TitlePrefix = GameCommandMenu.TextSlot27;
				Dialog.InputBox.EmptyHint = GameCommandMenu.TextEnterCount;
			}
			else
			{
				Dialog.TitlePrefix = GameCommandMenu.TextEnterAmount + " ";
				Dialog.InputBox.EmptyHint = GameCommandMenu.TextEnterAmount;
			}
			// Input length is capped at AnimationPeriod characters.
			Dialog.InputBox.SetMaxLength(AnimationPeriod);
			Dialog.ChannelName = string.Empty;
			Dialog.IsActive = true;
			Dialog.InputBox.SetInputModeDefaultLength(TextInputField.ModeNumberPad);
			// On touch screens, OnPause is called on the input box after it has been set up.
			if (GameState.IsTouchScreen)
			{
				Dialog.InputBox.OnPause();
			}
			if (Main.isWindowsPhone)
			{
				Dialog.InputBox.Placeholder = Dialog.TitlePrefix;
			}
			if (!Main.isPC)
			{
				Dialog.ShowChatPreview(this, string.Empty);
			}
		}
		if (commandId == 10013)
		{
			if (Dialog == null)
			{
				Dialog = new ChatWindow();
				Dialog.InputBox.PosY = GameState.ScreenHeight - 35 - ChatWindow.GetPanelInstance().InputBox.Height;
				Dialog.BuildLayout();
				Dialog.Listener = ((GameState.OverrideListener != null) ? GameState.OverrideListener : GameState.Client);
			}
			Dialog.InputBox.SetInputModeDefaultLength(TextInputField.ModeNumberPad);
			Dialog.InputBox.SetText(string.Empty);
			// Same as 10012 but uses TextSlot28, and for other grades the title ends with two
			// spaces instead of one.
			if (SelectedItem.Grade == 1)
			{
				Dialog.TitlePrefix = GameCommandMenu.TextSlot28;
				Dialog.InputBox.EmptyHint = GameCommandMenu.TextEnterCount;
			}
			else
			{
				Dialog.TitlePrefix = GameCommandMenu.TextEnterAmount + "  ";
				Dialog.InputBox.EmptyHint = GameCommandMenu.TextEnterAmount;
			}
			Dialog.ChannelName = string.Empty;
			Dialog.IsActive = true;
			Dialog.InputBox.SetInputModeDefaultLength(TextInputField.ModeNumberPad);
			if (GameState.IsTouchScreen)
			{
				Dialog.InputBox.OnPause();
			}
			if (Main.isWindowsPhone)
			{
				Dialog.InputBox.Placeholder = Dialog.TitlePrefix;
			}
			if (!Main.isPC)
			{
				Dialog.ShowChatPreview(this, string.Empty);
			}
		}
		if (commandId == 10014)
		{
			ItemInstance item = (ItemInstance)data;
			// 10014, 10015 and 10018 send codes 1, 2 and 5 with the item's Durability and -1 for
			// the other fields.
			GameClient3.GetInstance().SendItemUpgrade(1, item.Durability, -1, -1, -1);
			TextBanner.ShowDefaultPinned();
		}
		if (commandId == 10015)
		{
			ItemInstance item = (ItemInstance)data;
			GameClient3.GetInstance().SendItemUpgrade(2, item.Durability, -1, -1, -1);
			TextBanner.ShowDefaultPinned();
		}
		if (commandId == 10016)
		{
			ItemInstance item = (ItemInstance)data;
			// Code 3 carries a bonus: 10016 sends 0 with PrimaryBonus, and 10017 sends 1 with
			// SecondaryBonus.
			GameClient3.GetInstance().SendItemUpgrade(3, item.Durability, 0, item.PrimaryBonus, -1);
			TextBanner.ShowDefaultPinned();
		}
		if (commandId == 10017)
		{
			ItemInstance item = (ItemInstance)data;
			GameClient3.GetInstance().SendItemUpgrade(3, item.Durability, 1, item.SecondaryBonus, -1);
			TextBanner.ShowDefaultPinned();
		}
		if (commandId == 10018)
		{
			ItemInstance item = (ItemInstance)data;
			GameClient3.GetInstance().SendItemUpgrade(5, item.Durability, -1, -1, -1);
			TextBanner.ShowDefaultPinned();
		}
		if (commandId == 10019)
		{
			// The session is detached before the stored credentials are wiped.
			SessionClient.GetInstanceG().Detach();
			// The saved account and password are overwritten with empty strings, so stored
			// credentials cannot refill the form on the next start.
			SaveStorage.SaveEncryptedTextTo("acc", string.Empty);
			SaveStorage.SaveEncryptedTextTo("pass", string.Empty);
			GameState.LoginForm.PrimaryInput.SetText(string.Empty);
			GameState.LoginForm.PasswordField.SetText(string.Empty);
			// Turns off the remember option, then SaveRememberedLogin stores the form to match the
			// cleared values.
			GameState.LoginForm.AccountProtectionOn = false;
			GameState.LoginForm.SaveRememberedLogin();
			GameState.HideMenu();
			UpdateScreen();
		}
		if (commandId == 10020)
		{
			GameState.HideMenu();
		}
		if (commandId == 10030)
		{
			GameClient3.GetInstance().SendSelectCommand(1, (sbyte)SelectedIndex);
			GameState.Client.RefreshList();
		}
		if (commandId == 10031)
		{
			SessionClient.GetInstanceG().Detach();
		}
		if (commandId == 11000)
		{
			// 11000 and 11001 both read SelectedItem. The last argument is 1 for 11000 and
			// SelectedItem.ExpiryDays for 11001.
			GameClient3.GetInstance().SendItemUpgrade(0, SelectedItem.Durability, 1, SelectedItem.Cooldown, 1);
			GameState.HideMenu();
		}
		if (commandId == 11001)
		{
			GameClient3.GetInstance().SendItemUpgrade(0, SelectedItem.Durability, 1, SelectedItem.Cooldown, SelectedItem.ExpiryDays);
			GameState.HideMenu();
		}
		if (commandId == 11002)
		{
			// Reads Dialog without checking for null. The menu is hidden after the chat window is
			// set inactive.
			Dialog.IsActive = false;
			GameState.HideMenu();
		}
	}
}
