/*
 * Keeps a UI canvas sized to the screen and picks which camera renders it, all from Update. When
 * the Settings_TV3D toggle is on, the mouse height chooses between CameraUI and CameraUI_3D for
 * the canvas. In that mode a resize offsets the two UI cameras vertically and sets up the eye
 * cameras of H_camera.CurCamera. When the toggle is off, CameraUI is restored and centered. Static
 * fields carry the last applied screen size and the chosen camera across frames, and
 * CallFixedUpdate clears the size so the next Update redoes the layout.
 */
using UnityEngine;
using UnityEngine.UI;

public class H_UI_resizer : MonoBehaviour
{
    /// <summary>
    /// Screen size at the last layout; Update redoes the layout only when Screen.width or
    /// Screen.height differs, so zero forces it.
    /// </summary>
    public static int wasSizeX = 0, wasSizeY = 0;

    public Camera MainCamera;
    public Camera MainCameraISOMETRIC;
    public Camera CameraUI;
    public Camera CameraUI_3D;

    /// <summary>
    /// True while the canvas uses CameraUI, false while it uses CameraUI_3D; lets Update reassign
    /// the camera only when the mouse crosses the threshold.
    /// </summary>
    public static bool     DefaultCamAction = true;
    /// <summary>
    /// Makes the first TV3D frame run both threshold checks, so a camera is assigned whatever
    /// DefaultCamAction holds; it is cleared after that frame.
    /// </summary>
    public static bool     NeedReset        = true;

    /// <summary>
    /// Set in Awake; the last instance to wake is the one kept.
    /// </summary>
    public static H_UI_resizer singletone;

    void Awake() 
    {	
		singletone = this;
    }


    /// <summary>
    /// Zeroed sizes can never equal a real screen size, so the next Update repeats the whole
    /// layout; a change to Settings_UIsize alone is not noticed by the size check.
    /// </summary>
    public void CallFixedUpdate()
    {
        wasSizeX = 0; //will force resizing :)
        wasSizeY = 0; //will force resizing :)
        FixedUpdate();
    }



	void Update()
	{
        //camera selecton 
        if (H.singletone.Settings_TV3D.isOn)
        {
            //INPUT detection 
            if ((NeedReset) || (!DefaultCamAction))
            {
                // The threshold is 0.5 * height / width; at 1920x1080 that is 0.28125. The two y
                // tests are complementary, so at most one block reassigns the camera in a frame.
                if ((H.Input_MMcoord.y > 0.5f / Screen.width * Screen.height)) // Mouse is higher then half of screen 
                {
                    DefaultCamAction = true;
                    gameObject.GetComponent<Canvas>().worldCamera = CameraUI;
                }
            }

            // Runs after the block above; if that block just set DefaultCamAction, the y test here
            // fails, so the camera does not flip back in the same frame.
            if ((NeedReset) || (DefaultCamAction))
            {
                if ((H.Input_MMcoord.y <= 0.5f / Screen.width * Screen.height)) // Mouse is in the lower half of screen 
                {
                    DefaultCamAction = false;
                    gameObject.GetComponent<Canvas>().worldCamera = CameraUI_3D;
                }
            }
            NeedReset = false;
        }
        else //INPUT detection 
            if (!DefaultCamAction)
        {
            // With TV3D off, CameraUI is restored once, and the flag keeps this from repeating
            // every frame.
            DefaultCamAction = true;
            gameObject.GetComponent<Canvas>().worldCamera = CameraUI;
        }


        //screensize instant changes 
        if (H.singletone.Settings_TV3D.isOn)
        {
            if ((Screen.width != wasSizeX) || (Screen.height != wasSizeY))
            {
                wasSizeX = Screen.width; wasSizeY = Screen.height;

                if (H.singletone.Settings_TV3D.isOn)
                {
                    // The slider value shrinks the canvas width from 1000 units, and the height
                    // keeps the screen aspect, multiplying before dividing so integer math keeps
                    // precision. Example: slider 200 at 1920x1080 gives 800 and 800*1080/1920 =
                    // 450.
                    int NeedSizeX = 1000 - (int)H.singletone.Settings_UIsize.value;
                    int NeedSizeY = NeedSizeX * Screen.height / Screen.width;

                    gameObject.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, NeedSizeX);
                    gameObject.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, NeedSizeY);

                    float cameraSizeY;
                    // Orthographic size is half the visible height, so each UI camera's view is
                    // NeedSizeY tall (225 gives 450). The offsets of minus and plus NeedSizeY/4
                    // (112 for 450, by integer division) shift the two views apart by half the
                    // canvas height.
                    CameraUI_3D.orthographicSize = cameraSizeY = NeedSizeY / 2;
                    CameraUI.orthographicSize = cameraSizeY;
                    singletone.CameraUI.transform.position = new Vector3(0, -NeedSizeY / 4, -100);
                    singletone.CameraUI_3D.transform.position = new Vector3(0, NeedSizeY / 4, -100);

                    // The first eye recomputes its aspect from the full screen, and assigning
                    // aspect to itself fixes that value. The fixed value then survives shrinking
                    // the viewport to the top half, and the second eye copies the same aspect.
                    H_camera.CurCamera.FirstEyeCamera.GetComponent<Camera>().rect = new Rect(0, 0, 1, 1);
                    H_camera.CurCamera.FirstEyeCamera.GetComponent<Camera>().ResetAspect();
                    H_camera.CurCamera.FirstEyeCamera.GetComponent<Camera>().aspect = H_camera.CurCamera.FirstEyeCamera.GetComponent<Camera>().aspect;
                    H_camera.CurCamera.FirstEyeCamera.GetComponent<Camera>().rect = new Rect(0, 0.5f, 1, 0.5f);
                    H_camera.CurCamera.SecondEyeCamera.GetComponent<Camera>().aspect = H_camera.CurCamera.FirstEyeCamera.GetComponent<Camera>().aspect;
               }
               else
                {
                    int NeedSizeX = 1000 - (int)H.singletone.Settings_UIsize.value;
                    int NeedSizeY = NeedSizeX * Screen.height / Screen.width;

                    gameObject.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, NeedSizeX * 0.7f);
                    gameObject.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, NeedSizeY * 2 * 0.7f);

                    float cameraSizeY;
                    CameraUI_3D.orthographicSize = cameraSizeY = NeedSizeY * 0.7f;
                    CameraUI.orthographicSize = cameraSizeY;
                    singletone.CameraUI.transform.position = new Vector3(-NeedSizeX / 2 * 0.7f, 0, -100);
                    singletone.CameraUI_3D.transform.position = new Vector3(NeedSizeX / 2 * 0.7f, 0, -100);
                }


            }
        }
        else
        {
            if ((Screen.width != wasSizeX) || (Screen.height != wasSizeY))
            {
                wasSizeX = Screen.width; wasSizeY = Screen.height;

                // Same sizing as the TV3D path, with CameraUI centered at the origin; CameraUI_3D
                // only gets its orthographic size here.
                int NeedSizeX = 1000 - (int)H.singletone.Settings_UIsize.value;
                int NeedSizeY = NeedSizeX * Screen.height / Screen.width;

                gameObject.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, NeedSizeX);
                gameObject.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, NeedSizeY);

                float cameraSizeY;
                CameraUI_3D.orthographicSize = cameraSizeY = NeedSizeY / 2;
                CameraUI.orthographicSize = cameraSizeY;
                singletone.CameraUI.transform.position = new Vector3(0, 0, -100);
            }
        }

	}


    void FixedUpdate()
    {


    }


}
