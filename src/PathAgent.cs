/*
 * Keeps a unit's position as ints and its target and Cost as shorts, and moves the unit toward the
 * target in repeated integer steps. A caller first picks a target with one of the SetTarget
 * methods. That method records the target and stores as Cost the distance from the current
 * position, measured by one of three MathTables functions. The caller then calls a
 * StepTowardTarget method once per tick. Each step method returns -1 when already on the target;
 * snaps onto it when MathUtil tests on the scaled gaps pass; otherwise moves each axis by a fixed
 * fraction of its gap; and returns a code saying whether the remaining distance fell within a
 * fraction of Cost. The other methods pass the current position, and a painter when given, to the
 * shared Display object.
 */
using UnityEngine;

/// <summary>
/// Every drawing call reads CurrentX and CurrentY at call time, so drawing after a step in the same
/// tick shows the new cell.
/// </summary>
public class PathAgent {

	/// <summary>
	/// Changed only by the constructors and the step methods; it is passed to every positional
	/// Display call.
	/// </summary>
	public int CurrentX;

	public int CurrentY;

	
	public int Level;

	public int Phase;

	public int Weight;

	public int Score;

	public int Flag;

	public int Mode;

	
	public int Rank;

	/// <summary>
	/// Nothing in this class assigns Display, so the caller must set it before any drawing or
	/// refresh method runs; otherwise those calls fail with NullReferenceException.
	/// </summary>
	public CallbackStubs Display;

	/// <summary>
	/// The setters cast their int argument to short. In the default unchecked context only the low
	/// 16 bits survive, so 40000 becomes -25536, and the steppers then head for that value.
	/// </summary>
	public short TargetY;

	public short TargetX;

	/// <summary>
	/// Measured once, from the position at the moment the target was set, and never updated while
	/// moving. The nearness tests therefore compare a shrinking remaining distance with a fraction
	/// of this fixed start value. It starts at 0, so with no setter call every threshold is 0.
	/// </summary>
	public short Cost;



		

	/// <summary>
	/// Passes the current position, not the target, so drawing mid-move shows the partial step.
	/// </summary>
	public void DrawAt(UiPainter painter){
	
		Display.OnRoute8(painter,CurrentX, CurrentY);
		
	}

	

	/// <summary>
	/// The target fields are written before the distance call because that call reads the short
	/// copies. The cost of an out-of-range argument is therefore measured to the truncated point,
	/// and the distance result is itself cast to short.
	/// </summary>
	public void SetTargetAndCost(int targetX, int targetY){
	
		TargetX = (short)targetX;

		TargetY = (short)targetY;
		
		Cost = (short)MathTables.DistanceRootEight(CurrentX, CurrentY, TargetX, TargetY);
		
	}

		

	/// <summary>
	/// Same steps and DistanceRootEight measure as SetTargetAndCost. Cost is measured from the
	/// current position, so repeating the call after moving gives a smaller Cost for the same
	/// target.
	/// </summary>
	public void AssignTargetCost(int targetX, int targetY){
	
		TargetX = (short)targetX;

		TargetY = (short)targetY;
		
		Cost = (short)MathTables.DistanceRootEight(CurrentX, CurrentY, TargetX, TargetY);
		
	}

	

	/// <summary>
	/// Forwards to OnPulse22, the same hook ClearViewport and ResetCanvas call.
	/// </summary>
	public void ResetView(){
		
		Display.OnPulse22();
		
	}

	

	/// <summary>
	/// Cost comes from DistanceRootLow, the same function the nearness tests of steppers B, F, J,
	/// L, P, Q, V, Y, Z, AB and AC use.
	/// </summary>
	public void SetTargetHeuristic(int targetX, int targetY){
	
		TargetX = (short)targetX;

		TargetY = (short)targetY;
		
		Cost = (short)MathTables.DistanceRootLow(CurrentX, CurrentY, TargetX, TargetY);
		
	}

		

	/// <summary>
	/// Same OnPulse9 hook as RefreshGrid.
	/// </summary>
	public void RefreshView(){
	
		Display.OnPulse9();
		
	}
	
	

	/// <summary>
	/// Same OnRoute36 route as TraceSprite.
	/// </summary>
	public void ShowSprite(UiPainter painter){
		
		Display.OnRoute36(painter,CurrentX, CurrentY);
		
	}
	
	

	/// <summary>
	/// Codes: -1 when already on target, 0 after a snap or a plain step, and 5 when the
	/// DistanceIsqrtSix distance left after the step is at most Cost / 6.
	/// </summary>
	public int StepTowardTargetA(){
		
		int divisor = 1;
		
		// Tested first, so a unit at rest returns -1 without moving or calling a helper. After the
		// default constructor with no target set, position and target are both 0, so this is the
		// result.
		if( (CurrentX == TargetX ) && (CurrentY == TargetY) ){
			return -1;
		}
		
		// Each gap is divided by 7 with truncation toward zero before the MathUtil calls, so any
		// gap from -6 to 6 reaches the helper as 0. The two results are compared with 1 and 0.
		if(MathUtil.AbsoluteValue( (TargetX - CurrentX)/ 7) <= 1 && MathUtil.AbsoluteValue( (TargetY - CurrentY) / 7 ) <= 0 ){
			// Both axes are set together, so the next call hits the -1 check.
			CurrentX = TargetX;
			CurrentY = TargetY;

			return 0;
		}

		if (CurrentX != TargetX) {
			CurrentX += ((TargetX - CurrentX) / divisor);
		}

		if (CurrentY != TargetY) {
			// Y moves a truncated fifth of its gap: a gap of 23 moves 4, leaving 19. Once the gap
			// is 4 or less the move is 0, and only the snap test can close that axis.
			CurrentY += ((TargetY - CurrentY) / 5);
		}

		// Cost / 6 is integer division: Cost 50 gives a threshold of 8, and a Cost below 6 gives a
		// threshold of 0.
		if( MathTables.DistanceIsqrtSix( CurrentX, CurrentY, TargetX, TargetY) <= Cost / 6){
			return 5;
		}

		return 0;
		
	}
	
	

	/// <summary>
	/// OnPulse17, the same hook ResetFrame and ClearCanvas call.
	/// </summary>
	public void ClearFrame(){
		
		Display.OnPulse17();
		
	}
	


	public void PaintSprite(UiPainter painter){
		
		Display.OnRoute38(painter,CurrentX, CurrentY);
		
	}
	

	public void EraseSprite(UiPainter painter){
	
		Display.OnRoute10(painter,CurrentX, CurrentY);
	
	}
	

	/// <summary>
	/// Measures Cost with DistanceIsqrtSix, the function used by the nearness tests of steppers A,
	/// C, D and M. SetTargetCostE, C, D, J, L, M, N, P, R and U do exactly the same.
	/// </summary>
	public void SetTargetCostB(int targetX, int targetY){
		
		TargetX = (short)targetX;

		TargetY = (short)targetY;
		
		Cost = (short)MathTables.DistanceIsqrtSix(CurrentX, CurrentY, TargetX, TargetY);
		
	}
	
	

