/// <summary>
/// Static tables shared across the program, each with three slots; the int arrays start as zeros,
/// while Rows, Columns and Handlers start with null entries.
/// </summary>
public class LookupTables {
    public LookupTables() {
    }
    public static int[] FirstIndices = new int[3];
    public static int[] SecondIndices = new int[3];
    public static int[] ThirdIndices = new int[3];
    public static int[] Offsets = new int[3];
    public static int[] Lengths = new int[3];
    public static int[][] Rows = new int[3][];
    public static int[][] Columns = new int[3][];
    public static ObjectList[] Handlers = new ObjectList[3];
}
