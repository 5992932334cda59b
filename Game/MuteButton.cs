/*
 * Toggles global mute through AudioMaster and shows muteIcon while muted. AudioMaster.Instance
 * must already exist when Start runs.
 */
using UnityEngine;
using UnityEngine.UI;

public class MuteButton : MonoBehaviour
{
    Button button;
    public GameObject muteIcon;

    void Start()
    {
        button = GetComponent<Button>(); 
        button.onClick.AddListener(SendToMasterMixer);

        SetIcon();
    }

    void SetIcon()
    {
        muteIcon.SetActive(AudioMaster.Instance.isMute);
    }

    void SendToMasterMixer()
    {
        // Reads the current state from AudioMaster rather than from the icon, so the button always
        // flips the real setting.
        bool value = !AudioMaster.Instance.isMute;
        Debug.Log("is mute? " + value);
        AudioMaster.Instance.Mute(value);
        SetIcon();
    }
}