	public void SetTargetCostE(int targetX, int targetY){
	
		TargetX = (short)targetX;

		TargetY = (short)targetY;
		
		Cost = (short)MathTables.DistanceIsqrtSix(CurrentX, CurrentY, TargetX, TargetY);
		
	}
	

	
	/// <summary>
	/// OnPulse25, also called by RedrawFrame.
	/// </summary>
	public void PresentFrame(){
		
		Display.OnPulse25();
		
	}
	

	
	public void MarkSprite(UiPainter painter){
		
		Display.OnRoute18(painter,CurrentX, CurrentY);
		
	}
	
	

	/// <summary>
	/// Starts at 0,0; Display stays null and the target and Cost stay 0 until set.
	/// </summary>
	public PathAgent(){
	
		CurrentY = 0;

		CurrentX = 0;
		
	}
	
	
	
	public void FlushCanvas(){
		
		Display.OnPulse26();
		
	}
	

	

	
	public void LabelSprite(UiPainter painter){
		
		Display.OnRoute3(painter,CurrentX, CurrentY);
		
	}
	

	
	public void SetTargetCostC(int targetX, int targetY){
		
		TargetX = (short)targetX;
		
		TargetY = (short)targetY;
		
		Cost = (short)MathTables.DistanceIsqrtSix(CurrentX, CurrentY, TargetX, TargetY);
		
	}
	

	
	public void OutlineSprite(UiPainter painter){
		
		Display.OnRoute14(painter,CurrentX, CurrentY);
		
	}
	

	
	public void ShowGrid(){
		
		Display.OnPulse12();
		
	}
	

	
	public void DimCanvas(){
		
		Display.OnPulse1();
		
	}
	

	
	/// <summary>
	/// Returns -1 when already on target, 1 after a snap, and 0 after a plain step.
	/// </summary>
	public int StepTowardTargetB(){
	
		int divisor = 1;
		
		if( (CurrentX == TargetX ) && (CurrentY == TargetY) ){
			return -1;
		}
		
		if(MathUtil.AbsoluteValue( (TargetX - CurrentX)/ 7) <= 0 && MathUtil.AbsoluteValue( (TargetY - CurrentY) / divisor ) <= 1 ){
			CurrentX = TargetX;
			CurrentY = TargetY;

			return 1;
		}

		if (CurrentX != TargetX) {
			// X moves a truncated seventh of its gap. From a gap of 20 it moves 2 while the gap is
			// 14 or more, then 1 per call, and stops changing once the gap is 6 or less.
			CurrentX += ((TargetX - CurrentX) / 7);
		}

		if (CurrentY != TargetY) {
			// Halving a Y gap of 9 moves 4, 2, 1 and 1, leaving 1, after which 1 / 2 is 0.
			CurrentY += ((TargetY - CurrentY) / 2);
		}

		if (MathTables.DistanceRootLow(CurrentX, CurrentY, TargetX, TargetY) <= Cost / 5) {
			return 0;
		}

		return 0;
	}
	

	
	public void TraceSprite(UiPainter painter){
		Display.OnRoute36(painter,CurrentX, CurrentY);
		
	}
	

	/// <summary>
	/// Returns -1 when already on target, 1 after a snap, and 0 after a plain step.
	/// </summary>
	public int StepTowardTargetC(){
	
		int divisor = 1;
		
		if( (CurrentX == TargetX ) && (CurrentY == TargetY) ){
			return -1;
		}
		
		if(MathUtil.AbsoluteValue( (TargetX - CurrentX)/ 2) <= 1 && MathUtil.AbsoluteValue( (TargetY - CurrentY) / divisor) <= 0 ){
			CurrentX = TargetX;
			CurrentY = TargetY;

			return 1;
		}

		if (CurrentX != TargetX) {
			// X moves an eighth of its gap, so any gap of 7 or less leaves X unchanged.
			CurrentX += ((TargetX - CurrentX) / 8);
		}

		if (CurrentY != TargetY) {
			CurrentY += ((TargetY - CurrentY) / divisor);
		}

		if (MathTables.DistanceIsqrtSix(CurrentX, CurrentY, TargetX, TargetY) <= Cost / 6) {
			return 0;
		}

		return 0;
	}

		

	public void ShadeSprite(UiPainter painter){
	
		Display.OnRoute32(painter,CurrentX, CurrentY);
		
	}
	

	/// <summary>
	/// Codes: -1 on target, 0 after a snap or a plain step, and 2 when within Cost after the step.
	/// </summary>
	public int StepTowardTargetD(){
		
		int divisor = 1;
		
		if( (CurrentX == TargetX ) && (CurrentY == TargetY) ){
			return -1;
		}
		
		if(MathUtil.AbsoluteValue( (TargetX - CurrentX)/ divisor) <= 0 && MathUtil.AbsoluteValue( (TargetY - CurrentY) / 8 ) <= 0 ){
			CurrentX = TargetX;
			CurrentY = TargetY;

			return 0;
		}

		if (CurrentX != TargetX) {
			CurrentX += ((TargetX - CurrentX) / 6);
		}

		if (CurrentY != TargetY) {
			// Dividing by 1 moves Y the whole gap in one call, so after the first step only X can
			// still differ.
			CurrentY += ((TargetY - CurrentY) / 1);
		}

		// Cost / 1 makes the whole start Cost the threshold, so 2 comes back whenever the
		// remaining distance is at most that Cost.
		if (MathTables.DistanceIsqrtSix(CurrentX, CurrentY, TargetX, TargetY) <= Cost / 1) {
			return 2;
		}

		return 0;
	}
	
	
	
	public void SetTargetCostD(int targetX, int targetY){
		
		TargetX = (short)targetX;

		TargetY = (short)targetY;
		
		Cost = (short)MathTables.DistanceIsqrtSix(CurrentX, CurrentY, TargetX, TargetY);
		
	}
	
	
	
	public void RedrawFrame(){
		
		Display.OnPulse25();
		
	}
	


	/// <summary>
	/// OnPulse31, the same hook ClearBreadcrumbs calls.
	/// </summary>
	public void ClearOverlay(){
		
		Display.OnPulse31();
		
	}
	


	
	public void BlinkSprite(UiPainter painter){
		
		Display.OnRoute21(painter,CurrentX, CurrentY);
		
	}
	

