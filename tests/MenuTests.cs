using System.IO;
using Xunit;

public class MenuTests : GameTest
{
    [Fact]
    public void FirstLaunchAsksForANameAndSavesANewPlayer()
    {
        Launch();
        Assert.True(Active("LoginScreen"));
        Assert.False(Active("MenuScreen"));

        Run("type NameInput ana", "click Submit");

        PlayerData saved = LocalDatabase.LoadPlayerData();
        Assert.Equal(("ana", 0, 0), (saved.username, saved.numberOfRaces, saved.raceTimes.Count));
        Assert.True(Active("MenuScreen"));
        Assert.Equal("ANA", TextOf("Username"));
        Assert.Equal("Version 1.0", TextOf("Version"));
    }

    [Fact]
    public void NextLaunchOpensTheMenuWithTheSavedName()
    {
        Saved();
        Launch();
        Assert.False(Active("LoginScreen"));
        Assert.Equal("ANA", TextOf("Username"));
    }

    [Fact]
    public void MenuButtonsOpenTheirScenesAndEachWayBackReturns()
    {
        Saved();
        Launch();
        Run("click Profile");
        Assert.Equal("Profile", Scene);
        Run("click Exit");
        Assert.Equal("MainMenu", Scene);
        Run("click HighScore");
        Assert.Equal("HighScore", Scene);
        Run("click MainMenu");
        Assert.Equal("MainMenu", Scene);
        Run("click Race", "wait 1", "click Pause", "click MainMenu");
        Assert.Equal("MainMenu", Scene);
    }
}
