// The start: plays Unity's part. It builds the scenes as they load, runs the frames and takes the player's
// actions as typed commands, printing what each changed in the scene.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Algorithm = MazeSpawner.MazeGenerationAlgorithm;
using Object = UnityEngine.Object;

/// <summary>
/// Example's one shared field, algorithm, is set by Play before a load and read by Build for each
/// maze scene, so a restart from inside the game reuses the last one.
/// </summary>
public static class Example {
    /// <summary>
    /// One frame is 0.02 seconds, so "wait 1.2" runs 60 frames and "wait 30" runs 1500.
    /// </summary>
    const float FrameTime = 0.02f;
    static Algorithm algorithm;

    /// <summary>
    /// The static constructor hooks Build before any member is used, so every LoadScene, including
    /// those the scene scripts make, builds its scene.
    /// </summary>
    static Example() => SceneManager.sceneLoaded += Build;

    public static void Main(string[] args) {
        Console.WriteLine(Play(Enum.Parse<Algorithm>(args[0]), int.Parse(args[1])));
        for (string line; (line = Console.ReadLine()) != null;) Console.WriteLine(Run(line));
    }

    // Stores the level as the level menu would, loads the game and runs its first frame.
    public static string Play(Algorithm maze, int level) {
        var before = State();
        algorithm = maze;
        PlayerPrefs.SetInt("level_numb", level);
        // The stub clears the old scene and calls Build before returning, so the frame below sees
        // the new objects and the cleared ones show as destroyed.
        SceneManager.LoadScene("Game");
        MonoBehaviour.RunFrame(FrameTime);
        return Changes(before);
    }

    public static string Run(string command) {
        // A blank line gives no words, so FirstOrDefault is null and the help text is returned.
        string[] word = command.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        var before = State();
        GameObject ball = GameObject.Find("ball");
        switch (word.FirstOrDefault()) {
            case "wait":
                // Times below half a frame round to 0 and run no frame.
                for (int frame = (int)Math.Round(float.Parse(word[1]) / FrameTime); frame > 0; frame--) MonoBehaviour.RunFrame(FrameTime);
                break;
            case "map":
                return Map();
            case "goal":
                // No physics brings the ball there, so it is placed on the goal and handed the
                // trigger message by name with the goal's collider; First throws when nothing is
                // tagged Finish.
                Collider goal = Object.FindObjectsOfType<Collider>().First(c => c.CompareTag("Finish"));
                ball.transform.position = goal.transform.position;
                ball.SendMessage("OnTriggerEnter", goal);
                break;
            case "move":
                ball.transform.position = new Vector3(float.Parse(word[1]), float.Parse(word[2]), float.Parse(word[3]));
                // Marked at rest so that a later WakeUp, such as a power-up's, shows as "ball:
                // awake".
                ball.GetComponent<Rigidbody>().Sleep();
                break;
            case "click":
                var point = new Vector3(float.Parse(word[1]), 0, float.Parse(word[2]));
                // The wall nearest (X, 0, Z) takes the click; OrderBy keeps scene order among
                // equal distances.
                Object.FindObjectsOfType<destructable>().OrderBy(w => Vector3.Distance(w.transform.position, point)).First().gameObject.SendMessage("OnMouseDown");
                break;
            case "press":
                // A fourth word that parses as an int is sent as an int, any other as a string,
                // none as null; Find skips hidden objects.
                GameObject.Find(word[1]).SendMessage(word[2], word.Length < 4 ? null : int.TryParse(word[3], out int number) ? number : word[3]);
                break;
            case "prefs":
                return word[1] + " = " + PlayerPrefs.GetInt(word[1]);
            default:
                return "commands: wait S, map, goal, move X Y Z, click X Z, press OBJECT METHOD [ARG], prefs KEY";
        }
        return Changes(before);
    }

