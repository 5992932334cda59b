/*
 * Tests that loading with no save file gives null and creates the SaveData folder, that a saved
 * player record reloads with the same fields, and how race times are formatted.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class RuleTests : GameTest
{
    [Fact]
    public void NoSaveFileLoadsNullAndMakesTheFolderThenASaveLoadsBackWhole()
    {
        // Must come before the first load, so the SaveData folder is created under save.
        Application.persistentDataPath = save;
        Assert.Null(LocalDatabase.LoadPlayerData());
        Assert.True(Directory.Exists(save + "/SaveData"));

        LocalDatabase.SavePlayerData(new PlayerData { username = "Ana", numberOfRaces = 2, raceTimes = new() { 101.5f, 99.25f } });
        PlayerData loaded = LocalDatabase.LoadPlayerData();
        Assert.Equal(("Ana", 2), (loaded.username, loaded.numberOfRaces));
        Assert.Equal(new[] { 101.5f, 99.25f }, loaded.raceTimes);
    }

    [Fact]
    public void TimesShowAsMinutesAndTwoDigitSeconds() => Assert.Equal("2:05.50", Convert.FloatTimeToStringTime(125.5f));
}
