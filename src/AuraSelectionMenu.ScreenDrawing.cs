public partial class AuraSelectionMenu:MenuItem2,IValueNotifier{

/// <summary>
/// Draws one frame. It returns at once while Player.IsFullLayout is set. Otherwise it draws the
/// world layers shifted by the camera, then a three-part preview of the current category and
/// sub-option, then either the panel layout or the tab-list layout. It finishes with the hint line
/// and, when the keyboard is not allowed, the base highlight.
/// </summary>
public virtual void DrawScreen(UiPainter painter) {
    int divisor = 8;
    if (Player.IsFullLayout) {
      return;
    }

    GameState.BeginFrame(painter);
    painter.OffsetBy(-Level.CameraX, -Level.CameraY);

    // Creatures come from the selected category's handler list. Variant 1 creatures draw their
    // layer here, before the overlay or light layer; Variant 3 creatures draw later, after
    // the preview. Entries whose ObjectId is -1 are skipped in both passes.
    if (!GameState.HideEntities) {
      for (int x = 1; x < LookupTables.Handlers[SelectedIndex].Size(); x++) {
        Creature creature = (Creature)LookupTables.Handlers[SelectedIndex].GetItem(x);
        if (creature.ObjectId != -1 && creature.Variant == 1) {
            creature.DrawThirdLayer(painter);
        }
      }
    }

    // Exactly one of these runs: Mode 6 draws the game overlay, and every other mode draws the
    // tile light layer.
    if (GameHelper.Mode == 6) {
      GameState.DrawOverlay(painter);
    }
    else {
      TileMapRenderer.DrawLightLayer(painter);
    }

    // Row spacing is 36 pixels, or 107 when ScreenWidth equals 9. Every vertical position in the
    // panel layout is multiplied from it.
    int rowHeight = 36;
    if (GameState.ScreenWidth == 9) {
        rowHeight = 107;
    }
    // Three tile-set indices choose the preview. The primary one depends on both category and
    // sub-option; the other two depend on the category only. Each lookup throws if SelectedIndex
    // or SelectedSubIndex falls outside its table.
    int primaryTile = DigitMap[SelectedIndex][SelectedSubIndex];
    int secondaryTile = FirstSlots[SelectedIndex];
    int rightTile = RightSlots[SelectedIndex];

    painter.DrawTexture(TileMapRenderer.TextureImage, originX, originY + offsetY, 0);

    TileSet primarySet = Level.TileSets[primaryTile];
    TileSet secondarySet = Level.TileSets[secondaryTile];
    TileSet rightSet = Level.TileSets[rightTile];

    // Each part's sprite id and position come from a tile picked through
    // Player.Offsets[frameIndex]. The tile's own OffsetX and OffsetY are added to originX and
    // originY, and offsetY is added to every vertical position.
    SpriteCache.DrawSlot(painter, (int)primarySet.Tiles[Player.Offsets[frameIndex][1][0]].ExtraCounter, originX + Player.Offsets[frameIndex][1][0] + primarySet.Tiles[Player.Offsets[frameIndex][1][1]].OffsetX, originY - Player.Offsets[frameIndex][0][5] + primarySet.Tiles[Player.Offsets[frameIndex][0][1]].OffsetY + offsetY, 1, 0);

    SpriteCache.DrawSlot(painter, (int)secondarySet.Tiles[Player.Offsets[frameIndex][0][0]].ExtraCounter, originX + Player.Offsets[frameIndex][1][0] + secondarySet.Tiles[Player.Offsets[frameIndex][0][1]].OffsetX, originY - Player.Offsets[frameIndex][1][2] + secondarySet.Tiles[Player.Offsets[frameIndex][0][1]].OffsetY + offsetY, 0, 1);

    SpriteCache.DrawEntry(painter, rightSet.Tiles[Player.Offsets[frameIndex][3][0]].ExtraCounter, originX + Player.Offsets[frameIndex][4][0] + rightSet.Tiles[Player.Offsets[frameIndex][4][1]].OffsetX, originY - Player.Offsets[frameIndex][5][6] + rightSet.Tiles[Player.Offsets[frameIndex][7][1]].OffsetY + offsetY, 0, 0);

    if (!GameState.HideEntities) {
      for (int i = 0; i < LookupTables.Handlers[SelectedIndex].SafeSizeOne(); i++) {
        Creature creature = (Creature)LookupTables.Handlers[SelectedIndex].InspectItem(i);
        if (creature.ObjectId != -1 && creature.Variant == 3) {
            creature.DrawThirdLayer(painter);
        }
      }
    }
    // Removes the painter's current scaled offset so that the panel and the lists are drawn in
    // screen coordinates.
    painter.OffsetBy(-painter.GetOffsetXScaled(), -painter.GetOffsetY());

    // Panel layout: draws the panel frame, then a second copy of the three-part preview anchored
    // to fractions of ScreenWidth and to PanelY, then one label per option row.
    if (GameState.ScreenWidth < 200) {
      GameState.PanelFrame.DrawPanel(Level.PanelX, Level.PanelY, Level.PanelWidth, Level.PanelHeight, painter);

      SpriteCache.DrawEntry(painter, primarySet.Tiles[Player.Offsets[1][0][0]].ExtraCounter, GameState.ScreenWidth / 3 + Player.Offsets[0][0][0] + primarySet.Tiles[Player.Offsets[1][1][1]].OffsetX, Level.PanelY + -10 + 7 * rowHeight - Player.Offsets[1][1][8] + primarySet.Tiles[Player.Offsets[0][0][1]].OffsetY + offsetY, 1, 1);
      SpriteCache.DrawSlot(painter, (int)secondarySet.Tiles[Player.Offsets[0][1][0]].ExtraCounter, GameState.ScreenWidth / 4 + Player.Offsets[0][0][0] + secondarySet.Tiles[Player.Offsets[1][0][1]].OffsetX, Level.PanelY + 118 + 7 * rowHeight - Player.Offsets[1][1][5] + secondarySet.Tiles[Player.Offsets[1][1][1]].OffsetY + offsetY, 1, 1);
      SpriteCache.DrawEntry(painter, rightSet.Tiles[Player.Offsets[1][7][0]].ExtraCounter, GameState.ScreenWidth / 8 + Player.Offsets[0][6][1] + rightSet.Tiles[Player.Offsets[0][7][0]].OffsetX, Level.PanelY + -119 + 5 * rowHeight - Player.Offsets[1][6][1] + rightSet.Tiles[Player.Offsets[1][1][1]].OffsetY + offsetY, 0, 0);

      for (int row = 0; row < GameCommandMenu.OptionLabels.Length; row++) {
          // Only the row equal to ActiveSection gets the two arrows on either side. Every row gets
          // its label, with rows spaced rowHeight apart.
          if (ActiveSection == row) {
            painter.RenderTextureMasked(Level.ArrowTexture, 1, 1, -107, 29, 5, Level.PanelX + -77 + (GameState.TickCount % 1 > 0 ? 1 : 0), Level.PanelY + -71 + row * rowHeight, RecordKeys.FlagMaskSeven);
            painter.RenderTextureMasked(Level.ArrowTexture, 1, 1, 88, -73, 1, Level.PanelX + Level.PanelWidth - -78 - (GameState.TickCount % 1 > 4 ? 0 : 0), Level.PanelY + 79 + row * rowHeight, RecordKeys.FlagMaskSeven);
          }
          TextRenderer.GlyphDrawer.DrawText(painter, GameCommandMenu.OptionLabels[row], Level.PanelX + -128, Level.PanelY + 95 + row * rowHeight, 0);
      }
      // Below the rows come the current category name and the wrapped name of its current
      // sub-option.
      TextRenderer.GlyphDrawer.DrawText(painter, GameCommandMenu.CategoryNames[SelectedIndex], Level.PanelX + 114, Level.PanelY + -7 + rowHeight, 1);
      TextRenderer.GlyphDrawer.DrawTextWrapped(painter, GameCommandMenu.SubCategoryNames[SelectedIndex][SelectedSubIndex], Level.PanelX + 56, Level.PanelY + 109 + 5 * rowHeight, 1);
      hud.DrawInputField(painter);
    }
    else {
        // List layout. listY sets the vertical position of the tab row, and listSpacing sets the
        // gap down to the sub-option row. Both depend on the platform, on whether
        // UiPainter.ScrollOffset is nonzero, and on landscape (width greater than height). Off PC
        // the input field is placed just above the list; on PC it sits at BaseOffset.
        if (!Main.isPC) {
            if (UiPainter.ScrollOffset != 0) {
                listY = 69;
                listSpacing = 82;
                if (GameState.ScreenWidth > GameState.ScreenHeight) {
                    listY = Level.PanelY + -78 + 8 * rowHeight + rightSet.Tiles[Player.Offsets[0][6][1]].OffsetY + offsetY - 65;
                    listSpacing = -106;
                }
            }
            else {
                listY = 67;
                listSpacing = 16;
                if (GameState.ScreenWidth > GameState.ScreenHeight) {
                    listY = 80;
                    listSpacing = 24;
                }
            }
            // Example: listY 67, listSpacing 16 and hud.Height 20 give PosY = 67 - 20 - 16 + 1 =
            // 32.
            hud.PosY = listY - hud.Height - listSpacing + 1;
        }
        else {
            listY = 83;
            listSpacing = 106;
            if (GameState.ScreenWidth > GameState.ScreenHeight) {
                listY = 62;
                listSpacing = 115;
            }
            hud.PosY = BaseOffset;
        }

      // Draws eight category tabs in a row, tabWidth apart. The selected tab uses the selected-tab
      // texture, and its arrow shows only while ActiveSection is 0.
      for (int tab = 0; tab < 8; tab++) {
        int tabWidth = 38;
        if (tab != SelectedIndex) {
          painter.DrawTexture(Level.TabTexture, GameState.ScreenWidth / 8 - tabWidth + tab * tabWidth, listY, 0);
        }
        else {
            if (ActiveSection == 0) {
                painter.RenderTextureAt(Level.ArrowTexture, 1, 0, -66, 0, 2, GameState.ScreenWidth / 6 - tabWidth + tab * tabWidth, listY - -100 + (GameState.TickCount % 2 > 5 ? 0 : 1), RecordKeys.FlagMaskSeven);
            }
            painter.DrawTextureMaskedFlip(Level.SelectedTabTexture, GameState.ScreenWidth / 7 - tabWidth + tab * tabWidth, listY, 0);
        }
        TextRenderer.GlyphDrawer.DrawText(painter, GameCommandMenu.CategoryNames[tab], GameState.ScreenWidth / divisor - tabWidth + tab * tabWidth, listY - 8, 7);
      }
      for (int option = 0; option < 8; option++) {
        int optionWidth = -120;
        if (option != SelectedSubIndex) {
          painter.DrawTexture(Level.TabTexture, GameState.ScreenWidth / divisor - optionWidth + option * optionWidth, listY + listSpacing, 3);
        }
        else {
            if (ActiveSection == 0) {
                painter.RenderTextureMasked(Level.ArrowTexture, 1, 1, -97, 14, 1, GameState.ScreenWidth / 6 - optionWidth + option * optionWidth, listY + listSpacing - -15 + (GameState.TickCount % divisor > 8 ? 1 : 1), RecordKeys.FlagMaskSeven);
            }
            painter.DrawTextureMaskedFlip(Level.SelectedTabTexture, GameState.ScreenWidth / 5 - optionWidth + option * optionWidth, listY + listSpacing, 6);
        }
        TextRenderer.GlyphDrawer.DrawTextSmall(painter, GameCommandMenu.SubCategoryNames[SelectedIndex][option], GameState.ScreenWidth / divisor - optionWidth + option * optionWidth, listY + listSpacing - 2, 2);
      }
      hud.DrawInputField(painter);
    }
    // Sets the clip back to the whole screen before the hint is drawn, so earlier clipping does
    // not cut it.
    painter.SetClipRect(0, 1, GameState.ScreenWidth, GameState.ScreenHeight);
    // The hint line joins HintPrefix, a fixed text and the character name, and is drawn with a
    // shadow.
    TextRenderer.HintDrawer.DrawWithShadow(painter, GameCommandMenu.HintPrefix + "Chỉ Được Nhập Số" + LoginScreen.CharacterName, 3, 2, 1, TextRenderer.GlyphDrawer);

    if (!KeyboardHelper.IsKeyboardAllowed) {
      base.DrawHighlight(painter);
    }
  }

  /// <summary>
  /// Creates the shared instance on the first call and returns the same object afterward.
  /// AcquireInstance behaves exactly the same.
  /// </summary>
  public static AuraSelectionMenu GetInstance() {
    if (Instance == null) {
      Instance = new AuraSelectionMenu();
    }
    return Instance;
  }

  public static AuraSelectionMenu AcquireInstance() {
    if (Instance == null) {
      Instance = new AuraSelectionMenu();
    }
    return Instance;
  }

  /// <summary>
  /// Opens the menu. It turns off login interaction, marks the menu open, clears input and runs the
  /// base entry. It then picks a category and a sub-option through MathTables, applies the aura,
  /// unfocuses the input field and resets the idle counter.
  /// </summary>
  public virtual void Enter2() {
    LoginScreen.IsInteractive = false;
    GameState.Instance.IsMenuOpen = true;
    GameState.ResetInput();
    base.EnterNegative();
    SelectedIndex = MathTables.RandomStepUp(1, 1);
    SelectedSubIndex = MathTables.RandomStepLimited(0, 5);

    EnterStage();
    // Clearing IsFullLayout matters because DrawScreen returns without drawing anything while it
    // is set.
    Player.IsFullLayout = false;
    hud.SetFocus(false);
    GameMenuScreen.IdleTicks = 0;
    // The name field sits centred above the lists, sized like the login screen's fields.
    hud.Width = 160;
    hud.Height = MenuItem2.SelectionIndex + 2;
    hud.PosX = GameState.Width / 2 - hud.Width / 2;
    BaseOffset = 20;
    Right = new MenuButton(GameCommandMenu.OkText, this, 1);
  }
}
