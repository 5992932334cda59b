/*
 * Runs one falling collectible on the race screen. While the player is racing and no boost is
 * active, it falls at a random speed and spins. When it drops below the screen, or whenever racing
 * stops or a boost starts, SetComponents re-rolls its colour and parks it above the top edge.
 * Tapping a yellow drop adds to the race manager's booster count, and tapping a red one clears it.
 * The drop then respawns, and the tap is passed on to any row pad underneath.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

using Random = UnityEngine.Random;
using System.Collections.Generic;

public class ItemDrop : MonoBehaviour
{
    /// <summary>
    /// Shared by every ItemDrop. It counts yellow spawns made during active racing, and each drop's
    /// Start resets it to zero.
    /// </summary>
    static int yellowCounter;
    const int yellowGoal = 56;
    
    const float percentOfBeingYellow = 0.7f;
    float speed;
    const float maxSpeed = 500;
    const float minSpeed = 400;

    public bool isBad;

    [Header("Sprites")]
    public Sprite yellow;
    public Sprite red;

    Image image;
    RectTransform rectTransform;

    [Header("Audio")]
    Button button;
    AudioSource audioSource;
    public AudioClip pop;
    public AudioClip wrong;

    Rower _rower;
    RaceEventManager _raceEventManager;

    float rotation = 100;

    float getRandomX
    {
        get {
            // Keeps spawns inside the middle 80% of the screen, so on a 1000-wide screen x falls
            // between 100 and 900.
            return Random.Range(Screen.width * .1f, Screen.width - Screen.width * .1f);
        }
    }

    Rower rower {
        get {
            if (_rower == null) {
                _rower = GameObject.FindGameObjectWithTag("Player").GetComponent<Rower>();
            }
            return _rower;
        }
    }

    RaceEventManager raceEventManager
    {
        get {
            if (_raceEventManager == null)
            {
                _raceEventManager = FindObjectOfType<RaceEventManager>();
            }
            return _raceEventManager;
        }
    }

    void Start()
    {
        button = GetComponent<Button>();
        button.onClick.AddListener(Clicked);

        image = transform.Find("Image").GetComponent<Image>();
        audioSource = GetComponent<AudioSource>();

        rectTransform = GetComponent<RectTransform>();

        SetComponents();

        yellowCounter = 0;
    }

    void Update()
    {
        if (rower.isRacing && !raceEventManager.isBoosting) {
            // The drop falls until its pivot is one full height below the screen bottom, then
            // respawns.
            if (rectTransform.position.y > 0 - rectTransform.rect.height)
            {
                rectTransform.Translate(Vector3.down * speed * Time.deltaTime);
                image.transform.Rotate(new Vector3(0, 0, rotation) * Time.deltaTime);
            }
            else
            {
                SetComponents();
            }
        } else {
            // Re-rolling on every idle frame keeps the drop parked above the screen until racing
            // resumes.
            SetComponents();
        }
    }

    void SetComponents()
    {
        image.enabled = true;
        float random = Random.Range(0f, 1f);
        // Values from 0.7 up are red, so about 30% of spawns are red and 70% are yellow.
        isBad = random >= percentOfBeingYellow;
        if (isBad)
        {
            image.sprite = red;
        }
        else
        {
            image.sprite = yellow;
            if (rower.isRacing && !raceEventManager.isBoosting)
            {
                yellowCounter++;
            }
        }
        rectTransform.position = new Vector2(getRandomX, Screen.height + rectTransform.rect.height);
        // Speed is in units per second along local down.
        speed = Random.Range(minSpeed, maxSpeed);
    }

    void Clicked()
    {
        image.enabled = false;
        if (isBad)
        {
            // A red tap empties the boost and stops the rower, which follows the manager's speed.
            raceEventManager.boosterCount = 0;
            raceEventManager.speed = 0;
            audioSource.PlayOneShot(wrong);
        }
        else
        {
            raceEventManager.boosterCount++;
            audioSource.PlayOneShot(pop);
            // The check counts spawns, not taps: once 56 yellow drops have spawned during racing,
            // the next yellow tap destroys every drop, this one included.
            if (yellowCounter >= yellowGoal)
            {
                DestroyBottles();
            }
        }
        SetComponents();

        // Passes the same tap on to a front or back pad lying under the pointer, so catching a
        // drop over a pad still counts as a pad press.
        IsOverRowButton();
    }

    void IsOverRowButton()
    {
        PointerEventData pointerEventData = new PointerEventData(EventSystem.current);
        pointerEventData.position = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
        List<RaycastResult> raycastResults = new List<RaycastResult>();
        // RaycastAll returns every UI object under the pointer, not only the topmost one, so a pad
        // covered by the drop is still found.
        EventSystem.current.RaycastAll(pointerEventData, raycastResults);

        Button backPad = raceEventManager.backPad;
        Button frontPad = raceEventManager.frontPad;

        foreach (RaycastResult result in raycastResults)
        {
            Button b = result.gameObject.GetComponent<Button>();
            if (b != null)
            {
                if (b == frontPad)
                {
                    raceEventManager.FrontPadClick();
                }
                else if (b == backPad)
                {
                    raceEventManager.BackPadClick();
                }
            }
        }
    }

    void DestroyBottles()
    {
        ItemDrop[] allBottles = FindObjectsOfType<ItemDrop>();
        foreach (ItemDrop bottle in allBottles)
        {
            Debug.Log("Destroyed " + bottle.name);
            Destroy(bottle.gameObject);
        }
    }
    
}
