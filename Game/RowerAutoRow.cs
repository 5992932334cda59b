/*
 * Plays the race automatically inside the editor. Each frame it presses the front pad when the
 * gauge is above the sweet spot and the back pad when it is below the back threshold, and during a
 * boost it runs one mashing coroutine.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class RowerAutoRow : MonoBehaviour
{
    bool isButtonMashing;
    Rower rower;
    private RaceEventManager _raceEventManager;
    RaceEventManager raceEventManager
    {
        get
        {
            if(_raceEventManager == null)
                _raceEventManager = FindObjectOfType<RaceEventManager>();
            return _raceEventManager;
        }
    }

    void Start() 
    { 
        // In a built player the component removes itself before it caches the rower, so none of it
        // runs outside the editor.
        if (!Application.isEditor) { Destroy(this); return; } //if not in the editor then destroy
        rower = GetComponent<Rower>();
    }

    void Update()
    {
        if (rower.isRacing && !raceEventManager.isBoosting) //if not boosting
        {
            var strengthGauge = raceEventManager.strengthGauge;

            if (strengthGauge.value > RaceEventManager.sweetSpot)
            {
                raceEventManager.FrontPadClick();
            }
            else if (strengthGauge.value < RaceEventManager.sweetSpot_back)
            {
                raceEventManager.BackPadClick();
            }
        }
        else if(raceEventManager.isBoosting && !isButtonMashing)
        {
            StartCoroutine(ButtonMash());
        }
    }

    /// <summary>
    /// Presses the front pad roughly every 0.03 s, which is bounded by frame time, until the boost
    /// ends.
    /// </summary>
    IEnumerator ButtonMash() //button presses x amount of times per second (epic mashing) doesn't work well in AI boost
    {
        while (raceEventManager.isBoosting)
        {
            isButtonMashing = true;
            raceEventManager.FrontPadClick();
            yield return new WaitForSeconds(.03f);
        }
        isButtonMashing = false;
    }
}