	public void TintSprite(UiPainter painter){
		
		Display.OnRoute30(painter,CurrentX, CurrentY);
		
	}


	
	public int StepTowardTargetE(){
		
		int divisor = 1;
		
		if( (CurrentX == TargetX ) && (CurrentY == TargetY) ){
			return -1;
		}
		
		// Gaps are truncated by 4 and 3 before the tests, so X gaps from -3 to 3 and Y gaps from
		// -2 to 2 reach the helpers as 0.
		if(MathUtil.AbsoluteValue( (TargetX - CurrentX)/ 4) <= 0 && MathUtil.AbsoluteValue( (TargetY - CurrentY) / 3 ) <= 0 ){
			CurrentX = TargetX;
			CurrentY = TargetY;

			return 0;
		}

		if (CurrentX != TargetX) {
			// Dividing by 1 puts X on TargetX in a single call.
			CurrentX += ((TargetX - CurrentX) / 1);
		}

		if (CurrentY != TargetY) {
			CurrentY += ((TargetY - CurrentY) / divisor);
		}

		if (MathTables.DistanceRootEight(CurrentX, CurrentY, TargetX, TargetY) <= Cost * 1) {
			return 0;
		}

		return 0;
	}

		

	/// <summary>
	/// Same OnRoute18 route as MarkSprite.
	/// </summary>
	public void GlowSprite(UiPainter painter){
	
		Display.OnRoute18(painter, CurrentX, CurrentY);
		
	}
	

	
	/// <summary>
	/// OnPulse36, also called by RepaintGrid.
	/// </summary>
	public void ResetDisplay(){
		
		Display.OnPulse36();
		
	}
	
	

	/// <summary>
	/// Returns -1 on target, 1 after a snap or a plain step that is not near, and 6 when near.
	/// </summary>
	public int StepTowardTargetF(){
		
		int divisor = 1;
		
		if( (CurrentX == TargetX ) && (CurrentY == TargetY) ){
			return -1;
		}
		
		if(MathUtil.AbsoluteValue( (TargetX - CurrentX)/ divisor) <= 1 && MathUtil.AbsoluteValue( (TargetY - CurrentY) / 1 ) <= 0 ){
			CurrentX = TargetX;
			CurrentY = TargetY;

			return 1;
		}

		if (CurrentX != TargetX) {
			CurrentX += ((TargetX - CurrentX) / 8);
		}

		if (CurrentY != TargetY) {
			CurrentY += ((TargetY - CurrentY) / divisor);
		}

		// With Cost 30 the threshold is 10, so 6 is returned once the remaining DistanceRootLow
		// distance is 10 or less.
		if (MathTables.DistanceRootLow(CurrentX, CurrentY, TargetX, TargetY) <= Cost / 3) {
			return 6;
		}

		return 1;
	}


	public void FillSprite(UiPainter painter){
	
		Display.OnRoute37(painter,CurrentX, CurrentY);
		
	}
	

	/// <summary>
	/// OnPulse4, also called by ClearFade.
	/// </summary>
	public void SwapBuffers(){
	
		Display.OnPulse4();
		
	}

		

	/// <summary>
	/// Moves X by an eighth and Y by a seventh of the gap per call. From (0,0) toward (40,21), when
	/// the snap test fails, the unit goes to (5,3), then (9,5), then (12,7), with steps shrinking
	/// as the gaps shrink.
	/// </summary>
	public int StepTowardTargetG(){
		
		if( (CurrentX == TargetX ) && (CurrentY == TargetY) ){
			return -1;
		}
		
		if(MathUtil.AbsoluteValue( (TargetX - CurrentX)/ 4) <= 0 && MathUtil.AbsoluteValue( (TargetY - CurrentY) / 5 ) <= 0 ){
			CurrentX = TargetX;
			CurrentY = TargetY;

			return 1;
		}

		if (CurrentX != TargetX) {
			CurrentX += ((TargetX - CurrentX) / 8);
		}

		if (CurrentY != TargetY) {
			CurrentY += ((TargetY - CurrentY) / 7);
		}

		// Cost * 1 keeps the full start Cost as threshold, so 3 is returned whenever the remaining
		// distance is at most Cost.
		if (MathTables.DistanceRootEight(CurrentX, CurrentY, TargetX, TargetY) <= Cost * 1) {
			return 3;
		}

		return 0;
	}
	
	
	
	/// <summary>
	/// OnPulse41, also called by ResetTrail.
	/// </summary>
	public void ClearTrail(){
		
		Display.OnPulse41();
		
	}
	

	
	/// <summary>
	/// Returns -1 on target, 1 after a snap, 7 within Cost / 4 after a step, and 0 otherwise.
	/// </summary>
	public int StepTowardTargetH(){
		
		if( (CurrentX == TargetX ) && (CurrentY == TargetY) ){
			return -1;
		}
		
		if(MathUtil.AbsoluteValue( (TargetX - CurrentX)/ 6) <= 1 && MathUtil.AbsoluteValue( (TargetY - CurrentY) / 3 ) <= 1 ){
			CurrentX = TargetX;
			CurrentY = TargetY;

			return 1;
		}

		if (CurrentX != TargetX) {
			// X halves its gap each call, while Y below jumps its whole gap at once.
			CurrentX += ((TargetX - CurrentX) / 2);
		}

		if (CurrentY != TargetY) {
			CurrentY += ((TargetY - CurrentY) / 1);
		}

		if (MathTables.DistanceRootEight(CurrentX, CurrentY, TargetX, TargetY) <= Cost / 4) {
			return 7;
		}

		return 0;
	}


	

	

	
	public void RepaintGrid(){
		
		Display.OnPulse36();
		
	}
	

	public void ResetFrame(){
		
		Display.OnPulse17();
		
	}
	

	
	/// <summary>
	/// OnRoute24, the route ScatterSprite and MirrorSprite also use.
	/// </summary>
	public void CastSprite(UiPainter painter){
		
		Display.OnRoute24(painter,CurrentX, CurrentY);
		
	}
	

	
	/// <summary>
	/// DistanceRootEight cost, the same as SetTargetAndCost, AssignTargetCost, and SetTargetCostG,
	/// H, I, K, Q, S and T.
	/// </summary>
	public void SetTargetCostF(int targetX, int targetY){
	
		TargetX = (short)targetX;

		TargetY = (short)targetY;
		
		Cost = (short)MathTables.DistanceRootEight(CurrentX, CurrentY, TargetX, TargetY);
		
	}
	
	

	


	public void ScatterSprite(UiPainter painter){
		
		Display.OnRoute24(painter,CurrentX, CurrentY);
		
	}
	

	
	public void SpinSprite(UiPainter painter){
		
		Display.OnRoute14(painter,CurrentX, CurrentY);
		
	}
	

	
	public void SetTargetHeuristicB(int targetX, int targetY){
		
		TargetX = (short)targetX;
		
		TargetY = (short)targetY;
		
		Cost = (short)MathTables.DistanceRootLow(CurrentX, CurrentY, TargetX, TargetY);
		
	}
	
	
	
