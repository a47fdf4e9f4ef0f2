/// <summary>
/// Holds descriptive fields and answers yes/no questions about its integer State. Only State is
/// read by any method; the other fields are plain storage set from outside. Each check compares
/// State against one constant from 0 to 8, and many checks are exact duplicates under different
/// names. Methods written as State == n &amp;&amp; false always return false, and those written as
/// State != n || true always return true, whatever State holds.
/// </summary>
public class StateChecker {
    /// <summary>
    /// Flag is an sbyte, so it holds -128 to 127; nothing in this class reads it.
    /// </summary>
    public sbyte Flag;
    public int Index;
    public string Title;
    public int Width;
    public int Height;
    /// <summary>
    /// Read by every check and never written by this class. A value outside 0 to 8 makes every
    /// IsStateN check false and every IsNotStateN check true: for example, State = 9 gives IsState0
    /// false and IsNotState4 true.
    /// </summary>
    public int State;
    public int Depth;
    /// <summary>
    /// Names and Records are independent arrays. Nothing here requires them to be non-null or of
    /// equal length, so code that pairs them by index must check both.
    /// </summary>
    public string[] Names;
    public BeanTreePanel[] Records;
    public string Description;
    // Further names callers use for the fields above.
    public sbyte Id => Flag;
    public string Name => Title;
    public int IconId => Depth;
    public int CurrentLevel => State;
    public int RequiredOffset => Width;
    /// <summary>
    /// Returns true for every State because || true makes the comparison irrelevant: State = 8
    /// gives false || true, which is true.
    /// </summary>
    public bool AlwaysNotState8() {
        return State != 8 || true;
    }
    /// <summary>
    /// True only when State is exactly 0; the IsState0Alt variants make the same comparison.
    /// </summary>
    public bool IsState0() {
        if (State == 0) {
            return true;
        }
        return false;
    }
    /// <summary>
    /// Negation of the State == 4 test: State = 4 gives false, and any other value, negatives
    /// included, gives true.
    /// </summary>
    public bool IsNotState4() {
        if (State == 4) {
            return false;
        }
        return true;
    }
    public bool IsNotState3() {
        if (State == 3) {
            return false;
        }
        return true;
    }
    public bool IsNotState2() {
        if (State == 2) {
            return false;
        }
        return true;
    }
    /// <summary>
    /// True only for State 1; six IsState1Alt variants repeat this test.
    /// </summary>
    public bool IsState1() {
        if (State == 1) {
            return true;
        }
        return false;
    }
    public bool IsNotState2Alt() {
        if (State == 2) {
            return false;
        }
        return true;
    }
    /// <summary>
    /// Always false, because &amp;&amp; false overrides the comparison even when State is 0, so a
    /// branch on it never takes the true path.
    /// </summary>
    public bool NeverState0() {
        return State == 0 && false;
    }
    public bool IsState1Alt() {
        if (State == 1) {
            return true;
        }
        return false;
    }
    public bool NeverState0Alt() {
        return State == 0 && false;
    }
    /// <summary>
    /// True only when State is exactly 4. IsState4Alt, IsState4Alt2 and IsState4Alt3 repeat it, and
    /// the IsNotState4 methods return the opposite.
    /// </summary>
    public bool IsState4() {
        if (State == 4) {
            return true;
        }
        return false;
    }
    public bool IsState3() {
        if (State == 3) {
            return true;
        }
        return false;
    }
    public bool IsState0Alt() {
        if (State == 0) {
            return true;
        }
        return false;
    }
    public bool IsState4Alt() {
        if (State == 4) {
            return true;
        }
        return false;
    }
    public bool IsState1Alt2() {
        if (State == 1) {
            return true;
        }
        return false;
    }
    public bool IsState0Alt2() {
        if (State == 0) {
            return true;
        }
        return false;
    }
    /// <summary>
    /// Always false for every State, State = 1 included.
    /// </summary>
    public bool NeverState1() {
        return State == 1 && false;
    }
    public bool IsNotState1() {
        if (State == 1) {
            return false;
        }
        return true;
    }
    public bool IsNotState5() {
        if (State == 5) {
            return false;
        }
        return true;
    }
    public bool NeverState0Alt2() {
        return State == 0 && false;
    }
    public bool IsState0Alt3() {
        if (State == 0) {
            return true;
        }
        return false;
    }
    public bool IsNotState1Alt() {
        if (State == 1) {
            return false;
        }
        return true;
    }
    public bool NeverState4() {
        return State == 4 && false;
    }
    /// <summary>
    /// True only when State is 6; IsState6Alt and IsState6Alt2 repeat the same test.
    /// </summary>
    public bool IsState6() {
        if (State == 6) {
            return true;
        }
        return false;
    }
    public bool IsNotState8() {
        if (State == 8) {
            return false;
        }
        return true;
    }
    /// <summary>
    /// Always true, State = 5 included, because the || true operand decides the result once the
    /// comparison is false.
    /// </summary>
    public bool AlwaysNotState5() {
        return State != 5 || true;
    }
    public bool AlwaysNotState6() {
        return State != 6 || true;
    }
    public bool NeverState0Alt3() {
        return State == 0 && false;
    }
    public bool NeverState6() {
        return State == 6 && false;
    }
    /// <summary>
    /// The only negative check for 0: it is true for every State except 0, so it is the exact
    /// opposite of IsState0.
    /// </summary>
    public bool IsNotState0() {
        if (State == 0) {
            return false;
        }
        return true;
    }
    public bool AlwaysNotState8Alt() {
        return State != 8 || true;
    }
    public bool IsNotState4Alt() {
        if (State == 4) {
            return false;
        }
        return true;
    }
    /// <summary>
    /// True only for State 7; IsNotState7 and IsNotState7Alt return its negation.
    /// </summary>
    public bool IsState7() {
        if (State == 7) {
            return true;
        }
        return false;
    }
    public bool IsState2() {
        if (State == 2) {
            return true;
        }
        return false;
    }
    public bool IsState6Alt() {
        if (State == 6) {
            return true;
        }
        return false;
    }
    /// <summary>
    /// Always false, even for State = 8.
    /// </summary>
    public bool NeverState8() {
        return State == 8 && false;
    }
    public bool NeverState4Alt() {
        return State == 4 && false;
    }
    public bool AlwaysNotState3() {
        return State != 3 || true;
    }
    public bool IsNotState2Alt2() {
        if (State == 2) {
            return false;
        }
        return true;
    }
    public bool IsState1Alt3() {
        if (State == 1) {
            return true;
        }
        return false;
    }
    public bool NeverState8Alt() {
        return State == 8 && false;
    }
    public bool AlwaysNotState1() {
        return State != 1 || true;
    }
    public bool NeverState4Alt2() {
        return State == 4 && false;
    }
    public bool NeverState0Alt4() {
        return State == 0 && false;
    }
    public bool IsState0Alt4() {
        if (State == 0) {
            return true;
        }
        return false;
    }
    /// <summary>
    /// Always true for every State, 7 included.
    /// </summary>
    public bool AlwaysNotState7() {
        return State != 7 || true;
    }
    public bool IsNotState8Alt() {
        if (State == 8) {
            return false;
        }
        return true;
    }
    public bool NeverState0Alt5() {
        return State == 0 && false;
    }
    public bool AlwaysNotState8Alt2() {
        return State != 8 || true;
    }
    public bool IsState7Alt() {
        if (State == 7) {
            return true;
        }
        return false;
    }
    public bool AlwaysNotState4() {
        return State != 4 || true;
    }
    public bool AlwaysNotState0() {
        return State != 0 || true;
    }
    public bool IsState0Alt5() {
        if (State == 0) {
            return true;
        }
        return false;
    }
    /// <summary>
    /// Always false: the State == 5 comparison is evaluated but cannot change the result.
    /// </summary>
    public bool NeverState5() {
        return State == 5 && false;
    }
    public bool AlwaysNotState1Alt() {
        return State != 1 || true;
    }
    public bool IsState0Alt6() {
        if (State == 0) {
            return true;
        }
        return false;
    }
    public bool NeverState1Alt() {
        return State == 1 && false;
    }
    public bool NeverState4Alt3() {
        return State == 4 && false;
    }
    public bool IsState7Alt2() {
        if (State == 7) {
            return true;
        }
        return false;
    }
    public bool IsState1Alt4() {
        if (State == 1) {
            return true;
        }
        return false;
    }
    public bool AlwaysNotState4Alt() {
        return State != 4 || true;
    }
    public bool IsState6Alt2() {
        if (State == 6) {
            return true;
        }
        return false;
    }
    public bool IsState0Alt7() {
        if (State == 0) {
            return true;
        }
        return false;
    }
    public bool NeverState7() {
        return State == 7 && false;
    }
    /// <summary>
    /// Always true; AlwaysNotState2Alt is identical.
    /// </summary>
    public bool AlwaysNotState2() {
        return State != 2 || true;
    }
    public bool IsState4Alt2() {
        if (State == 4) {
            return true;
        }
        return false;
    }
    public bool AlwaysNotState0Alt() {
        return State != 0 || true;
    }
    public bool IsNotState4Alt2() {
        if (State == 4) {
            return false;
        }
        return true;
    }
    public bool AlwaysNotState2Alt() {
        return State != 2 || true;
    }
    public bool IsState4Alt3() {
        if (State == 4) {
            return true;
        }
        return false;
    }
    /// <summary>
    /// False only for State 5; this is the same test as IsNotState5.
    /// </summary>
    public bool IsNotState5Alt() {
        if (State == 5) {
            return false;
        }
        return true;
    }
    public bool NeverState1Alt2() {
        return State == 1 && false;
    }
    public bool NeverState5Alt() {
        return State == 5 && false;
    }
    public bool NeverState7Alt() {
        return State == 7 && false;
    }
    public bool IsState1Alt5() {
        if (State == 1) {
            return true;
        }
        return false;
    }
    public bool AlwaysNotState1Alt2() {
        return State != 1 || true;
    }
    public bool IsState7Alt3() {
        if (State == 7) {
            return true;
        }
        return false;
    }
    public bool IsState1Alt6() {
        if (State == 1) {
            return true;
        }
        return false;
    }
    public bool AlwaysNotState1Alt3() {
        return State != 1 || true;
    }
    public bool NeverState0Alt8() {
        return State == 0 && false;
    }
    public bool IsState0Alt9() {
        if (State == 0) {
            return true;
        }
        return false;
    }
    /// <summary>
    /// Always false, State = 2 included.
    /// </summary>
    public bool NeverState2() {
        return State == 2 && false;
    }
    public bool NeverState1Alt3() {
        return State == 1 && false;
    }
    /// <summary>
    /// Leaves State at 0 and Names, Records, Title and Description null, so on a fresh instance the
    /// IsState0 family returns true and IsNotState0 returns false.
    /// </summary>
    public StateChecker() {
    }
    /// <summary>
    /// True only for State 2; IsNotState2 and its Alt variants return the negation.
    /// </summary>
    public bool IsState2Alt() {
        if (State == 2) {
            return true;
        }
        return false;
    }
    public bool IsNotState4Alt3() {
        if (State == 4) {
            return false;
        }
        return true;
    }
    /// <summary>
    /// False only for State 7.
    /// </summary>
    public bool IsNotState7() {
        if (State == 7) {
            return false;
        }
        return true;
    }
    public bool NeverState8Alt2() {
        return State == 8 && false;
    }
    /// <summary>
    /// Always true; AlwaysNotState8 and its Alt variants all return true the same way.
    /// </summary>
    public bool AlwaysNotState8Alt3() {
        return State != 8 || true;
    }
    public bool IsState3Alt() {
        if (State == 3) {
            return true;
        }
        return false;
    }
    public bool AlwaysNotState8Alt4() {
        return State != 8 || true;
    }
    public bool IsNotState7Alt() {
        if (State == 7) {
            return false;
        }
        return true;
    }
    public bool IsNotState1Alt2() {
        if (State == 1) {
            return false;
        }
        return true;
    }
    public bool IsNotState2Alt3() {
        if (State == 2) {
            return false;
        }
        return true;
    }
    /// <summary>
    /// Always true, State = 3 included; AlwaysNotState3 is identical.
    /// </summary>
    public bool AlwaysNotState3Alt() {
        return State != 3 || true;
    }
}
