/*
 * Builds a maze level once, in Start, from the level number saved in PlayerPrefs. That number
 * seeds both System.Random and UnityEngine.Random. Even levels get a random ball material, wall
 * material and terrain. Odd levels get distinct plane, wall and ball materials and a copy of the
 * plane. The generator chosen by Algorithm then lays out the cells, and each cell's walls and goal
 * are instantiated as children of this object, followed by a row of outer walls. Both makeRand
 * overloads draw from the shared rnd, so reordering their calls changes every pick for a given
 * level.
 */
using System;
using UnityEngine;
using UnityEngine.UI;


public class MazeSpawner : MonoBehaviour {
	public enum MazeGenerationAlgorithm{
		PureRecursive,
		RecursiveTree,
		RandomTree,
		OldestTree,
		RecursiveDivision,
	}

	public MazeGenerationAlgorithm Algorithm = MazeGenerationAlgorithm.PureRecursive;

    public GameObject Wall;
    public GameObject Pillar;

    /// <summary>
    /// Adds 0.2 to the spacing between cells, so with CellWidth 4 the centres are 4.2 apart.
    /// </summary>
    bool AddGaps = true;

	public GameObject GoalPrefab = null;
	public Material on1;
	public Material on2;
	public Terrain t1;
    public Terrain t2;

    GameObject temp1;

    public GameObject plane;
    public GameObject ball;

    public GameObject remo;

    int RandomSeed = 12345;
    System.Random rnd;
    BasicMazeGenerator mMazeGenerator = null;

	public int Rows = 15;
	public int Columns = 15;

	float CellWidth = 4;
	float CellHeight = 4;

    int level = 1;

    public bool terrain1Visible = true;

    /// <summary>
    /// makeRand never returns more than 10, so indices stay within these 11 slots.
    /// </summary>
    public Material[] mater = new Material[11];

