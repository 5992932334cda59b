/*
 * Runs the player's side of the race. Front and back pad presses are graded against a strength
 * gauge to set a speed, drag wears that speed down, and distance and time build up until the fixed
 * race length is reached. Race() starts the Racing coroutine. At the finish line, RaceEnd hides
 * the controls, and four seconds later OnFinish shows the placing and saves the time. Once
 * boosterCount reaches its goal, Booster fixes the speed at boost speed and pad presses feed the
 * draining booster bar instead. Rower copies the speed field into the boat's velocity.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class RaceEventManager : MonoBehaviour
{
    [Header("Race Distance Info")]
    public const int RaceLength = 2000; //the distance a rower will need to travel to complete the race
    /// <summary>
    /// Turns rower speed into metres: at perfect speed 4, distance grows by 4 × 5 = 20 per second,
    /// so 2000 m takes 100 s.
    /// </summary>
    public const int DistanceMultiplyer = 5;
    public float distanceTravelled;
    public float speed;
    
    /// <summary>
    /// Speed lost per second while not boosting; from perfect speed 4 it reaches zero in 5 s
    /// without another stroke.
    /// </summary>
    private const float DragAmount = 0.8f;
    private float boostDeclineSpeed  = 3f;
    /// <summary>
    /// The booster bar drains at 3 per second, so holding it steady during a boost needs 3 / 0.15 =
    /// 20 presses a second.
    /// </summary>
    private float buttonMashIncrease = .15f;
    /// <summary>
    /// These are static so that RowerAutoRow reads the same thresholds.
    /// </summary>
    public static float sweetSpot = .9f;
    public static float sweetSpot_back = .1f;

    [Header("Booster Info")]
    public Image boosterFill;
    public float fillAmount;
    public float boosterCount; //the number for how big the booster bar
    const int BoosterGoal = 8; //the limit for the booster bar count to go to before activate booster mode
    public bool isBoosting; //if the player pressed back enough time that it has revealed the booster bar
    public AudioClip boostClip, buildUpClip;

    [Header("User Interactables")]
    public Button frontPad;
    public Button backPad;

    [Header("HUD")]
    public Slider strengthGauge;
    private Image sliderHandle;

    public Text feedbacktext_front;
    public Text feedbacktext_back;
    public Text distanceTraveledText;

    public GameObject raceEndScreen;

    [Header("Time Displayers")]
    public Text clock;

    [Header("Other")]
    public bool isRacing;
    bool isStroking;
    Rower _rower;

    [Header("Start of Race")]
    public StarterEvent starterEvent;

    [Header("End of Race")]
    public  GameObject endOfRaceWindow;
    public  Text finishText;
    public  Button restartButton;
    public  Button homeButton;

    private enum SpeedType
    {
        weakSpeed = 2,
        perfectSpeed = 4,
        boosterSpeed = 7
    }

    AudioSource audioSource => GetComponent<AudioSource>();
    public float raceTime { get; private set; }

    /// <summary>
    /// Found lazily through the Player tag and then cached, so its first use must come after that
    /// object exists.
    /// </summary>
    Rower rower
    {
        get
        {
            if (_rower == null)
                _rower = GameObject.FindGameObjectWithTag("Player").GetComponent<Rower>();
            return _rower;
        }
    }

    void Start()
    {
        boosterCount = 0;
        raceEndScreen.SetActive(false);
        frontPad.interactable = false;
        backPad.interactable = false;
        frontPad.onClick.AddListener(delegate { FrontPadClick(); });
        backPad.onClick.AddListener(delegate { BackPadClick(); });
        sliderHandle = strengthGauge.handleRect.GetComponent<Image>();
        feedbacktext_front.text = feedbacktext_back.text = string.Empty;
        audioSource.mute = FindObjectOfType<GameMusic>().isMute;
        endOfRaceWindow.SetActive(false);
        restartButton.onClick.AddListener(delegate {SceneManager.LoadScene("Race");});
        homeButton.onClick.AddListener(delegate {SceneManager.LoadScene("MainMenu");});
    }

    void Update()
    {
        // During a boost, BoostAnim and FinishRowLoop drive the rower's animation, so the stroking
        // flag is not pushed.
        if (!isBoosting) { rower.RowerAnimation(isStroking); }
        distanceTraveledText.text = Mathf.Round(distanceTravelled) + " / " + RaceLength + "m";
        clock.text = Convert.FloatTimeToStringTime(raceTime);

        // Clamped before the check, so the fill never passes 1 and a boost starts with at most 8
        // to drain.
        if(boosterCount > BoosterGoal) {boosterCount = BoosterGoal;}

        if (boosterCount >= BoosterGoal && !isBoosting) //if booster bar has reached limit
        {
            //activate booster period
            StartCoroutine(Booster());
        }
        boosterFill.fillAmount = boosterCount / BoosterGoal;
    }

    /// <summary>
    /// Runs on every Racing frame. The gauge falls after a front press and rises after a back
    /// press, and the handle turns green past either threshold to show a perfect moment.
    /// </summary>
    void StrengthGaugeManager()
    {
        if (isStroking)
        {
            strengthGauge.value -= Time.deltaTime;
        }
        else
        {
            strengthGauge.value += Time.deltaTime;
        }

        if (strengthGauge.value > sweetSpot)
        {
            sliderHandle.color = Color.green;
        }
        else if (strengthGauge.value < sweetSpot && strengthGauge.value > sweetSpot_back)
        {
            sliderHandle.color = Color.white;
        }
        else if (strengthGauge.value < sweetSpot_back)
        {
            sliderHandle.color = Color.green;
        }
    }

    public void Race() 
    { 
        isRacing = true;
        StartCoroutine(Racing());
    }

    IEnumerator Racing()
    {
        while (isRacing)
        {
            if (!frontPad.interactable || !backPad.interactable)
            {
                frontPad.interactable = true;
                backPad.interactable  = true;
            }

            raceTime += Time.deltaTime;
            // Uses the speed that Rower last copied into itself in FixedUpdate.
            distanceTravelled += rower.speed * DistanceMultiplyer * Time.deltaTime;

            if (speed > 0 && !isBoosting)
            {
                speed -= DragAmount * Time.deltaTime;
            }

            StrengthGaugeManager();

            // Distance is clamped to exactly 2000. RaceEnd clears isRacing before its first yield,
            // so this loop stops after the current frame.
            if(distanceTravelled >= RaceLength)
            {
                if(distanceTravelled > RaceLength) {distanceTravelled = RaceLength;}
                StartCoroutine(RaceEnd());
            }
            yield return null;
        }
    }

    /// <summary>
    /// Speed is held at 7 with drag suspended, until presses no longer keep up with the drain; a
    /// full bar of 8 with no presses lasts about 2.7 s.
    /// </summary>
    IEnumerator Booster() //this acts a period of time the player can reach "Gold Times"
    {
        isBoosting = true;
        rower.BoostAnim();
        audioSource.PlayOneShot(buildUpClip);
        audioSource.PlayOneShot( boostClip);
        speed = (int)SpeedType.boosterSpeed; //sets the speed to booster speed

        while (boosterCount > 0)
        {
            boosterCount -= boostDeclineSpeed * Time.deltaTime;
            yield return null;
        }
        rower.FinishRowLoop();
        isBoosting = false;
        boosterCount = 0;
    }

    IEnumerator RaceEnd()
    {
        isRacing = false;
        // Update keeps forwarding this flag, so the rowing animation stays on after the finish
        // unless a boost is running.
        isStroking = true;
        rower.isRacing = false;

        frontPad.gameObject.SetActive(false);
        backPad.gameObject.SetActive(false);
        strengthGauge.gameObject.SetActive(false);
        boosterFill.transform.parent.gameObject.SetActive(false);

        yield return new WaitForSeconds(4);
        OnFinish();
    }

    /// <summary>
    /// The placing compares raceTime with StarterEvent's medal times using strict comparisons, so a
    /// time equal to gold counts as 2nd. For example, with gold 95 and silver 100, a time of 97
    /// gives 2nd.
    /// </summary>
    public void OnFinish()
    {
        endOfRaceWindow.SetActive(true);

        if(starterEvent != null)
        {
            if(raceTime < starterEvent.gold) { finishText.text = "1st!"; }
            else if(raceTime < starterEvent.silver) { finishText.text = "2nd!"; }
            else if(raceTime < starterEvent.bronze) { finishText.text = "3rd!"; }
            else { finishText.text = "Finished!"; }
        }

        var data = LocalDatabase.LoadPlayerData();
        data.numberOfRaces ++;
        // Appended after every finish. StarterEvent paces the AI from the three fastest positive
        // entries.
        data.raceTimes.Add(raceTime);
        LocalDatabase.SavePlayerData(data);
    }

    /// <summary>
    /// Outside a boost, a press at or above sweetSpot sets perfect speed 4 and anything lower sets
    /// weak speed 2. During a boost it only adds to the bar.
    /// </summary>
    public void FrontPadClick()
    {
        if (!isBoosting)
        {
            isStroking = true;

            if (strengthGauge.value >= sweetSpot)
            {
                feedbacktext_front.text = "Perfect";
                speed = (int)SpeedType.perfectSpeed;
            }
            else if (strengthGauge.value < sweetSpot)
            {
                feedbacktext_front.text = "Early";
                speed = (int)SpeedType.weakSpeed;               
            }
        }
        else
        {
            boosterCount += buttonMashIncrease;
        }
    }

    /// <summary>
    /// Only a perfect back press sets speed. An early one changes just the text, and the current
    /// speed keeps decaying.
    /// </summary>
    public void BackPadClick()
    {
        if (!isBoosting)
        {
            isStroking = false;

            if (strengthGauge.value < sweetSpot_back)
            {
                speed = (int)SpeedType.perfectSpeed;
                feedbacktext_back.text = "Perfect";
            }
            else if (strengthGauge.value > sweetSpot_back)
            {
                feedbacktext_back.text = "Early";
            }
        }
        else
        {
            boosterCount += buttonMashIncrease;
        }
    }
}
