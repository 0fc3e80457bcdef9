/*
 * The tests drive the scenes the way a typed session would, through Play and Run, and check the
 * printed changes, object texts, stored prefs and logged ads. Console output is redirected into a
 * writer, so ad and banner stubs can be checked by what they print. Each test starts from empty
 * prefs and ready ads that report Finished, but the stub's scene, clock and timers are static and
 * carry over, so every test begins with Play, which reloads the scene. Later tests pin single
 * rules: pay tiers, the ad rotation, ladder placement and level materials.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using static Example;
using Algorithm = MazeSpawner.MazeGenerationAlgorithm;
using Object = UnityEngine.Object;

// Each job through the scenes that the example builds, then the rules the jobs rest on.
public class GameTests {
    /// <summary>
    /// The pref that holds the power-up bought with a rewarded ad.
    /// </summary>
    const string Choice = "loda_lassun";
    readonly StringWriter log = new StringWriter();

    public GameTests() {
        Console.SetOut(log);
        PlayerPrefs.DeleteAll();
        Advertisement.ready = placementId => true;
        Advertisement.result = ShowResult.Finished;
    }

    /// <summary>
    /// Clears the log first, so only what act printed is returned.
    /// </summary>
    string Logged(Action act) {
        log.GetStringBuilder().Clear();
        act();
        return log.ToString();
    }

    static string Text(string name) => GameObject.Find(name).GetComponent<Text>().text;

    [Fact]
    public void ALevelIsBuiltFromItsSeededMaze() {
        // Any perfect 15 x 15 maze: 392 inner wall sides, 60 on the border, 15 outer walls.
        Assert.Contains("made Wall(Clone) x467", Play(Algorithm.RandomTree, 3));
        // The seeded generator must place its goal where the scene has a collider, which holds
        // only if level 3 is built from seed 3.
        UnityEngine.Random.seed = 3;
        var maze = new RandomTreeMazeGenerator(15, 15);
        maze.GenerateMaze();
        int goal = Enumerable.Range(0, 225).Single(i => maze.GetMazeCell(i / 15, i % 15).IsGoal);
        // The goal of index i sits at (i % 15 × 4.2, 1, i / 15 × 4.2); comparing strings rounded
        // to 0.1 absorbs float error.
        Assert.Contains(new Vector3(goal % 15 * 4.2f, 1, goal / 15 * 4.2f).ToString(), Object.FindObjectsOfType<Collider>().Select(c => c.transform.position.ToString()));
    }

    [Fact]
    public void PausingStopsTheClockTheGoalPaysForTheTimeAndRestartBuildsAnew() {
        Play(Algorithm.PureRecursive, 3);
        Run("wait 30");
        Assert.Equal("pause_screen: shown", Run("press GameManager pause_game"));
        Run("wait 100");
        Assert.Equal("pause_screen: hidden", Run("press GameManager unpause_game"));
        Run("wait 40");
        string changes = Run("goal");
        Assert.Contains("made confetti(Clone)", changes);
        Assert.Contains("complete_lev: shown", changes);
        Assert.Equal("Coins Awarded : 40", Text("award"));
        // 30 s plus 40 s are counted and the 100 s paused are not, giving 70 s, printed as 01 min
        // 10 sec.
        Assert.Equal("Time Taken : 01 min 10 sec ", Text("timetext"));
        Assert.Equal(4, PlayerPrefs.GetInt("total_Sc"));
        Assert.DoesNotContain("Ad shown", Logged(() => Run("wait 1.2")));
        // The interstitial shows between 1.2 and 1.4 s after the goal.
        Assert.Contains("Ad shown: inter", Logged(() => Run("wait 0.2")));
        AdManager first = Object.FindObjectsOfType<AdManager>()[0];
        Assert.Contains("destroyed GameManager", Run("press GameManager restart"));
        // The rebuilt level's walls appear one frame after the restart, and the first AdManager is
        // still in the scene.
        Assert.Contains("made Wall(Clone) x467", Run("wait 0.02"));
        Assert.Contains(first, Object.FindObjectsOfType<AdManager>());
    }

    [Fact]
    public void ChangingSceneHidesTheBannerAndTheMenuFallsBackToItAfterTenSeconds() {
        Play(Algorithm.PureRecursive, 1);
        Assert.Contains("Banner hidden", Logged(() => Run("press LO_LoadScene ChangeToScene Menu")));
        Assert.Equal("Menu", SceneManager.GetActiveScene().name);
        Assert.DoesNotContain("Banner shown", Logged(() => Assert.Equal("", Run("wait 9.9"))));
        // Nothing shows for 9.9 s; by 10.1 s the banner is shown and fbPannel hidden.
        Assert.Contains("Banner shown: banner", Logged(() => Assert.Equal("fbPannel: hidden", Run("wait 0.2"))));
    }

    static int Reward(int choice) {
        Run("press AdManager showRewardedAd " + choice);
        // The ad reports its result on a later frame, so one frame must pass before the stored
        // choice is read.
        Run("wait 0.02");
        return PlayerPrefs.GetInt(Choice);
    }

    [Fact]
    public void ARewardedAdBuysAPowerUpThatAClickOnAWallSpends() {
        Play(Algorithm.RecursiveDivision, 2);
        Assert.Equal(1, Reward(1));
        // With choice 1, a click near (0, -2) places a diwar, removes the ground and wakes the
        // ball, and spends the choice.
        Assert.Equal("made diwar(Clone)\ndestroyed ground\nball: awake", Run("click 0 -2"));
        Assert.Equal(0, PlayerPrefs.GetInt(Choice));
        Assert.Equal(2, Reward(2));
        Assert.Equal("made ladder(Clone)", Run("click 4 4"));
        // A skipped or failed ad, or another choice, stores nothing.
        foreach (var (result, choice) in new[] { (ShowResult.Skipped, 1), (ShowResult.Failed, 2), (ShowResult.Finished, 3) }) {
            Advertisement.result = result;
            Assert.Equal(0, Reward(choice));
        }
    }

    [Fact]
    public void TheCameraTrailsTheBallBelowSevenAndLooksDownFromAbove() {
        Play(Algorithm.PureRecursive, 2);
        Run("move 10 0.5 10");
        // Below height 7 the camera sits 6 above and 4 behind the ball: (10, 0.5, 10) gives (10,
        // 6.5, 6).
        Assert.Equal("camera: at (10.0, 6.5, 6.0)", Run("wait 0.02"));
        Run("move 10 7 10");
        Assert.Equal("camera: at (29.4, 18.0, 29.4)", Run("wait 0.02"));
        Assert.Equal(90, GameObject.Find("camera").transform.eulerAngles.x);
    }

    [Fact]
    public void EndGamePaysTheHigherTierAtItsBoundsAndOnlyOnce() {
        Play(Algorithm.PureRecursive, 2);
        Object.FindObjectOfType<GameManager>().EndGame(60);
        Object.FindObjectOfType<GameManager>().EndGame(200);
        // The second EndGame pays nothing, so 7 is from the 60 s finish alone; replaying at 120 s
        // adds 4.
        Assert.Equal(7, PlayerPrefs.GetInt("total_Sc"));
        Assert.Equal("Time Taken : 01 min 00 sec ", Text("timetext"));
        Play(Algorithm.PureRecursive, 2);
        Object.FindObjectOfType<GameManager>().EndGame(120);
        Assert.Equal(11, PlayerPrefs.GetInt("total_Sc"));
        Assert.Equal("Coins Awarded : 40", Text("award"));
    }

    [Fact]
    public void ManageAdsShowsTheInterstitialAndTheVideoInTurnWithFallbacks() {
        Play(Algorithm.PureRecursive, 2);
        AdManager ads = Object.FindObjectOfType<AdManager>();
        foreach (var placement in new[] { "inter", null, null, "video", null, null, "inter" })
            Assert.Equal(placement != null, Logged(ads.manageAds).Contains("Ad shown: " + placement));
        PlayerPrefs.DeleteAll();
        Advertisement.ready = placementId => placementId != "inter";
        Assert.Contains("Ad shown: video", Logged(ads.manageAds));
        PlayerPrefs.SetInt("kabaal", 3);
        Advertisement.ready = placementId => placementId != "video";
        Assert.Contains("Ad shown: inter", Logged(ads.manageAds));
    }

    [Fact]
    public void AClickPlacesALadderOnEachWallTurnAndSpendsTheChoiceOnAnyOther() {
        Play(Algorithm.RandomTree, 4);
        Assert.Equal("", Run("click 4 4"));
        var walls = Object.FindObjectsOfType<destructable>();
        foreach (var (turn, x, z) in new (float, float, float)[] { (0, 0, -0.4f), (90, -0.4f, 0), (180, 0, 0.4f), (270, 0.4f, 0) }) {
            Transform wall = walls.First(w => w.transform.eulerAngles.y == turn).transform;
            // Almost 90 degrees still counts as the 90-degree turn.
            if (turn == 90) wall.rotation = Quaternion.Euler(0, 89.99999f, 0);
            PlayerPrefs.SetInt(Choice, 2);
            wall.gameObject.SendMessage("OnMouseDown");
            Assert.Equal("ladder(Clone) " + (wall.position + new Vector3(x, 2.13f, z)), Object.FindObjectsOfType<GameObject>().Select(g => g.name + " " + g.transform.position).Last());
        }
        // No wall has one of the four turns now, so the click places nothing and the choice is
        // still spent.
        foreach (var wall in walls) wall.transform.rotation = Quaternion.Euler(0, 45, 0);
        PlayerPrefs.SetInt(Choice, 2);
        Assert.Equal("", Run("click 0 -2"));
        Assert.Equal(0, PlayerPrefs.GetInt(Choice));
    }

    [Fact]
    public void OddLevelsGiveThreeMaterialsAndEvenLevelsDropRemoOnlyWithTheFirstTerrain() {
        Play(Algorithm.PureRecursive, 3);
        Assert.Equal(3, new[] { "plane", "Wall(Clone)", "ball" }.Select(name => GameObject.Find(name).GetComponent<Renderer>().material).Distinct().Count());
        var terrains = new bool[2];
        // The terrain is random, so up to 50 even levels are played until both have appeared.
        for (int i = 0; i < 50 && !terrains.All(seen => seen); i++) {
            Play(Algorithm.PureRecursive, 2 * i + 2);
            bool first = GameObject.Find("t1(Clone)") != null;
            Assert.Equal(first, GameObject.Find("remo") == null);
            terrains[first ? 0 : 1] = true;
        }
        Assert.True(terrains.All(seen => seen));
    }
}
