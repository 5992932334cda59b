/*
 * These tests cover the race scene, mostly reached through StartRace, which saves the given times,
 * launches, and waits 4.5 s from clicking Race to GO. Manager finds the scene's RaceEventManager
 * again on each read. Taps on the front and back pads and on drops are made with click commands,
 * and TapDrop waits for a drop of the wanted colour. The tests check the medal times, the
 * countdown, speed from taps, the booster, red drops, the AI rowers, pause and restart, and a
 * whole rowed race.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;
using Xunit;

public class RaceTests : GameTest
{
    static RaceEventManager Manager => Object.FindObjectOfType<RaceEventManager>();

    [Fact]
    public void TheStartSetsMedalsAndPaceFromTheFastestSavedTimesAndCountsDown()
    {
        Saved(120, 100, 110);
        Launch();
        Run("click Race");
        // The three fastest times are sorted: 100 s becomes Gold 1:40.00, 110 s Silver 1:50.00 and
        // 120 s Bronze 2:00.00.
        Assert.Equal(("Gold: 1:40.00", "Silver: 1:50.00", "Bronze: 2:00.00"), (TextOf("GoldTime"), TextOf("SilverTime"), TextOf("BronzeTime")));
        // With the player's 100 s as the gold time, the gold AI takes the player's name and moves
        // at 4 units per second.
        Assert.Equal(("Ana (Gold)", 4f), (TextOf("GoldName"), Get<RowerAI>("RowerAI_Gold").speed));
        Assert.True(Get<Animator>("StarterGuy").GetBool("Countdown"));
        Run("wait 1");
        Assert.Null(Get<AudioSource>("GameMusic").clip);
        // The timeline from the click is no music at 1 s, "On Your Marks" by 2.6 s, "Get set..."
        // by 3.6 s with no rower racing, and GO with the race music by 4.6 s.
        Run("wait 1.6");
        Assert.Equal("On Your Marks", TextOf("StartText"));
        Run("wait 1");
        Assert.Equal("Get set...", TextOf("StartText"));
        Assert.False(Get<Rower>("Rower").isRacing);
        string go = Run("wait 1");
        Assert.Equal("GO!!!", TextOf("StartText"));
        Assert.Contains("GameMusic plays RaceMusic", go);
        Assert.All(Object.FindObjectsOfType<Rower>(), r => Assert.True(r.isRacing));
    }

    [Fact]
    public void FewerThanThreeSavedTimesLeaveTheDefaultsAndATimeEqualToGoldIsSecond()
    {
        StartRace(95);
        // One saved time replaces only the gold time; silver keeps its 1:50.00 default and its
        // plain "Silver" name.
        Assert.Equal(("Gold: 1:35.00", "Silver: 1:50.00", "Silver"), (TextOf("GoldTime"), TextOf("SilverTime"), TextOf("SilverName")));
        var starter = Object.FindObjectOfType<StarterEvent>();
        // Finishing in exactly the gold time places second, not first.
        starter.gold = Manager.raceTime;
        Manager.OnFinish();
        Assert.Equal("2nd!", TextOf("FinishText"));
    }

    [Fact]
    public void PadTapsOnTheGaugeSetSpeedAndTheViewFollows()
    {
        StartRace();
        // One second after GO the gauge is at the front pad's sweet spot, giving "Perfect" and a
        // speed of about 4. The two pads then swap arrows to show which one is next.
        Run("wait 1", "click FrontPad");
        Assert.Equal("Perfect", TextOf("FeedbackFront"));
        Assert.InRange(Manager.speed, 3.9f, 4);
        Assert.Equal("RedArrow", Get<Image>("FrontPad").sprite.name);
        Assert.Equal("GreenArrow", Get<Image>("BackPad").sprite.name);
        Run("wait 0.9", "click BackPad");
        Assert.Equal("Perfect", TextOf("FeedbackBack"));
        // A front tap only 0.3 s after the back tap is "Early" and gives about half the speed,
        // close to 2.
        Run("wait 0.3", "click FrontPad");
        Assert.Equal("Early", TextOf("FeedbackFront"));
        Assert.InRange(Manager.speed, 1.9f, 2);
        Run("wait 1");
        // Without taps the speed decays to about 1.2 within a second. The race clock now reads
        // about 1 + 0.9 + 0.3 + 1 = 3.2 s, shown as 0:03.
        Assert.InRange(Manager.speed, 1.1f, 1.3f);
        Assert.Equal($"{Mathf.Round(Manager.distanceTravelled)} / 2000m", TextOf("Distance"));
        Assert.StartsWith("0:03.", TextOf("Clock"));
        Transform boat = Player.Find("Rower").transform;
        // The race camera keeps the boat's x, and the water has moved away from 0.
        Assert.Equal(boat.position.x, Player.Find("RaceCamera").transform.position.x);
        Assert.NotEqual(0, Player.Find("Water").transform.position.x);
    }

    [Fact]
    public void YellowDropsFillTheBoosterThatBoostsAndADropOverAPadTapsIt()
    {
        StartRace();
        while (!Manager.isBoosting) TapDrop(yellow: true);
        // A full booster sets the speed to 7 and doubles both pads' scale, and their sprites
        // change to booster ones a frame later.
        Assert.Equal(7, Manager.speed);
        Assert.Equal(new Vector3(2, 2, 1), Get<RectTransform>("FrontPad").localScale);
        Run("wait 0.1");
        Assert.StartsWith("Booster", Get<Image>("FrontPad").sprite.name);
        Run("wait 4");
        // The boost is over within about 4 s, and the pads return to unit scale.
        Assert.False(Manager.isBoosting);
        Assert.Equal(Vector3.one, Get<RectTransform>("BackPad").localScale);

        Run("wait 1");
        ItemDrop drop = Object.FindObjectOfType<ItemDrop>();
        // A drop moved over the front pad and clicked counts as a front pad tap, giving "Perfect".
        drop.transform.position = Player.Find("FrontPad").transform.position;
        Run("click " + drop.name);
        Assert.Equal("Perfect", TextOf("FeedbackFront"));

        Run("wait 200");
        TapDrop(yellow: true);
        // Long after the race, tapping a yellow drop leaves no drop on the screen.
        Assert.Empty(Object.FindObjectsOfType<ItemDrop>());
    }

    [Fact]
    public void ARedDropEmptiesTheBoosterAndStopsTheBoat()
    {
        StartRace();
        Run("wait 1", "click FrontPad");
        TapDrop(yellow: true);
        TapDrop(yellow: false);
        // A red drop empties the booster, and after a 0.1 s settle the boat's x stays the same for
        // a whole second.
        Assert.Equal(0, Manager.boosterCount);
        Transform boat = Player.Find("Rower").transform;
        Run("wait 0.1");
        float stopped = boat.position.x;
        Run("wait 1");
        Assert.Equal(stopped, boat.position.x);
    }

    [Fact]
    public void AnAIRowerReachesTheLineAtItsTimeAndSlowsAfterIt()
    {
        StartRace();
        RowerAI gold = Get<RowerAI>("RowerAI_Gold");
        // With no saved times the gold AI shows the plain name "Gold" and animates at 1.5.
        Assert.Equal(("Gold", 1.5f), (TextOf("GoldName"), Get<Animator>("RowerAI_Gold").speed));
        Run("wait 100");
        // At 100 s the gold AI's boat front is at about x 400, and two seconds later its speed has
        // eased to about 3.
        Assert.InRange(gold.frontOfBoatX, 399, 401);
        Run("wait 2");
        Assert.InRange(gold.speed, 2.9f, 3.1f);
    }

    [Fact]
    public void PauseFreezesTheRaceAndResumeGoesOn()
    {
        StartRace();
        Run("wait 1", "click FrontPad", "click Pause", "wait 0.1");
        Assert.True(Active("PauseWindow"));
        string clock = TextOf("Clock");
        float x = Player.Find("Rower").transform.position.x;
        Run("wait 1");
        // While paused, both the clock text and the boat's x stay unchanged over a second of
        // frames.
        Assert.Equal((clock, x), (TextOf("Clock"), Player.Find("Rower").transform.position.x));
        Run("click Resume", "wait 1");
        Assert.False(Active("PauseWindow"));
        Assert.NotEqual(clock, TextOf("Clock"));
        Run("click Pause", "click Restart", "wait 0.1");
        // Restart reloads the race with the time scale back at 1 and the clock at zero.
        Assert.Equal((1f, "0:00.00"), (Time.timeScale, TextOf("Clock")));
    }

    [Fact]
    public void AWholeRaceEndsInAPlacingAndASavedTime()
    {
        StartRace(100, 105, 130);
        // Rowing taps each pad at its end of the gauge for 125 s, enough to cover the full 2000 m.
        Row(125);

        Assert.False(Active("FrontPad") || Active("BackPad") || Active("StrengthGauge") || Active("BoosterBar"));
        Assert.Equal("2000 / 2000m", TextOf("Distance"));
        Assert.True(Get<Animator>("RaceCamera").GetBool("ZoomOut"));
        PlayerData saved = LocalDatabase.LoadPlayerData();
        Assert.Equal(4, saved.numberOfRaces);
        // The fourth saved time falls between the 105 s silver and the 130 s bronze, so the race
        // places third.
        Assert.InRange(saved.raceTimes[3], 105, 130);
        Assert.Equal("3rd!", TextOf("FinishText"));
        Run("click Home");
        Assert.Equal("MainMenu", Scene);
    }
}
