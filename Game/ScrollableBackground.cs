/*
 * Scrolls a sprite background so it appears to repeat behind the race. It follows either the
 * rower's front-of-boat position or the camera, and moves only while the rower's speed is
 * positive.
 */
using UnityEngine;

//should be put onto a background prefab with a spriteRender

public class ScrollableBackground : MonoBehaviour
{    
    public float length;
    [Tooltip("How fast the background will move in comparrison to the rowers speed"), Range(0.1f,1.5f)]public float speed;
    Rower rower;
    RaceCamera cam;

    [Header("Variables")]
    public bool followRower;
    public float targetX;
    public float newPosX;
    public float newCalculatedX;

    float distance = 3;

    void Start() 
    { 
        rower = GameObject.FindGameObjectWithTag("Player").GetComponent<Rower>();
        cam = FindObjectOfType<RaceCamera>();
        // A texture 1024 pixels wide gives a length of 20.48.
        length = GetComponent<SpriteRenderer>().sprite.texture.width / 100f * 2; //stores the SpriteRenderers width
    }

    void Update()
    {
        if(rower.speed > 0)
        {
            if(followRower)
            {
                targetX = rower.frontOfBoatX;
                // Repeat wraps the scaled position into the range from 0 up to length. For
                // example, with length 20, speed 0.5 and targetX 50, newPosX is 5 and x = 50 −
                // 6.67 − 5 = 38.33.
                newPosX = Mathf.Repeat(targetX * speed, length);
                newCalculatedX = targetX - length / distance;
                transform.position = new Vector2(newCalculatedX, transform.position.y) + Vector2.left * newPosX;
            }
            else
            {
                targetX = cam.transform.position.x;
                newPosX = Mathf.Repeat(targetX * speed, length);
                newCalculatedX = targetX - length / distance;
                transform.position = new Vector2(newCalculatedX, transform.position.y) + Vector2.left * newPosX;
            }
        }
    }
}
