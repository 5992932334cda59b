/*
 * Holds a username string as a public field with no further behaviour.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class UserDetails : MonoBehaviour
{
    public string username;
}
