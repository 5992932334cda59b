/*
 * Follows the player-tagged target with a fixed offset. Triggers the Animator's ZoomOut when the
 * race manager's distance comes within nearEndDistance of the race length.
 */
using UnityEngine;

using Random = UnityEngine.Random;

public class RaceCamera : MonoBehaviour 
{
	public Transform target;
	public Vector3 offset = new Vector3(0,0,-10);

    public int nearEndDistance = 300;

    RaceEventManager _raceEventManager;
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
    public float distanceTravelled {
        get { return raceEventManager.distanceTravelled; }
    }

    public float raceLength {
        get { return RaceEventManager.RaceLength; }
    }

    Animator anim;

	void Start()
	{
        anim = GetComponent<Animator>();
        if (!target)
        {
            target = GameObject.FindGameObjectWithTag("Player").transform;
        }
	}

    void Update()
    {
        // Following stops once the camera passes a fifth of the race length, for example x 400 in
        // a 2000-long race, and the camera stays where it was.
        if (transform.position.x <= raceLength / 5)
        {
            transform.position = target.position + offset;
        }

        // From this point on, the trigger is set again every frame.
        if (distanceTravelled >= raceLength - nearEndDistance)
        {
            Animate();
        }

    }

    void Animate()
    {
        anim.SetTrigger("ZoomOut");
    }
}