    /// <summary>
    /// Each load gets an AdManager and a LO_LoadScene; Menu gets its banner panel, and any other
    /// scene name gets the maze level.
    /// </summary>
    static void Build(Scene scene) {
        new GameObject("AdManager").AddComponent<AdManager>();
        new GameObject("LO_LoadScene").AddComponent<LO_LoadScene>();
        if (scene.name == "Menu") {
            var panel = new GameObject("fbPannel");
            panel.AddComponent<NativeBannerAdScene>();
            new GameObject("mainScreen").AddComponent<mainScreen>().fbPannel = panel;
            return;
        }
        GameObject ball = Make("ball", false, 0, 0.5f), wall = Make("Wall", true);
        ball.AddComponent<Rigidbody>().Sleep();
        ball.AddComponent<Player3DExample>();
        Make("ground", false, 0, 0, -2);
        var walls = wall.AddComponent<destructable>();
        walls.ladder = new GameObject("ladder", true);
        walls.diwar = Make("diwar", true);
        walls.terr = Make("ground", true);
        var camera = new GameObject("camera").AddComponent<follow_player>();
        camera.player = ball.transform;
        // 29.4 is 7 × 4.2, the middle of a 15-wide maze whose cells are 4.2 apart.
        camera.pl2 = Make("centre", false, 29.4f, 0, 29.4f).transform;
        var manager = new GameObject("GameManager").AddComponent<GameManager>();
        manager.award = new GameObject("award").AddComponent<Text>();
        manager.timetext = new GameObject("timetext").AddComponent<Text>();
        manager.complete_lev = new GameObject("complete_lev");
        manager.pause_screen = new GameObject("pause_screen");
        manager.complete_lev.SetActive(false);
        manager.pause_screen.SetActive(false);
        manager.confetti = new GameObject("confetti", true);
        manager.player = ball;
        var spawner = new GameObject("MazeSpawner").AddComponent<MazeSpawner>();
        spawner.Algorithm = algorithm;
        spawner.Wall = wall;
        spawner.GoalPrefab = Make("Goal", true);
        spawner.GoalPrefab.tag = "Finish";
        spawner.on1 = new Material { name = "on1" };
        spawner.on2 = new Material { name = "on2" };
        spawner.mater = Enumerable.Range(0, 11).Select(i => new Material { name = "mater" + i }).ToArray();
        spawner.t1 = new GameObject("t1", true).AddComponent<Terrain>();
        spawner.t2 = new GameObject("t2", true).AddComponent<Terrain>();
        spawner.plane = Make("plane");
        spawner.ball = ball;
        spawner.remo = new GameObject("remo");
    }

    // An object that is seen and touched: a Renderer and a Collider.
    static GameObject Make(string name, bool prefab = false, float x = 0, float y = 0, float z = 0) {
        // A prefab stays out of the scene, so it is never found, drawn or reported until cloned.
        var made = new GameObject(name, prefab);
        made.transform.position = new Vector3(x, y, z);
        made.AddComponent<Renderer>();
        made.AddComponent<Collider>();
        return made;
    }

    // The maze from above, front (higher z) at the top, drawn from the walls and goals in the scene.
    static string Map() {
        var spawner = Object.FindObjectOfType<MazeSpawner>();
        // Even indices are lines between cells and odd ones are cells: 15 rows give 31 map rows.
        int height = 2 * spawner.Rows + 1, width = 2 * spawner.Columns + 1;
        var map = new char[height, width];
        foreach (var part in Object.FindObjectsOfType<Collider>()) {
            float x = part.transform.position.x / 4.2f, z = part.transform.position.z / 4.2f;
            // A wall turned 90 or 270 degrees parts two columns and is drawn '|'; any other parts
            // two rows and is drawn '-'.
            bool along = part.transform.eulerAngles.y % 180 == 90;
            if (part.CompareTag("Finish")) map[Cell(z), Cell(x)] = 'G';
            else if (part.GetComponent<destructable>() != null) map[along ? Cell(z) : Side(z), along ? Side(x) : Cell(x)] = along ? '|' : '-';
        }
        // Rows are reversed so the highest z prints first; where both indices are even a corner
        // '+' is drawn, and an unset slot prints as a space.
        return string.Join("\n", Enumerable.Range(0, height).Reverse()
            .Select(row => string.Concat(Enumerable.Range(0, width).Select(column => row % 2 + column % 2 == 0 ? '+' : map[row, column] == 0 ? ' ' : map[row, column]))));
    }

    // Where a cell, and the line between cells, fall on the map.
    static int Cell(float position) => 2 * (int)Math.Round(position) + 1;

    /// <summary>
    /// A wall at x = 2.1 gives 0.5, and Side(0.5) = 2 × round(1.0) = 2, between Cell(0) = 1 and
    /// Cell(1) = 3.
    /// </summary>
    static int Side(float position) => 2 * (int)Math.Round(position + 0.5f);

    // What is shown of each object: whether it is shown, where it is, its text and its body.
    static Dictionary<GameObject, string[]> State() => Object.FindObjectsOfType<GameObject>(true).ToDictionary(g => g, g => new[] {
        g.activeSelf ? "shown" : "hidden", "at " + g.transform.position, "text \"" + g.GetComponent<Text>()?.text + "\"",
        g.GetComponent<Rigidbody>()?.IsSleeping() == false ? "awake" : "at rest"
    });

    /// <summary>
    /// The output lists made, then destroyed, then changed objects, and is empty when nothing
    /// changed; new objects are counted by name, so 467 wall clones print as "made Wall(Clone)
    /// x467".
    /// </summary>
    static string Changes(Dictionary<GameObject, string[]> before) {
        var after = State();
        var lines = Counted("made ", after.Keys.Except(before.Keys)).Concat(Counted("destroyed ", before.Keys.Except(after.Keys)))
            .Concat(after.Keys.Intersect(before.Keys).Where(g => !after[g].SequenceEqual(before[g]))
                .Select(g => g.name + ": " + string.Join(", ", after[g].Where((part, i) => part != before[g][i]))));
        return string.Join("\n", lines);
    }

    // Many copies of one prefab as a count.
    static IEnumerable<string> Counted(string change, IEnumerable<GameObject> objects) =>
        objects.GroupBy(g => g.name).Select(g => change + g.Key + (g.Count() > 1 ? " x" + g.Count() : ""));
}
