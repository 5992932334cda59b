/*
 * Holds the cloud sprites that each MainMenuCloud picks from at random.
 */
using UnityEngine;

public class MainMenuBG : MonoBehaviour
{
    [Header("Sprites")]
    public Sprite[] cloudSprites;
}
