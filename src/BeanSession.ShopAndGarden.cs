/*
 * Turns a row pick in a shop-and-garden list into a message, a confirmation or a popup of priced
 * options, and sets up the panel geometry and scroll state that those popups are placed with.
 * SetupLayout fills the position, width, label and per-page arrays; ResetShopScroll then reads
 * PageScrollOffsets and Height2 from it, so it must run after SetupLayout. HandleShopSelection reads
 * the current player's money, prices and garden. It positions every popup from SelectedIndex,
 * RowHeight, ScrollOffset and OriginY. Rows 0–5 are fixed shop entries; rows 6 and up map to
 * garden slots.
 */
using UnityEngine;
public partial class BeanSession : IValueNotifier, IValueStore
{
    /// <summary>
    /// Every path ends in at most one visible response. The branches for rows 0–2 don't return
    /// after showing a popup; they fall through to the final else block, which returns because
    /// neither its row 4 nor its row 5 test matches.
    /// </summary>
    private void HandleShopSelection()
    {
        // A negative index means no row is picked; ResetShopScroll sets -1 in touch mode.
        if (SelectedIndex < 0)
        {
            return;
        }
        // Blocks every row, including garden slots, while the player's ActivityState equals
        // ButtonHeight.
        if (Player.GetCurrent().ActivityState == BeanSession.ButtonHeight)
        {
            GameState.ShowMessage(GameCommandMenu.BusyText);
            return;
        }
        // Rows 0–5 are shop rows. Any other non-negative index is treated as a garden slot.
        if (this.SelectedIndex == 0 || this.SelectedIndex == 1 || this.SelectedIndex == 2 || this.SelectedIndex == 3 || this.SelectedIndex == 4 || this.SelectedIndex == 5)
        {
            long money = Player.GetCurrent().Money;
            long firstPrice = Player.GetCurrent().FirstItemPrice;
            long secondPrice = Player.GetCurrent().SecondItemPrice;
            long thirdPrice = Player.GetCurrent().ThirdItemPrice;
            int upgradeLevel = Player.GetCurrent().UpgradeLevel;
            // Flat surcharge added to the first and second item prices in every check, label and
            // bulk total below.
            int extraCost = 1000;
            if (this.SelectedIndex == 0)
            {
                // Single-item cost is FirstItemPrice + 1000; below that the player only sees their
                // money and the amount required.
                if (money < Player.GetCurrent().FirstItemPrice + (long)extraCost)
                {
                    GameState.ShowMessage(GameCommandMenu.NotEnoughMoneyText + Player.GetCurrent().Money.ToString() + GameCommandMenu.RequiredText + (Player.GetCurrent().FirstItemPrice + (long)extraCost).ToString(), false);
                    return;
                }
                if (money > firstPrice && money < (long)BeanSession.AnimationPeriod * (2L * (firstPrice + (long)extraCost) + 180L) / 2L)
                {
                    GameState.ShowConfirmation(GameCommandMenu.BuyPromptText + (firstPrice + (long)extraCost).ToString() + GameCommandMenu.ForText + Player.GetCurrent().FirstItemCount.ToString() + GameCommandMenu.FirstItemSuffix,
                        new MenuButton(GameCommandMenu.BuyText, this, 9000),
                        new MenuButton(GameCommandMenu.CancelText, this, 4007));
                    return;
                }
                // The two popup ranges meet at the 100-item total and don't overlap, so at most
                // one popup is shown. Example: p = 2000 gives a 100-item total of 200000 + 99000 =
                // 299000.
                if (money >= (long)BeanSession.AnimationPeriod * (2L * (firstPrice + (long)extraCost) + 180L) / 2L && money < (long)100 * (2L * (firstPrice + (long)extraCost) + 1980L) / 2L)
                {
                    ObjectList menu = new ObjectList(string.Empty);
                    menu.JoinEntry(new MenuButton(GameCommandMenu.BuyText + "\n" + Player.GetCurrent().FirstItemCount.ToString() + GameCommandMenu.FirstItemName + "\n-" + MathTables.FormatCount(firstPrice + (long)extraCost), this, 9000));
                    menu.JoinEntry(new MenuButton(GameCommandMenu.BuyText + "\n" + (BeanSession.AnimationPeriod * Player.GetCurrent().FirstItemCount) + GameCommandMenu.FirstItemName + "\n-" + MathTables.FormatCount((long)BeanSession.AnimationPeriod * (2L * (firstPrice + (long)extraCost) + 180L) / 2L), this, 9006));
                    // Places the popup just under the picked row. Example: row 2, RowHeight 40,
                    // ScrollOffset 10, OriginY 80 gives 3 * 40 - 10 + 80 = 190.
                    GameState.Instance.ShowPopupMenu(menu, this.PanelX, (this.SelectedIndex + 1) * this.RowHeight - this.ScrollOffset + this.OriginY);
                    this.MarkSelected(this.SelectedIndex);
                }
                if (money >= (long)100 * (2L * (firstPrice + (long)extraCost) + 1980L) / 2L)
                {
                    ObjectList menu2 = new ObjectList(string.Empty);
                    menu2.JoinEntry(new MenuButton(GameCommandMenu.BuyText + "\n" + Player.GetCurrent().FirstItemCount.ToString() + GameCommandMenu.FirstItemName + "\n-" + MathTables.FormatCount(firstPrice + (long)extraCost), this, 9000));
                    menu2.JoinEntry(new MenuButton(GameCommandMenu.BuyText + "\n" + (BeanSession.AnimationPeriod * Player.GetCurrent().FirstItemCount) + GameCommandMenu.FirstItemName + "\n-" + MathTables.FormatCount((long)BeanSession.AnimationPeriod * (2L * (firstPrice + (long)extraCost) + 180L) / 2L), this, 9006));
                    menu2.JoinEntry(new MenuButton(GameCommandMenu.BuyText + "\n" + (100 * Player.GetCurrent().FirstItemCount) + GameCommandMenu.FirstItemName + "\n-" + MathTables.FormatCount((long)100 * (2L * (firstPrice + (long)extraCost) + 1980L) / 2L), this, 9007));
                    GameState.Instance.ShowPopupMenu(menu2, this.PanelX, (this.SelectedIndex + 1) * this.RowHeight - this.ScrollOffset + this.OriginY);
                    this.MarkSelected(this.SelectedIndex);
                }
            }
            if (this.SelectedIndex == 1)
            {
                if (Player.GetCurrent().Money < Player.GetCurrent().SecondItemPrice + (long)extraCost)
                {
                    GameState.ShowMessage(GameCommandMenu.NotEnoughMoneyText + Player.GetCurrent().Money.ToString() + GameCommandMenu.RequiredText + (Player.GetCurrent().SecondItemPrice + (long)extraCost).ToString());
                    return;
                }
                if (money > secondPrice && money < (long)BeanSession.AnimationPeriod * (2L * (secondPrice + (long)extraCost) + 180L) / 2L)
                {
                    GameState.ShowConfirmation(GameCommandMenu.BuyPromptText + (secondPrice + (long)extraCost).ToString() + GameCommandMenu.ForText + Player.GetCurrent().SecondItemCount.ToString() + GameCommandMenu.SecondItemSuffix,
                        new MenuButton(GameCommandMenu.BuyText, this, 9000),
                        new MenuButton(GameCommandMenu.CancelText, this, 4007));
                    return;
                }
                if (money >= (long)BeanSession.AnimationPeriod * (2L * (secondPrice + (long)extraCost) + 180L) / 2L && money < (long)100 * (2L * (secondPrice + (long)extraCost) + 1980L) / 2L)
                {
                    ObjectList menu3 = new ObjectList(string.Empty);
                    menu3.JoinEntry(new MenuButton(GameCommandMenu.BuyText + "\n" + Player.GetCurrent().SecondItemCount.ToString() + GameCommandMenu.SecondItemName + "\n-" + MathTables.FormatCount(secondPrice + (long)extraCost), this, 9000));
                    menu3.JoinEntry(new MenuButton(GameCommandMenu.BuyText + "\n" + (BeanSession.AnimationPeriod * Player.GetCurrent().SecondItemCount) + GameCommandMenu.SecondItemName + "\n-" + MathTables.FormatCount((long)BeanSession.AnimationPeriod * (2L * (secondPrice + (long)extraCost) + 180L) / 2L), this, 9006));
                    GameState.Instance.ShowPopupMenu(menu3, this.PanelX, (this.SelectedIndex + 1) * this.RowHeight - this.ScrollOffset + this.OriginY);
                    this.MarkSelected(this.SelectedIndex);
                }
                if (money >= (long)100 * (2L * (secondPrice + (long)extraCost) + 1980L) / 2L)
                {
                    ObjectList menu4 = new ObjectList(string.Empty);
                    menu4.JoinEntry(new MenuButton(GameCommandMenu.BuyText + "\n" + Player.GetCurrent().SecondItemCount.ToString() + GameCommandMenu.SecondItemName + "\n-" + MathTables.FormatCount(secondPrice + (long)extraCost), this, 9000));
                    menu4.JoinEntry(new MenuButton(GameCommandMenu.BuyText + "\n" + (BeanSession.AnimationPeriod * Player.GetCurrent().SecondItemCount) + GameCommandMenu.SecondItemName + "\n-" + MathTables.FormatCount((long)BeanSession.AnimationPeriod * (2L * (secondPrice + (long)extraCost) + 180L) / 2L), this, 9006));
                    menu4.JoinEntry(new MenuButton(GameCommandMenu.BuyText + "\n" + (100 * Player.GetCurrent().SecondItemCount) + GameCommandMenu.SecondItemName + "\n-" + MathTables.FormatCount((long)100 * (2L * (secondPrice + (long)extraCost) + 1980L) / 2L), this, 9007));
                    GameState.Instance.ShowPopupMenu(menu4, this.PanelX, (this.SelectedIndex + 1) * this.RowHeight - this.ScrollOffset + this.OriginY);
                    this.MarkSelected(this.SelectedIndex);
                }
            }
            if (this.SelectedIndex == 2)
            {
                // For the third item, the price is scaled by PriceMultiplier instead of having the
                // flat surcharge added. The shown text uses thirdPrice * 100.
                if (Player.GetCurrent().Money < Player.GetCurrent().ThirdItemPrice * (long)Player.GetCurrent().PriceMultiplier)
                {
                    GameState.ShowMessage(GameCommandMenu.NotEnoughMoneyText + Player.GetCurrent().Money.ToString() + GameCommandMenu.RequiredText + (thirdPrice * 100L).ToString());
                    return;
                }
                if (money > thirdPrice && money < (long)BeanSession.AnimationPeriod * (2L * thirdPrice + 9L) / 2L * Player.GetCurrent().PriceMultiplier)
                {
                    GameState.ShowConfirmation(GameCommandMenu.BuyPromptText + (thirdPrice * 100L).ToString() + GameCommandMenu.ForText + Player.GetCurrent().ThirdItemCount.ToString() + GameCommandMenu.ThirdItemSuffix,
                        new MenuButton(GameCommandMenu.BuyText, this, 9000),
                        new MenuButton(GameCommandMenu.CancelText, this, 4007));
                    return;
                }
                if (money >= (long)BeanSession.AnimationPeriod * (2L * thirdPrice + 9L) / 2L * Player.GetCurrent().PriceMultiplier && money < (long)100 * (2L * thirdPrice + 99L) / 2L * (long)Player.GetCurrent().PriceMultiplier)
                {
                    ObjectList menu5 = new ObjectList(string.Empty);
                    menu5.JoinEntry(new MenuButton(GameCommandMenu.BuyText + "\n" + Player.GetCurrent().ThirdItemCount.ToString() + "\n" + GameCommandMenu.ThirdItemName + "\n-" + MathTables.FormatCount(thirdPrice * 100L), this, 9000));
                    menu5.JoinEntry(new MenuButton(GameCommandMenu.BuyText + "\n" + (BeanSession.AnimationPeriod * Player.GetCurrent().ThirdItemCount) + "\n" + GameCommandMenu.ThirdItemName + "\n-" + MathTables.FormatCount((long)BeanSession.AnimationPeriod * (2L * thirdPrice + 9L) / 2L * (long)Player.GetCurrent().PriceMultiplier), this, 9006));
                    GameState.Instance.ShowPopupMenu(menu5, this.PanelX, (this.SelectedIndex + 1) * this.RowHeight - this.ScrollOffset + this.OriginY);
                    this.MarkSelected(this.SelectedIndex);
                }
                // Same two-tier split as the first item, with a series step of 1 per item before
                // scaling.
                if (money >= (long)100 * (2L * thirdPrice + 99L) / 2L * (long)Player.GetCurrent().PriceMultiplier)
                {
                    ObjectList menu6 = new ObjectList(string.Empty);
                    menu6.JoinEntry(new MenuButton(GameCommandMenu.BuyText + "\n" + Player.GetCurrent().ThirdItemCount.ToString() + "\n" + GameCommandMenu.ThirdItemName + "\n-" + MathTables.FormatCount(thirdPrice * 100L), this, 9000));
                    menu6.JoinEntry(new MenuButton(GameCommandMenu.BuyText + "\n" + (BeanSession.AnimationPeriod * Player.GetCurrent().ThirdItemCount) + "\n" + GameCommandMenu.ThirdItemName + "\n-" + MathTables.FormatCount((long)BeanSession.AnimationPeriod * (2L * thirdPrice + 9L) / 2L * (long)Player.GetCurrent().PriceMultiplier), this, 9006));
                    menu6.JoinEntry(new MenuButton(GameCommandMenu.BuyText + "\n" + (100 * Player.GetCurrent().ThirdItemCount) + "\n" + GameCommandMenu.ThirdItemName + "\n-" + MathTables.FormatCount((long)100 * (2L * thirdPrice + 99L) / 2L * (long)Player.GetCurrent().PriceMultiplier), this, 9007));
                    GameState.Instance.ShowPopupMenu(menu6, this.PanelX, (this.SelectedIndex + 1) * this.RowHeight - this.ScrollOffset + this.OriginY);
                    this.MarkSelected(this.SelectedIndex);
                }
            }
            if (this.SelectedIndex == 3)
            {
                // Entry gate: 50000 plus 1000 per UpgradeLevel. For example, level 3 needs 53000.
                if (Player.GetCurrent().Money < 50000L + (long)Player.GetCurrent().UpgradeLevel * 1000)
                {
                    GameState.ShowMessage(GameCommandMenu.NotEnoughMoneyText + TextTimeHelpers.FormatThousandsDecimal(Player.GetCurrent().Money) + GameCommandMenu.RequiredText + TextTimeHelpers.FormatThousandsDecimal(50000 + Player.GetCurrent().UpgradeLevel * 1000));
                    return;
                }
                // Unlike the item rows, the upgrade row always offers all three counts once the
                // entry gate passes, whatever the totals below come to.
                long singleCost = 2L * (long)(upgradeLevel + 5) / 2L * 100000L;
                long tenCost = (long)BeanSession.AnimationPeriod * (long)(2 * (upgradeLevel + 5) + 9) / 2L * 100000L;
                // Worked numbers for UpgradeLevel 0: the single cost is 5 * 100000 = 500000, and
                // the hundred cost is 100 * 109 / 2 * 100000 = 545000000.
                long hundredCost = (long)100 * (long)(2 * (upgradeLevel + 5) + 99) / 2L * 100000L;
                // Assigns a static field, so every later confirmation prompt from this menu uses
                // BuyText until something resets it.
                GameCommandMenu.BuyPromptText = GameCommandMenu.BuyText;
                ObjectList menu7 = new ObjectList(string.Empty);
                menu7.JoinEntry(new MenuButton(GameCommandMenu.BuyPromptText + "\n1 " + GameCommandMenu.UpgradeName + "\n" + MathTables.FormatCount(singleCost), this, 9000));
                menu7.JoinEntry(new MenuButton(GameCommandMenu.BuyPromptText + "\n10 " + GameCommandMenu.UpgradeName + "\n" + MathTables.FormatCount(tenCost), this, 9006));
                menu7.JoinEntry(new MenuButton(GameCommandMenu.BuyPromptText + "\n100 " + GameCommandMenu.UpgradeName + "\n" + MathTables.FormatCount(hundredCost), this, 9007));
                GameState.Instance.ShowPopupMenu(menu7, this.PanelX, (this.SelectedIndex + 1) * this.RowHeight - this.ScrollOffset + this.OriginY);
                this.MarkSelected(this.SelectedIndex);
                return;
            }
            else
            {
                if (this.SelectedIndex == 4)
                {
                    long value = 50000000L;
                    int tier = Player.GetCurrent().TierLevel;
                    // Caps the tier at the last table index. Example: with 5 thresholds, tier 7
                    // reads entry 4. The 50000000 default is always overwritten.
                    if (tier > BeanSession.ScoreThresholds.Length - 1)
                    {
                        tier = BeanSession.ScoreThresholds.Length - 1;
                    }
                    value = BeanSession.ScoreThresholds[tier];
                    if (Player.GetCurrent().Money < value)
                    {
                        GameState.ShowMessage(GameCommandMenu.NotEnoughMoneyText + MathTables.FormatCount(Player.GetCurrent().Money) + GameCommandMenu.RequiredText + MathTables.FormatCount(value));
                        return;
                    }
                    // Row 4 has no bulk options; its cost is shown with one decimal via
                    // FormatCountOneDecimal.
                    GameState.ShowConfirmation(GameCommandMenu.BuyPromptText + MathTables.FormatCountOneDecimal(value) + GameCommandMenu.ForText + Player.GetCurrent().FourthItemCount.ToString() + GameCommandMenu.FourthItemSuffix,
                new MenuButton(GameCommandMenu.BuyText, this, 9000),
                new MenuButton(GameCommandMenu.CancelText, this, 4007));
                    return;
                }
                if (this.SelectedIndex == 5)
                {
                    // Row 5 makes no money check and hands off to screen 0.
                    GameClient3.GetInstance().OpenScreen(0);
                }
                return;
            }
        }
        else
        {
            // Row 6 maps to slot 0, row 7 to slot 1, and so on. No bounds check is made against
            // Slots.
            int slotIndex = this.SelectedIndex - 6;
            StateChecker slot = Player.GetCurrent().Garden.Slots[slotIndex];
            BeanTreePanel panel = Player.GetCurrent().FindTreePanel(slot);
            BeanTreePanel nextRecord = null;
            ObjectList menu8 = new ObjectList(string.Empty);
            // When FindTreePanel returns null, the slot has nothing planted, so only planting with
            // the slot's first record is offered.
            if (panel != null)
            {
                // Offset equal to slot.Width means every record has been applied. The menu then
                // offers harvest plus a FullyGrownText entry built with 2 and no handler.
                if (panel.Offset == slot.Width)
                {
                    menu8.JoinEntry(new MenuButton(GameCommandMenu.HarvestText, this, 9003, panel.Context));
                    menu8.JoinEntry(new MenuButton(GameCommandMenu.FullyGrownText, 2));
                }
                else
                {
                    // Offset indexes the next record to grow into. Harvest is still offered
                    // alongside it.
                    nextRecord = slot.Records[panel.Offset];
                    menu8.JoinEntry(new MenuButton(GameCommandMenu.GrowText, this, 9002, nextRecord));
                    menu8.JoinEntry(new MenuButton(GameCommandMenu.HarvestText, this, 9003, panel.Context));
                }
            }
            else
            {
                nextRecord = slot.Records[0];
                menu8.JoinEntry(new MenuButton(GameCommandMenu.PlantText, this, 9004, nextRecord));
            }
            GameState.Instance.ShowPopupMenu(menu8, this.PanelX, (this.SelectedIndex + 1) * this.RowHeight - this.ScrollOffset + this.OriginY);
            // nextRecord stays null in the fully-grown case and panel is null in the unplanted
            // case, so ShowUpgradeDetail receives each combination.
            this.ShowUpgradeDetail(slot, panel, nextRecord);
            return;
        }
    }

