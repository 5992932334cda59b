/*
 * These tests drive the menu scenes through the player's commands, such as "click", "type" and
 * "wait", after Launch. Saved writes a player named Ana with given race times before or between
 * launches. The checks read on-screen texts, whether objects are active, the active scene's name,
 * and printed lines. OpenURL prints lines starting with "[open url] ", and Debug.LogError prints
 * lines starting with "[error] ". MenuTests covers login and moving between scenes. MenuPartsTests
 * covers the links, the privacy notice, the profile, the high score list and the avatar download.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : GameTest
{
    [Fact]
    public void FirstLaunchAsksForANameAndSavesANewPlayer()
    {
        Launch();
        Assert.True(Active("LoginScreen"));
        Assert.False(Active("MenuScreen"));

        // With no saved player the login screen is shown first, and submitting the typed name
        // creates the saved player.
        Run("type NameInput ana", "click Submit");

        PlayerData saved = LocalDatabase.LoadPlayerData();
        // The name is saved exactly as typed, with no races and an empty time list, while the menu
        // shows it upper-cased.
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
        // The race is left through its pause window one second into the countdown, before GO.
        Run("click Race", "wait 1", "click Pause", "click MainMenu");
        Assert.Equal("MainMenu", Scene);
    }
}

public class MenuPartsTests : GameTest
{
    [Fact]
    public void LinksOpenTheAppWhenItsPackageIsInstalledElseTheWebPage()
    {
        Saved();
        Launch(false, "com.facebook.katana");
        string opened = Run("click GalrerelWebpage", "click MainframeFacebook", "click GalrerelInstagram");
        // Substring(11) strips the 11 characters of "[open url] ". Only the link whose package was
        // passed to Launch opens its app address; the other two fall back to their web pages.
        Assert.Equal(new[] { "http://www.rowing-company.example", "fb://page/000000000000002", "https://www.instagram.com/examplerowingcompany" },
            opened.Split('\n').Where(l => l.StartsWith("[open url] ")).Select(l => l.Substring(11)));
    }

    [Fact]
    public void WithoutAndroidTheErrorIsLoggedAndTheWebPageOpens()
    {
        Saved();
        // As the editor, the app link cannot be tried, so the logged error and the web fallback
        // both appear in one command's output.
        Launch(editor: true, "com.facebook.katana");
        string opened = Run("click GalrerelFacebook");
        Assert.Contains("[error] AndroidJavaObject is only available on Android", opened);
        Assert.Contains("[open url] https://www.facebook.com/examplerowingcompany", opened);
    }

    [Fact]
    public void TheInfoButtonOpensThePrivacyNoticeAndCloseHidesIt()
    {
        Saved();
        Launch();
        Run("click Info");
        Assert.True(Active("PrivacyNotice"));
        Run("click Close");
        Assert.False(Active("PrivacyNotice"));
    }

    [Fact]
    public void TheProfileShowsNameRacesAndBestTimeOrBlankWithoutRaces()
    {
        Saved(101.5f, 95.25f);
        Launch();
        Run("click Profile");
        // The best time is the smaller saved time: 95.25 s is shown as 1:35.25. The name here
        // keeps its saved case, unlike the menu.
        Assert.Equal(("Ana", "2", "1:35.25"), (TextOf("Username"), TextOf("NumberOfRaces"), TextOf("BestTime")));
        // Saving again with no times while the game runs shows that reopening the profile reads
        // the saved data anew, giving "0" races and a blank best time.
        Saved();
        Run("click Exit", "click Profile");
        Assert.Equal(("0", ""), (TextOf("NumberOfRaces"), TextOf("BestTime")));
    }

    [Fact]
    public void HighScoresListEachSavedTimeFastestFirst()
    {
        Saved(120, 95.5f, 101);
        Launch();
        Run("click HighScore");
        var entries = Object.FindObjectOfType<HighScore>().entries;
        // Times are listed ascending with two spaces after the name: 95.5 gives 1:35.50, 101 gives
        // 1:41.00 and 120 gives 2:00.00.
        Assert.Equal(new[] { "Ana  1:35.50", "Ana  1:41.00", "Ana  2:00.00" }, entries.Select(e => e.GetComponentInChildren<Text>().text));
        Assert.All(entries, e => Assert.Equal("Ana", e.GetComponent<UserDetails>().username));
        // Each entry is created under the list's Content object and carries the saving player's
        // name in its UserDetails.
        Assert.All(entries, e => Assert.Equal("Content", e.transform.parent.name));
    }

    [Fact]
    public void GetAvatarPutsTheDownloadedPictureOnTheImageOrLogsTheError()
    {
        Saved(100);
        Launch();
        Run("click HighScore");
        var highScore = Object.FindObjectOfType<HighScore>();
        Image avatar = highScore.entries[0].transform.Find("Avatar").GetComponent<Image>();
        string png = Path.Combine(save, "avatar.png");
        File.WriteAllBytes(png, new byte[] { 0x89, 0x50, 0x4E, 0x47, 13, 10, 26, 10, 0, 0, 0, 13, 0x49, 0x48, 0x44, 0x52, 0, 0, 0, 64, 0, 0, 0, 32, 8, 6, 0, 0, 0 });
        // The download is a WWW, which finishes at once, so its coroutine goes on in the next
        // frame and a single short wait is enough.
        highScore.StartCoroutine(highScore.GetAvatar(new System.Uri(png).AbsoluteUri, avatar));
        Run("wait 0.1");
        Assert.Equal((64, 32), (avatar.sprite.texture.width, avatar.sprite.texture.height));

        Sprite kept = avatar.sprite;
        highScore.StartCoroutine(highScore.GetAvatar(new System.Uri(png + ".missing").AbsoluteUri, avatar));
        // A missing file logs an error and leaves the sprite that was already shown in place.
        Assert.Contains("[error]", Run("wait 0.1"));
        Assert.Same(kept, avatar.sprite);
    }
}
