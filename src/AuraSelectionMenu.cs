/*
 * Runs a selection screen with two linked choices: a main entry (SelectedIndex) and a variant
 * within it (SelectedSubIndex). A section cursor (ActiveSection) decides which of them the
 * direction keys change. HandleInput reads keys and touch rectangles each frame and updates these
 * indices. When the main entry changes, it calls EnterStage, which rebuilds the tile map behind
 * the preview from the LookupTables entry for that index, so LoadLevelData or LoadAccessoryData
 * must fill those tables first. DrawHighlight paints the world, a three-part character preview at
 * the current frameIndex, and the option lists, while AdvanceAnimation steps that frame.
 */
using UnityEngine;
public partial class AuraSelectionMenu : MenuItem2, IValueNotifier{
/// <summary>
/// The open menu, made by GetInstance; GameMessageHandler clears it when a game scene loads.
/// </summary>
public static AuraSelectionMenu Instance;
/// <summary>
/// Read by GameMessageHandler when a scene loads; nothing in the tree sets it.
/// </summary>
public static bool IsLoaded;
/// <summary>
/// Preview parts per main entry: DigitMap[entry][variant] is the body tile set, FirstSlots and
/// RightSlots the other two parts, and ItemCounts the map shown behind the preview. Enter2 picks
/// the first variant among five.
/// </summary>
public static int[][] DigitMap = new int[][] { new int[5], new int[5], new int[5] };
public static int[] FirstSlots = new int[3];
public static int[] RightSlots = new int[3];
public static int[] ItemCounts = new int[3];
/// <summary>
/// Name field: section 0 sends typed keys to it.
/// </summary>
public TextInputField hud = new TextInputField();
/// <summary>
/// Main entry, its variant, and the section (0 name, 1 entry, 2 variant) the keys change.
/// </summary>
public int SelectedIndex;
public int SelectedSubIndex;
public int ActiveSection;
/// <summary>
/// Preview frame and the tick AdvanceAnimation steps it with.
/// </summary>
public int frameIndex;
public int AnimationTick;
/// <summary>
/// Rows of the list layout and the gap between them, set while drawing; the preview origin and
/// its vertical shift; and the name field's y on PC.
/// </summary>
public int listY;
public int listSpacing;
public int originX;
public int originY;
public int offsetY;
public int BaseOffset;
/// <summary>
/// The OK button (command 1) sends the new character: the typed name, the main entry and its
/// variant; an empty name shows its message and sends nothing. Other notifications go to the
/// name field.
/// </summary>
public void Notify(int commandId, object payload) {
if (commandId == 1) {
if (hud.GetText() == string.Empty) {
GameState.ShowMessage(GameCommandMenu.NameRequiredMessage);
return;
}
GameClient3.GetInstance().CreateCharacter(hud.GetText(), (sbyte)SelectedIndex, (sbyte)SelectedSubIndex);
return;
}
hud.OnHostNotify(commandId, payload);
}
public virtual void HandleInput() {
int touchDivisor = 2;
// The section change is handled before the per-section blocks, so list keys pressed in the same
// frame act on the new section. Stepping back from 1 wraps to the last section, and stepping
// forward from the last wraps to 0.
if (GameState.KeyPressed[Main.isPC ? 40 : 3]) {
ActiveSection--;
if (ActiveSection < 1) {
ActiveSection = GameCommandMenu.CharacterCreationRows.Length - 1;
}
}
if (GameState.KeyPressed[Main.isPC ? -93 : 7]) {
ActiveSection++;
if (ActiveSection >= GameCommandMenu.CharacterCreationRows.Length) {
ActiveSection = 0;
}
}
if (ActiveSection == 0) {
if (!GameState.PointerInputEnabled) {
Down = hud.EventRelay;
}
hud.UpdateTimersFast();
}
// Stepping back below 1 wraps to the last entry and calls EnterStage. Stepping forward past
// the last entry wraps to 0 and calls EnterStage.
if (ActiveSection == 1) {
if (GameState.KeyPressed[Main.isPC ? -23 : 7]) {
SelectedIndex--;
if (SelectedIndex < 1) {
SelectedIndex = GameCommandMenu.CharacterRaceNames.Length - 1;
}
EnterStage();
}
if (GameState.KeyPressed[Main.isPC ? -44 : 1]) {
SelectedIndex++;
if (SelectedIndex > GameCommandMenu.CharacterRaceNames.Length - 1) {
SelectedIndex = 0;
}
EnterStage();
}
Down = null;
}
// Section 2 cycles SelectedSubIndex, wrapping from below 1 to the last slot and from past the last
// slot back to 1.
if (ActiveSection == 2) {
if (GameState.KeyPressed[Main.isPC ? -74 : 7]) {
SelectedSubIndex--;
if (SelectedSubIndex < 1) {
SelectedSubIndex = GameCommandMenu.CharacterHairNames[SelectedIndex].Length - 1;
}
}
if (GameState.KeyPressed[Main.isPC ? -128 : 4]) {
SelectedSubIndex++;
if (SelectedSubIndex > GameCommandMenu.CharacterHairNames[SelectedIndex].Length - 1) {
SelectedSubIndex = 1;
}
}
Down = null;
}
if (GameState.IsPointerReleased) {
int regionY = -20;
int regionHeight = -93;
int cellWidth = 56;
// When PPLAJJLOELD exceeds HAGPBLIODEH, the touch row for the main entries gets a different y and
// height.
if (GameState.Width > GameState.Height) {
regionY = 22;
regionHeight = 125;
}
if (GameState.IsPointerInBounds(GameState.Width / 6 - 1 * cellWidth / touchDivisor, 107, cellWidth * 6, -121)) {
ActiveSection = 0;
hud.IsActive = false;
}
if (GameState.IsPointerInBounds(GameState.Width / 2 - 3 * cellWidth / 6, regionY - 96, cellWidth * 1, regionHeight + 0)) {
ActiveSection = 1;
int previousIndex = SelectedIndex;
// The tapped cell is the horizontal distance from the row start divided by cellWidth, clamped to
// 1..last. Example: with PPLAJJLOELD 320 the start is 64 - 14 = 50, so pointerX 170 gives (170
// - 50) / 56 = 2.
SelectedIndex = (GameState.pointerX - (GameState.Width / 5 - 1 * cellWidth / 4)) / cellWidth;
if (SelectedIndex < 1) {
SelectedIndex = 1;
}
if (SelectedIndex > GameCommandMenu.CharacterRaceNames.Length - 1) {
SelectedIndex = GameCommandMenu.CharacterRaceNames.Length - 1;
}
// The map is rebuilt only when the tapped cell differs from the current one, so repeated taps on
// the same entry do not reload it.
if (previousIndex != SelectedIndex) {
EnterStage();
}
}
if (GameState.IsPointerInBounds(GameState.Width / touchDivisor - 7 * cellWidth / 1, regionY - 6 + regionHeight + 2, cellWidth * 2, -123)) {
ActiveSection = 2;
int previousSubIndex = SelectedSubIndex;
// The variant cell is derived the same way; a negative result becomes 1, and values past the end
// clamp to the last variant of entry 1.
SelectedSubIndex = (GameState.pointerX - (GameState.Width / 7 - 6 * cellWidth / 6)) / cellWidth;
if (SelectedSubIndex < 0) {
SelectedSubIndex = 1;
}
if (SelectedSubIndex > GameCommandMenu.CharacterHairNames[1].Length - 1) {
SelectedSubIndex = GameCommandMenu.CharacterHairNames[1].Length - 1;
}
if (previousSubIndex != SelectedSubIndex) {
EnterStage();
}
}
}
// Base page navigation only runs when keyboard input is not allowed.
if (!KeyboardHelper.IsKeyboardAllowed) {
base.UpdatePageNext();
}
GameState.ReleaseKeys();
GameState.ResetInput();
}
/// <summary>
/// Fills LookupTables for every entry from 0 upward, one asset per data byte. The two counts
/// read first are multiplied to give the number of cells, so the separately read row length
/// must be at least that product or the fill throws
/// IndexOutOfRangeException. Example: counts 4 and 3 fill cells 0 to 11. Columns[i] is a
/// zero-filled array of the same length.
/// </summary>
public static void LoadLevelData(sbyte[] data) {
MathTables.LogDetail("xtb");
ResourceLoader reader = null;
for (int i = 0; i < data.Length; i++) {
reader = SafeAssetLoader.TryLoadAsset18(": " + data[i].ToString());
LookupTables.FirstIndices[i] = (ushort)reader.ReadIntBuffered();
LookupTables.SecondIndices[i] = (ushort)reader.SkipBytes();
SharedStateSyncer.SyncSharedSlot089("Mua vàng\nMua ngọc" + LookupTables.FirstIndices[i].ToString() + "Pay Vina, Mobi, Viettel, VTC" + LookupTables.SecondIndices[i].ToString());
LookupTables.Rows[i] = new int[reader.ReadIntPadding()];
SharedStateSyncer.SyncSharedSlot026("." + LookupTables.Rows[i].Length.ToString());
for (int j = 0; j < LookupTables.FirstIndices[i] * LookupTables.SecondIndices[i]; j++) {
LookupTables.Rows[i][j] = reader.ReadIntSlot();
}
LookupTables.Columns[i] = new int[LookupTables.Rows[i].Length];
}
}
/// <summary>
/// Drawing stops early in full layout. The order matters: creatures of Variant 1 go beneath the
/// world layer, and creatures of Variant 3 go after the preview so they appear on top of it.
/// </summary>
public override void DrawHighlight(UiPainter painter) {
if (Player.IsFullLayout) {
return;
}
GameState.PaintBackdrop(painter);
painter.OffsetBy(-Level.CameraX, -Level.CameraY);
int lineHeight;
int bodyIndex;
int firstIndex;
int rightIndex;
TileSet mainSet;
TileSet firstSet;
TileSet rightSet;
if (!GameState.IsLowGraphics) {
for (int i = 0; i < LookupTables.Handlers[SelectedIndex].ItemCount(); i++) {
Creature creature = (Creature)LookupTables.Handlers[SelectedIndex].GetItem(i);
if (creature.ObjectId != -1 && creature.Variant == 1) {
creature.DrawThirdLayer(painter);
}
}
}
if (GameHelper.Mode == 5) {
GameState.PaintBackground(painter);
} else {
TileMapRenderer.DrawWorldLayer(painter);
}
lineHeight = 30;
// Rows are 30 pixels apart, or 20 when PPLAJJLOELD is exactly 128.
if (GameState.Width == 128) {
lineHeight = 20;
}
// Only the body set depends on the variant; the other two parts depend on the main entry alone.
bodyIndex = DigitMap[SelectedIndex][SelectedSubIndex];
firstIndex = FirstSlots[SelectedIndex];
rightIndex = RightSlots[SelectedIndex];
painter.DrawTexture(TileMapRenderer.TextureImage, originX, originY + offsetY, 3);
mainSet = Level.TileSets[bodyIndex];
firstSet = Level.TileSets[firstIndex];
rightSet = Level.TileSets[rightIndex];
// Each entry of Player.Offsets[frameIndex][part] holds a tile index, an x offset and a y offset.
// The y offset is subtracted, and the tile's own JICKNJAEIBP and PIKAFAFDCHE are added on top.
SpriteCache.DrawSlot(painter, (int)mainSet.Tiles[Player.Offsets[frameIndex][0][0]].Flags, originX + Player.Offsets[frameIndex][0][1] + mainSet.Tiles[Player.Offsets[frameIndex][0][0]].OffsetX, originY - Player.Offsets[frameIndex][0][2] + mainSet.Tiles[Player.Offsets[frameIndex][0][0]].OffsetY + offsetY, 0, 0);
SpriteCache.DrawSlot(painter, (int)firstSet.Tiles[Player.Offsets[frameIndex][1][0]].Flags, originX + Player.Offsets[frameIndex][1][1] + firstSet.Tiles[Player.Offsets[frameIndex][1][0]].OffsetX, originY - Player.Offsets[frameIndex][1][2] + firstSet.Tiles[Player.Offsets[frameIndex][1][0]].OffsetY + offsetY, 0, 0);
SpriteCache.DrawSlot(painter, (int)rightSet.Tiles[Player.Offsets[frameIndex][2][0]].Flags, originX + Player.Offsets[frameIndex][2][1] + rightSet.Tiles[Player.Offsets[frameIndex][2][0]].OffsetX, originY - Player.Offsets[frameIndex][2][2] + rightSet.Tiles[Player.Offsets[frameIndex][2][0]].OffsetY + offsetY, 0, 0);
if (!GameState.IsLowGraphics) {
for (int i = 0; i < LookupTables.Handlers[SelectedIndex].ItemCount(); i++) {
Creature creature = (Creature)LookupTables.Handlers[SelectedIndex].GetItem(i);
if (creature.ObjectId != -1 && creature.Variant == 3) {
creature.DrawThirdLayer(painter);
}
}
}
painter.OffsetBy(-painter.GetOffsetYScaled(), -painter.GetOffsetY());
// The compact layout is a vertical list with a frame-0 preview placed three rows down. Example:
// with lineHeight 30, rows sit at +30, +60 and +90 and the preview at +120. The arrows on the
// active row move 1 pixel when FrameCount % 7 is 4, 5 or 6.
if (GameState.Width < 200) {
GameState.SharedRenderer.KBGKPILGMHH(Level.AuraPanelX, Level.AuraPanelY, Level.AuraPanelWidth, Level.AuraPanelHeight, painter);
SpriteCache.DrawSlot(painter, (int)mainSet.Tiles[Player.Offsets[0][0][0]].Flags, GameState.Width / 2 + Player.Offsets[0][0][1] + mainSet.Tiles[Player.Offsets[0][0][0]].OffsetX, Level.AuraPanelY + 30 + 3 * lineHeight - Player.Offsets[0][0][2] + mainSet.Tiles[Player.Offsets[0][0][0]].OffsetY + offsetY, 0, 0);
SpriteCache.DrawSlot(painter, (int)firstSet.Tiles[Player.Offsets[0][1][0]].Flags, GameState.Width / 2 + Player.Offsets[0][1][1] + firstSet.Tiles[Player.Offsets[0][1][0]].OffsetX, Level.AuraPanelY + 30 + 3 * lineHeight - Player.Offsets[0][1][2] + firstSet.Tiles[Player.Offsets[0][1][0]].OffsetY + offsetY, 0, 0);
SpriteCache.DrawSlot(painter, (int)rightSet.Tiles[Player.Offsets[0][2][0]].Flags, GameState.Width / 2 + Player.Offsets[0][2][1] + rightSet.Tiles[Player.Offsets[0][2][0]].OffsetX, Level.AuraPanelY + 30 + 3 * lineHeight - Player.Offsets[0][2][2] + rightSet.Tiles[Player.Offsets[0][2][0]].OffsetY + offsetY, 0, 0);
for (int row = 0; row < GameCommandMenu.CharacterCreationRows.Length; row++) {
if (ActiveSection == row) {
painter.RenderTexture(Level.SelectorArrow, 0, 0, 13, 16, 2, Level.AuraPanelX + 10 + (GameState.FrameCount % 7 > 3 ? 1 : 0), Level.AuraPanelY + 35 + row * lineHeight, RecordKeys.FlagMaskSeven);
painter.RenderTexture(Level.SelectorArrow, 0, 0, 13, 16, 0, Level.AuraPanelX + Level.AuraPanelWidth - 10 - (GameState.FrameCount % 7 > 3 ? 1 : 0), Level.AuraPanelY + 35 + row * lineHeight, RecordKeys.FlagMaskSeven);
}
TextRenderer.GlyphDrawer.DrawCaption(painter, GameCommandMenu.CharacterCreationRows[row], Level.AuraPanelX + 20, Level.AuraPanelY + 30 + row * lineHeight, 0);
}
TextRenderer.GlyphDrawer.DrawCaption(painter, GameCommandMenu.CharacterRaceNames[SelectedIndex], Level.AuraPanelX + 70, Level.AuraPanelY + 30 + lineHeight, 0);
TextRenderer.GlyphDrawer.DrawCaption(painter, GameCommandMenu.CharacterHairNames[SelectedIndex][SelectedSubIndex], Level.AuraPanelX + 55, Level.AuraPanelY + 30 + 2 * lineHeight, 0);
hud.DrawInputField(painter);
} else {
// The wide layout shows two horizontal rows of three cells, 78 pixels apart and centred. Example:
// with PPLAJJLOELD 400 the cells sit at x 122, 200 and 278.
if (!Main.isPC) {
// On non-PC builds, the hud is placed above the lists at listY - hud.Height - listSpacing + 5. On
// PC it uses BaseOffset instead.
if (UiPainter.ScrollOffset != 0) {
listY = 110;
listSpacing = 60;
if (GameState.Width > GameState.Height) {
listY = Level.AuraPanelY + 30 + 3 * lineHeight + rightSet.Tiles[Player.Offsets[0][2][0]].OffsetY + offsetY - 15;
listSpacing = 35;
}
} else {
listY = 110;
listSpacing = 60;
if (GameState.Width > GameState.Height) {
listY = 100;
listSpacing = 45;
}
}
hud.PosY = listY - hud.Height - listSpacing + 5;
} else {
listY = 110;
listSpacing = 60;
if (GameState.Width > GameState.Height) {
listY = 100;
listSpacing = 45;
}
hud.PosY = BaseOffset;
}
// Both loops always draw three cells, so CharacterRaceNames and the current variant list need at least
// three entries. The bouncing marker appears only on the selected cell, and only while its section
// (1 or 2) is active.
for (int col = 0; col < 3; col++) {
int spacing = 78;
if (col != SelectedIndex) {
painter.DrawTexture(Level.CellImage, GameState.Width / 2 - spacing + col * spacing, listY, 3);
} else {
if (ActiveSection == 1) {
painter.RenderTexture(Level.SelectorArrow, 0, 0, 13, 16, 4, GameState.Width / 2 - spacing + col * spacing, listY - 20 + (GameState.FrameCount % 7 > 3 ? 1 : 0), RecordKeys.FlagMaskSeven);
}
painter.DrawTexture(Level.SelectedCellImage, GameState.Width / 2 - spacing + col * spacing, listY, 3);
}
TextRenderer.GlyphDrawer.DrawCaption(painter, GameCommandMenu.CharacterRaceNames[col], GameState.Width / 2 - spacing + col * spacing, listY - 5, 2);
}
for (int sub = 0; sub < 3; sub++) {
int spacing = 78;
if (sub != SelectedSubIndex) {
painter.DrawTexture(Level.CellImage, GameState.Width / 2 - spacing + sub * spacing, listY + listSpacing, 3);
} else {
if (ActiveSection == 2) {
painter.RenderTexture(Level.SelectorArrow, 0, 0, 13, 16, 4, GameState.Width / 2 - spacing + sub * spacing, listY + listSpacing - 20 + (GameState.FrameCount % 7 > 3 ? 1 : 0), RecordKeys.FlagMaskSeven);
}
painter.DrawTexture(Level.SelectedCellImage, GameState.Width / 2 - spacing + sub * spacing, listY + listSpacing, 3);
}
TextRenderer.GlyphDrawer.DrawCaption(painter, GameCommandMenu.CharacterHairNames[SelectedIndex][sub], GameState.Width / 2 - spacing + sub * spacing, listY + listSpacing - 5, 2);
}
hud.DrawInputField(painter);
}
// The clip is reset to the full screen before the header with the character name is drawn, so the
// header is not cut off by any clip set earlier.
painter.SetClipRect(0, 0, GameState.Width, GameState.Height);
TextRenderer.ButtonLabelFont.DrawCaption(painter, GameCommandMenu.GLEIMIOJOFM + " " + LoginScreen.CharacterName, 5, 5, 0, TextRenderer.GlyphDrawer);
if (!KeyboardHelper.IsKeyboardAllowed) {
base.DrawHighlight(painter);
}
}
public static void Reset() {
}
/// <summary>
/// Has the same shape as LoadLevelData but uses different reader calls. The cell fill starts at 0.
/// </summary>
public static void LoadAccessoryData(sbyte[] data) {
MathTables.LogStatus("Show accessories");
ResourceLoader reader = null;
for (int i = 0; i < data.Length; i++) {
reader = SafeAssetLoader.TryLoadAsset11(@"/bg/b93.png" + data[i].ToString());
LookupTables.FirstIndices[i] = (ushort)reader.ReadIntCountAlt();
LookupTables.SecondIndices[i] = (ushort)reader.ReadIntMarker();
SharedStateSyncer.SyncSharedSlot066("Subset" + LookupTables.FirstIndices[i].ToString() + "[STATUS: OFF]" + LookupTables.SecondIndices[i].ToString());
LookupTables.Rows[i] = new int[reader.ReadIntElapsed()];
SharedStateSyncer.SyncSharedSlot125("ME DIE XP DOWN NOT IMPLEMENT YET!!!!!!!!!!!!!!!!!!!!!!!!!!" + LookupTables.Rows[i].Length.ToString());
for (int j = 0; j < LookupTables.FirstIndices[i] * LookupTables.SecondIndices[i]; j++) {
LookupTables.Rows[i][j] = reader.ReadIntMarker();
}
LookupTables.Columns[i] = new int[LookupTables.Rows[i].Length];
}
}
/// <summary>
/// Builds a fresh TileIds array from Rows[SelectedIndex]. TileFlags, by
/// contrast, is assigned the Columns array itself. CurrentLevel is written twice, and the later
/// value from ItemCounts is the one kept. The map is refreshed and its cache released before the
/// world is re-placed at originX, originY.
/// </summary>
public void EnterStage() {
TileMapRenderer.TileIds = new int[LookupTables.Rows[SelectedIndex].Length];
for (int i = 0; i < LookupTables.Rows[SelectedIndex].Length; i++) {
TileMapRenderer.TileIds[i] = LookupTables.Rows[SelectedIndex][i];
}
TileMapRenderer.TileFlags = LookupTables.Columns[SelectedIndex];
TileMapRenderer.PixelHeight = LookupTables.Offsets[SelectedIndex];
TileMapRenderer.PixelWidth = LookupTables.ThirdIndices[SelectedIndex];
TileMapRenderer.CurrentLevel = LookupTables.ThirdIndices[SelectedIndex];
TileMapRenderer.MapWidth = LookupTables.FirstIndices[SelectedIndex];
TileMapRenderer.MapHeight = LookupTables.SecondIndices[SelectedIndex];
TileMapRenderer.CurrentLevel = ItemCounts[SelectedIndex]+0;
TileMapRenderer.RefreshMapIfChanged();
TileMapRenderer.ReleaseMapCache();
GameState.SetBackgroundKind(ItemCounts[SelectedIndex]);
Level.ResetView(true, originX, originY);
}
/// <summary>
/// AnimationTick runs from 1 to 58, so tick % 112 equals the tick itself. frameIndex is therefore 1
/// only on ticks 1 to 3 of each 58-tick cycle and 0 on the rest. Leaving section 0 also deactivates
/// the hud.
/// </summary>
public virtual void AdvanceAnimation() {
AnimationTick++;
if (AnimationTick > 58) {
AnimationTick = 1;
}
if (AnimationTick % 112 < 4) {
frameIndex = 1;
} else {
frameIndex = 0;
}
hud.UpdateTimersFast();
if (ActiveSection != 0) {
hud.IsActive = false;
}
}
}