    /// <summary>
    /// Rebuilds geometry for side state 0 or 1. Other values skip the switch and keep OriginX,
    /// OriginY, Width, Height2, BaseX2 and DragStartY from before. It also reallocates the
    /// per-label arrays, which resets every saved page scroll to 0.
    /// </summary>
    private void SetupLayout(int state)
    {
        this.HasWarning = -1;
        this.Margin = BeanSession.DefaultWidth;
        this.Height = GameState.ScreenHeight;
        this.PanelX = 0;
        this.Direction = 0;
        this.RowHeight = BeanSession.DefaultRowHeight;
        this.State = state;
        int selectedState = this.State;
        switch (selectedState)
        {
            case 0:
                this.OriginX = 2;
                this.OriginY = 80;
                this.Width = this.Margin - 4;
                this.Height2 = this.Height - 96;
                this.BaseX2 = this.Width;
                this.DragStartY = 0;
                this.PanelX = 0;
                break;
            case 1:
                this.Width = this.Margin - 4;
                // State 1 right-aligns the panel: OriginX is the screen width minus the panel
                // width, and popups open 2 pixels left of it.
                this.OriginX = GameState.ScreenWidth - this.Width;
                this.OriginY = 80;
                this.Height2 = this.Height - 96;
                this.PanelX = this.OriginX - 2;
                this.BaseX2 = -(GameState.ScreenWidth + this.Margin);
                this.DragStartY = GameState.ScreenWidth - this.Margin;
                break;
        }
        // Example: Margin 320 gives 320 / 6 - 1 = 52; with fewer than 6 labels this widens to 58.
        this.ColumnWidth = this.Margin / 6 - 1;
        this.SelectedIndex2 = 0;
        this.ButtonLabels = this.AllItems[this.Mode];
        if (this.ButtonLabels.Length < 6)
        {
            this.ColumnWidth += 6;
        }
        // Centres the label cells in the panel. Example: OriginX 2, Width 316, 4 labels of width
        // 58 gives 2 + 158 - 116 = 44.
        this.FirstCellX = this.OriginX + this.Width / 2 - this.ButtonLabels.Length * this.ColumnWidth / 2;
        this.ItemDirections = new int[this.ButtonLabels.Length];
        this.PageScrollOffsets = new int[this.ButtonLabels.Length];
        for (int i = 0; i < this.ButtonLabels.Length; i++)
        {
            this.ItemDirections[i] = (GameState.IsTouchMode ? -1 : 0);
        }
        if (this.DefaultSelections[this.Mode] != -1)
        {
            this.SelectedIndex2 = this.DefaultSelections[this.Mode];
        }
        // Clamps the preselected page into [0, count - 1]. With no labels the upper clamp runs
        // last and leaves -1.
        if (this.SelectedIndex2 < 0)
        {
            this.SelectedIndex2 = 0;
        }
        if (this.SelectedIndex2 > this.ButtonLabels.Length - 1)
        {
            this.SelectedIndex2 = this.ButtonLabels.Length - 1;
        }
        this.Animation = null;
    }

