/*
 * Plays looping background music on its AudioSource. It listens for active scene changes and
 * starts the menu track whenever the MainMenu scene becomes active. The race track starts only
 * when something calls PlayRaceMusic. FadeOut lowers the volume frame by frame, then clears the
 * clip.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;

[RequireComponent(typeof(AudioSource))]
public class GameMusic : MonoBehaviour
{
    AudioSource _audioSource;
    AudioSource audioSource {
        get{
            if (_audioSource == null) {
                _audioSource = GetComponent<AudioSource>();
            }
            return _audioSource;
        }
    }

    public bool isMute {
        get { return audioSource.mute; }
        set { audioSource.mute = value; }
    }

    [Header("Game Music")]
    public AudioClip menuMusic;
    public AudioClip raceMusic;

    void Start()
    {
        audioSource.loop = true;

        SceneManager.activeSceneChanged += SceneManager_activeSceneChanged;
        // The event does not fire for the scene already active at Start, so the handler is called
        // once by hand with that scene.
        SceneManager_activeSceneChanged(new Scene(), SceneManager.GetActiveScene());
    }

    void SceneManager_activeSceneChanged(Scene arg0, Scene newScene)
    {
        if(newScene.name == "MainMenu")
        {
            PlayMenuMusic();
        }
    }

    public void FadeOut()
    {
        StartCoroutine(Fade());
    }

    IEnumerator Fade()
    {
        if(!audioSource)
        {
            yield break;
        }

        while(audioSource.volume > 0)
        {
            // At 0.01 per frame, the 0.3 volume restored below fades out in about 30 frames.
            audioSource.volume -= 0.01f;
            yield return null;
        }

        audioSource.clip = null;
        audioSource.volume = 0.3f;
    }

    public void PlayRaceMusic()
    {
        audioSource.clip = raceMusic;
        audioSource.Play();
    }

    void PlayMenuMusic()
    {
        if (audioSource != null)
        {
            // Restarts only when a different clip or no clip is loaded, so returning to MainMenu
            // while the menu track plays leaves it running.
            if (audioSource.clip != menuMusic || audioSource.clip == null)
            {
                audioSource.clip = menuMusic;
                audioSource.Play();
            }
        }
    }
}