	/// <summary>
	/// Moves X by a fifth and Y by a quarter of the gap. Returns 8 when within Cost / 7, so Cost 70
	/// gives threshold 10; otherwise 1.
	/// </summary>
	public int StepTowardTargetI(){
		
		int divisor = 1;
		
		if( (CurrentX == TargetX ) && (CurrentY == TargetY) ){
			return -1;
		}
		
		if(MathUtil.AbsoluteValue( (TargetX - CurrentX)/ divisor) <= 1 && MathUtil.AbsoluteValue( (TargetY - CurrentY) / 2 ) <= 0 ){
			CurrentX = TargetX;
			CurrentY = TargetY;

			return 1;
		}

		if (CurrentX != TargetX) {
			CurrentX += ((TargetX - CurrentX) / 5);
		}

		if (CurrentY != TargetY) {
			CurrentY += ((TargetY - CurrentY) / 4);
		}

		if (MathTables.DistanceRootEight(CurrentX, CurrentY, TargetX, TargetY) <= Cost / 7) {
			return 8;
		}

		return 1;
	}
	

	
	/// <summary>
	/// OnPulse8, also called by PresentLayer, ShowLayer and CloseFrame.
	/// </summary>
	public void ShowOverlay(){
		
		Display.OnPulse8();
		
	}
	

	
	/// <summary>
	/// Both axes halve their gap. From (0,0) toward (10,6), when the snap test fails, the unit goes
	/// to (5,3), then (7,4), then (8,5), leaving gaps of 2 and 1.
	/// </summary>
	public int StepTowardTargetJ(){
		
		if( (CurrentX == TargetX ) && (CurrentY == TargetY) ){
			return -1;
		}
		
		// Uses the same MathUtil helper on both axes; each gap is halved with truncation and the
		// result compared with 1.
		if(MathUtil.AbsoluteValue( (TargetX - CurrentX)/ 2) <= 1 && MathUtil.AbsoluteValue( (TargetY - CurrentY) / 2 ) <= 1 ){
			CurrentX = TargetX;
			CurrentY = TargetY;

			return 0;
		}

		if (CurrentX != TargetX) {
			CurrentX += ((TargetX - CurrentX) / 2);
		}

		if (CurrentY != TargetY) {
			CurrentY += ((TargetY - CurrentY) / 2);
		}

		// Returns 2 within Cost / 5 (Cost 25 gives 5), else 1; a snap returns 0 instead.
		if (MathTables.DistanceRootLow(CurrentX, CurrentY, TargetX, TargetY) <= Cost / 5) {
			return 2;
		}

		return 1;
	}
	

	
	/// <summary>
	/// OnPulse15, also called by ClearHighlight and ResetGrid.
	/// </summary>
	public void DrawGrid(){
		
		Display.OnPulse15();
		
	}
	

	
	/// <summary>
	/// OnPulse5, also called by FlushGrid.
	/// </summary>
	public void ClearGrid(){
		
		Display.OnPulse5();
		
	}
	

	
	/// <summary>
	/// Same OnRoute38 route as PaintSprite.
	/// </summary>
	public void WarpSprite(UiPainter painter){
		
		Display.OnRoute38(painter,CurrentX, CurrentY);
		
	}


	
	/// <summary>
	/// Same OnRoute10 route as EraseSprite.
	/// </summary>
	public void ScaleSprite(UiPainter painter){
		
		Display.OnRoute10(painter,CurrentX, CurrentY);
		
	}
	

	
	public void SetTargetCostG(int targetX, int targetY){
		
		TargetX = (short)targetX;

		TargetY = (short)targetY;

		Cost = (short)MathTables.DistanceRootEight(CurrentX, CurrentY, TargetX, TargetY);
		
	}
	

	
	public void ResetTrail(){
		
		Display.OnPulse41();
		
	}
	


	public void RotateSprite(UiPainter painter){
		
		Display.OnRoute40(painter,CurrentX, CurrentY);
		
	}
	


	
	/// <summary>
	/// Returns -1 on target, 1 after a snap, 7 within Cost / 5 after a step, and 0 otherwise.
	/// </summary>
	public int StepTowardTargetK(){
		
		int divisor = 1;
		
		if( (CurrentX == TargetX ) && (CurrentY == TargetY) ){
			return -1;
		}
		
		if(MathUtil.AbsoluteValue( (TargetX - CurrentX)/ divisor) <= 1 && MathUtil.AbsoluteValue( (TargetY - CurrentY) / 3 ) <= 0 ){
			CurrentX = TargetX;
			CurrentY = TargetY;

			return 1;
		}

		if (CurrentX != TargetX) {
			CurrentX += ((TargetX - CurrentX) / divisor);
		}

		if (CurrentY != TargetY) {
			CurrentY += ((TargetY - CurrentY) / 5);
		}

		if (MathTables.DistanceRootEight(CurrentX, CurrentY, TargetX, TargetY) <= Cost / 5) {
			return 7;
		}

		return 0;
	}

	

	public void SetTargetCostH(int targetX, int targetY){
		
		TargetX = (short)targetX;

		TargetY = (short)targetY;

		Cost = (short)MathTables.DistanceRootEight(CurrentX, CurrentY, TargetX, TargetY);
		
	}
	

	
	public void SetTargetCostI(int targetX, int targetY){
		
		TargetX = (short)targetX;

		TargetY = (short)targetY;
		
		Cost = (short)MathTables.DistanceRootEight(CurrentX, CurrentY, TargetX, TargetY);
		
	}
	

	
	public void PresentOverlay(){
		
		Display.OnPulse6();
		
	}
	

	
	public void BorderSprite(UiPainter painter){
		
		Display.OnRoute33(painter,CurrentX, CurrentY);
		
	}
	

	
	public void SquashSprite(UiPainter painter){
		
		Display.OnRoute13(painter,CurrentX, CurrentY);
		
	}
	

	
	public void StretchSprite(UiPainter painter){
		
		Display.OnRoute25(painter,CurrentX, CurrentY);
		
	}
	

	
	public void PaintOutline(UiPainter painter){
		
		Display.OnRoute32(painter,CurrentX, CurrentY);
		
	}
	

	
	public int StepTowardTargetL(){
		
		if( (CurrentX == TargetX ) && (CurrentY == TargetY) ){
			return -1;
		}
		
		// The X gap reaches its helper undivided, while the Y gap is truncated by 6, so Y gaps
		// from -5 to 5 arrive as 0.
		if(MathUtil.AbsoluteValue( (TargetX - CurrentX)/ 1) <= 1 && MathUtil.AbsoluteValue( (TargetY - CurrentY) / 6 ) <= 1 ){
			CurrentX = TargetX;
			CurrentY = TargetY;

			return 0;
		}

		if (CurrentX != TargetX) {
			CurrentX += ((TargetX - CurrentX) / 5);
		}

		if (CurrentY != TargetY) {
			CurrentY += ((TargetY - CurrentY) / 6);
		}

		// With the full Cost as threshold, 0 means the remaining distance is at most the start
		// distance, and 1 means it is larger.
		if (MathTables.DistanceRootLow(CurrentX, CurrentY, TargetX, TargetY) <= Cost / 1) {
			return 0;
		}

		return 1;
	}
	
	
	
