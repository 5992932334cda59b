/*
 * Sets the two row button images from the race state each frame. Outside a boost, the green arrow
 * marks the button to press next: the right one while the player's Rower reports it is rowing, and
 * the left one otherwise. During a boost, Update starts one BoostFlash coroutine. It doubles both
 * buttons' scale and swaps two booster sprites between them until the boost ends, then restores
 * the scale.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class ButtonSpriteChanger : MonoBehaviour
{
    [Header("Button Images")]
    public Image leftButton;
    public Image rightButton;

    [Header("Arrows")]
    public Sprite greenArrowSprite;
    public Sprite redArrowSprite;

    [Header("Booster")]
    public Sprite boosterGreen;
    public Sprite boosterWhite;

    Vector3 buttonScale = new Vector3(2,2,1);
    bool isFlashing;

    Rower rower;
    RaceEventManager _raceEventManager;
    RaceEventManager raceEventManager {
        get {
            if (_raceEventManager == null) {
                _raceEventManager = FindObjectOfType<RaceEventManager>();
            }
            return _raceEventManager;
        }
    }

    void Start()
    {
        rower = GameObject.FindGameObjectWithTag("Player").GetComponent<Rower>();
    }
    void Update()
    {
        if (!raceEventManager.isBoosting)
        {
            if (rower.GetIsRowing())
            {
                rightButton.sprite = greenArrowSprite;
                leftButton.sprite = redArrowSprite;
            }
            else
            {
                rightButton.sprite = redArrowSprite;
                leftButton.sprite = greenArrowSprite;
            }
        }
        else
        {
            // isFlashing stops Update from starting another flash coroutine on every boosting
            // frame.
            if (!isFlashing)
                StartCoroutine(BoostFlash());
        }
    }

    IEnumerator BoostFlash()
    {
        isFlashing = true;
        leftButton.GetComponent<RectTransform>().localScale = buttonScale;
        rightButton.GetComponent<RectTransform>().localScale = buttonScale;

        while (raceEventManager.isBoosting)
        {
            rightButton.sprite = boosterGreen;
            leftButton.sprite = boosterWhite;
            // Each half of the flash lasts 0.02 scaled seconds, so a time scale of 0 freezes it.
            yield return new WaitForSeconds(0.02f);
            rightButton.sprite = boosterWhite;
            leftButton.sprite = boosterGreen;
            yield return new WaitForSeconds(0.02f);
        }

        isFlashing = false;
        leftButton.GetComponent<RectTransform>().localScale = Vector3.one;
        rightButton.GetComponent<RectTransform>().localScale = Vector3.one;
    }

}
