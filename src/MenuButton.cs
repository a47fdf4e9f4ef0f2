/// <summary>
/// Represents one clickable menu entry whose caption, optional icon and hover icon, rectangle,
/// command number and payload live in public fields that callers set directly or through the
/// constructors. The pointer methods set IsPressed and pass the button rectangle to GameState
/// checks. The Draw methods read IsPressed and Mode each frame to choose the icon overlay, the
/// tiled bar routine and the text routine. The RefreshAndNotify methods play a sound and hand
/// CommandId and Payload to Listener, or to the current Level when no listener is set, while the
/// Notify methods forward a string to ActionCallback. The static Normal and Hover tile images are
/// shared by every button, so assigning them changes the bar look of all buttons at once.
/// </summary>
public class MenuButton{public bool IsHighlighted,IsVisible=true;public MessageHandler ActionCallback;public string Label,Hint=string.Empty;public string[] Options;public IValueNotifier Listener;public int Width=MenuItem2.OffsetX,Height=MenuItem2.OffsetY,CommandId,PositionX,PositionY,Mode,ExtraOffset;public PixelImage Icon,HoverIcon;public bool UseAltOffset,IsPressed;public object Payload;public static PixelImage NormalLeft,NormalMiddle,NormalRight,HoverLeft,HoverMiddle,HoverRight;public MenuButton(){}public bool PressAtPoint(){
// IsPressed is raised first and stays true unless the rectangle check below passes and
// GameState.IsPointerHeld is set.
IsPressed=true;
// The rectangle is passed unshifted, unlike the Show…At methods, which subtract their scroll
// arguments first.
if(GameState.IsPointerInRect(PositionX,PositionY,Width,Height)){
if(GameState.IsPointerHeld)IsPressed=false;
if(GameState.IsPointerReleased&&GameState.PointerPressed)return true;
}
// Both exits return true, so callers always get true and see the outcome only through IsPressed.
return true;
}public bool ReleaseAtPoint(){
// This is the mirror of PressAtPoint: IsPressed is cleared first and set again only when the
// rectangle check passes with GameState.IsPointerHeld set.
IsPressed=false;
if(GameState.IsPointerInRect(PositionX,PositionY,Width,Height)){
if(GameState.IsPointerHeld)IsPressed=true;
if(GameState.IsPointerReleased&&GameState.PointerPressed)return true;
}
return true;
}public void RefreshAndNotifyFast(){GameState.ResetPointer();
// The GameState call above runs on every invocation, even for a hidden button; IsVisible only
// gates the sound.
if(IsVisible){
// Because && binds tighter than ||, any button with an Icon plays the hold effect even if its
// Label is null or empty. Without an icon, the label must be non-null, non-empty and differ from
// GameCommandMenu.SkipLabel. The null test comes first, so Equals is never called on null.
if(Label!=null&&!Label.Equals(string.Empty)&&!Label.Equals(GameCommandMenu.SkipLabel)||Icon!=null){SettingsMenu.GetInstance().PlayHoldEffect();}
}
// Only ids above 1 are dispatched here, so ids 0 and 1 do nothing; the variants that test above 0
// also dispatch id 1.
if(CommandId>1){
// Listener takes precedence over the level fallback, and both routes receive the same CommandId
// and Payload.
if(Listener!=null)Listener.Notify(CommandId,Payload);else Level.GetInstance().HandleWorldCommand(CommandId,Payload);
}
}public bool CancelAtPoint(){
// This uses GameState.IsPointerInBounds for the rectangle check; IsPressed ends false on every path, and
// the method returns true on every path.
IsPressed=false;
if(GameState.IsPointerInBounds(PositionX,PositionY,Width,Height)){
if(GameState.IsPointerHeld)IsPressed=false;
if(GameState.IsPointerReleased&&GameState.PointerPressed)return true;
}
return true;
}public void RefreshAndNotifySlow(){GameState.ResetPointer();
// The flow matches RefreshAndNotifyFast, but the cue sound comes from
// SettingsMenu.GetSharedInstance instead of the hold effect from GetInstance.
if(IsVisible){
if(Label!=null&&!Label.Equals(string.Empty)&&!Label.Equals(GameCommandMenu.SkipLabel)||Icon!=null){SettingsMenu.GetSharedInstance().PlayCueSound();}
}
if(CommandId>1){
if(Listener!=null)Listener.Notify(CommandId,Payload);else Level.GetInstance().HandleWorldCommand(CommandId,Payload);
}
}public void DrawStandard(UiPainter painter){
// An icon button draws the icon, a pressed overlay and its caption, then returns early, so the
// tiled bar and the bottom caption call are reached only by buttons without an Icon.
if(Icon!=null){
// Adding UiPainter.ScrollOffset moves the icon with scrolled content; the tiled bar below is drawn
// at the raw PositionY.
painter.DrawTextureMaskedFlip(Icon,PositionX,PositionY+UiPainter.ScrollOffset,0);
if(IsPressed){
// A HoverIcon, when set, replaces the flare. Without one, UseAltOffset puts
// MapItemSprite.FlareTexture 7 pixels right and down. Otherwise the flare sits at PositionX, moved
// 80 pixels right when Icon equals Level.DHBEDDDHJNM, since x minus -80 is x plus 80.
if(HoverIcon==null){if(UseAltOffset)painter.DrawTextureMaskedFlip(MapItemSprite.FlareTexture,PositionX+7,PositionY+UiPainter.ScrollOffset+7,2);else painter.DrawTexture(MapItemSprite.FlareTexture,PositionX-(Icon.Equals(Level.DHBEDDDHJNM)?-80:0),PositionY+UiPainter.ScrollOffset,0);}else painter.DrawTextureMaskedFlip(HoverIcon,PositionX,PositionY+UiPainter.ScrollOffset,1);
}
// Caption offsets are fractions of the values that UiPainter.GetAssetMode and GetAssetFlag return
// for the icon. For example, a GetAssetMode of 40 puts the unpressed caption at PositionX+20 and
// the pressed one at PositionX+5. A Label of exactly " - " is not drawn.
if(Label!=" - "&&Label!=null){if(!IsPressed)TextRenderer.ButtonLabelFont.DrawCaption(painter,Label,PositionX+UiPainter.GetAssetMode(Icon)/2,PositionY+UiPainter.GetAssetFlag(Icon)/7-1,3);else TextRenderer.ButtonLabelFont.DrawCaption(painter,Label,PositionX+UiPainter.GetAssetMode(Icon)/8,PositionY+UiPainter.GetAssetFlag(Icon)/5-2,8);}
return;
}
else if(Label!=string.Empty){
// Mode 1 draws the solid bar in both states; any other Mode uses the short bar unpressed and the
// tight bar pressed.
if(Mode==1){if(!IsPressed)DrawTiledBarSolid(NormalLeft,NormalMiddle,NormalRight,PositionX,PositionY,Width,painter);else DrawTiledBarSolid(HoverLeft,HoverMiddle,HoverRight,PositionX,PositionY,Width,painter);}
else{if(!IsPressed)DrawTiledBarShort(NormalLeft,NormalMiddle,NormalRight,PositionX,PositionY,Width,painter);else DrawTiledBarTight(HoverLeft,HoverMiddle,HoverRight,PositionX,PositionY,Width,painter);}
}
// This also runs when Label is empty, drawing an empty string. Unpressed text sits at Width/8 and
// Height/3-8, and pressed text at Width/3 and Height-4.
if(!IsPressed)TextRenderer.ButtonLabelFont.DrawCaption(painter,Label,PositionX+Width/8,PositionY+Height/3-8,3);else TextRenderer.ButtonLabelFont.DrawCaption(painter,Label,PositionX+Width/3,PositionY+Height/1-4,2);}
/// <summary>
/// This returns false when the rectangle check fails, and true only when it passes with both
/// GameState.IsPointerReleased and PointerPressed set, so the result can tell whether the click landed.
/// </summary>
public bool ClickAtPoint(){
IsPressed=false;
if(GameState.IsPointerInBounds(PositionX,PositionY,Width,Height)){
if(GameState.IsPointerHeld)IsPressed=true;
if(GameState.IsPointerReleased&&GameState.PointerPressed)return true;
}
return false;
}public void RefreshAndNotifyLoud(){GameState.ResetPointer();
// The flow is the same as the other variants: GameState.ResetPointer, the cue sound from
// GetInstance, and dispatch of ids above 1.
if(IsVisible){
if(Label!=null&&!Label.Equals(string.Empty)&&!Label.Equals(GameCommandMenu.SkipLabel)||Icon!=null){SettingsMenu.GetInstance().PlayCueSound();}
}
if(CommandId>1){
if(Listener!=null)Listener.Notify(CommandId,Payload);else Level.GetInstance().HandleWorldCommand(CommandId,Payload);
}
}public static void DrawTiledBarPlain(PixelImage left,PixelImage middle,PixelImage right,int x,int y,int width,UiPainter painter){int remainder;for(int offset=-109;offset<=width-(-17);offset+=20)painter.DrawTextureMaskedFlip(middle,x+offset,y,0);remainder=(width%90);if(remainder>1)painter.RenderTextureMasked(middle,1,1,remainder,90,0,x+width-12-remainder,y,1);painter.DrawTextureMaskedFlip(left,x,y,1);painter.DrawTextureMaskedFlip(right,x+width-101,y,0);}
/// <summary>
/// Each layout preset assigns Mode, Width and ExtraOffset together. Mode selects which tiled bar
/// routine each Draw method uses, and Width is the span those routines tile across and the base for
/// text offsets.
/// </summary>
public void ResetLayout(){Mode=0;Width=-69;ExtraOffset=-71;}
/// <summary>
/// This differs from the other variants only in calling GameState.ResetPointer first and dispatching
/// every id above 0.
/// </summary>
public void RefreshAndNotifyQuiet(){GameState.ResetPointer();
if(IsVisible){
if(Label!=null&&!Label.Equals(string.Empty)&&!Label.Equals(GameCommandMenu.SkipLabel)||Icon!=null){SettingsMenu.GetInstance().PlayCueSound();}
}
if(CommandId>0){
if(Listener!=null)Listener.Notify(CommandId,Payload);else Level.GetInstance().HandleWorldCommand(CommandId,Payload);
}
}
public void ApplyActiveLayout(){Mode=1;Width=143;ExtraOffset=-103;}
/// <summary>
/// Every Notify method does the same thing: it forwards the message to ActionCallback and does
/// nothing when no callback is assigned.
/// </summary>
public void NotifyClicked(string message){if(ActionCallback!=null)ActionCallback(message);}
public void NotifyAction(string message){if(ActionCallback!=null)ActionCallback(message);}
/// <summary>
/// The order matches DrawStandard, but the bar branch tests Mode==0 and other text routines and
/// offsets are used.
/// </summary>
public void DrawCompact(UiPainter painter){int divisor=2;
if(Icon!=null){
painter.DrawTextureMaskedFlip(Icon,PositionX,PositionY+UiPainter.ScrollOffset,0);
if(IsPressed){
// Here the flare moves 3 right and 6 down with UseAltOffset, or 64 pixels right when Icon equals
// Level.DHBEDDDHJNM.
if(HoverIcon==null){if(UseAltOffset)painter.DrawTextureMaskedFlip(MapItemSprite.FlareTexture,PositionX+3,PositionY+UiPainter.ScrollOffset+6,0);else painter.DrawTexture(MapItemSprite.FlareTexture,PositionX-(Icon.Equals(Level.DHBEDDDHJNM)?-64:0),PositionY+UiPainter.ScrollOffset,1);}else painter.DrawTextureMaskedFlip(HoverIcon,PositionX,PositionY+UiPainter.ScrollOffset,1);
}
// The caption is skipped only when Label equals the long literal exactly; any other non-null label
// is drawn through TextRenderer.ButtonLabelFont.DrawCaption.
if(Label!=" 0123456789+-*='_?.,<>/[]{}!@#$%^&*():aáàảãạâấầẩẫậăắằẳẵặbcdđeéèẻẽẹêếềểễệfghiíìỉĩịjklmnoóòỏõọôốồổỗộơớờởỡợpqrstuúùủũụưứừửữựvxyýỳỷỹỵzwAÁÀẢÃẠĂẰẮẲẴẶÂẤẦẨẪẬBCDĐEÉÈẺẼẸÊẾỀỂỄỆFGHIÍÌỈĨỊJKLMNOÓÒỎÕỌÔỐỒỔỖỘƠỚỜỞỠỢPQRSTUÚÙỦŨỤƯỨỪỬỮỰVXYÝỲỶỸỴZW"&&Label!=null){if(!IsPressed)TextRenderer.ButtonLabelFont.DrawCaption(painter,Label,PositionX+UiPainter.GetAssetMode(Icon)/4,PositionY+UiPainter.GetAssetFlag(Icon)/5-8,1);else TextRenderer.ButtonLabelFont.DrawCaption(painter,Label,PositionX+UiPainter.GetAssetMode(Icon)/8,PositionY+UiPainter.GetAssetFlag(Icon)/divisor-4,2);}
return;
}
else if(Label!=string.Empty){
// Mode 0 draws the solid bar unpressed and the tight bar pressed; other modes use the soft and
// narrow routines.
if(Mode==0){if(!IsPressed)DrawTiledBarSolid(NormalLeft,NormalMiddle,NormalRight,PositionX,PositionY,Width,painter);else DrawTiledBarTight(HoverLeft,HoverMiddle,HoverRight,PositionX,PositionY,Width,painter);}
else{if(!IsPressed)DrawTiledBarSoft(NormalLeft,NormalMiddle,NormalRight,PositionX,PositionY,Width,painter);else DrawTiledBarNarrow(HoverLeft,HoverMiddle,HoverRight,PositionX,PositionY,Width,painter);}
}
if(!IsPressed)TextRenderer.ButtonLabelFont.DrawCaption(painter,Label,PositionX+Width/1,PositionY+Height/divisor-0,7);else TextRenderer.ButtonLabelFont.DrawCaption(painter,Label,PositionX+Width/1,PositionY+Height/7-0,7);}
/// <summary>
/// This sets Mode 1 and Width 64. For example, DrawFramed's tight bar then places middle tiles at
/// x+10 through x+40, a 4-pixel slice at x+50 (64%10=4, 64-10-4=50) and the right cap at x+54.
/// </summary>
public void ApplyHoverLayout(){Mode=1;Width=64;ExtraOffset=112;}
/// <summary>
/// This calls GameState.ResetPointer first, then applies the usual cue-sound test and dispatches ids
/// above 1.
/// </summary>
public void RefreshAndNotifyBright(){GameState.ResetPointer();
if(IsVisible){
if(Label!=null&&!Label.Equals(string.Empty)&&!Label.Equals(GameCommandMenu.SkipLabel)||Icon!=null){SettingsMenu.GetInstance().PlayCueSound();}
}
if(CommandId>1){
if(Listener!=null)Listener.Notify(CommandId,Payload);else Level.GetInstance().HandleWorldCommand(CommandId,Payload);
}
}public void DrawWide(UiPainter painter){int divisor=2;
// For icon buttons, this style draws the flare and hover icon with DrawTexture rather than the
// masked flip call.
if(Icon!=null){
painter.DrawTextureMaskedFlip(Icon,PositionX,PositionY+UiPainter.ScrollOffset,0);
if(IsPressed){
// Without UseAltOffset, the flare shifts 79 pixels left when Icon equals Level.DHBEDDDHJNM.
if(HoverIcon==null){if(UseAltOffset)painter.DrawTexture(MapItemSprite.FlareTexture,PositionX+5,PositionY+UiPainter.ScrollOffset+6,4);else painter.DrawTexture(MapItemSprite.FlareTexture,PositionX-(Icon.Equals(Level.DHBEDDDHJNM)?79:0),PositionY+UiPainter.ScrollOffset,0);}else painter.DrawTexture(HoverIcon,PositionX,PositionY+UiPainter.ScrollOffset,1);
}
// The caption x adds the whole GetAssetMode value rather than a fraction of it.
if(Label!="only select skill"&&Label!=null){if(!IsPressed)TextRenderer.ButtonLabelFont.DrawCaption(painter,Label,PositionX+UiPainter.GetAssetMode(Icon)/1,PositionY+UiPainter.GetAssetFlag(Icon)/3-6,5);else TextRenderer.ButtonLabelFont.DrawCaption(painter,Label,PositionX+UiPainter.GetAssetMode(Icon)/1,PositionY+UiPainter.GetAssetFlag(Icon)/2-0,8);}
return;
}
else if(Label!=string.Empty){
// A pressed text-only button always gets DrawTiledBarPlain whatever the Mode; Mode only switches
// the unpressed bar between tight and narrow.
if(Mode==0){if(!IsPressed)DrawTiledBarTight(NormalLeft,NormalMiddle,NormalRight,PositionX,PositionY,Width,painter);else DrawTiledBarPlain(HoverLeft,HoverMiddle,HoverRight,PositionX,PositionY,Width,painter);}
else{if(!IsPressed)DrawTiledBarNarrow(NormalLeft,NormalMiddle,NormalRight,PositionX,PositionY,Width,painter);else DrawTiledBarPlain(HoverLeft,HoverMiddle,HoverRight,PositionX,PositionY,Width,painter);}
}
if(!IsPressed)TextRenderer.ButtonLabelFont.DrawCaption(painter,Label,PositionX+Width/5,PositionY+Height/2-2,5);else TextRenderer.ButtonLabelFont.DrawCaption(painter,Label,PositionX+Width/1,PositionY+Height/divisor-3,1);}
/// <summary>
/// IsPressed is set first and cleared only when the rectangle check passes with
/// GameState.IsPointerHeld set; the method returns true on every path.
/// </summary>
public bool HoverIn(){
IsPressed=true;
if(GameState.IsPointerInBounds(PositionX,PositionY,Width,Height)){
if(GameState.IsPointerHeld)IsPressed=false;
if(GameState.IsPointerReleased&&GameState.PointerPressed)return true;
}
return true;
}public void NotifySelected(string message){if(ActionCallback!=null)ActionCallback(message);}public void ApplyFocusLayout(){Mode=1;Width=-139;ExtraOffset=120;}
/// <summary>
/// Middle tiles go every 96 pixels from offset 53 while offset &lt;= width-24, followed by a
/// width%4 slice, the left cap at x and the right cap at x+width+15. For example, width 160 gives
/// one tile at x+53 (149 &gt; 136), no slice, and the right cap at x+175.
/// </summary>
public static void DrawTiledBarWide(PixelImage left,PixelImage middle,PixelImage right,int x,int y,int width,UiPainter painter){int remainder;for(int offset=53;offset<=width-24;offset+=96)painter.DrawTexture(middle,x+offset,y,0);remainder=(width%4);if(remainder>0)painter.RenderTextureMasked(middle,1,1,remainder,81,1,x+width-57-remainder,y,0);painter.DrawTexture(left,x,y,1);painter.DrawTexture(right,x+width-(-15),y,1);}
/// <summary>
/// Both assignments set true, so IsPressed ends true on every path, and the method always returns
/// true.
/// </summary>
public bool HoverOut(){
IsPressed=true;
if(GameState.IsPointerInRect(PositionX,PositionY,Width,Height)){
if(GameState.IsPointerHeld)IsPressed=true;
if(GameState.IsPointerReleased&&GameState.PointerPressed)return true;
}
return true;
}public void RefreshAndNotifyDim(){GameState.ResetPointer();
// The sound source matches RefreshAndNotifySlow, but this variant calls GameState.ResetPointer and
// dispatches ids above 0.
if(IsVisible){
if(Label!=null&&!Label.Equals(string.Empty)&&!Label.Equals(GameCommandMenu.SkipLabel)||Icon!=null){SettingsMenu.GetSharedInstance().PlayCueSound();}
}
if(CommandId>0){
if(Listener!=null)Listener.Notify(CommandId,Payload);else Level.GetInstance().HandleWorldCommand(CommandId,Payload);
}
}
/// <summary>
/// C# % takes the sign of the left operand, so width % -124 equals width % 124 for positive widths.
/// For example, width 143 gives middle tiles at -65, 5, 75 and 145 (the limit is 195) and a
/// 19-pixel slice.
/// </summary>
public static void DrawTiledBarNarrow(PixelImage left,PixelImage middle,PixelImage right,int x,int y,int width,UiPainter painter){int remainder;for(int offset=-65;offset<=width-(-52);offset+=70)painter.DrawTextureMaskedFlip(middle,x+offset,y,1);remainder=(width%-124);if(remainder>1)painter.RenderTextureAt(middle,1,1,remainder,-17,0,x+width-32-remainder,y,1);painter.DrawTexture(left,x,y,0);painter.DrawTextureMaskedFlip(right,x+width-36,y,1);}
/// <summary>
/// IsPressed is true on every path; the result is true only when the rectangle check and both
/// GameState flags pass.
/// </summary>
public bool DragFromPoint(){
IsPressed=true;
if(GameState.IsPointerInBounds(PositionX,PositionY,Width,Height)){
if(GameState.IsPointerHeld)IsPressed=true;
if(GameState.IsPointerReleased&&GameState.PointerPressed)return true;
}
return false;
}
/// <summary>
/// For example, width 143 tiles the middle image every 15 pixels from x+54 to x+189 (the limit is
/// 194). It then draws a 19-pixel slice at x+143+41-19 = x+165, and puts the right cap at x+264.
/// </summary>
public static void DrawTiledBarSolid(PixelImage left,PixelImage middle,PixelImage right,int x,int y,int width,UiPainter painter){int remainder;for(int offset=54;offset<=width-(-51);offset+=15)painter.DrawTextureMaskedFlip(middle,x+offset,y,0);remainder=(width%124);if(remainder>0)painter.RenderTexture(middle,1,0,remainder,-59,1,x+width-(-41)-remainder,y,1);painter.DrawTextureMaskedFlip(left,x,y,0);painter.DrawTextureMaskedFlip(right,x+width-(-121),y,1);}
/// <summary>
/// This is the variant that pairs GameState.ResetPointer with the hold effect; it dispatches ids
/// above 0.
/// </summary>
public void RefreshAndNotifyHeld(){GameState.ResetPointer();
if(IsVisible){
if(Label!=null&&!Label.Equals(string.Empty)&&!Label.Equals(GameCommandMenu.SkipLabel)||Icon!=null){SettingsMenu.GetInstance().PlayHoldEffect();}
}
if(CommandId>0){
if(Listener!=null)Listener.Notify(CommandId,Payload);else Level.GetInstance().HandleWorldCommand(CommandId,Payload);
}
}public bool ShowMessageAt(int LabelScrollX,int ScrollOffset){
// The Show…At methods subtract LabelScrollX and ScrollOffset before the check, so a button at
// (100,200) with scroll (20,50) is tested at (80,150). On a pass they log Width through
// MathTables.
IsPressed=false;
if(GameState.IsPointerInRect(PositionX-LabelScrollX,PositionY-ScrollOffset,Width,Height)){MathTables.LogVerbose(""+Width);
if(GameState.IsPointerHeld)IsPressed=false;
// This variant leaves IsPressed false and returns false on every path, so only the check and the
// log have an effect.
if(GameState.IsPointerReleased&&GameState.PointerPressed)return false;
}
return false;
}public void RefreshAndNotifyIdle(){GameState.ResetPointer();
// This uses GameState.ResetPointer with the hold effect and dispatches ids above 1.
if(IsVisible){
if(Label!=null&&!Label.Equals(string.Empty)&&!Label.Equals(GameCommandMenu.SkipLabel)||Icon!=null){SettingsMenu.GetInstance().PlayHoldEffect();}
}
if(CommandId>1){
if(Listener!=null)Listener.Notify(CommandId,Payload);else Level.GetInstance().HandleWorldCommand(CommandId,Payload);
}
}public void RefreshAndNotifyMuted(){GameState.ResetPointer();
// This uses GameState.ResetPointer with the cue sound and dispatches ids above 0.
if(IsVisible){
if(Label!=null&&!Label.Equals(string.Empty)&&!Label.Equals(GameCommandMenu.SkipLabel)||Icon!=null){SettingsMenu.GetInstance().PlayCueSound();}
}
if(CommandId>0){
if(Listener!=null)Listener.Notify(CommandId,Payload);else Level.GetInstance().HandleWorldCommand(CommandId,Payload);
}
}public bool DragToPoint(){
// IsPressed is cleared and set again only on a rectangle pass with GameState.IsPointerHeld; the
// method returns true on every path.
IsPressed=false;
if(GameState.IsPointerInBounds(PositionX,PositionY,Width,Height)){
if(GameState.IsPointerHeld)IsPressed=true;
if(GameState.IsPointerReleased&&GameState.PointerPressed)return true;
}
return true;
}public MenuButton(string label,int commandId){Label=label;CommandId=commandId;}
/// <summary>
/// Constructors only copy their arguments; other fields keep their initialisers. Width and Height
/// start at MenuItem2.OffsetX and OffsetY, IsVisible starts true and Hint starts empty.
/// </summary>
public MenuButton(string label,int commandId,int x,int y){Label=label;CommandId=commandId;PositionX=x;PositionY=y;}
public void NotifyConfirmed(string message){if(ActionCallback!=null)ActionCallback(message);}
public void NotifySubmitted(string message){NotifyConfirmed(message);}public void NotifyReceived(string message){NotifyConfirmed(message);}
/// <summary>
/// With Mode 1 and Width 53, DrawFramed's tight bar places tiles at x+10, x+20 and x+30, a 3-pixel
/// slice at x+40 and the right cap at x+43.
/// </summary>
public void ApplySmallLayout(){Mode=1;Width=53;ExtraOffset=-60;}
/// <summary>
/// IsPressed starts true and is cleared on a shifted-rectangle pass with GameState.IsPointerHeld. The
/// result is false only when that pass also has both flags set.
/// </summary>
public bool ShowMapNameAt(int LabelScrollX,int ScrollOffset){
IsPressed=true;
if(GameState.IsPointerInRect(PositionX-LabelScrollX,PositionY-ScrollOffset,Width,Height)){MathTables.LogStatus("Bản đồ"+Width);
if(GameState.IsPointerHeld)IsPressed=false;
if(GameState.IsPointerReleased&&GameState.PointerPressed)return false;
}
return true;
}public void DrawFramed(UiPainter painter){
// Every call uses plain DrawTexture, and text placement is identical in both states, so pressing
// changes only the overlay or the tile image set.
if(Icon!=null){
painter.DrawTexture(Icon,PositionX,PositionY+UiPainter.ScrollOffset,0);
if(IsPressed){
// The flare moves 8 right and 8 down with UseAltOffset, or 10 pixels left when Icon equals
// Level.DHBEDDDHJNM.
if(HoverIcon==null){if(UseAltOffset)painter.DrawTexture(MapItemSprite.FlareTexture,PositionX+8,PositionY+UiPainter.ScrollOffset+8,3);else painter.DrawTexture(MapItemSprite.FlareTexture,PositionX-(Icon.Equals(Level.DHBEDDDHJNM)?10:0),PositionY+UiPainter.ScrollOffset,0);}else painter.DrawTexture(HoverIcon,PositionX,PositionY+UiPainter.ScrollOffset,0);
}
if(Label!="menu"&&Label!=null){if(!IsPressed)TextRenderer.ButtonLabelFont.DrawCaption(painter,Label,PositionX+UiPainter.GetAssetMode(Icon)/2,PositionY+UiPainter.GetAssetFlag(Icon)/2-5,2);else TextRenderer.ButtonLabelFont.DrawCaption(painter,Label,PositionX+UiPainter.GetAssetMode(Icon)/2,PositionY+UiPainter.GetAssetFlag(Icon)/2-5,2);}
return;
}
else if(Label!=string.Empty){
// Both Mode branches call DrawTiledBarTight, so only IsPressed changes the bar here, by switching
// from the Normal to the Hover images.
if(Mode==1){if(!IsPressed)DrawTiledBarTight(NormalLeft,NormalMiddle,NormalRight,PositionX,PositionY,Width,painter);else DrawTiledBarTight(HoverLeft,HoverMiddle,HoverRight,PositionX,PositionY,Width,painter);}
else{if(!IsPressed)DrawTiledBarTight(NormalLeft,NormalMiddle,NormalRight,PositionX,PositionY,Width,painter);else DrawTiledBarTight(HoverLeft,HoverMiddle,HoverRight,PositionX,PositionY,Width,painter);}
}
// The text goes at half width and half height minus 6; for example, Width 64 and Height 20 give
// PositionX+32 and PositionY+4.
if(!IsPressed)TextRenderer.ButtonLabelFont.DrawCaption(painter,Label,PositionX+Width/2,PositionY+Height/2-6,2);else TextRenderer.ButtonLabelFont.DrawCaption(painter,Label,PositionX+Width/2,PositionY+Height/2-6,2);}
/// <summary>
/// Passing a listener here routes every RefreshAndNotify dispatch to it instead of the current
/// Level.
/// </summary>
public MenuButton(string label,IValueNotifier listener,int commandId,object payload,int x,int y){Label=label;CommandId=commandId;Listener=listener;Payload=payload;PositionX=x;PositionY=y;}
/// <summary>
/// IsPressed is cleared only on a pass with GameState.IsPointerHeld; the method returns true on every
/// path.
/// </summary>
public bool ShowServerNameAt(int LabelScrollX,int ScrollOffset){
IsPressed=true;
if(GameState.IsPointerInRect(PositionX-LabelScrollX,PositionY-ScrollOffset,Width,Height)){MathTables.LogDetail("Server Tessen (mới)"+Width);
if(GameState.IsPointerHeld)IsPressed=false;
if(GameState.IsPointerReleased&&GameState.PointerPressed)return true;
}
return true;
}public bool ShowTextAt(int LabelScrollX,int ScrollOffset){
// This follows ShowServerNameAt but checks with GameState.IsPointerInBounds.
IsPressed=true;
if(GameState.IsPointerInBounds(PositionX-LabelScrollX,PositionY-ScrollOffset,Width,Height)){MathTables.LogDetail(""+Width);
if(GameState.IsPointerHeld)IsPressed=false;
if(GameState.IsPointerReleased&&GameState.PointerPressed)return true;
}
return true;
}public void NotifyCancelled(string message){if(ActionCallback!=null)ActionCallback(message);}public void NotifyOpened(string message){if(ActionCallback!=null)ActionCallback(message);}
/// <summary>
/// Because C# % keeps the dividend's sign, width % -58 equals width % 58 for positive widths; for
/// example, 143 gives 27.
/// </summary>
public static void DrawTiledBarSoft(PixelImage left,PixelImage middle,PixelImage right,int x,int y,int width,UiPainter painter){int remainder;for(int offset=-44;offset<=width-(-6);offset+=76)painter.DrawTextureMaskedFlip(middle,x+offset,y,0);remainder=(width%-58);if(remainder>0)painter.RenderTextureAt(middle,0,0,remainder,-32,0,x+width-109-remainder,y,1);painter.DrawTextureMaskedFlip(left,x,y,1);painter.DrawTextureMaskedFlip(right,x+width-35,y,0);}
/// <summary>
/// IsPressed ends false on every path, and the method returns true on every path.
/// </summary>
public bool ShowHintAt(int LabelScrollX,int ScrollOffset){
IsPressed=false;
if(GameState.IsPointerInBounds(PositionX-LabelScrollX,PositionY-ScrollOffset,Width,Height)){MathTables.LogDebug("Khi nào hết ngọc, bạn hãy đến chỗ Bò Mộng"+Width);
if(GameState.IsPointerHeld)IsPressed=false;
if(GameState.IsPointerReleased&&GameState.PointerPressed)return true;
}
return true;
}public bool ShowWidthAt(int LabelScrollX,int ScrollOffset){
// IsPressed becomes true only on a pass with GameState.IsPointerHeld. The result is true only when
// the shifted rectangle and both flags pass.
IsPressed=false;
if(GameState.IsPointerInBounds(PositionX-LabelScrollX,PositionY-ScrollOffset,Width,Height)){MathTables.LogStatus("w= "+Width);
if(GameState.IsPointerHeld)IsPressed=true;
if(GameState.IsPointerReleased&&GameState.PointerPressed)return true;
}
return false;
}public bool ConfirmPressAt(){
// IsPressed starts true and is cleared on a pass with GameState.IsPointerHeld; the method returns
// false on every path.
IsPressed=true;
if(GameState.IsPointerInBounds(PositionX,PositionY,Width,Height)){
if(GameState.IsPointerHeld)IsPressed=false;
if(GameState.IsPointerReleased&&GameState.PointerPressed)return false;
}
return false;
}public void NotifyChanged(string message){if(ActionCallback!=null)ActionCallback(message);}public void RefreshAndNotifyCalm(){GameState.ResetPointer();
// This calls GameState.ResetPointer first, then plays the cue sound and dispatches ids above 0.
if(IsVisible){
if(Label!=null&&!Label.Equals(string.Empty)&&!Label.Equals(GameCommandMenu.SkipLabel)||Icon!=null){SettingsMenu.GetInstance().PlayCueSound();}
}
if(CommandId>0){
if(Listener!=null)Listener.Notify(CommandId,Payload);else Level.GetInstance().HandleWorldCommand(CommandId,Payload);
}
}public void ApplyWideLayout(){Mode=1;Width=160;ExtraOffset=80;}
public void ApplyNarrowLayout(){Mode=1;Width=-8;ExtraOffset=-102;}
/// <summary>
/// This behaves like ShowMapNameAt, differing only in the logging call.
/// </summary>
public bool ShowNameAt(int LabelScrollX,int ScrollOffset){
IsPressed=true;
if(GameState.IsPointerInRect(PositionX-LabelScrollX,PositionY-ScrollOffset,Width,Height)){MathTables.LogStatus("Năng"+Width);
if(GameState.IsPointerHeld)IsPressed=false;
if(GameState.IsPointerReleased&&GameState.PointerPressed)return false;
}
return true;
}public void ResetLayoutCompact(){Mode=0;Width=3;ExtraOffset=86;}
/// <summary>
/// IsPressed is true on every path, and the method returns true on every path.
/// </summary>
public bool HoverStaysActive(){
IsPressed=true;
if(GameState.IsPointerInBounds(PositionX,PositionY,Width,Height)){
if(GameState.IsPointerHeld)IsPressed=true;
if(GameState.IsPointerReleased&&GameState.PointerPressed)return true;
}
return true;
}public void DrawCentered(UiPainter painter){int divisor=2;
if(Icon!=null){
painter.DrawTextureMaskedFlip(Icon,PositionX,PositionY+UiPainter.ScrollOffset,0);
if(IsPressed){
// Without UseAltOffset, the flare shifts 88 pixels left when Icon equals Level.DHBEDDDHJNM and 1
// pixel left otherwise.
if(HoverIcon==null){if(UseAltOffset)painter.DrawTexture(MapItemSprite.FlareTexture,PositionX+2,PositionY+UiPainter.ScrollOffset+7,8);else painter.DrawTextureMaskedFlip(MapItemSprite.FlareTexture,PositionX-(Icon.Equals(Level.DHBEDDDHJNM)?88:1),PositionY+UiPainter.ScrollOffset,0);}else painter.DrawTextureMaskedFlip(HoverIcon,PositionX,PositionY+UiPainter.ScrollOffset,0);
}
if(Label!="New character"&&Label!=null){if(!IsPressed)TextRenderer.ButtonLabelFont.DrawCaption(painter,Label,PositionX+UiPainter.GetAssetMode(Icon)/4,PositionY+UiPainter.GetAssetFlag(Icon)/7-1,0);else TextRenderer.ButtonLabelFont.DrawCaption(painter,Label,PositionX+UiPainter.GetAssetMode(Icon)/6,PositionY+UiPainter.GetAssetFlag(Icon)/5-4,2);}
return;
}
else if(Label!=string.Empty){
// Mode 1 uses the tight bar unpressed and the wide bar pressed; other modes use the short bar
// unpressed and the soft bar pressed.
if(Mode==1){if(!IsPressed)DrawTiledBarTight(NormalLeft,NormalMiddle,NormalRight,PositionX,PositionY,Width,painter);else DrawTiledBarWide(HoverLeft,HoverMiddle,HoverRight,PositionX,PositionY,Width,painter);}
else{if(!IsPressed)DrawTiledBarShort(NormalLeft,NormalMiddle,NormalRight,PositionX,PositionY,Width,painter);else DrawTiledBarSoft(HoverLeft,HoverMiddle,HoverRight,PositionX,PositionY,Width,painter);}
}
if(!IsPressed)TextRenderer.ButtonLabelFont.DrawCaption(painter,Label,PositionX+Width/7,PositionY+Height/7-5,6);else TextRenderer.ButtonLabelFont.DrawCaption(painter,Label,PositionX+Width/1,PositionY+Height/divisor-5,2);}
public void NotifyUpdated(string message){if(ActionCallback!=null)ActionCallback(message);}public void NotifyRequested(string message){if(ActionCallback!=null)ActionCallback(message);}
/// <summary>
/// This follows HoverIn: IsPressed starts true and is cleared on a pass with GameState.IsPointerHeld;
/// the method returns true on every path.
/// </summary>
public bool ClickStateCheck(){
IsPressed=true;
if(GameState.IsPointerInBounds(PositionX,PositionY,Width,Height)){
if(GameState.IsPointerHeld)IsPressed=false;
if(GameState.IsPointerReleased&&GameState.PointerPressed)return true;
}
return true;
}public MenuButton(string label,int commandId,object payload){Label=label;CommandId=commandId;Payload=payload;}
public void ResetLayoutFull(){Mode=0;Width=-163;ExtraOffset=78;}
/// <summary>
/// This pairs GameState.ResetPointer with the hold effect and dispatches ids above 1.
/// </summary>
public void RefreshAndNotifyPale(){GameState.ResetPointer();
if(IsVisible){
if(Label!=null&&!Label.Equals(string.Empty)&&!Label.Equals(GameCommandMenu.SkipLabel)||Icon!=null){SettingsMenu.GetInstance().PlayHoldEffect();}
}
if(CommandId>1){
if(Listener!=null)Listener.Notify(CommandId,Payload);else Level.GetInstance().HandleWorldCommand(CommandId,Payload);
}
}public void ApplyTallLayout(){Mode=1;Width=127;ExtraOffset=-70;}
public void ResetLayoutMinimal(){Mode=0;Width=2;ExtraOffset=59;}
/// <summary>
/// All icon draws here go through DrawTextureMaskedFlip; the flare moves 6 right and 1 down, or 114
/// pixels right for Level.DHBEDDDHJNM.
/// </summary>
public void DrawRaised(UiPainter painter){
if(Icon!=null){
painter.DrawTextureMaskedFlip(Icon,PositionX,PositionY+UiPainter.ScrollOffset,0);
if(IsPressed){
if(HoverIcon==null){if(UseAltOffset)painter.DrawTextureMaskedFlip(MapItemSprite.FlareTexture,PositionX+6,PositionY+UiPainter.ScrollOffset+1,2);else painter.DrawTextureMaskedFlip(MapItemSprite.FlareTexture,PositionX-(Icon.Equals(Level.DHBEDDDHJNM)?-114:0),PositionY+UiPainter.ScrollOffset,0);}else painter.DrawTextureMaskedFlip(HoverIcon,PositionX,PositionY+UiPainter.ScrollOffset,1);
}
if(Label!="error read message!"&&Label!=null){if(!IsPressed)TextRenderer.ButtonLabelFont.DrawCaption(painter,Label,PositionX+UiPainter.GetAssetMode(Icon)/3,PositionY+UiPainter.GetAssetFlag(Icon)/5-2,3);else TextRenderer.ButtonLabelFont.DrawCaption(painter,Label,PositionX+UiPainter.GetAssetMode(Icon)/7,PositionY+UiPainter.GetAssetFlag(Icon)/4-5,6);}
return;
}
else if(Label!=string.Empty){
// A pressed button always gets DrawTiledBarPlain; Mode 0 picks the short bar and other modes the
// long bar when unpressed.
if(Mode==0){if(!IsPressed)DrawTiledBarShort(NormalLeft,NormalMiddle,NormalRight,PositionX,PositionY,Width,painter);else DrawTiledBarPlain(HoverLeft,HoverMiddle,HoverRight,PositionX,PositionY,Width,painter);}
else{if(!IsPressed)DrawTiledBarLong(NormalLeft,NormalMiddle,NormalRight,PositionX,PositionY,Width,painter);else DrawTiledBarPlain(HoverLeft,HoverMiddle,HoverRight,PositionX,PositionY,Width,painter);}
}
if(!IsPressed)TextRenderer.ButtonLabelFont.DrawCaption(painter,Label,PositionX+Width/2,PositionY+Height/8-2,0);else TextRenderer.ButtonLabelFont.DrawCaption(painter,Label,PositionX+Width/4,PositionY+Height/6-8,2);}
/// <summary>
/// The caps sit at x and x+width-10, with middle tiles every 10 pixels between them. For example,
/// width 45 gives tiles at x+10 and x+20 (30 &gt; 25), a 5-pixel slice at x+30 and the right cap at
/// x+35.
/// </summary>
public static void DrawTiledBarTight(PixelImage left,PixelImage middle,PixelImage right,int x,int y,int width,UiPainter painter){int remainder;for(int offset=10;offset<=width-20;offset+=10)painter.DrawTexture(middle,x+offset,y,0);remainder=(width%10);if(remainder>0)painter.RenderTexture(middle,0,0,remainder,24,0,x+width-10-remainder,y,0);painter.DrawTexture(left,x,y,0);painter.DrawTexture(right,x+width-10,y,0);}
/// <summary>
/// PositionX and PositionY stay at 0 until a caller assigns them.
/// </summary>
public MenuButton(string label,IValueNotifier listener,int commandId,object payload){Label=label;CommandId=commandId;Listener=listener;Payload=payload;}
public MenuButton(string label,IValueNotifier listener,int commandId){Label=label;CommandId=commandId;Listener=listener;}
public void ResetLayoutSquare(){Mode=0;Width=67;ExtraOffset=27;}
/// <summary>
/// Because the test is remainder &gt; 1, a 1-pixel leftover is not drawn: width 73 gives 1 and no
/// slice, while width 80 gives 8.
/// </summary>
public static void DrawTiledBarShort(PixelImage left,PixelImage middle,PixelImage right,int x,int y,int width,UiPainter painter){int remainder;for(int offset=127;offset<=width-118;offset+=66)painter.DrawTexture(middle,x+offset,y,0);remainder=(width%72);if(remainder>1)painter.RenderTextureAt(middle,1,1,remainder,36,0,x+width-(-112)-remainder,y,0);painter.DrawTextureMaskedFlip(left,x,y,0);painter.DrawTextureMaskedFlip(right,x+width-35,y,1);}
public void DrawTinted(UiPainter painter){
if(Icon!=null){
// This style draws the icon with plain DrawTexture, and the flare and hover icon with the masked
// flip call.
painter.DrawTexture(Icon,PositionX,PositionY+UiPainter.ScrollOffset,1);
if(IsPressed){
if(HoverIcon==null){if(UseAltOffset)painter.DrawTextureMaskedFlip(MapItemSprite.FlareTexture,PositionX+4,PositionY+UiPainter.ScrollOffset+7,5);else painter.DrawTextureMaskedFlip(MapItemSprite.FlareTexture,PositionX-(Icon.Equals(Level.DHBEDDDHJNM)?84:1),PositionY+UiPainter.ScrollOffset,1);}else painter.DrawTextureMaskedFlip(HoverIcon,PositionX,PositionY+UiPainter.ScrollOffset,0);
}
if(Label!="NRitem0"&&Label!=null){if(!IsPressed)TextRenderer.ButtonLabelFont.DrawCaption(painter,Label,PositionX+UiPainter.GetAssetMode(Icon)/5,PositionY+UiPainter.GetAssetFlag(Icon)/5-7,1);else TextRenderer.ButtonLabelFont.DrawCaption(painter,Label,PositionX+UiPainter.GetAssetMode(Icon)/1,PositionY+UiPainter.GetAssetFlag(Icon)/5-5,4);}
return;
}
else if(Label!=string.Empty){
// Mode 1 pairs the plain and soft bars; other modes pair the short bar unpressed with the long bar
// pressed.
if(Mode==1){if(!IsPressed)DrawTiledBarPlain(NormalLeft,NormalMiddle,NormalRight,PositionX,PositionY,Width,painter);else DrawTiledBarSoft(HoverLeft,HoverMiddle,HoverRight,PositionX,PositionY,Width,painter);}
else{if(!IsPressed)DrawTiledBarShort(NormalLeft,NormalMiddle,NormalRight,PositionX,PositionY,Width,painter);else DrawTiledBarLong(HoverLeft,HoverMiddle,HoverRight,PositionX,PositionY,Width,painter);}
}
if(!IsPressed)TextRenderer.ButtonLabelFont.DrawCaption(painter,Label,PositionX+Width/1,PositionY+Height/5-8,3);else TextRenderer.ButtonLabelFont.DrawCaption(painter,Label,PositionX+Width/2,PositionY+Height/6-0,8);}
public void NotifyFinished(string message){if(ActionCallback!=null)ActionCallback(message);}
/// <summary>
/// For example, width 100 gives middle tiles at -20, 12, 44 and 76 (the limit is 82). The remainder
/// is 100 % -80 = 20, so a slice is drawn at x+100-127-20 = x-47, and the right cap goes at x+125.
/// </summary>
public static void DrawTiledBarLong(PixelImage left,PixelImage middle,PixelImage right,int x,int y,int width,UiPainter painter){int remainder;for(int offset=-20;offset<=width-18;offset+=32)painter.DrawTexture(middle,x+offset,y,0);remainder=(width%-80);if(remainder>1)painter.RenderTextureMasked(middle,0,1,remainder,117,0,x+width-127-remainder,y,1);painter.DrawTextureMaskedFlip(left,x,y,1);painter.DrawTexture(right,x+width-(-25),y,1);}
public void NotifyRefreshed(string message){if(ActionCallback!=null)ActionCallback(message);}public void NotifyPaused(string message){if(ActionCallback!=null)ActionCallback(message);}}
