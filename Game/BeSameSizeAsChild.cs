/*
 * Every frame, in the editor as well as in play, resizes this RectTransform to match its child's
 * rect, with the width clamped and padding added.
 */
using UnityEngine;

[ExecuteInEditMode]
public class BeSameSizeAsChild : MonoBehaviour
{
    RectTransform _rectTransform;
    public RectTransform rectTransform {
        get {
            if (_rectTransform == null) {
                _rectTransform = GetComponent<RectTransform>();
            }
            return _rectTransform;
        }
    }
    
    public RectTransform child;
    public Vector2 padding;
    public float minWidth;
    public float maxWidth;

    void Update()
    {
        if (child)
        {
            // Example: a 300x50 child with min 100, max 250 and padding (20,10) gives 270x60,
            // because padding is added after the clamp.
            rectTransform.sizeDelta = new Vector2(Mathf.Clamp(child.rect.width, minWidth, maxWidth), child.rect.height) + padding;
        }
    }
}