    /// <summary>
    /// Reads PageScrollOffsets at SelectedIndex2, so SetupLayout must have allocated it and clamped
    /// the index first.
    /// </summary>
    private void ResetShopScroll()
    {
        this.ItemCount = this.ClampPage(Player.GetSaveData().Beans.Length());
        // Sets the DefaultRowHeight that SetupLayout also sets. HandleShopSelection places its
        // popups with this value.
        this.RowHeight = BeanSession.DefaultRowHeight;
        // MaxScroll is the list height past the panel height; a list shorter than the panel
        // gives 0.
        this.MaxScroll = this.ItemCount * this.RowHeight - this.Height2;
        if (this.MaxScroll < 0)
        {
            this.MaxScroll = 0;
        }
        // Restores the page's saved scroll into both the current offset and the target.
        this.ScrollOffset = (this.ScrollTarget = this.PageScrollOffsets[this.SelectedIndex2]);
        if (this.ScrollOffset < 1)
        {
            this.ScrollOffset = (this.ScrollTarget = 1);
        }
        // The cap runs after the floor of 1, so a MaxScroll below 1 wins. For example, MaxScroll
        // 0 leaves the offset at 0.
        if (this.ScrollOffset > this.MaxScroll)
        {
            this.ScrollOffset = (this.ScrollTarget = this.MaxScroll);
        }
        // Touch mode starts with no row picked, which HandleShopSelection ignores. Otherwise row 1 is
        // preselected.
        this.SelectedIndex = (GameState.IsTouchMode ? -1 : 1);
    }
}
