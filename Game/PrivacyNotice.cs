/*
 * Shows a notice window that ExitWindow hides by deactivating its object.
 */
using UnityEngine;
using UnityEngine.UI;

public class PrivacyNotice : MonoBehaviour
{
    public Text noticeText;

    void Start ()
    {
	}
	
    public void ExitWindow()
    {
        gameObject.SetActive(false);
    }
}
