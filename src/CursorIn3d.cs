/*
 * Hides the system cursor while enabled and moves the RectTransform My to H.Input_MMcoord, with
 * both axes scaled by the canvas width and y then doubled.
 */
using UnityEngine;

public class CursorIn3d : MonoBehaviour
{
    public RectTransform MainCanvas;

    public RectTransform My;

    void OnEnable()
    {
        Cursor.visible = false;
    }

    void OnDisable()
    {
        Cursor.visible = true;
    }

    // Update is called once per frame
    void Update()
    {
        Vector2 GoPosition = H.Input_MMcoord;
        
        GoPosition.x *= MainCanvas.sizeDelta.x;
        GoPosition.y *= MainCanvas.sizeDelta.x;
        GoPosition.y *= 2.0f;
        My.anchoredPosition = GoPosition;
    }
}
