/*
 * Controls the main menu scene. Awake loads the saved player. With a save, it shows the version
 * and the upper-cased username. Without one, it shows the login screen, whose submit button
 * creates and saves a new player with no race times and then switches to the menu. The profile,
 * high score and race buttons each load their scene. The link methods open an app URI when an
 * installed-package check on Android finds that app, and the web page otherwise.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System;
using System.Collections.Generic;

public class MainMenu : MonoBehaviour
{
    static MainMenu Instance;
    /// <summary>
    /// Finds the MainMenu in the scene on first access and caches it in the static field.
    /// </summary>
    public static MainMenu instance {
        get {
            if (Instance == null) {
                Instance = FindObjectOfType<MainMenu>();
            }
            return Instance;
        }
    }

    [Header("Profile")]
    public Text usernameText;
    public Button profileButton;

    void OnUsernameSubmit()
    {
        // numberOfRaces keeps its default of 0, and the empty raceTimes list lets Profile show a
        // blank best time.
        PlayerData newUser = new PlayerData()
        {
            username = inputField.text,
            raceTimes = new List<float>()
        };

        // Saving before switching screens means the next Awake finds the file and skips login.
        LocalDatabase.SavePlayerData(newUser);

        loginScreen.SetActive(false);
        mainMenuScreen.SetActive(true);

        InitMainMenu(newUser);
    }

    void Awake()
    {
        // Requests 60 frames per second for the whole application, not just this scene.
        Application.targetFrameRate = 60;

        //file exists move behind loading screen, if not display login screen
        PlayerData playerData = LocalDatabase.LoadPlayerData();
        if (playerData != null)
        {
            //load main menu
            InitMainMenu(playerData);
        }
        else
        {
            // The submit listener is added only when no save exists, so a returning player never
            // triggers login.
            submitButton.onClick.AddListener(OnUsernameSubmit);

            loginScreen.SetActive(true);
            mainMenuScreen.SetActive(false);
        }


        profileButton.onClick.AddListener(() => {
            SceneManager.LoadScene("Profile");
        });
        highscoreButton.onClick.AddListener(() => {
            SceneManager.LoadScene("HighScore");            
        });


        raceButton.onClick.AddListener(() => {
            SceneManager.LoadScene("Race");
        });
    }

    #region MainMenu

    [Header("MainMenu")]
    public GameObject mainMenuScreen;
    public Button infoButton;
    public Button highscoreButton;
    public Button raceButton;

    #endregion

    #region Logging in

    [Header("Logging in")]
    public GameObject loginScreen;
    public InputField inputField;
    public Button submitButton;

    #endregion

    [Header("Meta")]
    public Text versionText;

    #region Outgoing Links

    void InitMainMenu(PlayerData playerData)
    {
        //Check version
        versionText.text = "Version " + Application.version;

        //Set display username 
        usernameText.text = playerData.username.ToUpper();
    }
    

    /// <summary>
    /// Walks the installed package list through Android's PackageManager via JNI and compares each
    /// packageName exactly with the given name.
    /// </summary>
    bool CheckPackageAppIsPresent(string package)
    {
        try
        {

            AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject currentActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
            AndroidJavaObject packageManager = currentActivity.Call<AndroidJavaObject>("getPackageManager");
            // Java proxies are disposed once they are no longer needed, and each packageInfo is
            // disposed whether or not it matches.
            unityPlayer.Dispose();
            currentActivity.Dispose();
            AndroidJavaObject installedAppList = packageManager.Call<AndroidJavaObject>("getInstalledPackages", 0);
            int packageCount = installedAppList.Call<int>("size");
            packageManager.Dispose();


            for (int i = 0; i < packageCount; i++)
            {
                AndroidJavaObject packageInfo = installedAppList.Call<AndroidJavaObject>("get", i);

                string packageName = packageInfo.Get<String>("packageName");
                if (packageName.CompareTo(package) == 0)
                {
                    installedAppList.Dispose();
                    packageInfo.Dispose();
                    return true;
                }
                packageInfo.Dispose();

            }
            installedAppList.Dispose();
            return false;
        }
        catch (Exception e)
        {
            Debug.LogError(e.Message);
            return false;
        }
    }

    public void OpenGalrerelWebpage()
    {
        Application.OpenURL("http://www.rowing-company.example");
    }

    public void OpenMainframeWebpage()
    {
        Application.OpenURL("http://game-studio.example");
    }

    public void OpenGalrerelFacebook()
    {
        // If the app is installed, opens its page URI; otherwise opens the browser page.
        if (CheckPackageAppIsPresent("com.facebook.katana"))
        {
            Application.OpenURL("fb://page/000000000000001");
        }
        else
        {
            Application.OpenURL("https://www.facebook.com/examplerowingcompany");

        }
    }

    public void OpenMainframeFacebook()
    {
        if (CheckPackageAppIsPresent("com.facebook.katana"))
        {
            Application.OpenURL("fb://page/000000000000002");
        }
        else
        {
            Application.OpenURL("https://www.facebook.com/examplegamestudio/");

        }
    }

    public void OpenGalrerelInstagram()
    {
        if (CheckPackageAppIsPresent("com.instagram.exclusivegram"))
        {
            Application.OpenURL("instagram://user?username=examplerowingcompany");
        }
        else
        {
            Application.OpenURL("https://www.instagram.com/examplerowingcompany");
        }

    }
    #endregion
}
