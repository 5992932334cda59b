/*
 * Fills the profile screen from the local save with the username, the race count and the best
 * (lowest) race time. The exit button returns to MainMenu.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Linq;

public class Profile : MonoBehaviour
{
    [Header("Personal Info")]
    public Text usernameText;
    public Text bestTimeText;
    public Text numberOfRaces;
    public Button exitButton;

    void Start ()
    {
        exitButton.onClick.AddListener(() => {
            SceneManager.LoadScene("MainMenu");
        });

        PlayerData playerData = LocalDatabase.LoadPlayerData();
        if(playerData != null)
        {
            usernameText.text = playerData.username;
            numberOfRaces.text = playerData.numberOfRaces.ToString();
            // Min would throw on an empty list, so a player with no races gets a blank best time.
            if (playerData.raceTimes.Count > 0)
            {
                bestTimeText.text = Convert.FloatTimeToStringTime(playerData.raceTimes.Min());
            }
            else
            {
                bestTimeText.text = string.Empty;
            }
        }
        else
        {
            Debug.Log("Data is null");
        }
    }
}
