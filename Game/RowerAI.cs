using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds high scores and that sort of thing. This handles playing the rowers the way we intend for the level.
/// </summary>
public class RowerAI : Rower
{
    public string username;
    public Text usernameText;

    /// <summary>
    /// Stores the username as well as setting which times ot beat
    /// </summary>
    public void Set(string username, float raceTime)
    {
        this.username = username;
        usernameText.text = username;
        // 400 is RaceLength / DistanceMultiplyer, the finish X. A saved time of 100 s gives 4
        // units a second, which reaches X 400 in 100 s.
        speed = 400f / raceTime;
        StarterEvent();
    }

    float raceLength;
    int multiplyer;

    void StarterEvent()
    {
        // Find front of boat
        GetFrontOfBoatPosition();

        frontOfBoatTransfrom = transform.Find("FrontOfBoat");
    
        // The name suffix picks the animation speed. Any other name keeps the current speed.
        var rowerName = gameObject.name.Replace("RowerAI_", string.Empty);
        Debug.Log(gameObject.name + ": " + speed + " speed | " + username);
        SetAnimSpeed(rowerName);
        audioSource = GetComponent<AudioSource>();
        raceLength = RaceEventManager.RaceLength;
        multiplyer = RaceEventManager.DistanceMultiplyer;
    }
                                            
    void FixedUpdate()
    {
        if (isRacing) //if boat is racing
        {
            // Triggered on every physics step while racing.
            anim.SetTrigger("rowLoop"); //sets the rowing animation            
            speed = speed < 0 ? 0 : speed; //IF speed IS LESS THEN ZERO THEN SET TO ZERO
            rb2d.velocity = new Vector2(speed, 0); //add's force to the boat
            frontOfBoatX = frontOfBoatTransfrom.position.x; //updates the Front of Boat X position
            
            // Past the finish X it slows by 0.5 a second. Once speed drops below zero it is held
            // at 0, and this branch stops.
            if(frontOfBoatX >= raceLength / multiplyer && speed != 0) //IF FRONT OF BOAT X POS PASSES DISTANCE OF raceLength / multiplyer
            {
                speed -= .5f * Time.deltaTime; //DECELERATE
                anim.SetTrigger("rowLoopFinish");
            }
        }
    }

    void SetAnimSpeed(string type)
    {
        if(type == "Gold") { anim.speed = 1.5f; }
        else if (type == "Silver") {anim.speed = 1.25f;}
        else if (type == "Bronze") {anim.speed = 1f;}
    }
}
