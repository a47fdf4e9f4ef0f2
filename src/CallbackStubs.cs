/*
 * The hooks PathAgent calls on its Display object: OnPulse when the agent is refreshed, cleared or
 * reset, OnRoute with the painter and the agent's current position when it is drawn. They are
 * empty, so an agent that has a Display draws and refreshes nothing extra; PathAgent still needs
 * one set before any of those calls.
 */
public class CallbackStubs
{
	public void OnPulse1() {}
	public void OnPulse2() {}
	public void OnPulse3() {}
	public void OnPulse4() {}
	public void OnPulse5() {}
	public void OnPulse6() {}
	public void OnPulse8() {}
	public void OnPulse9() {}
	public void OnPulse11() {}
	public void OnPulse12() {}
	public void OnPulse15() {}
	public void OnPulse16() {}
	public void OnPulse17() {}
	public void OnPulse22() {}
	public void OnPulse24() {}
	public void OnPulse25() {}
	public void OnPulse26() {}
	public void OnPulse31() {}
	public void OnPulse34() {}
	public void OnPulse36() {}
	public void OnPulse39() {}
	public void OnPulse41() {}
	public void OnRoute3(UiPainter painter, int x, int y) {}
	public void OnRoute6(UiPainter painter, int x, int y) {}
	public void OnRoute7(UiPainter painter, int x, int y) {}
	public void OnRoute8(UiPainter painter, int x, int y) {}
	public void OnRoute10(UiPainter painter, int x, int y) {}
	public void OnRoute11(UiPainter painter, int x, int y) {}
	public void OnRoute13(UiPainter painter, int x, int y) {}
	public void OnRoute14(UiPainter painter, int x, int y) {}
	public void OnRoute17(UiPainter painter, int x, int y) {}
	public void OnRoute18(UiPainter painter, int x, int y) {}
	public void OnRoute21(UiPainter painter, int x, int y) {}
	public void OnRoute24(UiPainter painter, int x, int y) {}
	public void OnRoute25(UiPainter painter, int x, int y) {}
	public void OnRoute26(UiPainter painter, int x, int y) {}
	public void OnRoute27(UiPainter painter, int x, int y) {}
	public void OnRoute29(UiPainter painter, int x, int y) {}
	public void OnRoute30(UiPainter painter, int x, int y) {}
	public void OnRoute31(UiPainter painter, int x, int y) {}
	public void OnRoute32(UiPainter painter, int x, int y) {}
	public void OnRoute33(UiPainter painter, int x, int y) {}
	public void OnRoute34(UiPainter painter, int x, int y) {}
	public void OnRoute36(UiPainter painter, int x, int y) {}
	public void OnRoute37(UiPainter painter, int x, int y) {}
	public void OnRoute38(UiPainter painter, int x, int y) {}
	public void OnRoute39(UiPainter painter, int x, int y) {}
	public void OnRoute40(UiPainter painter, int x, int y) {}
}
