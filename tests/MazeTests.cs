/*
 * Checks that every maze generator, seeded identically, builds a 7 by 11 maze whose walls form a
 * spanning tree. A breadth-first walk from cell (0,0) records each cell's distance, checks that
 * border and shared walls agree, and counts openings. The goal must be the one cell at the
 * greatest distance, and a second build must match wall for wall.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class MazeTests {
    /// <summary>
    /// Side index 0 is right (column+1), 1 front (row+1), 2 left, 3 back; (side + 2) % 4 gives the
    /// opposite side.
    /// </summary>
    static readonly int[] RowStep = { 0, 1, 0, -1 }, ColumnStep = { 1, 0, -1, 0 };

    static bool[] Sides(MazeCell cell) => new[] { cell.WallRight, cell.WallFront, cell.WallLeft, cell.WallBack, cell.IsGoal };

    static BasicMazeGenerator Generate(Type algorithm) {
        // The seed is global static state, so parallel tests are disabled and both builds in a
        // test repeat the same maze.
        UnityEngine.Random.seed = 5;
        var maze = (BasicMazeGenerator)Activator.CreateInstance(algorithm, 7, 11);
        maze.GenerateMaze();
        return maze;
    }

    [Theory]
    [InlineData(typeof(RecursiveMazeGenerator))]
    [InlineData(typeof(RecursiveTreeMazeGenerator))]
    [InlineData(typeof(RandomTreeMazeGenerator))]
    [InlineData(typeof(OldestTreeMazeGenerator))]
    [InlineData(typeof(DivisionMazeGenerator))]
    public void EachAlgorithmMakesAClosedPerfectMazeWithTheGoalFarthest(Type algorithm) {
        BasicMazeGenerator maze = Generate(algorithm);
        var distance = new Dictionary<(int, int), int> { [(0, 0)] = 0 };
        var queue = new Queue<(int, int)>(distance.Keys);
        int openings = 0;
        while (queue.TryDequeue(out var at)) {
            bool[] walls = Sides(maze.GetMazeCell(at.Item1, at.Item2));
            for (int side = 0; side < 4; side++) {
                var (row, column) = (at.Item1 + RowStep[side], at.Item2 + ColumnStep[side]);
                // The border is closed, and a wall between two cells stands on both.
                Assert.Equal(row < 0 || row > 6 || column < 0 || column > 10 || Sides(maze.GetMazeCell(row, column))[(side + 2) % 4], walls[side]);
                // TryAdd keeps the first, shortest distance found.
                if (!walls[side] && distance.TryAdd((row, column), distance[at] + 1)) queue.Enqueue((row, column));
                openings += walls[side] ? 0 : 1;
            }
        }
        // Every cell reached, with one opening fewer than cells: one path only between any two.
        Assert.Equal(77, distance.Count);
        // Each passage is counted once from each cell it joins, so 76 passages give 152 openings.
        Assert.Equal(2 * 76, openings);
        Assert.Equal(distance.Values.Max(), distance[Assert.Single(distance.Keys, k => maze.GetMazeCell(k.Item1, k.Item2).IsGoal)]);
        var again = Generate(algorithm);
        Assert.All(distance.Keys, k => Assert.Equal(Sides(maze.GetMazeCell(k.Item1, k.Item2)), Sides(again.GetMazeCell(k.Item1, k.Item2))));
    }
}
