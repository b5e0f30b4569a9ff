using Xunit;
using static Program;

// One class, as the scripts share static state.
public class GameTests
{
    public GameTests()
    {
        LevelManager.SetLevel(0);
        LevelManager.SetCurrentLevel(0);
        Start();
    }

    [Fact]
    public void LevelSelectOpensLevelsUpToTheSavedOne()
    {
        Assert.StartsWith("Level 1 image 1 open\nLevel 2 image 2 locked\nLevel 3 image 3 locked", Start());
        LevelManager.SetLevel(1);
        Assert.Contains("2 open\nLevel 3 image 3 locked", Start());
    }
}
