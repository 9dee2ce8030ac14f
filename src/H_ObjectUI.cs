/*
 * Keeps a screen-space UI object over a world Transform: each LateUpdate feeds
 * ConnectedTo.position plus Offset through H.WorldToScreenPos and writes the result to this
 * transform. When SlideByScreenSide is set, Start hides the four arrow objects and sizes a border
 * once. LateUpdate then clamps the point inside that border and shows an arrow for each side it
 * was pushed back from. When SlideByScreenSide is not set, a point with negative z is parked
 * off-screen instead.
 */
using UnityEngine;

public class H_ObjectUI : MonoBehaviour
{
    public Transform ConnectedTo;
    public Vector3 Offset;
    public bool SlideByScreenSide;
    public float SlideBorderSizePercent;
    /// <summary>
    /// Border width in pixels, taken from Screen.width alone and reused for the top and bottom
    /// edges; it is computed once in Start, so later screen-size changes keep the old margin.
    /// </summary>
    private float PercentConverted;
    public GameObject SlideArrowLeft;
    public GameObject SlideArrowRight;
    public GameObject SlideArrowTop;
    public GameObject SlideArrowDown;

    private void Start()
    {
        if (SlideByScreenSide)
        {
            SlideArrowLeft.SetActive(false);
            SlideArrowRight.SetActive(false);
            SlideArrowDown.SetActive(false);
            SlideArrowTop.SetActive(false);
            // Example: Screen.width 1920 and SlideBorderSizePercent 5 give 19.2 * 5 = 96 pixels.
            PercentConverted = ((float)Screen.width / 100) * SlideBorderSizePercent;
        }
    }

    private void LateUpdate()
    {
        if (ConnectedTo != null)
        {
            Vector3 tempscreenpos = H.WorldToScreenPos(ConnectedTo.position + Offset);
            transform.position = tempscreenpos;
            if (SlideByScreenSide)
            {
                // With negative z, the unclamped position set above stays in place and the arrows
                // keep their previous state.
                if (tempscreenpos.z >= 0)
                {
                    //  Запутанные проверки по границам экрана
                    if (tempscreenpos.x < PercentConverted)
                    {
                        tempscreenpos.x = PercentConverted;
                        SlideArrowLeft.SetActive(true);
                        SlideArrowRight.SetActive(false);
                    }
                    else if (tempscreenpos.x > Screen.width - PercentConverted)
                    {
                        tempscreenpos.x = Screen.width - PercentConverted;
                        SlideArrowRight.SetActive(true);
                        SlideArrowLeft.SetActive(false);
                    }
                    else
                    {
                        SlideArrowLeft.SetActive(false);
                        SlideArrowRight.SetActive(false);
                    }

                    // Y is checked separately from x, so near a corner a horizontal arrow and a
                    // vertical arrow can show together.
                    if (tempscreenpos.y < PercentConverted)
                    {
                        tempscreenpos.y = PercentConverted;
                        SlideArrowDown.SetActive(true);
                        SlideArrowTop.SetActive(false);
                    }
                    else if (tempscreenpos.y > Screen.height - PercentConverted)
                    {
                        tempscreenpos.y = Screen.height - PercentConverted;
                        SlideArrowTop.SetActive(true);
                        SlideArrowDown.SetActive(false);
                    }
                    else
                    {
                        SlideArrowTop.SetActive(false);
                        SlideArrowDown.SetActive(false);
                    }
                    transform.position = tempscreenpos;
                }
            }
            else
            {
                if (tempscreenpos.z < 0)
                {
                    // Moves the object far below the screen instead of deactivating it.
                    tempscreenpos = new Vector3(0, -2000, 0);
                }
                transform.position = tempscreenpos;
            }
        }
    }
}