	/// <summary>
	/// Returns -1 on target, 0 after a snap or a plain step that is not near, and 8 within Cost /
	/// 3.
	/// </summary>
	public int StepTowardTargetM(){
		
		int divisor = 1;
		
		if( (CurrentX == TargetX ) && (CurrentY == TargetY) ){
			return -1;
		}
		
		if(MathUtil.AbsoluteValue( (TargetX - CurrentX)/ 1) <= 1 && MathUtil.AbsoluteValue( (TargetY - CurrentY) / divisor ) <= 1 ){
			CurrentX = TargetX;
			CurrentY = TargetY;

			return 0;
		}

		if (CurrentX != TargetX) {
			CurrentX += ((TargetX - CurrentX) / 8);
		}

		if (CurrentY != TargetY) {
			CurrentY += ((TargetY - CurrentY) / 5);
		}

		if (MathTables.DistanceIsqrtSix(CurrentX, CurrentY, TargetX, TargetY) <= Cost / 3) {
			return 8;
		}

		return 0;
	}

	

	public void SetTargetCostJ(int targetX, int targetY){
		
		TargetX = (short)targetX;

		TargetY = (short)targetY;
		
		Cost = (short)MathTables.DistanceIsqrtSix(CurrentX, CurrentY, TargetX, TargetY);
		
	}
	

	
	public void RefreshGrid(){
		
		Display.OnPulse9();
		
	}
	

	
	public void FadeSprite(UiPainter painter){
		
		Display.OnRoute17(painter,CurrentX, CurrentY);
		
	}
	

	
	public void SetTargetCostK(int targetX, int targetY){
		
		TargetX = (short)targetX;

		TargetY = (short)targetY;
		
		Cost = (short)MathTables.DistanceRootEight(CurrentX, CurrentY, TargetX, TargetY);
		
	}
	

	
	public void FlushBuffer(){
		
		Display.OnPulse39();
		
	}


	
	public void RefreshOverlay(){
		
		Display.OnPulse1();
		
	}
	

	
	public void SetTargetCostL(int targetX, int targetY){
		
		TargetX = (short)targetX;
		
		TargetY = (short)targetY;
		
		Cost = (short)MathTables.DistanceIsqrtSix(CurrentX, CurrentY, TargetX, TargetY);
		
	}
	

	
	public void ClearMask(){
		
		Display.OnPulse34();
		
	}
	

	public int StepTowardTargetN(){
		
		if( (CurrentX == TargetX ) && (CurrentY == TargetY) ){
			return -1;
		}
		
		// Both gaps are truncated by 5, so gaps from -4 to 4 reach the helpers as 0.
		if(MathUtil.AbsoluteValue( (TargetX - CurrentX)/ 5) <= 0 && MathUtil.AbsoluteValue( (TargetY - CurrentY) / 5 ) <= 1 ){
			CurrentX = TargetX;
			CurrentY = TargetY;

			return 1;
		}

		if (CurrentX != TargetX) {
			CurrentX += ((TargetX - CurrentX) / 7);
		}

		if (CurrentY != TargetY) {
			CurrentY += ((TargetY - CurrentY) / 5);
		}

		// Cost / 2: Cost 40 gives threshold 20, and 4 is returned within it; otherwise 1.
		if (MathTables.DistanceRootEight(CurrentX, CurrentY, TargetX, TargetY) <= Cost / 2) {
			return 4;
		}

		return 1;
	}

	

	public void PulseSprite(UiPainter painter){
		
		Display.OnRoute27(painter,CurrentX, CurrentY);
		
	}
	

	
	public void ShakeSprite(UiPainter painter){
		
		Display.OnRoute39(painter,CurrentX, CurrentY);
		
	}
	


	public void RevealOverlay(){
		
		Display.OnPulse1();
		
	}
	


	
	public void ClearBuffer(){
		
		Display.OnPulse3();
		
	}
	

	
	public void MirrorSprite(UiPainter painter){
		
		Display.OnRoute24(painter,CurrentX, CurrentY);
		
	}
	

	
	public int StepTowardTargetO(){
		
		if( (CurrentX == TargetX ) && (CurrentY == TargetY) ){
			return -1;
		}
		
		if(MathUtil.AbsoluteValue( (TargetX - CurrentX)/ 3) <= 0 && MathUtil.AbsoluteValue( (TargetY - CurrentY) / 7 ) <= 1 ){
			CurrentX = TargetX;
			CurrentY = TargetY;

			return 1;
		}

		if (CurrentX != TargetX) {
			CurrentX += ((TargetX - CurrentX) / 5);
		}

		if (CurrentY != TargetY) {
			CurrentY += ((TargetY - CurrentY) / 2);
		}

		// Cost / 8: Cost 15 gives threshold 1, so 3 is returned only within distance 1.
		if (MathTables.DistanceRootEight(CurrentX, CurrentY, TargetX, TargetY) <= Cost / 8) {
			return 3;
		}

		return 0;
	}
	
	
	
	/// <summary>
	/// Sets only the position. Set a target before stepping, or the steppers head for (0,0) with
	/// Cost 0.
	/// </summary>
	public PathAgent(int x, int y){
	
		CurrentX = x;

		CurrentY = y;
		
	}
	
	

	public int StepTowardTargetP(){
		
		if( (CurrentX == TargetX ) && (CurrentY == TargetY) ){
			return -1;
		}
		
		if(MathUtil.AbsoluteValue( (TargetX - CurrentX)/ 3) <= 1 && MathUtil.AbsoluteValue( (TargetY - CurrentY) / 1 ) <= 1 ){
			CurrentX = TargetX;
			CurrentY = TargetY;

			return 0;
		}

		if (CurrentX != TargetX) {
			CurrentX += ((TargetX - CurrentX) / 5);
		}

		if (CurrentY != TargetY) {
			// Y moves a seventh: a gap of 13 moves 1, and a gap of 6 or less moves nothing.
			CurrentY += ((TargetY - CurrentY) / 7);
		}

		if (MathTables.DistanceRootLow(CurrentX, CurrentY, TargetX, TargetY) <= Cost / 6) {
			return 5;
		}

		return 1;
	}
	

	
	/// <summary>
	/// Returns -1 on target, 0 after a snap or a plain step that is not near, and 4 within Cost /
	/// 3.
	/// </summary>
	public int StepTowardTargetQ(){
		
		int divisor = 1;
		
		if( (CurrentX == TargetX ) && (CurrentY == TargetY) ){
			return -1;
		}
		
		if(MathUtil.AbsoluteValue( (TargetX - CurrentX)/ 7) <= 1 && MathUtil.AbsoluteValue( (TargetY - CurrentY) / divisor ) <= 0 ){
			CurrentX = TargetX;
			CurrentY = TargetY;

			return 0;
		}

		if (CurrentX != TargetX) {
			CurrentX += ((TargetX - CurrentX) / 5);
		}

		if (CurrentY != TargetY) {
			CurrentY += ((TargetY - CurrentY) / 2);
		}

		if (MathTables.DistanceRootLow(CurrentX, CurrentY, TargetX, TargetY) <= Cost / 3) {
			return 4;
		}

		return 0;
	}

	

	
	public void ResetMask(){
		
		Display.OnPulse24();
		
	}
	

