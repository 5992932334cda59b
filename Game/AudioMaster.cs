/*
 * Keeps one audio object alive across scene loads and mutes or restores all sound through the
 * mixer's exposed MasterVol parameter. isMute remembers the last choice for the UI.
 */
using UnityEngine;
using UnityEngine.Audio;

[RequireComponent(typeof(AudioSource))]
public class AudioMaster : MonoBehaviour
{
    public static AudioMaster Instance;

    public AudioMixer masterMixer;
    public bool isMute { get; private set; }
    /// <summary>
    /// Mixer volumes are in decibels: 0 keeps the group at full level, and -80 is the mixer's
    /// floor, which is heard as silence.
    /// </summary>
    const float unMute = 0;
    const float mute = -80;

    void Awake()
    {
        // A copy that arrives with a later scene finds Instance already set and destroys itself,
        // so the first instance survives.
        if(Instance == null)
        {
            Instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else if (Instance != this)
        {
            Destroy(gameObject);
        }
    }

    public void Mute(bool value)
    {
        isMute = value;
        if (isMute)
        {
            masterMixer.SetFloat("MasterVol", mute);
        }
        else
        {
            masterMixer.SetFloat("MasterVol", unMute);
        }
    }
}
