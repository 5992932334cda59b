/*
 * Sets up a race from saved player data. It keeps the positive saved race times, sorts them
 * fastest first, and gives the three fastest to the gold, silver and bronze AIs, using default
 * times where fewer than three exist. It then shows the medal times and counts down, and at GO it
 * starts RaceEventManager and sets every rower racing.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class StarterEvent : MonoBehaviour
{
    [Header("Sounds")]
    public AudioClip countdownClip;
    [Header("UI")]
    public Text startText;
    [Header("Medal Times")]
    public Text goldTime;
    public Text silverTime;
    public Text bronzeTime;
    [Header("Rower AIs")]
    public RowerAI goldAI;
    public RowerAI silverAI;
    public RowerAI bronzeAI;
    [Header("Rower")]
    public Rower rower;

    GameMusic gameMusic;
    public float gold,silver,bronze;
    /// <summary>
    /// Default medal times in seconds, used for any place the player's saved times cannot fill.
    /// </summary>
    float _goldTime =100, _silverTime = 110, _bronzeTime = 120;

    void Awake()
    {
        gameMusic = AudioMaster.Instance.GetComponentInChildren<GameMusic>();
        gameMusic.FadeOut();
        StartingEvent();
    }

    void StartingEvent()
    {
        Debug.Log("<b>STARTING EVENT</b>");
        startText.gameObject.SetActive(true);
        startText.text = string.Empty;
        PlayerData data = LocalDatabase.LoadPlayerData(); //Load the data
        List<float> times = new List<float>(); //records the personal times
        // Zero or negative entries are skipped, so they never become medal times.
        foreach(float f in data.raceTimes)
        {
            if(f > 0)
            {
                times.Add(f);
            }
        }
        // Fastest first, so gold is the best time.
        times.Sort();

        //Check the amount of times recorded
        if(times.Count >= 3)
        {
            // The three fastest saved times, the fastest setting gold.
            goldAI.Set(data.username + " (Gold)", times[0]);
            silverAI.Set(data.username + " (Silver)", times[1]);
            bronzeAI.Set(data.username + " (Bronze)", times[2]);

            gold = times[0];
            silver = times[1];
            bronze = times[2];
        }
        else if(times.Count == 2)
        {
            goldAI.Set(data.username + " (Gold)", times[0]);
            silverAI.Set(data.username + " (Silver)", times[1]);
            // With two saved times, only bronze falls back to a default, named without the
            // username.
            bronzeAI.Set("Bronze", _bronzeTime);

            gold = times[0];
            silver = times[1];
            bronze = _bronzeTime;
        }
        else if (times.Count == 1)
        {
            goldAI.Set(data.username + " (Gold)", times[0]);
            silverAI.Set("Silver", _silverTime);
            bronzeAI.Set("Bronze", _bronzeTime);

            gold = times[0];
            silver = _silverTime;
            bronze = _bronzeTime;
        }
        else 
        {
            // RowerAI.Set gives speed 400 / time, and the AI slows once its front passes 2000 / 5
            // = 400, so a 100 s time gives speed 4 and reaches that mark in about 100 s.
            goldAI.Set("Gold", _goldTime); 
            silverAI.Set("Silver", _silverTime);
            bronzeAI.Set("Bronze", _bronzeTime);

            gold = _goldTime;
            silver = _silverTime;
            bronze = _bronzeTime;
        }

        goldTime.text = "Gold: " + Convert.FloatTimeToStringTime(gold);
        silverTime.text = "Silver: " + Convert.FloatTimeToStringTime(silver);
        bronzeTime.text = "Bronze: " + Convert.FloatTimeToStringTime(bronze);

        StartCoroutine(CountDown());
    }

    /// <summary>
    /// After 1.5 s the loop shows nothing for count 3, then "On Your Marks", "Get set..." and
    /// "GO!!!" a second apart. The race therefore starts about 4.5 s in, and the text hides one
    /// second later.
    /// </summary>
    IEnumerator CountDown()
    {
        StarterGuy.instance.SetAnim();
        yield return new WaitForSeconds(1.5f);
        var count = 3;
        var audio = GetComponent<AudioSource>();
        audio.clip = countdownClip;
        audio.Play();

        do
        {
            switch (count)
            {
                case 2: startText.text = "On Your Marks"; break;
                case 1: startText.text = "Get set..."; break;
                case 0:
                    startText.text = "GO!!!";
                    // RaceEventManager.Race must run here so that the pads and the clock start
                    // together with the AIs.
                    FindObjectOfType<RaceEventManager>().Race();
                    gameMusic.PlayRaceMusic();
                    goldAI.isRacing = true;
                    silverAI.isRacing = true;
                    bronzeAI.isRacing = true;
                    rower.isRacing = true;
                    break;
            }
            count--;
            yield return new WaitForSeconds(1);
        } while(count >= 0);
        startText.gameObject.SetActive(false);
    }
}
