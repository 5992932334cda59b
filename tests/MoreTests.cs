/*
 * These tests cover the audio master's mute across scene changes, the drifting clouds, and the
 * editor-only autoplayer. They also cover the character's facing and the name box sizing. Each
 * test launches the game through the player and reads the objects or printed lines that follow.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Audio;
using Xunit;

public class MoreTests : GameTest
{
    [Fact]
    public void MuteHoldsAcrossScenesAndMenuMusicIsNotRestartedOnReturn()
    {
        Saved();
        Launch();
        AudioMaster first = AudioMaster.Instance;
        string sounds = Run("click Mute", "click Profile", "click Exit");
        // Muting sets the mixer's MasterVol to -80 dB, and unmuting sets it back to 0.
        Assert.True(AudioMixer.Master.GetFloat("MasterVol", out float db) && db == -80);
        Assert.True(Active("MuteIcon"));
        // The audio master survives the scene changes as one kept object, so the same instance
        // remains and no second copy is created on returning to the menu.
        Assert.Same(first, AudioMaster.Instance);
        Assert.Single(PlayerLoop.Objects, o => o.name == "AudioMaster");
        Assert.Contains("SFX plays ButtonClick (muted)", sounds);
        // Returning to the menu prints no new MenuMusic line, so the music is not started again.
        Assert.DoesNotContain("MenuMusic", sounds);

        Run("click Mute");
        Assert.True(AudioMixer.Master.GetFloat("MasterVol", out db) && db == 0);
        Assert.False(Active("MuteIcon"));
    }

    [Fact]
    public void CloudsTakeACloudSpriteAndARandomXThenDriftRightPastTheEdge()
    {
        Launch();
        Transform cloud = Player.Find("Cloud1").transform;
        Assert.StartsWith("Cloud", cloud.GetComponent<UnityEngine.UI.Image>().sprite.name);
        // 108 to 972 is 10% to 90% of the 1080-pixel screen width.
        Assert.InRange(cloud.position.x, 108, 972);
        float x = cloud.position.x;
        Run("wait 1");
        Assert.InRange(cloud.position.x - x, 2, 6);
        // Placed at 1375, the cloud passes 1380 within the next 5 s and then stops moving.
        cloud.position = new Vector2(1375, cloud.position.y);
        Run("wait 5");
        x = cloud.position.x;
        Run("wait 1");
        Assert.True(x >= 1380 && cloud.position.x == x);
    }

    [Fact]
    public void InTheEditorTheAutoplayerRowsTheRaceAndElseItRemovesItself()
    {
        StartRace();
        // Outside the editor the race's rower has no RowerAutoRow left once the race starts.
        Assert.Null(Get<RowerAutoRow>("Rower"));
        Saved();
        Launch(editor: true);
        Run("click Race", "wait 4.5");
        while (!Object.FindObjectOfType<RaceEventManager>().isBoosting) TapDrop(yellow: true);
        Run("wait 5");
        Assert.True(Object.FindObjectOfType<RaceEventManager>().isBoosting);
        // After the boost, 120 s of autoplay is enough to finish 2000 m and save exactly one race.
        Run("wait 120");
        Assert.Equal("2000 / 2000m", TextOf("Distance"));
        Assert.Equal(1, LocalDatabase.LoadPlayerData().numberOfRaces);
    }

    [Fact]
    public void TheCharacterFacesTheWayOfTheAxisAndAnimatesWithItsSize()
    {
        Launch();
        Transform character = Player.Find("Character").transform;
        Run("axis Horizontal -0.5", "wait 0.1");
        // A negative axis turns the character to y 180 and sets Forward to the axis's size, 0.5
        // here.
        Assert.Equal((180f, 0.5f), (character.localEulerAngles.y, (float)character.GetComponent<Animator>().parameters["Forward"]));
        Run("axis Horizontal 1", "wait 0.1");
        Assert.Equal(0, character.localEulerAngles.y);
        // An axis of 0 keeps the last facing, so the character stays turned at 180.
        Run("axis Horizontal -1", "wait 0.1", "axis Horizontal 0", "wait 0.1");
        Assert.Equal(180, character.localEulerAngles.y);
    }

    [Fact]
    public void TheBoxTakesItsChildsSizeWithTheWidthClampedPlusPadding()
    {
        Saved();
        Launch();
        Assert.Equal(new Vector2(270, 50), Get<RectTransform>("NameBox").sizeDelta);
    }
}
