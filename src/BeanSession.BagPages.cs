/*
 * Draws a paged item list, moves the view from held keys and pointer drags, builds the text for an
 * upgrade popup and draws the profile header. DrawInventoryPages clips and shifts the painter, then
 * draws page tabs in row zero and item rows below it. HandlePanInput changes ScrollTargetY,
 * OffsetX and the cursor, and clamps the cursor last. ShowUpgradeDetail clears the selection
 * fields before it opens a new MessageDialog, and DrawHeader resets the clip to the whole screen
 * when it finishes.
 */
using System;
using UnityEngine;

public partial class BeanSession: IValueNotifier, IValueStore
{
	private void DrawInventoryPages(UiPainter painter)
	{
		painter.SetColorFromInt(0xFF0000);
		
		// The clip and offset apply to every draw below, so rows are placed in list coordinates
		// and then moved up by ScrollOffset.
		painter.SetClipRect(OriginX,OriginY,Width,Height2);
		painter.OffsetBy(0,-ScrollOffset);
		try{
			
			var items = Player.GetInventory().Items;
			
			ItemCount = ClampPage(items.Length);
			
			// Pages hold 20 items, rounded up: 45 items give 2 + 1 = 3 pages, so each tab is
			// Width/3 wide.
			int pageCount = items.Length/20 + (items.Length%20>0?1:0);
			ColumnWidth2 = Width / pageCount;
			
			
			for(int i = 0; i< ItemCount;i++)
			{
				
				int rowX=OriginX+36;
				int rowY=OriginY+i*RowHeight;
				int rowW=Width-36;
				int rowH=RowHeight-1;
				
				int slotX=OriginX,slotY=OriginY+i*RowHeight,slotW=34,slotH=RowHeight-1;
				// A row is skipped when its shifted y is below the clip bottom or more than one
				// row above the top, so only visible rows are drawn.
				if(rowY-ScrollOffset>OriginY+Height2||rowY-ScrollOffset<OriginY-RowHeight)
				{continue;}
				if(i==0)
				{
					for(int p=0;p<pageCount;p++)
					{
						// The current tab lifts one pixel for the first 7 frames of each
						// AnimationPeriod, and only while row zero is selected.
						int bounce=p==CurrentPage&&SelectedIndex==0?GameState.FrameCount%AnimationPeriod<7?-1:0:0;
						painter.SetColorFromInt(p!=CurrentPage?0xEFECE7:0xF9FF4A);
						painter.FillRect(OriginX+p*ColumnWidth2,rowY+9+bounce,ColumnWidth2-1,ButtonHeight);
						
						TextRenderer.PlainText.DrawText(painter, "" + p, OriginX+p*ColumnWidth2+ColumnWidth2/2,OriginY + LabelOffset+bounce,2);
					}
				}
				else
				{
					painter.SetColorFromInt(i!=SelectedIndex?0xE7DFD2:0xF9FF4A);
					painter.FillRect(rowX,rowY,rowW,rowH);
					painter.SetColorFromInt(i!=SelectedIndex?0x987B55:0x919600);
					// Row i maps to an inventory slot through ComputeItemIndex and the current
					// page.
					int index = ComputeItemIndex(i,CurrentPage);
					
					var item = items[index];
					
					if(item!=null)
					{
						// A type 72 option with a positive value picks the slot colour through
						// MapIndexToCode and MapKeyToCode. A result of -1 keeps the row colour,
						// and the last matching option wins.
						for(int o = 0; o<item.Options.Length;o++)
						{
							if(item.Options[o].Definition.TypeId==72 && item.Options[o].Value>0)
							{
								sbyte code = MapIndexToCode(item.Options[o].Value);
								if(MapKeyToCode(code)!=-1)
								painter.SetColorFromInt(i!=SelectedIndex?MapKeyToCode(code):MapKeyToCode(code));
							}
						}
					}
					painter.FillRect(slotX,slotY,slotW,slotH);
					
					
					if(item!=null)
					{
						// A type 72 option adds a " [+...]" suffix to the title. Type 41 values 1
						// to 4 pick a style through TextStyleFromIndex, and any other value keeps
						// TitleText.
						string levelText="";
						
						TextRenderer titleStyle = TextRenderer.TitleText;
						if(item.Options!=null)
						for(int o = 0; o<item.Options.Length;o++)
						{
							if(item.Options[o].Definition.TypeId==72)
							{
								levelText=" [+"+item.Options[o].GetText()+"]";
							}
							if(item.Options[o].Definition.TypeId==41)
							{
								if(item.Options[o].Value==1)
								{
									titleStyle = TextStyleFromIndex(0);
								}
								else if(item.Options[o].Value==2)
								{
									titleStyle = TextStyleFromIndex(2);
								}
								else if(item.Options[o].Value==3)
								{
									titleStyle = TextStyleFromIndex(8);
								}
								else if(item.Options[o].Value==4)
								{
									titleStyle = TextStyleFromIndex(7);
								}
							}
						} titleStyle.DrawText(painter, item.Template.Title+levelText,rowX+5,rowY+1,0);
						TextRenderer.ValueText.DrawText(painter, AutoAttackRunner.GetPriceText(item),rowW+BaseHeight,slotY+1,0);
						
						// The option text is the first option followed by the later ones, each
						// after a comma. Types 102 and 107 are left out after the first position.
						// A negative CalculatedValue switches to WarningText unless Template.Kind
						// is 5.
						string optionText="";
						
						if(item.Options!=null)
						{
							if(item.Options.Length>0)
							{
								if(item.Options[0]!=null)
								{
									optionText+=item.Options[0].GetText();
								}
							}
							TextRenderer optionStyle = TextRenderer.InfoText;
							if(item.CalculatedValue<0&&item.Template.Kind!=5)
							{
								optionStyle = TextRenderer.WarningText;
							}
							
							if(item.Options.Length>1)
							{
								for(int o = 1; o<item.Options.Length;o++)
								{
									if(item.Options[o]!=null)
									if(item.Options[o].Definition.TypeId!=102 && item.Options[o].Definition.TypeId!=107)
									{
										optionText+="," + item.Options[o].GetText();
									}
								}
							}
							
							optionStyle.DrawText(painter, optionText,rowX+5,rowY+LabelOffset,0);
						}
						
						
						
						// The icon is centred in the slot. Every option then goes to
						// HandleCommand, and after that to HandleCommand, with the same slot
						// rectangle.
						SpriteCache.DrawSlot(painter,(int)item.Template.IconId,
						slotX+slotW/2,slotY+slotH/2,0,3);
						
						
						if(item.Options!=null)
						for(int o = 0; o<item.Options.Length;o++)
						{
							HandleCommand(painter, item.Options[o].Definition.TypeId, item.Options[o].Value,slotX,slotY,slotW,slotH);
						}
						
						if(item.Options!=null)
						for(int o = 0; o<item.Options.Length;o++)
						{
							HandleCommand(painter, item.Options[o].Definition.TypeId, item.Options[o].Value,slotX,slotY,slotW,slotH);
						}
						
						
						// A grade above 1 is drawn at the slot's bottom right, one line height
						// above the slot bottom.
						if(item.Grade>1)
						TextRenderer.SmallText.DrawText(painter, ""+item.Grade,slotX+slotW,slotY+slotH-TextRenderer.SmallText.GetLineHeight(),1);
					}
				}
			}
		}catch(Exception)
		{
		}
		
		// This runs even when a row throws, because the exception is caught above.
		DrawScrollMarkers(painter);
	}
	private void HandlePanInput()
	{
		int y = 0;
		// Each key check uses one key index on mobile and another on PC, chosen by Main.isPC.
		if(GameState.KeysHeld[!Main.isPC?2:21])
		{
			ScrollTargetY-=8;
			CursorY = ScrollTargetY-(OriginY + Height2/8);
			if(ScrollTargetY<OriginY)
			{
				ScrollTargetY = OriginY;
			}
		}
		if(GameState.KeysHeld[!Main.isPC?8:22])
		{
			ScrollTargetY+=6;
			CursorY = ScrollTargetY-(OriginY + Height2/7);
			if(ScrollTargetY>OriginY+61)
			{
				ScrollTargetY=OriginY+61;
			}
		}
		if(GameState.KeysHeld[!Main.isPC?4:23])
		{
			OffsetX-=6;
			CursorX = OffsetX-Width/8;
			if(OffsetX<-9)
			{
				OffsetX = -3;
			}
		}
		if(GameState.KeysHeld[!Main.isPC?6:24])
		{
			OffsetX+=6;
			CursorX = OffsetX-Width/8;
			if(OffsetX>191)
			{
				OffsetX=-96;
			}
		}
		
		// On the first frame of a drag, the cursor is saved in MapLeft and MapTop. Later frames
		// add how far the pointer moved from the drag start, with the sign reversed. For example,
		// a saved CursorX of 100, DragStartX 200 and PointerX 150 give CursorX 150.
		if(GameState.IsPointerDragging)
		{
			IsLocked2 = false;
			if(!isDragging)
			{
				MapLeft = CursorX;
				MapTop = CursorY;
				isDragging = true;
			}
			
			CursorX = MapLeft+(GameState.DragStartX-GameState.PointerX);
			CursorY = MapTop+(GameState.DragStartY-GameState.PointerY);
		}
		if(GameState.IsPointerReleased)
		{
			isDragging = false;
			
			GameState.DragStartX = GameState.PointerX;
			GameState.DragStartY = GameState.PointerY;
			AnimFrame2 = GameState.DragStartX+CursorX;
			AnimTimer = GameState.DragStartY+CursorY;
		}
		
		if(GameState.IsPointerClicked)
		{
			IsLocked2 = true;
		}
		
		// The cursor is clamped to 1..MaxCursorX across. Down it is capped at MaxCursorY, a
		// negative value becomes 1, and a value of 0 stays 0.
		if(CursorX<1)
		{
			CursorX = 1;
		}
		if(CursorX>MaxCursorX)
		{
			CursorX = MaxCursorX;
		}
		if(CursorY<0)
		{
			CursorY = 1;
		}
		if(CursorY>MaxCursorY)
		{
			CursorY = MaxCursorY;
		}
	}
	public void ShowUpgradeDetail(StateChecker skill, BeanTreePanel current, BeanTreePanel next)
	{
		// Builds one newline-separated string: the title and names, a "--" line, then either the
		// current-level details or the learning cost.
		string s = "|0|"+skill.Title;
		for(int i = 0; i < skill.Names.Length; i++)
		{
			s+="\n|4|"+skill.Names[i];
		}
		s+="\n--";
		if(current!=null)
		{
			s+="\n|2|"+GameCommandMenu.LevelLabel+": " + current.Offset;
			// "#" in the description is replaced by the cooldown value. The spacing line gets a
			// "%" suffix only when skill.Height is 1.
			s+="\n|5|"+TextTimeHelpers.ReplaceTextF(skill.Description,"#",current.Cooldown+"");
			s+="\n|5|"+GameCommandMenu.SpacingLabel+current.Spacing+(skill.Height!=1?"":"%");
			s+="\n|5|"+GameCommandMenu.CooldownLabel+": " + current.FormatThousandsValue()+"s";
			s+="\n--";
			// When current.Offset equals skill.Width, the max-level text replaces the next-level
			// cost and effect. IsState4Alt2 hides the cost line. In every other case next is read,
			// so callers must supply it.
			if(current.Offset==skill.Width)
			{
				s+="\n|0|"+GameCommandMenu.MaxLevelText;
			}
			else
			{
				if(!current.Context.IsState4Alt2())
				{
					s+="\n|1|"+GameCommandMenu.UpgradeCostLabel+MathTables.FormatCountOneDecimal(next.Anchor)+" "+GameCommandMenu.CurrencyLabel;
				}
				s+="\n|4|"+TextTimeHelpers.ReplaceTextF(skill.Description,"#",next.Cooldown+"");
			}
		}
		else
		{
			s+="\n|2|"+GameCommandMenu.NotLearnedText;
			s+="\n|1|"+GameCommandMenu.LearnCostLabel+MathTables.FormatCountOneDecimal(next.Anchor)+" "+GameCommandMenu.CurrencyLabel;
			s+="\n|4|"+TextTimeHelpers.ReplaceTextF(skill.Description,"#",next.Cooldown+"");
			s+="\n|4|"+GameCommandMenu.SpacingLabel+next.Spacing+(skill.Height!=1?"":"%");
			s+="\n|4|"+GameCommandMenu.CooldownLabel+": " + next.FormatThousandsValue()+"s";
		}
		
		// The selection fields are cleared before the new dialog is laid out, and IconIndex starts
		// again at 0.
		SelectedItem=null;
		BeanStats=null;
		ActiveState=null;
		
		ActivePopup = new MessageDialog();
		LayoutPopup(ActivePopup, s);
		IconIndex = 0;
	}
	private void DrawHeader(UiPainter painter)
	{
		// Header lines sit at fixed heights of 4, FooterY, 27 and 38 beside PanelX+60.
		TextRenderer.SmallText.DrawText(painter, GameCommandMenu.PointsLabel+": " + TextTimeHelpers.FormatThousandsDecimal(Player.GetProfile().Points),PanelX+60,4,0,TextRenderer.PlainText);
		if(Player.GetProfile().Points>0)
		{
			TextRenderer.SmallText.DrawText(painter, !Player.GetProfile().UseCustomTitle?Player.GetProfile().TitleName:Player.GetProfile().GetCustomTitle(),PanelX+60,FooterY,0,TextRenderer.PlainText);
		}
		if(Player.GetProfile().Rank>0)
		{
			TextRenderer.SmallText.DrawText(painter, GameCommandMenu.RankLabel+": "+Player.GetProfile().Rank.ToString(),PanelX+60,27,0,TextRenderer.PlainText);
		}
		if(Player.GetProfile().ExpToNext>0)
		{
			TextRenderer.SmallText.DrawText(painter, ""+GameCommandMenu.ExpLabel, PanelX+60,38,0,TextRenderer.PlainText);
			painter.DrawTexture(Level.ExpBarBack, PanelX+100,41,0);
			// The fill width is Exp * GetAssetMode(ExpBarFill) / ExpToNext. For example, 30 * 120
			// / 60 = 60. The clip then shows only that much of the fill texture.
			int fillWidth = Player.GetProfile().Exp*UiPainter.GetAssetMode(Level.ExpBarFill)/Player.GetProfile().ExpToNext;
			painter.SetClipRect(PanelX+100, 41, fillWidth, 20);
			painter.DrawTexture(Level.ExpBarFill, PanelX+100,41,0);
		}
		// Resets the clip to the full screen so later drawing is not cut by the bar clip.
		painter.SetClipRect(0, 0, GameState.ScreenWidth, GameState.ScreenHeight);
	}
	private void RefreshIfSelected()
	{
		// Only when a row is selected (-1 means none) is IsDirty cleared and the screen updated.
		if(SelectedIndex!=-1)
		{
			IsDirty = false;
			UpdateScreen();
		}
	}
}
