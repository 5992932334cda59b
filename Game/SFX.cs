/*
 * Plays a click sound from its AudioSource for each listed button, once Start has subscribed them.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

[RequireComponent(typeof(AudioSource))]
public class SFX : MonoBehaviour
{
    AudioSource audioSource;
    public AudioClip buttonClick;

    public List<Button> buttonsInScene = new List<Button>();

	void Start ()
    {
        audioSource = GetComponent<AudioSource>();

        foreach (Button button in buttonsInScene)
        {
            // Casting to object makes this a plain reference test that bypasses Unity's overloaded
            // equality.
            if ((object)button == null)
                continue;

            button.onClick.AddListener(PlayButtonSound);
        }
	}

    public void PlayButtonSound()
    {
        audioSource.volume = 1;
        audioSource.PlayOneShot(buttonClick);
        // The source rests at half volume between clicks.
        audioSource.volume = 0.5f;
    }
}