	/// <summary>
	/// X moves an eighth of its gap while Y reaches TargetY on the first plain step; the result is
	/// 0 unless already on target.
	/// </summary>
	public int StepTowardTargetR(){
		
		if( (CurrentX == TargetX ) && (CurrentY == TargetY) ){
			return -1;
		}
		
		if(MathUtil.AbsoluteValue( (TargetX - CurrentX)/ 1) <= 1 && MathUtil.AbsoluteValue( (TargetY - CurrentY) / 7 ) <= 0 ){
			CurrentX = TargetX;
			CurrentY = TargetY;

			return 0;
		}

		if (CurrentX != TargetX) {
			CurrentX += ((TargetX - CurrentX) / 8);
		}

		if (CurrentY != TargetY) {
			CurrentY += ((TargetY - CurrentY) / 1);
		}

		if (MathTables.DistanceRootEight(CurrentX, CurrentY, TargetX, TargetY) <= Cost / 4) {
			return 0;
		}

		return 0;
	}
	

	
	public void BounceSprite(UiPainter painter){
		
		Display.OnRoute7(painter,CurrentX, CurrentY);
		
	}
	

	
	/// <summary>
	/// Returns -1 on target, 0 after a snap, 5 within the full Cost after a step, and 1 otherwise.
	/// </summary>
	public int StepTowardTargetS(){
	
		int divisor = 1;
		
		if( (CurrentX == TargetX ) && (CurrentY == TargetY) ){
			return -1;
		}
		
		if(MathUtil.AbsoluteValue( (TargetX - CurrentX)/ 1) <= 1 && MathUtil.AbsoluteValue( (TargetY - CurrentY) / divisor ) <= 0 ){
			CurrentX = TargetX;
			CurrentY = TargetY;

			return 0;
		}

		if (CurrentX != TargetX) {
			// X moves a truncated third: a gap of 9 moves 3, and a gap of 2 or less moves nothing.
			CurrentX += ((TargetX - CurrentX) / 3);
		}

		if (CurrentY != TargetY) {
			CurrentY += ((TargetY - CurrentY) / 2);
		}

		if (MathTables.DistanceRootEight(CurrentX, CurrentY, TargetX, TargetY) <= Cost / 1) {
			return 5;
		}

		return 1;
	}

	
	
	public void ClearLayer(){
		
		Display.OnPulse2();
		
	}
	

	

	public void FlickerSprite(UiPainter painter){
		
		Display.OnRoute17(painter,CurrentX, CurrentY);
		
	}
	

	
	public void ResetLayer(){
		
		Display.OnPulse16();
		
	}
	

	
	public void ClearViewport(){
		
		Display.OnPulse22();
		
	}
	

	
	public void SetTargetCostM(int targetX, int targetY){
		
		TargetX = (short)targetX;

		TargetY = (short)targetY;
		
		Cost = (short)MathTables.DistanceIsqrtSix(CurrentX, CurrentY, TargetX, TargetY);
		
	}
	

	
	public void PresentLayer(){
		
		Display.OnPulse8();
		
	}
	

	
	public void ShowLayer(){
		
		Display.OnPulse8();
		
	}

	

	/// <summary>
	/// Returns -1 on target, 0 after a snap or a plain step that is not near, and 1 within Cost /
	/// 4.
	/// </summary>
	public int StepTowardTargetT(){
		
		if( (CurrentX == TargetX ) && (CurrentY == TargetY) ){
			return -1;
		}
		
		// Gaps are truncated by 7 and 3, so X gaps from -6 to 6 and Y gaps from -2 to 2 reach the
		// helpers as 0.
		if(MathUtil.AbsoluteValue( (TargetX - CurrentX)/ 7) <= 0 && MathUtil.AbsoluteValue( (TargetY - CurrentY) / 3 ) <= 0 ){
			CurrentX = TargetX;
			CurrentY = TargetY;

			return 0;
		}

		if (CurrentX != TargetX) {
			CurrentX += ((TargetX - CurrentX) / 7);
		}

		if (CurrentY != TargetY) {
			CurrentY += ((TargetY - CurrentY) / 4);
		}

		if (MathTables.DistanceRootEight(CurrentX, CurrentY, TargetX, TargetY) <= Cost / 4) {
			return 1;
		}

		return 0;
	}

	
	
	public void SetTargetCostN(int targetX, int targetY){
		
		TargetX = (short)targetX;

		TargetY = (short)targetY;

		Cost = (short)MathTables.DistanceIsqrtSix(CurrentX, CurrentY, TargetX, TargetY);
	
	}

	public void ClearFade(){
	
		Display.OnPulse4();
	
	}
	

	
	public void DimSprite(UiPainter painter){
		
		Display.OnRoute29(painter,CurrentX, CurrentY);
		
	}
	

	
	public void HaloSprite(UiPainter painter){
		
		Display.OnRoute34(painter,CurrentX, CurrentY);
		
	}
	

	
	/// <summary>
	/// DistanceRootLow cost, like every SetTargetHeuristic method.
	/// </summary>
	public void SetTargetCostO(int targetX, int targetY){
		
		TargetX = (short)targetX;
		
		TargetY = (short)targetY;
		
		Cost = (short)MathTables.DistanceRootLow(CurrentX, CurrentY, TargetX, TargetY);
		
	}
	

	
	public void ClearCanvas(){
		
		Display.OnPulse17();
		
	}
	

	
	public void CommitCanvas(){
		
		Display.OnPulse11();
		
	}
	

	
	public int StepTowardTargetU(){
		
		if( (CurrentX == TargetX ) && (CurrentY == TargetY) ){
			return -1;
		}
		
		// The same helper checks both axes, with X truncated by 5 and Y by 3, and each result
		// compared with 1.
		if(MathUtil.AbsoluteValue( (TargetX - CurrentX)/ 5) <= 1 && MathUtil.AbsoluteValue( (TargetY - CurrentY) / 3 ) <= 1 ){
			CurrentX = TargetX;
			CurrentY = TargetY;

			return 0;
		}

		if (CurrentX != TargetX) {
			CurrentX += ((TargetX - CurrentX) / 8);
		}

		if (CurrentY != TargetY) {
			CurrentY += ((TargetY - CurrentY) / 4);
		}

		// Cost / 4 threshold; returns 3 when within it, else 0.
		if (MathTables.DistanceRootEight(CurrentX, CurrentY, TargetX, TargetY) <= Cost / 4) {
			return 3;
		}

		return 0;
	}

	

