using System.Collections.Generic;

// What the algorithms share: the grid, the walls between cells, and the goal in the cell farthest by path
// from cell (0, 0). Right is the next column, front the next row.
public abstract class BasicMazeGenerator {
    protected int RowCount, ColumnCount;
    MazeCell[,] mMaze;
    static readonly int[] RowStep = { 0, 1, 0, -1 }, ColumnStep = { 1, 0, -1, 0 };

    protected BasicMazeGenerator(int rows, int columns) {
        RowCount = rows;
        ColumnCount = columns;
        mMaze = new MazeCell[rows, columns];
        for (int row = 0; row < rows; row++)
            for (int column = 0; column < columns; column++)
                mMaze[row, column] = new MazeCell();
    }

    public MazeCell GetMazeCell(int row, int column) {
        return mMaze[row, column];
    }

    public void GenerateMaze() {
        Carve();
        // The last cell that a breadth-first walk from (0, 0) reaches is the farthest.
        var seen = new HashSet<(int, int)> { (0, 0) };
        var queue = new Queue<(int, int)>(seen);
        var last = (0, 0);
        while (queue.Count > 0) {
            last = queue.Dequeue();
            foreach (var next in Neighbours(last.Item1, last.Item2, true))
                if (seen.Add(next)) queue.Enqueue(next);
        }
        mMaze[last.Item1, last.Item2].IsGoal = true;
    }

    // Takes the maze from every wall standing to its passages.
    protected abstract void Carve();

    // Raises or takes down the wall between a cell and the neighbour one step away, on both cells.
    protected void SetWall(int row, int column, int rowStep, int columnStep, bool standing) {
        if (rowStep < 0 || columnStep < 0) {
            SetWall(row + rowStep, column + columnStep, -rowStep, -columnStep, standing);
            return;
        }
        MazeCell cell = mMaze[row, column], next = mMaze[row + rowStep, column + columnStep];
        if (columnStep == 1) cell.WallRight = next.WallLeft = standing;
        else cell.WallFront = next.WallBack = standing;
    }

    // Takes down the wall to a random neighbour that is not reached yet (all its walls stand) and returns it,
    // or returns null when there is none.
    protected (int, int)? CarveFrom(int row, int column) {
        var closed = new List<(int, int)>();
        foreach (var (r, c) in Neighbours(row, column, false)) {
            MazeCell cell = mMaze[r, c];
            if (cell.WallRight && cell.WallFront && cell.WallLeft && cell.WallBack) closed.Add((r, c));
        }
        if (closed.Count == 0) return null;
        var picked = closed[UnityEngine.Random.Range(0, closed.Count)];
        SetWall(row, column, picked.Item1 - row, picked.Item2 - column, false);
        return picked;
    }

    IEnumerable<(int, int)> Neighbours(int row, int column, bool throughOpenings) {
        MazeCell cell = mMaze[row, column];
        bool[] walls = { cell.WallRight, cell.WallFront, cell.WallLeft, cell.WallBack };
        for (int side = 0; side < 4; side++) {
            int r = row + RowStep[side], c = column + ColumnStep[side];
            if (r >= 0 && r < RowCount && c >= 0 && c < ColumnCount && !(throughOpenings && walls[side])) yield return (r, c);
        }
    }
}
