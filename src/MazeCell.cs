// One cell of the maze: a wall on each side, standing until taken down, and whether the goal stands here.
public class MazeCell {
    public bool WallRight = true, WallFront = true, WallLeft = true, WallBack = true, IsGoal;
}