	public void FlushGrid(){
		
		Display.OnPulse5();
		
	}
	

	
	public int StepTowardTargetV(){
		
		if( (CurrentX == TargetX ) && (CurrentY == TargetY) ){
			return -1;
		}
		
		if(MathUtil.AbsoluteValue( (TargetX - CurrentX)/ 8) <= 1 && MathUtil.AbsoluteValue( (TargetY - CurrentY) / 5 ) <= 1 ){
			CurrentX = TargetX;
			CurrentY = TargetY;

			return 1;
		}

		if (CurrentX != TargetX) {
			// X moves a third and Y an eighth of its gap, so Y closes much more slowly than X.
			CurrentX += ((TargetX - CurrentX) / 3);
		}

		if (CurrentY != TargetY) {
			CurrentY += ((TargetY - CurrentY) / 8);
		}

		// Returns 5 within Cost / 3, otherwise 1; a snap also returns 1.
		if (MathTables.DistanceRootLow(CurrentX, CurrentY, TargetX, TargetY) <= Cost / 3) {
			return 5;
		}

		return 1;
	}
	

	/// <summary>
	/// Returns -1 on target, 1 after a snap, 7 within Cost / 6 after a step, and 0 otherwise.
	/// </summary>
	public int StepTowardTargetW(){
		
		int divisor = 1;
		
		if( (CurrentX == TargetX ) && (CurrentY == TargetY) ){
			return -1;
		}
		
		if(MathUtil.AbsoluteValue( (TargetX - CurrentX)/ divisor) <= 0 && MathUtil.AbsoluteValue( (TargetY - CurrentY) / divisor ) <= 1 ){
			CurrentX = TargetX;
			CurrentY = TargetY;

			return 1;
		}

		if (CurrentX != TargetX) {
			// Dividing by 1 puts X on TargetX in one call, so only Y needs further steps.
			CurrentX += ((TargetX - CurrentX) / 1);
		}

		if (CurrentY != TargetY) {
			CurrentY += ((TargetY - CurrentY) / 3);
		}

		if (MathTables.DistanceRootEight(CurrentX, CurrentY, TargetX, TargetY) <= Cost / 6) {
			return 7;
		}

		return 0;
	}

	
	
	public void SetTargetCostP(int targetX, int targetY){
		
		TargetX = (short)targetX;

		TargetY = (short)targetY;
		
		Cost = (short)MathTables.DistanceIsqrtSix(CurrentX, CurrentY, TargetX, TargetY);
		
	}
	

	
	public void SetTargetCostQ(int targetX, int targetY){
		
		TargetX = (short)targetX;

		TargetY = (short)targetY;
		
		Cost = (short)MathTables.DistanceRootEight(CurrentX, CurrentY, TargetX, TargetY);
		
	}
	


	
	public int StepTowardTargetX(){
		
		if( (CurrentX == TargetX ) && (CurrentY == TargetY) ){
			return -1;
		}
		
		if(MathUtil.AbsoluteValue( (TargetX - CurrentX)/ 4) <= 0 && MathUtil.AbsoluteValue( (TargetY - CurrentY) / 6 ) <= 1 ){
			CurrentX = TargetX;
			CurrentY = TargetY;

			return 1;
		}

		if (CurrentX != TargetX) {
			CurrentX += ((TargetX - CurrentX) / 3);
		}

		if (CurrentY != TargetY) {
			CurrentY += ((TargetY - CurrentY) / 4);
		}

		// Full Cost as threshold: returns 6 while the remaining distance is at most the start
		// distance; otherwise 1, which a snap also returns.
		if (MathTables.DistanceRootEight(CurrentX, CurrentY, TargetX, TargetY) <= Cost / 1) {
			return 6;
		}

		return 1;
	}
	
	
	
	public void ClearHighlight(){
		
		Display.OnPulse15();
		
	}
	

	
	public void HighlightSprite(UiPainter painter){
		
		Display.OnRoute7(painter,CurrentX, CurrentY);
		
	}
	

	
	public void ChillSprite(UiPainter painter){
		
		Display.OnRoute31(painter,CurrentX, CurrentY);
		
	}
	

	

	public int StepTowardTargetY(){
		
		if( (CurrentX == TargetX ) && (CurrentY == TargetY) ){
			return -1;
		}
		
		if(MathUtil.AbsoluteValue( (TargetX - CurrentX)/ 2) <= 0 && MathUtil.AbsoluteValue( (TargetY - CurrentY) / 1 ) <= 0 ){
			CurrentX = TargetX;
			CurrentY = TargetY;

			return 0;
		}

		if (CurrentX != TargetX) {
			// Both divisions are by 1, so the first plain step lands exactly on the target. The
			// nearness test then runs on equal points, and the next call returns -1.
			CurrentX += ((TargetX - CurrentX) / 1);
		}

		if (CurrentY != TargetY) {
			CurrentY += ((TargetY - CurrentY) / 1);
		}

		if (MathTables.DistanceRootLow(CurrentX, CurrentY, TargetX, TargetY) <= Cost / 4) {
			return 8;
		}

		return 1;
	}

	

	
	public void FreezeSprite(UiPainter painter){
		
		Display.OnRoute26(painter,CurrentX, CurrentY);
		
	}
	

	

