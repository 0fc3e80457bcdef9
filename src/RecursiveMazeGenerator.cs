// Depth-first carving by recursion from cell (0, 0), to random neighbours not reached yet.
public class RecursiveMazeGenerator : BasicMazeGenerator {
    public RecursiveMazeGenerator(int rows, int columns) : base(rows, columns) { }

    protected override void Carve() {
        VisitCell(0, 0);
    }

    void VisitCell(int row, int column) {
        for (var next = CarveFrom(row, column); next != null; next = CarveFrom(row, column))
            VisitCell(next.Value.Item1, next.Value.Item2);
    }
}
