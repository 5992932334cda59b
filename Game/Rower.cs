using UnityEngine;

/// <summary>
/// The player's boat: each physics step it copies RaceEventManager.speed into its velocity.
/// </summary>
[RequireComponent(typeof(Animator))]
[RequireComponent(typeof(Rigidbody2D))]
[RequireComponent(typeof(BoxCollider2D))]
[RequireComponent(typeof(AudioSource))]
public class Rower : MonoBehaviour
{
    protected Animator anim;
    protected Rigidbody2D rb2d;
    public bool isRacing;
    protected AudioSource audioSource;

    protected Transform frontOfBoatTransfrom { get; set; }
    public float frontOfBoatX {get; protected set;}
    public float speed;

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

    void Awake()
    {
        rb2d = GetComponent<Rigidbody2D>();
        anim = GetComponent<Animator>();
        audioSource = GetComponent<AudioSource>();

        GetFrontOfBoatPosition();
    }
    /// <summary>
    /// Sets the collider to 5.85 wide, puts the "FrontOfBoat" child half that (2.925) ahead, then
    /// shifts the boat so the front starts at world X 0 at unit scale.
    /// </summary>
    protected void GetFrontOfBoatPosition()
    {
        BoxCollider2D  boxCollider     = GetComponent<BoxCollider2D>();
        boxCollider.size = new Vector2(5.85f,0.2f);
        float colliderXScale = boxCollider.size.x;
        frontOfBoatTransfrom = transform.Find("FrontOfBoat");                                               //Gets the front of boat transform
        frontOfBoatTransfrom.localPosition = new Vector2(colliderXScale / 2, 0);                            //Centers the rower into the middle of the boat
        frontOfBoatX = frontOfBoatTransfrom.position.x;                                                     //Gets the position of... The Front of Boat
        transform.position = new Vector2(transform.position.x - frontOfBoatX, transform.position.y); //Find out distance between the rowers X world position and the frotOfBoat and Add by that figure
        // Read again because the boat has just moved.
        frontOfBoatX = frontOfBoatTransfrom.position.x;
    }

    void FixedUpdate()
    {
        if(isRacing)
        {       
            // A negative copy is zeroed for one step before the manager's speed is copied again.
            if(speed < 0)
            {
                speed = 0;
            }
            else
            {
                speed = raceEventManager.speed;
            }

            rb2d.velocity = new Vector2(speed, 0); //add's force to the boat
            // ScrollableBackground follows this value.
            frontOfBoatX = frontOfBoatTransfrom.position.x; //updates the Front of Boat X position
        }
    }

    public void RowerAnimation(bool isRowing) { anim.SetBool("isRowing", isRowing); }

    public void BoostAnim()
    {
        anim.SetTrigger("rowLoop");
        anim.speed = 2;
    }

    public void FinishRowLoop()
    {
        anim.speed = 1;
        anim.SetTrigger("rowLoopFinish");
    }

    public bool GetIsRowing() { return anim.GetBool("isRowing"); }
}
