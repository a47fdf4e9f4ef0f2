/// <summary>
/// Stores a row and column set by the constructor and a Count that starts at zero.
/// </summary>
public class GridPosition {
    public int Count;
    public int Row;
    public int Column;
    public GridPosition(int row, int column) {
        this.Row = row;
        this.Column = column;
    }
}