	public void ClearBreadcrumbs(){
		
		Display.OnPulse31();
		
	}
	

	
	public void SetTargetCostR(int targetX, int targetY){
		
		TargetX = (short)targetX;

		TargetY = (short)targetY;
		
		Cost = (short)MathTables.DistanceIsqrtSix(CurrentX, CurrentY, TargetX, TargetY);
		
	}
	

	
	public int StepTowardTargetZ(){
		
		int divisor = 1;
		
		if( (CurrentX == TargetX ) && (CurrentY == TargetY) ){
			return -1;
		}
		
		if(MathUtil.AbsoluteValue( (TargetX - CurrentX)/ 8) <= 1 && MathUtil.AbsoluteValue( (TargetY - CurrentY) / 4 ) <= 0 ){
			CurrentX = TargetX;
			CurrentY = TargetY;

			return 0;
		}

		if (CurrentX != TargetX) {
			CurrentX += ((TargetX - CurrentX) / divisor);
		}

		if (CurrentY != TargetY) {
			CurrentY += ((TargetY - CurrentY) / 5);
		}

		// Cost / 8: Cost 40 gives threshold 5, and 6 is returned within it; otherwise 1.
		if (MathTables.DistanceRootLow(CurrentX, CurrentY, TargetX, TargetY) <= Cost / 8) {
			return 6;
		}

		return 1;
	}
	

	
	public void SetTargetCostS(int targetX, int targetY){
		
		TargetX = (short)targetX;

		TargetY = (short)targetY;
		
		Cost = (short)MathTables.DistanceRootEight(CurrentX, CurrentY, TargetX, TargetY);
		
	}
	

	
	public void SetTargetHeuristicC(int targetX, int targetY){
		
		TargetX = (short)targetX;
		
		TargetY = (short)targetY;
		
		Cost = (short)MathTables.DistanceRootLow(CurrentX, CurrentY, TargetX, TargetY);
		
	}
	

	
	public int StepTowardTargetAA(){
		
		int divisor = 1;
		
		if( (CurrentX == TargetX ) && (CurrentY == TargetY) ){
			return -1;
		}
		
		if(MathUtil.AbsoluteValue( (TargetX - CurrentX)/ 7) <= 1 && MathUtil.AbsoluteValue( (TargetY - CurrentY) / 6 ) <= 0 ){
			CurrentX = TargetX;
			CurrentY = TargetY;

			return 0;
		}

		if (CurrentX != TargetX) {
			// Both axes move a truncated third: a gap of 10 moves 3, 2, 1, 1 and 1, then stops at
			// a gap of 2.
			CurrentX += ((TargetX - CurrentX) / 3);
		}

		if (CurrentY != TargetY) {
			CurrentY += ((TargetY - CurrentY) / 3);
		}

		if (MathTables.DistanceRootEight(CurrentX, CurrentY, TargetX, TargetY) <= Cost / divisor) {
			return 0;
		}

		return 1;
	}
	

	
	public void SetTargetCostT(int targetX, int targetY){
		
		TargetX = (short)targetX;

		TargetY = (short)targetY;
		
		Cost = (short)MathTables.DistanceRootEight(CurrentX, CurrentY, TargetX, TargetY);
		
	}
	

	
	public void SetTargetHeuristicD(int targetX, int targetY){
		
		TargetX = (short)targetX;

		TargetY = (short)targetY;
		
		Cost = (short)MathTables.DistanceRootLow(CurrentX, CurrentY, TargetX, TargetY);
		
	}
	

	
	public void EmitSprite(UiPainter painter){
		
		Display.OnRoute17(painter,CurrentX, CurrentY);
		
	}
	

	
	public void ChaseSprite(UiPainter painter){
		
		Display.OnRoute6(painter,CurrentX, CurrentY);
		
	}
	

	
	/// <summary>
	/// Like the two-argument constructor, but it also stores Level; the target still has to be set
	/// before stepping.
	/// </summary>
	public PathAgent(int x, int y, int level){
		
		CurrentX = x;

		CurrentY = y;

		Level = level;
	
	}

	

	public int StepTowardTargetAB(){
	
		int divisor = 1;
		
		if( (CurrentX == TargetX ) && (CurrentY == TargetY) ){
			return -1;
		}
		
		if(MathUtil.AbsoluteValue( (TargetX - CurrentX)/ 6) <= 1 && MathUtil.AbsoluteValue( (TargetY - CurrentY) / 5 ) <= 0 ){
			CurrentX = TargetX;
			CurrentY = TargetY;

			return 0;
		}

		if (CurrentX != TargetX) {
			// X moves a truncated sixth, so any X gap of 5 or less leaves X unchanged.
			CurrentX += ((TargetX - CurrentX) / 6);
		}

		if (CurrentY != TargetY) {
			CurrentY += ((TargetY - CurrentY) / divisor);
		}

		if (MathTables.DistanceRootLow(CurrentX, CurrentY, TargetX, TargetY) <= Cost / divisor) {
			return 7;
		}

		return 1;
	}
	
	
	
	public void EndFrame(){
		
		Display.OnPulse34();
		
	}
	

	
	public void SetTargetHeuristicE(int targetX, int targetY){
		
		TargetX = (short)targetX;

		TargetY = (short)targetY;
		
		Cost = (short)MathTables.DistanceRootLow(CurrentX, CurrentY, TargetX, TargetY);
		
	}
	

	
	public void SetTargetHeuristicF(int targetX, int targetY){
		
		TargetX = (short)targetX;

		TargetY = (short)targetY;
		
		Cost = (short)MathTables.DistanceRootLow(CurrentX, CurrentY, TargetX, TargetY);
		
	}
	

	

	public void TwirlSprite(UiPainter painter){
		
		Display.OnRoute11(painter,CurrentX, CurrentY);
		
	}
	

	
	public void ResetGrid(){
		
		Display.OnPulse15();
		
	}
	

	
	public void ZoomSprite(UiPainter painter){
		
		Display.OnRoute8(painter,CurrentX, CurrentY);
		
	}
	

	/// <summary>
	/// OnPulse22, the same hook ResetView and ClearViewport call.
	/// </summary>
	public void ResetCanvas(){ 
		Display.OnPulse22();
	}

		

	public void SetTargetHeuristicG(int targetX, int targetY){
		
		TargetX = (short)targetX;

		TargetY = (short)targetY;
		
		Cost = (short)MathTables.DistanceRootLow(CurrentX, CurrentY, TargetX, TargetY);
		
	}
	

	
	public void SetTargetCostU(int targetX, int targetY){
		
		TargetX = (short)targetX;

		TargetY = (short)targetY;
		
		Cost = (short)MathTables.DistanceIsqrtSix(CurrentX, CurrentY, TargetX, TargetY);
		
	}

			

	public void CloseFrame(){
	
		Display.OnPulse8();
		
	}

		

	

	public int StepTowardTargetAC(){
		
		if( (CurrentX == TargetX ) && (CurrentY == TargetY) ){
			return -1;
		}
		
		// Both gaps are truncated by 5 before the tests, so gaps from -4 to 4 reach the helpers as
		// 0.
		if(MathUtil.AbsoluteValue( (TargetX - CurrentX)/ 5) <= 0 && MathUtil.AbsoluteValue( (TargetY - CurrentY) / 5 ) <= 0 ){
			CurrentX = TargetX;
			CurrentY = TargetY;

			return 0;
		}

		if (CurrentX != TargetX) {
			CurrentX += ((TargetX - CurrentX) / 8);
		}

		if (CurrentY != TargetY) {
			CurrentY += ((TargetY - CurrentY) / 7);
		}

		// Returns 2 within Cost / 7 (Cost 35 gives 5). A snap and a plain step that is not near
		// both return 0, so only -1 and 2 stand apart.
		if (MathTables.DistanceRootLow(CurrentX, CurrentY, TargetX, TargetY) <= Cost / 7) {
			return 2;
		}

		return 0;
	}
}
