/*
 * Gives lazy access to the scene's StarterGuy, found once and cached, and triggers its countdown
 * animation.
 */
using UnityEngine;

public class StarterGuy : MonoBehaviour
{
    private static StarterGuy Instance;
    public static StarterGuy instance
    {
        get
        {
            if(Instance == null)
            {
                Instance = FindObjectOfType<StarterGuy>();
            }
            return Instance;
        }
    }

    public void SetAnim()
    {
        GetComponent<Animator>().SetTrigger("Countdown");
    }
}
