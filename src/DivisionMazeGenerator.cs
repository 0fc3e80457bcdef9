using UnityEngine;

// Recursive division: an open field inside the closed border, split by a wall with one gap, then each side
// split again, down to single cells.
public class DivisionMazeGenerator : BasicMazeGenerator {
    public DivisionMazeGenerator(int rows, int columns) : base(rows, columns) { }

    protected override void Carve() {
        for (int row = 0; row < RowCount; row++)
            for (int column = 0; column < ColumnCount; column++) {
                if (column + 1 < ColumnCount) SetWall(row, column, 0, 1, false);
                if (row + 1 < RowCount) SetWall(row, column, 1, 0, false);
            }
        Divide(0, 0, RowCount, ColumnCount);
    }

    // Splits the area of rows by columns whose first cell is (row, column); the longer side is cut.
    void Divide(int row, int column, int rows, int columns) {
        if (rows * columns < 2) return;
        bool across = columns < rows || columns == rows && Random.Range(0, 2) == 0;
        int rowStep = across ? 1 : 0, columnStep = 1 - rowStep;
        int length = across ? columns : rows, cut = Random.Range(1, across ? rows : columns), gap = Random.Range(0, length);
        for (int i = 0; i < length; i++)
            if (i != gap)
                SetWall(row + (cut - 1) * rowStep + i * columnStep, column + (cut - 1) * columnStep + i * rowStep, rowStep, columnStep, true);
        Divide(row, column, across ? cut : rows, across ? columns : cut);
        Divide(row + cut * rowStep, column + cut * columnStep, rows - cut * rowStep, columns - cut * columnStep);
    }
}
