/*
 * Moves one main menu cloud. Start gives it a random sprite from MainMenuBG, a random x and a
 * speed between 2 and 6 units per second. A coroutine then slides it right each frame until it has
 * passed the screen's right edge by its own width, where it stops for good.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class MainMenuCloud : MonoBehaviour
{
    Image image;
    RectTransform rectTransform;
    float speed;

    MainMenuBG mmBG {
        get {
            return FindObjectOfType<MainMenuBG>();
        }
    }

    float getRandomX {
        get {
            // Integer bounds exclude the upper one, so on a 1080-wide screen x runs from 108 to
            // 971.
            return Random.Range(Screen.width / 10, Screen.width - Screen.width / 10);
        }
    }

    void Start()
    {
        rectTransform = GetComponent<RectTransform>();
        image = GetComponent<Image>();
        image.preserveAspect = true;
        image.sprite = SetImage();
        transform.position = new Vector2(getRandomX, transform.position.y);
        speed = Random.Range(2f, 6f);
        StartCoroutine(SetInMotion());
    }

    IEnumerator SetInMotion()
    {
        bool isInMotion = true;
        while (isInMotion)
        {
            if (transform.position.x < Screen.width + rectTransform.sizeDelta.x)
            {
                transform.Translate(Vector2.right * speed * Time.deltaTime);
            }
            else
            {
                isInMotion = false;
            }
            yield return null;
        }
    }

    Sprite SetImage()
    {
        int randomIndex = Random.Range(0, mmBG.cloudSprites.Length);
        return mmBG.cloudSprites[randomIndex];
    }
}