    // Use this for initialization
    void Start () {
        // A missing key gives level 0, which takes the even branch.
        level = PlayerPrefs.GetInt("level_numb");
        Debug.Log("after");
        Debug.Log(level);
        // The level seeds makeRand's System.Random and UnityEngine.Random.
        RandomSeed = level;
        rnd = new System.Random(RandomSeed);
        UnityEngine.Random.seed = level;


        int odd = level % 2;

        if(odd == 0)
        {
            // Next() % 11 yields 0..10, so any of the 11 materials can be chosen.
            int ballMaterial = makeRand(0, 10, 11);

            ball.GetComponent<Renderer>().material = mater[ballMaterial];

            // Next() % 2 gives 0 or 1, choosing between the two terrains.
            int terrain = makeRand(0, 1, 2);

            // Next() % 6 gives 0..5, so on2 is used only when the draw is 0, roughly one time in
            // six.
            int wallPick = makeRand(0, 5, 2);
            if (wallPick == 0)
            {
                Wall.GetComponent<Renderer>().material = on2;
            }
            else
            {
                Wall.GetComponent<Renderer>().material = on1;
            }

            // When terrain1Visible is false, the t2 terrain is always used.
            if (terrain1Visible)
            {
                if (terrain == 0)
                {
                    Instantiate(t1, new Vector3(-27.0f, 0.0f, -27.0f), Quaternion.identity);
                    // remo is destroyed only when the t1 terrain is placed.
                    Destroy(remo);
                }
                else
                {
                    Instantiate(t2, new Vector3(-53.0f, 0.0f, -27.0f), Quaternion.identity);
                }
            }
            else
            {
                Instantiate(t2, new Vector3(-53.0f, 0.0f, -27.0f), Quaternion.identity);
            }
        }
        else
        {
            // Next() % 4 gives a plane material in 0..3.
            int planeMaterial = makeRand(0, 3, 15);
            plane.GetComponent<Renderer>().material = mater[planeMaterial];
            // Draws 4..14 and keeps 4..10, and a 4 becomes 7 when planeMaterial is 1. So the walls never
            // take slots 0-3, where the plane's material comes from.
            int wallMaterial = makeRand(4, 10, planeMaterial);
            Wall.GetComponent<Renderer>().material = mater[wallMaterial];

            // The loop rejects planeMaterial and wallMaterial, so the ball's material differs from both the
            // plane's and the walls'.
            int ballMaterial = makeRand(0, 10, planeMaterial, wallMaterial);
            ball.GetComponent<Renderer>().material = mater[ballMaterial];

            Instantiate(plane, new Vector3(25f, -0.5f, 32f), Quaternion.identity);
        }
        // Every enum value has a case, so mMazeGenerator is set before GenerateMaze.
        switch (Algorithm){
			case MazeGenerationAlgorithm.PureRecursive:
			mMazeGenerator = new RecursiveMazeGenerator(Rows, Columns);
			break;
			case MazeGenerationAlgorithm.RecursiveTree:
			mMazeGenerator = new RecursiveTreeMazeGenerator(Rows, Columns);
			break;
			case MazeGenerationAlgorithm.RandomTree:
			mMazeGenerator = new RandomTreeMazeGenerator(Rows, Columns);
			break;
			case MazeGenerationAlgorithm.OldestTree:
			mMazeGenerator = new OldestTreeMazeGenerator(Rows, Columns);
			break;
			case MazeGenerationAlgorithm.RecursiveDivision:
			mMazeGenerator = new DivisionMazeGenerator(Rows, Columns);
			break;
		}

		// With the default 15 rows, Height = 15 * 4.2 = 63.
		float Height = Rows * (CellHeight + (AddGaps ? .2f : 0));
		float Width = Columns * (CellWidth + (AddGaps ? .2f : 0));

		mMazeGenerator.GenerateMaze();

		for (int row = 0; row < Rows; row++) {
			for(int column = 0; column < Columns; column++){
				// Cell centres sit at multiples of the spacing; column 2 gives x = 8.4.
				float x = column * (CellWidth + (AddGaps ? .2f : 0));
				float z = row * (CellHeight + (AddGaps ? .2f : 0));
				MazeCell cell = mMazeGenerator.GetMazeCell(row, column);
                GameObject tmp;

                // Each wall is offset half a cell from the centre toward its side, shifted by the
                // prefab's own position and rotated to face that side.
                if (cell.WallRight) {
					tmp = Instantiate(Wall, new Vector3(x + CellWidth/2,0,z) + Wall.transform.position, Quaternion.Euler(0,90,0));// right
					tmp.transform.parent = transform;
				}
				if (cell.WallFront) {
					tmp = Instantiate(Wall, new Vector3(x,0,z + CellHeight/2) + Wall.transform.position, Quaternion.Euler(0,0,0));// front
					tmp.transform.parent = transform;
				}
				if (cell.WallLeft) {
					tmp = Instantiate(Wall, new Vector3(x - CellWidth/2,0,z) + Wall.transform.position, Quaternion.Euler(0,270,0));// left
					tmp.transform.parent = transform;
				}
				if (cell.WallBack) {
					tmp = Instantiate(Wall, new Vector3(x,0,z - CellHeight/2) + Wall.transform.position, Quaternion.Euler(0,180,0));// back
					tmp.transform.parent = transform;
				}
				if (cell.IsGoal && GoalPrefab != null) {
					tmp = Instantiate(GoalPrefab, new Vector3(x,1,z), Quaternion.identity);
					tmp.transform.parent = transform;

					// This holds only when z > 0, so a goal in row 0 gets no mirror. For row 3, z
					// = 12.6 and the mirrored goal goes at 63 - 12.6 = 50.4.
					if(Height - z < Height){
						tmp = Instantiate(GoalPrefab, new Vector3(x,1,Height - z), Quaternion.identity);
						tmp.transform.parent = transform;
					}
				}
			}
		}

		//Outer Walls
		for (int column = 0; column < Columns; column++){
			float x = column * (CellWidth + (AddGaps ? .2f : 0));
			float z = 0 * (CellHeight + (AddGaps ? .2f : 0));

			MazeCell cell = mMazeGenerator.GetMazeCell (0,column);

			// Moving z to -4 puts one wall per column at z = -2 plus the prefab's offset, along
			// the low-z edge of the maze.
			z = -4.0f;

			GameObject tmp;
			tmp = Instantiate (Wall, new Vector3 (x, 0, z + CellHeight / 2) + Wall.transform.position, Quaternion.Euler (0, 0, 0));// front
			tmp.transform.parent = transform;
		}

		if (Pillar != null) {

			for (int row = 0; row < Rows+1; row++) {
				for (int column = 0; column < Columns+1; column++) {
					float x = column * (CellWidth + (AddGaps ? .2f : 0));
					float z = row * (CellHeight + (AddGaps ? .2f : 0));
				}
			}
		}
    }

    /// <summary>
    /// Draws start + Next() % (end + 1) and retries while the result exceeds 10. For (4, 10) it
    /// draws 4..14 and keeps 4..10. nope matters only when it is 1, where a 4 becomes 7.
    /// </summary>
    int makeRand(int start, int end, int nope)
    {
        int ret = 0;
        do
        {
            ret = start + (rnd.Next() % (end + 1)); // Do NOT use rnd.Next(start, end)!!
        } while (ret > 10);

        if (nope == 1 && ret == 4)
        {
            ret = 7;
        }

        return ret;
    }

    /// <summary>
    /// Also retries on nope or nope2. If they are 1 and 4 and the draw is 0, it returns 5 instead,
    /// so with plane 1 and wall 4 the ball can never get 0, 1 or 4.
    /// </summary>
    int makeRand(int start, int end, int nope, int nope2)
    {
        int ret = 0;
        do
        {
            ret = start + (rnd.Next() % (end + 1)); // Do NOT use rnd.Next(start, end)!!
        } while (ret > 10 || ret == nope || ret == nope2);
        if (nope == 1 && nope2 == 4 && ret == 0)
        {
            ret = 5;
        }
        Debug.Log(start + " " + end + " rand = " + ret);
        return ret;
    }
}
