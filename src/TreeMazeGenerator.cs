using System.Collections.Generic;

// Grows the maze from a list of active cells: carves from the picked cell to a random neighbour not reached
// yet and adds it, or drops the cell once it has none. The algorithms differ in which cell they pick.
public abstract class TreeMazeGenerator : BasicMazeGenerator {
    protected TreeMazeGenerator(int rows, int columns) : base(rows, columns) { }

    protected abstract int PickIndex(int count);

    protected override void Carve() {
        var active = new List<(int, int)> { (0, 0) };
        while (active.Count > 0) {
            int index = PickIndex(active.Count);
            var next = CarveFrom(active[index].Item1, active[index].Item2);
            if (next == null) active.RemoveAt(index);
            else active.Add(next.Value);
        }
    }
}

public class RecursiveTreeMazeGenerator : TreeMazeGenerator {
    public RecursiveTreeMazeGenerator(int rows, int columns) : base(rows, columns) { }

    protected override int PickIndex(int count) {
        return count - 1;
    }
}

public class RandomTreeMazeGenerator : TreeMazeGenerator {
    public RandomTreeMazeGenerator(int rows, int columns) : base(rows, columns) { }

    protected override int PickIndex(int count) {
        return UnityEngine.Random.Range(0, count);
    }
}

public class OldestTreeMazeGenerator : TreeMazeGenerator {
    public OldestTreeMazeGenerator(int rows, int columns) : base(rows, columns) { }

    protected override int PickIndex(int count) {
        return 0;
    }
}
