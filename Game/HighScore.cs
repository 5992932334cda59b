/*
 * Builds the high score list from the local save. Start loads PlayerData and sorts its race times
 * ascending so the fastest comes first. It then instantiates one entry under content for each
 * time, showing the username and the formatted time. Any exception, including a null result when
 * no save file exists, is logged and leaves the list as built so far. GetAvatar is a separate
 * coroutine that downloads an image and shows it on a given Image.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using System;

public class HighScore : MonoBehaviour
{
    public RectTransform content;
    public GameObject entryPrefab;

    public List<GameObject> entries = new List<GameObject>();

    void Awake()
    {
    }

    void Start()
    {
        try
        {
            PlayerData data = LocalDatabase.LoadPlayerData();
            data.raceTimes.Sort();
            foreach (float time in data.raceTimes)
            {
                GameObject entry = Instantiate(entryPrefab, content);
                entries.Add(entry);
                entry.GetComponent<UserDetails>().username = data.username;
                entry.GetComponentInChildren<Text>().text = data.username + "  " + Convert.FloatTimeToStringTime(time);
            }
        }
        catch(Exception e)
        {
            Debug.LogError(e);
        }
    }

    public IEnumerator GetAvatar(string url, Image userImage)
    {
        WWW www = new WWW(url);
        yield return www;

        if (string.IsNullOrEmpty(www.error))
        {
            userImage.sprite = Sprite.Create(www.texture,new Rect(0,0, www.texture.width, www.texture.height), new Vector2(0.5f, 0.5f));
        }
        else
        {
            Debug.LogError(www.error);
        }
        www.Dispose();
    }

    public void MainMenu()
    {
        SceneManager.LoadScene("MainMenu");
    }
}
