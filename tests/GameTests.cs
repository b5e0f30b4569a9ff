/*
 * Drives the game only through Program's Start and Act text interface and asserts on the screens
 * they return. Level values and scene objects are static, so the constructor, which xUnit runs
 * before each test, sets LevelManager's level and current level to 0 and reloads the menu. From
 * there the tests act with "level N", "shoot", "fall" and the scene commands, and sometimes read
 * or set script statics directly.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Program;
using Object = UnityEngine.Object;

// One class, as the scripts share static state.
public class GameTests
{
    public GameTests()
    {
        LevelManager.SetLevel(0);
        LevelManager.SetCurrentLevel(0);
        Start();
    }

    /// <summary>
    /// Returns only the last screen; a count below 1 still acts once.
    /// </summary>
    static string Repeat(string action, int times)
    {
        for (int i = 1; i < times; i++)
            Act(action);
        return Act(action);
    }

    static Enemy FirstEnemy => Object.FindObjectsOfType<Enemy>()[0];

    [Fact]
    public void LevelSelectOpensLevelsUpToTheSavedOne()
    {
        Assert.StartsWith("Level 1 image 1 open\nLevel 2 image 2 locked\nLevel 3 image 3 locked", Start());
        LevelManager.SetLevel(1);
        Assert.Contains("2 open\nLevel 3 image 3 locked", Start());
    }

    [Fact]
    public void OpenButtonStartsItsLevel()
    {
        // Level 2 is locked after the constructor's reset, so the menu stays on screen.
        Assert.StartsWith("Level 1", Act("level 2"));
        Assert.StartsWith("background 1, victim 1 0 0\nSCORE : 0, health 1", Act("level 1"));
    }

    [Fact]
    public void WinningOpensTheNextLevelOnce()
    {
        Act("level 1");
        Repeat("shoot", 101);
        Assert.Equal(-3, FirstEnemy.GetComponent<Rigidbody>().velocity.y);
        Repeat("shoot", 298);
        // Shots 1 to 399 are done; with health forced to 0, the test expects the 400th to show the
        // win screen with no enemy left.
        UIManager.health = 0;
        Assert.Contains("health 0\nYOU WIN\nenemies 0", Act("shoot"));
        Assert.StartsWith("background 2, victim 0 1 0", Act("next"));
        Assert.Contains("2 open\nLevel 3 image 3 locked", Act("menu"));
        Act("level 1");
        // Winning level 1 a second time is asserted to leave the level at 1.
        Repeat("shoot", 400);
        Assert.Equal(1, LevelManager.GetLevel());
    }

    [Fact]
    public void ShootingScoresAndRespawnsTheEnemy()
    {
        Act("level 1");
        Assert.Contains("SCORE : 1, health 1\nenemies 1, effects: explosion\n", Act("shoot"));
        Assert.InRange(FirstEnemy.transform.position.y, 12, 19);
        Assert.InRange(FirstEnemy.GetComponent<Rigidbody>().velocity.y, -3, -2);
        // "wait" matches no case in Act, so it only runs a frame, and the explosion from the
        // previous frame is gone.
        Assert.Contains("effects:\n", Act("wait"));
    }

    [Fact]
    public void OnlyTheGroundCostsHealth()
    {
        Act("level 1");
        // The enemy colliding with itself has no "ground" tag, so health is expected to stay at 1.
        FirstEnemy.gameObject.SendMessage("OnCollisionEnter", new Collision { gameObject = FirstEnemy.gameObject });
        Assert.Contains("health 1\nenemies 1, effects:\n", Act("wait"));
        // One ground hit takes 0.05, so the 20 falls in the next test bring health from 1 to 0.
        Assert.Contains("health 0.95\nenemies 1, effects: fire\n", Act("fall"));
    }

    [Fact]
    public void TwentyGroundHitsEndTheGame()
    {
        Act("level 1");
        Assert.Contains("health 0\nGAME OVER\nenemies 0", Repeat("fall", 20));
    }

    [Fact]
    public void SceneButtonsLoadTheirScenes()
    {
        Assert.StartsWith("background 1", Act("play"));
        Act("fall");
        Assert.Contains("health 1", Act("retry"));
        Assert.StartsWith("Level 1", Act("menu"));
        // Main never runs here, so quitting only sets this flag.
        var quit = false;
        Application.quitting += () => quit = true;
        Act("quit");
        Assert.True(quit);
    }

    [Fact]
    public void OnlyTheFirstMusicPlays()
    {
        var first = Object.FindObjectsOfType<AudioSource>().Single(a => a.isPlaying);
        Act("level 1");
        Act("retry");
        Act("menu");
        // After three more loads, only the menu's first music source may be playing or enabled.
        Assert.Equal(new[] { first }, Object.FindObjectsOfType<AudioSource>().Where(a => a.isPlaying || a.enabled));
    }
}
