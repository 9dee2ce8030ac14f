/*
 * Drives a camera rig from several input sources. Awake wraps the camera in a new holder object.
 * The pan values set the holder's position and the rotation values set its orientation, while the
 * camera itself moves only along its local z by the zoom distance, plus small hand-held and shake
 * offsets. Each LateUpdate gathers input into PaningX/Y/Z, Rot_X/Rot_Z and Zoom, applies optional
 * limits, eases the results into the smoothed copies and writes them to the holder and camera. The
 * static CurCamera marks the active instance; ChangeCamera switches it and calls ResetStereo3D,
 * which builds or removes two child eye cameras, and ShakeOnce/ShakeRegular feed the CamShk value
 * that LateUpdate turns into jitter.
 */
using UnityEngine;

public class H_camera : MonoBehaviour
{
    /// <summary>
    /// Only an instance with this set can become CurCamera in Awake; every other instance disables
    /// itself until ChangeCamera activates it.
    /// </summary>
    public bool InitialCamera = false;
    /// <summary>
    /// When true, LateUpdate skips pan, rotate and zoom input, but limits, smoothing, shake, follow
    /// targets and transform writes still run.
    /// </summary>
    public bool LockCameraControl = false;
    /// <summary>
    /// Read and replaced by the static helpers; ResetStereo3D clones this camera's GameObject to
    /// build the eyes.
    /// </summary>
    public static H_camera CurCamera;
    /// <summary>
    /// Created in Awake and made the camera's parent; LateUpdate reaches it as transform.parent.
    /// </summary>
    GameObject CamHolder;
    public bool Smooth_Camera_Paning = false;
    /// <summary>
    /// Used only when Smooth_Camera_Paning is on and this is above zero: the fraction of the
    /// remaining gap the inertial stage closes per second, so 5 at 0.02 s per frame closes 10% of
    /// it.
    /// </summary>
    public float Smooth_Paning_Accel;
    public bool Smooth_Camera_Rotation = false;
    public bool InHand_Mode = false;
    /// <summary>
    /// Half-width of the random range for each hand-held axis, so 0.25 gives targets in [-0.25,
    /// 0.25].
    /// </summary>
    public float InHand_Amplituda = 0.25F;
    public bool Pan_2D = false;
    /// <summary>
    /// While set and Pan_As_Align_Active is true, the pan target is reset each frame to this
    /// object's position plus Pan_align_offset before any input is read.
    /// </summary>
    public Transform Pan_As_Align_To_Object = null;
    /// <summary>
    /// Edge scrolling clears this, so the camera stops tracking the align object once the cursor
    /// scrolls away.
    /// </summary>
    public bool Pan_As_Align_Active = true;
    public Vector3 Pan_align_offset = new Vector3(0, 0, 0);
    public bool Pan_By_LMB_or_Finger = false;
    public bool Pan_By_RMB_or_TwoFingers = false;
    public bool Pan_By_Moving = false;
    public bool Pan_By_Gamepad_Arrows = false;
    public bool Pan_By_Gamepad_LStick = false;
    public bool Pan_By_Gamepad_RStick = false;
    public bool Pan_By_Keyboard = false;
    public bool Pan_By_CursorOnEdge = false;
    public float Pan_Speed = 15F;
    public bool Pan_Limit = false;
    /// <summary>
    /// x is the lower and y the upper bound passed to H.Limit for PaningX; the Y and Z pairs work
    /// the same way.
    /// </summary>
    public Vector2 Pan_Limit_X_min_max;
    public Vector2 Pan_Limit_Y_min_max;
    public Vector2 Pan_Limit_Z_min_max;
    /// <summary>
    /// When set and active, Rot_X and Rot_Z are recomputed every frame so the holder faces this
    /// object.
    /// </summary>
    public Transform Rot_As_Fallow_object = null;
    public bool Rot_As_Fallow_Active = true;
    public bool Rot_Limited_X = false;
    /// <summary>
    /// Center angle in degrees for the pitch limit; Rot_Limit_X_value is the allowed deviation on
    /// either side of it.
    /// </summary>
    public float Rot_Limit_X_direction;
    public float Rot_Limit_X_value;
    public bool Rot_Limited_Z = false;
    public float Rot_Limit_Z_direction = 0.0F;
    public float Rot_Limit_Z_value;

    public bool Rot_By_MouseMove = false;
    /// <summary>
    /// Also sets cursor state: activating a camera with this set locks and hides the cursor.
    /// </summary>
    public bool Rot_By_MouseMove_lock_cursor;
    public bool Rot_By_LMB_or_Finger = false;
    public bool Rot_By_RMB_or_TwoFingers;
    public bool Rot_By_Gamepad_Arrows = false;
    public bool Rot_By_Gamepad_LStick = false;
    public bool Rot_By_Gamepad_RStick;
    public bool Rot_By_Keyboard;
    public float Rot_Speed = 200.0F;
    /// <summary>
    /// Makes pan speed grow with zoom distance; see TransitionXY in LateUpdate.
    /// </summary>
    public bool AffectZoomOnPanongSpeed;

    public bool Zoom_By_Keyboard;
    public bool Zoom_By_Doubletap_or_Click;
    /// <summary>
    /// Read only when Zoom_By_Keyboard is on; Settings_InvZoom swaps which key moves closer.
    /// </summary>
    public KeyCode ZoomIn_key;
    public KeyCode ZoomOut_key;
    public bool Zoom_Gamepad_Arrows = false;
    public bool Zoom_Gamepad_Left_Stick = false;
    public bool Zoom_Gamepad_Right_Stick;
    /// <summary>
    /// Requested distance of the camera behind its holder; LateUpdate bounds it to
    /// Zoom_min..Zoom_max and eases Zoom_targ toward it.
    /// </summary>
    public float Zoom;
    public float Zoom_speed = 2.0F;
    public float Zoom_max = 10.0F;
    public float Zoom_min;
    /// <summary>
    /// Requested field of view; linearFOV and targFOV are the two smoothing stages, and only
    /// targFOV reaches the Camera.
    /// </summary>
    public float FOV = 40.0F;
    public float FOV_change_speed = 1.0F;
    public float linearFOV = 40.0F;
    public float targFOV = 40.0F;
    /// <summary>
    /// Passed to H.FlowUnscaled as the pair (n, n + 1) for FOV; the Pan and Rot values below are
    /// used the same way for position/zoom and rotation.
    /// </summary>
    public int FOV_change_smooh_min0 = 1;
    public int SmoothPowerPanMin0 = 1;
    public int SmoothPowerRotMin0 = 1;
    /// <summary>
    /// Shake floor applied every frame regardless of CamShk; at zero the camera shakes only after
    /// CamShk is raised.
    /// </summary>
    public float RegularCameraShakingPower = 0.0F;
    public float MaximalShakingAccumulation = 80.0F;
    public float ShakingFalloffSpeed = 50.0F;
    public float ShakingAmplitude = 5.0F;
    public float ShakingFrequencyMin = 0.025F;
    public float ShakingFrequencyMax = 0.3F;

    /// <summary>
    /// Raw pan target written by input; the _adv fields are the inertial stage and the _targ fields
    /// are the smoothed values actually written to the holder.
    /// </summary>
    public float PaningX = 0.0F;
    public float PaningY = 0.0F;
    public float PaningZ = 0.0F;
    public float PaningX_adv = 0.0F;
    public float PaningY_adv = 0.0F;
    public float PaningZ_adv = 0.0F;

    /// <summary>
    /// Rot_X is pitch (Euler x) and Rot_Z is yaw (Euler y); Rot_Y is roll (Euler z) and is never
    /// smoothed.
    /// </summary>
    public float Rot_X = 0.0F;
    public float Rot_Z = 0.0F;
    public float Rot_Y = 0.0F;

    /// <summary>
    /// When true, the gyro attitude overrides rotation, and together with Accelerometr_movement,
    /// detected steps pan the camera.
    /// </summary>
    bool Rotation_as_VR = false;
    bool Accelerometr_movement = false;
    /// <summary>
    /// rotFix and initial are combined with the gyro attitude when Rotation_as_VR is on.
    /// </summary>
    Quaternion rotFix = new Quaternion(0, 0, .7071f, 0);
    Vector3 initial = new Vector3(90, 180, 0);
    float Accelerometr_movement_speed = 1.0F;
    /// <summary>
    /// Step detector state: waitUp says whether the next counted crossing must be upward; WALK is
    /// the walking speed, which fades to zero between steps.
    /// </summary>
    bool waitUp = true;
    float WALK = 0;
    float LastPeakPositive = 0;
    float LastPeakNegative = 0;
    /// <summary>
    /// Latest user acceleration reordered as x, z, y, so Dir[2] holds the device y component used
    /// for step detection.
    /// </summary>
    public float[] Dir = new float[3];
    /// <summary>
    /// Seconds left before accelerometer walking may pan; it counts down only while that mode runs.
    /// </summary>
    float LockGyro = 3;

    /// <summary>
    /// Eye cameras created by ResetStereo3D as children of this camera; null while stereo has never
    /// been built or after it is torn down.
    /// </summary>
    public GameObject FirstEyeCamera;
    public GameObject SecondEyeCamera;

    /// <summary>
    /// Set from outside this class; each acts like a held movement key but ignores the camera
    /// sensitivity setting.
    /// </summary>
    public bool RemoteForward = false;
    public bool RemoteBack = false;
    public bool RemoteLeft = false;
    public bool RemoteRight = false;

    /// <summary>
    /// Places the eyes symmetrically: first at -EyeDst and second at +EyeDst on local x with y
    /// zeroed, yawed by AddDepth in opposite directions. For example, EyeDst 0.03 and AddDepth 1
    /// give x -0.03 with yaw +1, and x +0.03 with yaw -1. Local z is kept, and each eye is skipped
    /// if null.
    /// </summary>
    public void Set3Dsettings()
    {
        if (FirstEyeCamera != null)
        {
            Vector3 loc = FirstEyeCamera.transform.localPosition;
            loc.x = -H.singletone.Settings_EyeDst.value;
            loc.y = 0.0F;
            FirstEyeCamera.transform.localPosition = loc;
            FirstEyeCamera.transform.localRotation = Quaternion.Euler(0, H.singletone.Settings_AddDepth.value, 0);
        }
        if (SecondEyeCamera != null)
        {
            Vector3 loc = SecondEyeCamera.transform.localPosition;
            loc.x = H.singletone.Settings_EyeDst.value;
            loc.y = 0.0F;
            SecondEyeCamera.transform.localPosition = loc;
            SecondEyeCamera.transform.localRotation = Quaternion.Euler(0, -H.singletone.Settings_AddDepth.value, 0);
        }
    }

    public void ResetStereo3D()
    {
        // With TV3D on, both UI cameras stay active and the eyes are built if absent; otherwise
        // the single camera is restored and any eyes are destroyed. Both paths call the UI
        // resizer's CallFixedUpdate and end with Set3Dsettings.
        if (H.singletone.Settings_TV3D.isOn)
        {
            H.singletone.transform.position = Vector3.zero;
            H_UI_resizer.singletone.CameraUI.gameObject.SetActive(true);
            H_UI_resizer.singletone.CameraUI_3D.gameObject.SetActive(true);

            if (H.singletone.Settings_TV3D.isOn)
            {
                // Halves the vertical scale of the H singleton's transform while stereo output is
                // on.
                H.singletone.transform.localScale = new Vector3(1f, 0.5f, 1f);
            }
            else
            { H.singletone.transform.localScale = new Vector3(1f, 1f, 1f); }

            // Enables the gyro only when VR rotation is requested; if the device leaves it
            // disabled, VR rotation is switched off so LateUpdate does not read its attitude.
            Input.gyro.enabled = Rotation_as_VR;
            if (!Input.gyro.enabled && Rotation_as_VR)
            {
                Rotation_as_VR = false;
            }

            // Accelerometer walking turns off pan smoothing, and VR rotation turns off hand-held
            // motion and rotation smoothing, so device motion reaches the view without lag.
            if (Accelerometr_movement)
            {
                Smooth_Camera_Paning = false;
            }

            if (Rotation_as_VR)
            {
                H_camera.CurCamera.InHand_Mode = false;
                H_camera.CurCamera.Smooth_Camera_Rotation = false;
            }

            // The second eye's presence marks a built rig, so eyes are created once per camera;
            // later calls with stereo still on just reapply offsets through Set3Dsettings.
            if (SecondEyeCamera == null)
            {
                // Instantiating runs the copy's Awake, which creates a fresh holder, parents the
                // copy under it and disables the copy's script and Camera, since either CurCamera
                // is already set or the copy is not initial. The lines below undo that and strip
                // the copy's children.
                SecondEyeCamera = Instantiate<GameObject>(H_camera.CurCamera.gameObject);
                for (int i = 0; i < SecondEyeCamera.transform.childCount; i++)
                {
                    Destroy(SecondEyeCamera.transform.GetChild(i).gameObject);
                }
                // This holder came from the copy's Awake; it is kept so it can be destroyed once
                // the eye is reparented under the live camera.
                GameObject secondEyeHolder = SecondEyeCamera.transform.parent.gameObject;
                SecondEyeCamera.transform.parent = H_camera.CurCamera.transform;
                SecondEyeCamera.GetComponent<Camera>().enabled = true;
                // Top/bottom layout puts the second eye in the lower half and the first in the
                // upper half; otherwise first is left and second is right, with aspect recomputed
                // from the new rect.
                if (H.singletone.Settings_TV3D.isOn)
                {
                    SecondEyeCamera.GetComponent<Camera>().aspect = SecondEyeCamera.GetComponent<Camera>().aspect;
                    SecondEyeCamera.GetComponent<Camera>().rect = new Rect(0.0F, 0.0F, 1.0F, 0.5F);
                }
                else
                {
                    SecondEyeCamera.GetComponent<Camera>().rect = new Rect(0.5F, 0.0F, 0.5F, 1.0F);
                    SecondEyeCamera.GetComponent<Camera>().ResetAspect();
                }

                // The eye sits at the live camera's origin, shifted +EyeDst on x, with matching
                // scale so it renders the same view offset sideways.
                Vector3 loc = SecondEyeCamera.transform.localPosition;
                loc.x = H.singletone.Settings_EyeDst.value;
                loc.y = 0;
                loc.z = 0;
                SecondEyeCamera.transform.localPosition = loc;
                SecondEyeCamera.transform.localRotation = Quaternion.Euler(0, -H.singletone.Settings_AddDepth.value, 0);
                SecondEyeCamera.transform.localScale = CurCamera.transform.localScale;
                // Removing the copied H_camera stops the eye running its own LateUpdate and input,
                // and removing the AudioListener leaves a single listener in the rig;
                // DestroyImmediate removes both within this frame.
                DestroyImmediate(SecondEyeCamera.GetComponent<H_camera>());
                DestroyImmediate(SecondEyeCamera.GetComponent<AudioListener>());
                DestroyImmediate(secondEyeHolder);

                FirstEyeCamera = Instantiate<GameObject>(H_camera.CurCamera.gameObject);
                for (int i = 0; i < FirstEyeCamera.transform.childCount; i++)
                {
                    Destroy(FirstEyeCamera.transform.GetChild(i).gameObject);
                }

                GameObject firstEyeHolder = FirstEyeCamera.transform.parent.gameObject;
                FirstEyeCamera.transform.parent = H_camera.CurCamera.transform;
                FirstEyeCamera.GetComponent<Camera>().enabled = true;
                if (H.singletone.Settings_TV3D.isOn)
                {
                    FirstEyeCamera.GetComponent<Camera>().aspect = FirstEyeCamera.GetComponent<Camera>().aspect;
                    FirstEyeCamera.GetComponent<Camera>().rect = new Rect(0.0F, 0.5F, 1.0F, 0.5F);
                }
                else
                {
                    FirstEyeCamera.GetComponent<Camera>().rect = new Rect(0.0F, 0.0F, 0.5F, 1.0F);
                    FirstEyeCamera.GetComponent<Camera>().ResetAspect();
                }

                loc = FirstEyeCamera.transform.localPosition;
                loc.x = -H.singletone.Settings_EyeDst.value;
                loc.y = 0;
                loc.z = 0;
                FirstEyeCamera.transform.localPosition = loc;
                FirstEyeCamera.transform.localRotation = Quaternion.Euler(0, H.singletone.Settings_AddDepth.value, 0);
                FirstEyeCamera.transform.localScale = CurCamera.transform.localScale;
                DestroyImmediate(FirstEyeCamera.GetComponent<H_camera>());
                DestroyImmediate(FirstEyeCamera.GetComponent<AudioListener>());
                DestroyImmediate(firstEyeHolder);

                // The eyes take over the main camera's culling mask; the main camera then renders
                // nothing and is disabled, so only the two eye views reach the screen.
                SecondEyeCamera.GetComponent<Camera>().cullingMask = FirstEyeCamera.GetComponent<Camera>().cullingMask = CurCamera.GetComponent<Camera>().cullingMask;
                CurCamera.GetComponent<Camera>().cullingMask = 0;
                CurCamera.GetComponent<Camera>().enabled = false;

                // Eyes clear depth only, keeping the colour already drawn.
                FirstEyeCamera.GetComponent<Camera>().clearFlags = CameraClearFlags.Depth;
                SecondEyeCamera.GetComponent<Camera>().clearFlags = CameraClearFlags.Depth;
            }
            H_UI_resizer.singletone.GetComponent<H_UI_resizer>().CallFixedUpdate();
        }
        else
        {
            H.singletone.transform.position = Vector3.zero;
            H.singletone.transform.localScale = new Vector3(1f, 1f, 1f);

            H_UI_resizer.singletone.CameraUI.gameObject.SetActive(true);
            H_UI_resizer.singletone.CameraUI_3D.gameObject.SetActive(false);
            // The main camera's mask was zeroed when the eyes were built, so it is copied back
            // from the second eye before the eyes are destroyed.
            if (SecondEyeCamera != null)
            {
                CurCamera.GetComponent<Camera>().cullingMask = SecondEyeCamera.GetComponent<Camera>().cullingMask;
            }
            CurCamera.GetComponent<Camera>().enabled = true;
            if (SecondEyeCamera != null)
            {
                DestroyImmediate(SecondEyeCamera);
            }
            if (FirstEyeCamera != null)
            {
                DestroyImmediate(FirstEyeCamera);
            }

            H_UI_resizer.singletone.GetComponent<H_UI_resizer>().CallFixedUpdate();
        }
        // Runs on both paths; after DestroyImmediate, Unity's null check treats the eyes as null,
        // so nothing is moved.
        Set3Dsettings();
    }

    /// <summary>
    /// Switches CurCamera to the GameObject named CameraName. The old camera's script, Camera, eyes
    /// and AudioListener are disabled first, so if no object with that name and a Camera is found,
    /// no camera is left active.
    /// </summary>
    public static void ChangeCamera(string CameraName)
    {
        if (CurCamera != null)
        {
            CurCamera.enabled = false;
            if (CurCamera.FirstEyeCamera != null)
            {
                CurCamera.FirstEyeCamera.GetComponent<Camera>().enabled = false;
                CurCamera.SecondEyeCamera.GetComponent<Camera>().enabled = false;

            }
            CurCamera.GetComponent<Camera>().enabled = false;
            if (CurCamera.GetComponent<AudioListener>() != null)
            {
                CurCamera.GetComponent<AudioListener>().enabled = false;
            }
        }

        GameObject Cam = GameObject.Find(CameraName);
        if ((Cam != null) && (Cam.GetComponent<Camera>() != null))
        {
            CurCamera = Cam.GetComponent<H_camera>();
            // Image effects follow the global settings: Antialiasing only when H.Antialias is 5,
            // TiltShift when H.DOF is 1, DepthOfField when H.DOF is 2.
            if (CurCamera.GetComponent<UnityStandardAssets.ImageEffects.Antialiasing>() != null)
            {
                CurCamera.GetComponent<UnityStandardAssets.ImageEffects.Antialiasing>().enabled = H.Antialias == 5;
            }
            if (CurCamera.GetComponent<UnityStandardAssets.ImageEffects.TiltShift>() != null)
            {
                CurCamera.GetComponent<UnityStandardAssets.ImageEffects.TiltShift>().enabled = H.DOF == 1;
            }
            if (CurCamera.GetComponent<UnityStandardAssets.ImageEffects.DepthOfField>() != null)
            {
                CurCamera.GetComponent<UnityStandardAssets.ImageEffects.DepthOfField>().enabled = H.DOF == 2;
            }
            else if (CurCamera.GetComponent<UnityStandardAssets.ImageEffects.TiltShift>() != null)
            {
                // A camera without DepthOfField uses TiltShift for both DOF levels, so DOF 2 on
                // such a camera turns TiltShift on.
                CurCamera.GetComponent<UnityStandardAssets.ImageEffects.TiltShift>().enabled = H.DOF == 1 || H.DOF == 2;
            }
            CurCamera.enabled = true;
            // On a camera with eyes, the eyes render and the main Camera stays off; otherwise the
            // main Camera renders.
            if (CurCamera.FirstEyeCamera != null)
            {
                CurCamera.FirstEyeCamera.GetComponent<Camera>().enabled = true;
                CurCamera.SecondEyeCamera.GetComponent<Camera>().enabled = true;
                CurCamera.GetComponent<Camera>().enabled = false;

            }
            else
            {
                CurCamera.GetComponent<Camera>().enabled = true;
            }
            if (CurCamera.GetComponent<AudioListener>() != null)
            {
                CurCamera.GetComponent<AudioListener>().enabled = true;
            }

            // Cursor follows the new camera: locked and hidden for mouse-look, otherwise shown,
            // and confined to the window only when that setting is on.
            if (CurCamera.Rot_By_MouseMove_lock_cursor)
            {
                Cursor.lockState = CursorLockMode.Locked;
                H.Hide_Cursor();
            }
            else
            {
                H.Show_Cursor();
                if (H.singletone.Settings_LockCursorInWindow.isOn)
                {
                    Cursor.lockState = CursorLockMode.Confined;
                }
                else
                {
                    Cursor.lockState = CursorLockMode.None;
                }
            }

            // CustomAxis makes transparent objects sort along the camera's transparencySortAxis.
            Cam.GetComponent<Camera>().transparencySortMode = TransparencySortMode.CustomAxis;
            Camera.SetupCurrent(Cam.GetComponent<Camera>());

            // Rebuilds or removes eyes for the new camera according to the current TV3D setting.
            Cam.GetComponent<H_camera>().ResetStereo3D();
        }
    }

    /// <summary>
    /// Same switch as the name overload but taking the Camera directly; a null link only disables
    /// the old camera and leaves CurCamera unchanged.
    /// </summary>
    public static void ChangeCamera(Camera CameraLink)
    {
        if (CurCamera != null)
        {
            CurCamera.enabled = false;
            if (CurCamera.FirstEyeCamera != null)
            {
                CurCamera.FirstEyeCamera.GetComponent<Camera>().enabled = false;
                CurCamera.SecondEyeCamera.GetComponent<Camera>().enabled = false;

            }
            CurCamera.GetComponent<Camera>().enabled = false;
            if (CurCamera.GetComponent<AudioListener>() != null)
            {
                CurCamera.GetComponent<AudioListener>().enabled = false;
            }
        }

        if ((CameraLink != null))
        {
            CurCamera = CameraLink.GetComponent<H_camera>();
            if (CurCamera.GetComponent<UnityStandardAssets.ImageEffects.Antialiasing>() != null)
            {
                CurCamera.GetComponent<UnityStandardAssets.ImageEffects.Antialiasing>().enabled = H.Antialias == 5;
            }
            if (CurCamera.GetComponent<UnityStandardAssets.ImageEffects.TiltShift>() != null)
            {
                CurCamera.GetComponent<UnityStandardAssets.ImageEffects.TiltShift>().enabled = H.DOF == 1;
            }
            // There is no TiltShift fallback here, so with DOF 2 on a camera lacking DepthOfField,
            // TiltShift stays off.
            if (CurCamera.GetComponent<UnityStandardAssets.ImageEffects.DepthOfField>() != null)
            {
                CurCamera.GetComponent<UnityStandardAssets.ImageEffects.DepthOfField>().enabled = H.DOF == 2;
            }
            CurCamera.enabled = true;
            if (CurCamera.FirstEyeCamera != null)
            {
                CurCamera.FirstEyeCamera.GetComponent<Camera>().enabled = true;
                CurCamera.SecondEyeCamera.GetComponent<Camera>().enabled = true;
                CurCamera.GetComponent<Camera>().enabled = false;

            }
            else
            {
                CurCamera.GetComponent<Camera>().enabled = true;
            }
            if (CurCamera.GetComponent<AudioListener>() != null)
            {
                CurCamera.GetComponent<AudioListener>().enabled = true;
            }

            if (CurCamera.Rot_By_MouseMove_lock_cursor)
            {
                Cursor.lockState = CursorLockMode.Locked;
                H.Hide_Cursor();
            }
            else
            {
                H.Show_Cursor();
                if (H.singletone.Settings_LockCursorInWindow.isOn)
                {
                    Cursor.lockState = CursorLockMode.Confined;
                }
                else
                {
                    Cursor.lockState = CursorLockMode.None;
                }
            }


            CameraLink.transparencySortMode = TransparencySortMode.CustomAxis;
            Camera.SetupCurrent(CameraLink);

            CameraLink.GetComponent<H_camera>().ResetStereo3D();
        }
    }

    /// <summary>
    /// Adds to the accumulated shake, so repeated calls stack. LateUpdate caps the sum at
    /// MaximalShakingAccumulation and drains it at ShakingFalloffSpeed per second; for example, 30
    /// with the default falloff of 50 fades out in 0.6 s.
    /// </summary>
    public static void ShakeOnce(float powerDefault30)
    {
        CurCamera.CamShk += powerDefault30;
    }
    /// <summary>
    /// Raises CurCamera's shake to at least powerDefault20 without adding, so calling it every
    /// frame holds a steady level: CamShk 35 stays 35, while 10 becomes 20.
    /// </summary>
    public static void ShakeRegular(float powerDefault20)
    {
        if (CurCamera.CamShk < powerDefault20)
        {
            CurCamera.CamShk = powerDefault20;
        }
    }
    /// <summary>
    /// Smoothed zoom that actually sets the camera's local z.
    /// </summary>
    public float Zoom_targ;


    public float PaningX_targ;
    public float PaningY_targ;
    public float PaningZ_targ;

    /// <summary>
    /// Seconds until hand-held mode picks new random offsets.
    /// </summary>
    float InHandTimer = 0;
    float TARGposOfsX = 0;
    float TARGposOfsY = 0;
    float TARGposOfsZ = 0;

    /// <summary>
    /// Current hand-held offset. Its frame-to-frame change is applied to the camera position, and
    /// posOfsZ is also added directly into the zoom z.
    /// </summary>
    float posOfsX = 0;
    float posOfsY = 0;
    float posOfsZ = 0;

    /// <summary>
    /// CamShk is the accumulated shake power; CamShkCnt counts down to the next random shake rate,
    /// which is kept in the rand*keep fields.
    /// </summary>
    float CamShk = 0;
    float CamShkCnt = 0;
    float randYkeep = 0;
    float randXkeep = 0;
    float randZkeep = 0;
    /// <summary>
    /// Accumulated shake rotation; only its change each frame is added to the camera, so the camera
    /// returns to rest as the offset relaxes.
    /// </summary>
    float YrotOfs = 0;
    float XrotOfs = 0;
    float ZrotOfs = 0;

    /// <summary>
    /// Smoothed pitch and yaw written to the holder; they equal Rot_X/Rot_Z when rotation smoothing
    /// is off.
    /// </summary>
    float Targ_Rot_X = 0.0F;
    public float Targ_Rot_Z = 0.0F;
    float Targ_Rot_Y = 0.0F;
    void Awake()
    {
        Camera[] ListC;
        // Clears eventMask on every Camera in the scene, inactive ones included, so none of them
        // sends OnMouse events.
        ListC = (Camera[])FindObjectsOfType(typeof(Camera), true);
        foreach (Camera C in ListC)
        {
            C.eventMask = 0;
        }
        // Starts both FOV stages at FOV, so no FOV animation plays on the first frames.
        linearFOV = targFOV = FOV;

        if (InitialCamera)
        {
            CamHolder = new GameObject("H_camera_holder_INITIAL");
        }
        else
        {
            CamHolder = new GameObject("H_camera_holder");
        }
        // The holder is placed Zoom units ahead of the camera, and LateUpdate later puts the
        // camera at local z -Zoom, so the camera stays where it was placed; Zoom 5 puts the holder
        // 5 units in front.
        CamHolder.transform.position = transform.position + transform.forward * Zoom;
        CamHolder.transform.rotation = transform.rotation;
        // The holder takes over the camera's former parent, so the rig stays in the same
        // hierarchy.
        if (transform.parent != null)
        {
            CamHolder.transform.parent = transform.parent;
        }


        transform.parent = CamHolder.transform;
        transform.localPosition = Vector3.zero;
        transform.localRotation = Quaternion.Euler(0, 0, 0);

        // Pan and rotation start from the holder: world space when it has no parent, parent space
        // otherwise. LateUpdate writes back in the same space, and Rot_Z takes the Euler y angle
        // while Rot_Y takes z.
        if (CamHolder.transform.parent == null)
        {
            Targ_Rot_X = Rot_X = CamHolder.transform.rotation.eulerAngles.x;
            Targ_Rot_Z = Rot_Z = CamHolder.transform.rotation.eulerAngles.y;
            Rot_Y = CamHolder.transform.rotation.eulerAngles.z;
            PaningY_adv = PaningY_targ = PaningY = CamHolder.transform.position.y;
            PaningX_adv = PaningX_targ = PaningX = CamHolder.transform.position.x;
            PaningZ_adv = PaningZ_targ = PaningZ = CamHolder.transform.position.z;
        }
        else
        {
            Targ_Rot_X = Rot_X = CamHolder.transform.localRotation.eulerAngles.x;
            Targ_Rot_Z = Rot_Z = CamHolder.transform.localRotation.eulerAngles.y;
            Rot_Y = CamHolder.transform.localRotation.eulerAngles.z;
            PaningY_adv = PaningY_targ = PaningY = CamHolder.transform.localPosition.y;
            PaningX_adv = PaningX_targ = PaningX = CamHolder.transform.localPosition.x;
            PaningZ_adv = PaningZ_targ = PaningZ = CamHolder.transform.localPosition.z;
        }
        Zoom_targ = Zoom;

        //Camera Disable
        if (!InitialCamera)
        {
            // Non-initial cameras start with their script, AudioListener and Camera disabled until
            // ChangeCamera enables them.
            this.enabled = false;
            if (GetComponent<AudioListener>() != null) { GetComponent<AudioListener>().enabled = false; }
            GetComponent<Camera>().enabled = false;
        }
        else
        {
            // The first initial camera to wake becomes CurCamera and sets up the cursor, the
            // current camera and stereo; a later initial camera disables itself.
            if (CurCamera == null)
            {
                CurCamera = this;
                GetComponent<Camera>().transparencySortMode = TransparencySortMode.CustomAxis;
                if (CurCamera.Rot_By_MouseMove_lock_cursor)
                {
                    H.Hide_Cursor();
                    Cursor.lockState = CursorLockMode.Locked;
                }
                else
                {
                    H.Show_Cursor();
                    if (H.singletone.Settings_LockCursorInWindow.isOn)
                    {
                        Cursor.lockState = CursorLockMode.Confined;
                    }
                    else
                    {
                        Cursor.lockState = CursorLockMode.None;
                    }
                }
                Camera.SetupCurrent(GetComponent<Camera>());
                ResetStereo3D();
            }
            else
            {
                this.enabled = false;
                if (GetComponent<AudioListener>() != null) { GetComponent<AudioListener>().enabled = false; }
                GetComponent<Camera>().enabled = false;
            }
        }
    }
    /// <summary>
    /// Order each frame: hand-held offset, shake, FOV, pan input, pan limits and smoothing, holder
    /// position, then follow, VR and rotation input, rotation limits and smoothing, holder
    /// rotation, and finally zoom. Time-based steps use unscaledDeltaTime, so they keep running
    /// when the time scale is zero.
    /// </summary>
    void LateUpdate()
    {
        // Every 0.2 to 0.7 s a new random target within ±InHand_Amplituda is drawn for each axis.
        if (InHand_Mode)
        {
            InHandTimer -= Time.unscaledDeltaTime;
            if (InHandTimer < 0)
            {
                InHandTimer = Random.Range(0.2F, 0.7F);
                TARGposOfsX = Random.Range(-InHand_Amplituda, InHand_Amplituda);
                TARGposOfsY = Random.Range(-InHand_Amplituda, InHand_Amplituda);
                TARGposOfsZ = Random.Range(-InHand_Amplituda, InHand_Amplituda);
            }

            // Only this frame's change of the offset is applied, so the position tracks the offset
            // without it piling up; the z change is overwritten by the zoom step, which adds
            // posOfsZ directly.
            float memX = posOfsX;
            float memY = posOfsY;
            float memZ = posOfsZ;
            H.FlowUnscaled(ref posOfsX, TARGposOfsX, 99, 100);
            H.FlowUnscaled(ref posOfsY, TARGposOfsY, 99, 100);
            H.FlowUnscaled(ref posOfsZ, TARGposOfsZ, 99, 100);
            memX -= posOfsX;
            memY -= posOfsY;
            memZ -= posOfsZ;

            transform.localPosition += new Vector3(memX, memY, memZ);
        }

        float memOfsX = XrotOfs;
        float memOfsY = YrotOfs;
        float memOfsZ = ZrotOfs;

        // Effective shake power is the larger of CamShk and RegularCameraShakingPower.
        float ShkPWR = CamShk;
        if (RegularCameraShakingPower > ShkPWR)
        {
            ShkPWR = RegularCameraShakingPower;
        }

        if (ShkPWR > 0)
        {
            // CamShk is capped, then drained at ShakingFalloffSpeed per second, stopping at zero.
            if (CamShk > MaximalShakingAccumulation)
            {
                CamShk = MaximalShakingAccumulation;
            }

            if (CamShk > 0)
            {
                CamShk -= ShakingFalloffSpeed * (Time.unscaledDeltaTime);
                if (CamShk < 0)
                {
                    CamShk = 0;
                }
            }
            // The rate timer runs at 8 units per second, so a new interval drawn from 0.025 to 0.3
            // lasts about 3 to 37 ms.
            CamShkCnt -= 8 * (Time.unscaledDeltaTime);
            if (CamShkCnt < 0)
            {
                CamShkCnt = Random.Range(ShakingFrequencyMin, ShakingFrequencyMax);
                // Each axis gets a rate up to ShakingAmplitude × power × 0.3 degrees per second;
                // with the default amplitude of 5 and power 30, that is up to ±45.
                randYkeep = Random.Range(-ShakingAmplitude, ShakingAmplitude) * ShkPWR * .3F;
                randXkeep = Random.Range(-ShakingAmplitude, ShakingAmplitude) * ShkPWR * .3F;
                randZkeep = Random.Range(-ShakingAmplitude, ShakingAmplitude) * ShkPWR * .3F;
            }

            // While either pause flag is set, no new shake is added, though the existing offset
            // still relaxes.
            if (!USER_UI.singletone.PauseON.activeSelf && !H.Pause)
            {
                XrotOfs += randXkeep * (Time.unscaledDeltaTime);
                YrotOfs += randYkeep * (Time.unscaledDeltaTime);
                ZrotOfs += randZkeep * (Time.unscaledDeltaTime);
            }
        }
        // Every frame the rotation offsets are pulled back toward zero through H.FlowUnscaled,
        // whether or not shaking is active.
        H.FlowUnscaled(ref XrotOfs, 0.0F, 4, 5);
        H.FlowUnscaled(ref YrotOfs, 0.0F, 4, 5);
        H.FlowUnscaled(ref ZrotOfs, 0.0F, 4, 5);

        memOfsX -= XrotOfs;
        memOfsY -= YrotOfs;
        memOfsZ -= ZrotOfs;

        // Shake also nudges the position by 1% of the rotation change, with the yaw change on x
        // and the pitch change on y.
        transform.localPosition += new Vector3(memOfsY * 0.01F, memOfsX * 0.01F, memOfsZ * 0.01F);
        Vector3 camRot = transform.localRotation.eulerAngles;
        transform.localRotation = Quaternion.Euler(camRot.x + memOfsX, (camRot.y + memOfsY), camRot.z + memOfsZ);

        // H.Fade moves linearFOV toward FOV at FOV_change_speed, then targFOV flows toward
        // linearFOV; the Camera uses targFOV.
        H.Fade(ref linearFOV, FOV, FOV_change_speed);
        H.FlowUnscaled(ref targFOV, linearFOV, FOV_change_smooh_min0, FOV_change_smooh_min0 + 1);
        GetComponent<Camera>().fieldOfView = targFOV;

        // ResetStereo3D builds the eyes whenever TV3D is on, and here they receive the same FOV.
        if (H.singletone.Settings_TV3D.isOn)
        {
            FirstEyeCamera.GetComponent<Camera>().fieldOfView = SecondEyeCamera.GetComponent<Camera>().fieldOfView = targFOV;
        }

        // Pan speed factor is 1 normally, or scales linearly with zoom from 0.2 at Zoom 0 to 2 at
        // Zoom_max; with Zoom_max 10 and Zoom 5 it is 1.1.
        float TransitionXY = 1F;
        if (AffectZoomOnPanongSpeed)
        {
            TransitionXY = 1.8F / Zoom_max * Zoom + .2F;
        }

        if (!LockCameraControl)
        {

            // The negated sine and cosine of yaw in degrees rotate screen deltas into world X/Z.
            // At yaw 0 (cS 0, cC -1), a drag of +0.01 in x with Pan_Speed 15, sensitivity 1 and
            // factor 1 changes PaningX by -0.15 and leaves PaningZ alone.
            float cS = -H.GRADsin(Rot_Z);
            float cC = -H.GRADcos(Rot_Z);

            // Alignment resets the pan target before input, so input in the same frame only adds
            // on top for that frame.
            if ((Pan_As_Align_To_Object != null) && Pan_As_Align_Active)
            {
                PaningX = Pan_As_Align_To_Object.position.x + Pan_align_offset.x;
                PaningY = Pan_As_Align_To_Object.position.y + Pan_align_offset.y;
                PaningZ = Pan_As_Align_To_Object.position.z + Pan_align_offset.z;
            }

            // Drag panning with the first pointer requires it to move alone, with no second
            // pointer, and not over the GUI; in 2D mode the delta goes straight to X and Y.
            if ((Pan_By_LMB_or_Finger) && (H.Input_Moving[0] && !H.Input_Moving[1]) && !H.Input_OverGui)
            {
                if (Pan_2D)
                {
                    PaningX -= H.Input_Frame_delta[0].x * Pan_Speed * H.singletone.Settings_CamSens.value * TransitionXY;
                    PaningY -= H.Input_Frame_delta[0].y * Pan_Speed * H.singletone.Settings_CamSens.value * TransitionXY;
                }
                else
                {
                    PaningX += (H.Input_Frame_delta[0].y * (Pan_Speed * H.singletone.Settings_CamSens.value) * cS +
                                H.Input_Frame_delta[0].x * (Pan_Speed * H.singletone.Settings_CamSens.value) * cC) * TransitionXY;
                    PaningZ -= (H.Input_Frame_delta[0].x * (Pan_Speed * H.singletone.Settings_CamSens.value) * cS -
                                H.Input_Frame_delta[0].y * (Pan_Speed * H.singletone.Settings_CamSens.value) * cC) * TransitionXY;
                }
            }
            // Input_coord[0].x is compared against 0 and 1, and y against height/width, so y is
            // measured in screen widths: 1920×1080 puts the top edge at 0.5625. A band from 0.01
            // outside to 0.002 inside each edge triggers a fixed step of 0.007.
            if (Pan_By_CursorOnEdge && H.singletone.Settings_EdgeMove.isOn)
            {
                float X_s = 0;
                float Y_s = 0;
                float AspectRatio = (1F / Screen.width * Screen.height);
                if (H.Input_coord[0].y > -0.01F && H.Input_coord[0].y < 0.002f)
                {
                    Y_s = -7E-3F;
                }
                if (H.Input_coord[0].y < AspectRatio + 0.01F && H.Input_coord[0].y > AspectRatio - 0.002f)
                {
                    Y_s = 7E-3F;
                }
                if (H.Input_coord[0].x > -0.01F && H.Input_coord[0].x < 0.002F)
                {
                    X_s = -7E-3F;
                }
                if (H.Input_coord[0].x < 1F + 0.01F && H.Input_coord[0].x > 1F - 0.002F)
                {
                    X_s = 7E-3F;
                }
                // Any edge scroll turns off alignment to the align object.
                if ((X_s != 0) || (Y_s != 0))
                {
                    if (Pan_As_Align_Active)
                    {
                        Pan_As_Align_Active = false;
                    }
                }
                // Diagonal steps are scaled by 0.75 on both axes, so a corner step is 0.75 × √2 ≈
                // 1.06 times a straight one.
                if ((X_s != 0) && (Y_s != 0))
                {
                    Y_s *= 0.75F;
                    X_s *= 0.75F;
                }
                // Signs are the reverse of drag panning: at yaw 0 with Pan_Speed 15, sensitivity 1
                // and factor 1, the right edge adds 0.105 to PaningX.
                if (Pan_2D)
                {
                    PaningX += X_s * Pan_Speed * H.singletone.Settings_CamSens.value*TransitionXY;
                    PaningY += Y_s * Pan_Speed * H.singletone.Settings_CamSens.value*TransitionXY;
                }
                else
                {
                    PaningX -= (Y_s * (Pan_Speed * H.singletone.Settings_CamSens.value) * cS +
                                X_s * (Pan_Speed * H.singletone.Settings_CamSens.value) * cC) * TransitionXY;
                    PaningZ += (X_s * (Pan_Speed * H.singletone.Settings_CamSens.value) * cS -
                                Y_s * (Pan_Speed * H.singletone.Settings_CamSens.value) * cC) * TransitionXY;
                }
            }
            // The second pointer (right button or two fingers) pans whenever it moves, without the
            // GUI check.
            if ((Pan_By_RMB_or_TwoFingers) && (H.Input_Moving[1]))
            {
                if (Pan_2D)
                {
                    PaningX -= H.Input_Frame_delta[1].x * Pan_Speed * H.singletone.Settings_CamSens.value * TransitionXY;
                    PaningY -= H.Input_Frame_delta[1].y * Pan_Speed * H.singletone.Settings_CamSens.value * TransitionXY;
                }
                else
                {
                    PaningX += (H.Input_Frame_delta[1].y * (Pan_Speed * H.singletone.Settings_CamSens.value) * cS +
                                H.Input_Frame_delta[1].x * (Pan_Speed * H.singletone.Settings_CamSens.value) * cC) * TransitionXY;
                    PaningZ -= (H.Input_Frame_delta[1].x * (Pan_Speed * H.singletone.Settings_CamSens.value) * cS -
                                H.Input_Frame_delta[1].y * (Pan_Speed * H.singletone.Settings_CamSens.value) * cC) * TransitionXY;
                }
            }
            // Pans with raw mouse motion while the first button is up, scaled by
            // Input_DivMultiplayer and 20 as in mouse-look.
            if (Pan_By_Moving && !H.Input_Down[0])
            {
                float dx = Input.GetAxis("Mouse X") * H.Input_DivMultiplayer * (20f) * TransitionXY;
                float dy = Input.GetAxis("Mouse Y") * H.Input_DivMultiplayer * (20f) * TransitionXY;
                if (Pan_2D)
                {
                    PaningX -= dx * Pan_Speed * H.singletone.Settings_CamSens.value;
                    PaningY -= dy * Pan_Speed * H.singletone.Settings_CamSens.value;
                }
                else
                {
                    PaningX += (dy * (Pan_Speed * H.singletone.Settings_CamSens.value) * cS + dx * (Pan_Speed * H.singletone.Settings_CamSens.value) * cC);
                    PaningZ -= (dx * (Pan_Speed * H.singletone.Settings_CamSens.value) * cS - dy * (Pan_Speed * H.singletone.Settings_CamSens.value) * cC);
                }
            }
            // Skipped while any of the three TerraCustomName objects is active. Key_Map 0 and 1
            // set the Y step to +/-0.02 and keys 2 and 3 set the X step to -/+0.02, per frame
            // rather than per second; when both keys of a pair are held, the later check wins.
            if (!USER_UI.singletone.TerraCustomName[0].gameObject.activeSelf && !USER_UI.singletone.TerraCustomName[1].gameObject.activeSelf && !USER_UI.singletone.TerraCustomName[2].gameObject.activeSelf && Pan_By_Keyboard)
            {
                float X_s = 0;
                float Y_s = 0;
                if (Input.GetKey((KeyCode)H.singletone.Key_Map[0])) { Y_s = 0.02F * TransitionXY; }
                if (Input.GetKey((KeyCode)H.singletone.Key_Map[1])) { Y_s = -0.02F * TransitionXY; }
                if (Input.GetKey((KeyCode)H.singletone.Key_Map[2])) { X_s = -0.02F * TransitionXY; }
                if (Input.GetKey((KeyCode)H.singletone.Key_Map[3])) { X_s = 0.02F * TransitionXY; }
                if ((X_s != 0) && (Y_s != 0))
                {
                    Y_s *= 0.75F;
                    X_s *= 0.75F;
                }

                if (Pan_2D)
                {
                    PaningX += X_s * Pan_Speed * H.singletone.Settings_CamSens.value;
                    PaningY += Y_s * Pan_Speed * H.singletone.Settings_CamSens.value;
                }
                else
                {
                    PaningX -= (Y_s * (Pan_Speed * H.singletone.Settings_CamSens.value) * cS + X_s * (Pan_Speed * H.singletone.Settings_CamSens.value) * cC);
                    PaningZ += (X_s * (Pan_Speed * H.singletone.Settings_CamSens.value) * cS - Y_s * (Pan_Speed * H.singletone.Settings_CamSens.value) * cC);
                }
            }
            // Remote flags pan the same way as the keyboard, but without the sensitivity setting.
            float X_2 = 0;
            float Y_2 = 0;
            if (RemoteForward) { Y_2 = 0.02F; }
            if (RemoteBack) { Y_2 = -0.02F; }
            if (RemoteLeft) { X_2 = -0.02F; }
            if (RemoteRight) { X_2 = 0.02F; }
            if ((X_2 != 0) && (Y_2 != 0))
            {
                Y_2 *= 0.75F;
                X_2 *= 0.75F;
            }
            if (Pan_2D)
            {
                PaningX += X_2 * Pan_Speed * TransitionXY;
                PaningY += Y_2 * Pan_Speed * TransitionXY;
            }
            else
            {
                PaningX -= (Y_2 * Pan_Speed * cS + X_2 * Pan_Speed * cC)  * TransitionXY;
                PaningZ += (X_2 * Pan_Speed * cS - Y_2 * Pan_Speed * cC)  * TransitionXY;
            }


            // Each time Dir[2] rises past +0.085 while waiting for up, or falls past -0.085 while
            // waiting for down, a step is counted and waitUp flips.
            if (Rotation_as_VR && Accelerometr_movement)
            {
                Vector3 temp = Input.gyro.userAcceleration;
                float Stpr = 0.085F;
                Dir[0] = temp.x;
                Dir[1] = temp.z;
                Dir[2] = temp.y;

                // Peaks are tracked only while WALK is zero, and each new extreme in one direction
                // resets the other.
                if (WALK == 0)
                {
                    if (LastPeakNegative > Dir[1])
                    {
                        LastPeakNegative = Dir[1];
                        LastPeakPositive = 0;
                    }

                    if (LastPeakPositive < Dir[1])
                    {
                        LastPeakPositive = Dir[1];
                        LastPeakNegative = 0;
                    }
                }
                if ((waitUp && Dir[2] > Stpr) || (!waitUp && Dir[2] < -Stpr))
                {
                    if (WALK == 0)
                    {
                        WALK = Accelerometr_movement_speed;
                        LastPeakNegative = 0;
                        LastPeakPositive = 0;
                    }
                    else
                    if (WALK > 0)
                    {
                        WALK = Accelerometr_movement_speed;
                    }

                    // A step stronger than 2.2 × 0.085 ≈ 0.187 sets WALK to 2.5 times the normal
                    // speed.
                    if (WALK == Accelerometr_movement_speed)
                    {
                        if (Dir[2] > Stpr * 2.2F || Dir[2] < -Stpr * 2.2F)
                        {
                            WALK = Accelerometr_movement_speed * 2.5F;
                        }
                    }
                    waitUp = !waitUp;
                }
                // H.Fade pulls WALK toward zero every frame, with a second, faster fade when
                // |Dir[2]| is under 0.6 × 0.085 = 0.051.
                H.Fade(ref WALK, 0, Accelerometr_movement_speed * 1.5F);
                if (Mathf.Abs(Dir[2]) < Stpr * 0.6F)
                {
                    H.Fade(ref WALK, 0, Accelerometr_movement_speed * 1.9F);
                }
                // Walking pans forward along the yaw only after LockGyro has run out, so gyro
                // readings from the first seconds do not move the camera.
                if (LockGyro <= 0)
                {
                    PaningX -= (WALK * (Pan_Speed * H.singletone.Settings_CamSens.value) * cS + 0 * (Pan_Speed * H.singletone.Settings_CamSens.value) * cC) * 0.004f;
                    PaningZ += (0 * (Pan_Speed * H.singletone.Settings_CamSens.value) * cS - WALK * (Pan_Speed * H.singletone.Settings_CamSens.value) * cC) * 0.004f;
                }
                else
                {
                    LockGyro -= Time.unscaledDeltaTime;
                }
            }
        }
        // Bounds apply to the raw target after all input, so every smoothing stage heads toward a
        // bounded value.
        if (Pan_Limit)
        {
            H.Limit(ref PaningX, Pan_Limit_X_min_max.x, Pan_Limit_X_min_max.y);
            H.Limit(ref PaningY, Pan_Limit_Y_min_max.x, Pan_Limit_Y_min_max.y);
            H.Limit(ref PaningZ, Pan_Limit_Z_min_max.x, Pan_Limit_Z_min_max.y);
        }
        // With Smooth_Paning_Accel above zero, the _adv stage moves by gap × dt × accel, capped at
        // the full gap so it cannot overshoot; _targ then flows toward _adv, and each flow is
        // applied twice per frame.
        if (Smooth_Camera_Paning)
        {
            if (Smooth_Paning_Accel > 0)
            {
                Vector3 vMAIN = (new Vector3(PaningX, PaningY, PaningZ));
                Vector3 vAdv = (new Vector3(PaningX_adv, PaningY_adv, PaningZ_adv));
                Vector3 vDiff = vMAIN - vAdv;
                Vector3 vInert = vDiff * Time.unscaledDeltaTime * (Smooth_Paning_Accel);
                if (vInert.sqrMagnitude > vDiff.sqrMagnitude) { vInert = vDiff; }
                vAdv += vInert;

                PaningX_adv = vAdv.x;
                PaningY_adv = vAdv.y;
                PaningZ_adv = vAdv.z;

                H.FlowUnscaled(ref PaningX_targ, PaningX_adv, SmoothPowerPanMin0, SmoothPowerPanMin0 + 1);
                H.FlowUnscaled(ref PaningY_targ, PaningY_adv, SmoothPowerPanMin0, SmoothPowerPanMin0 + 1);
                H.FlowUnscaled(ref PaningZ_targ, PaningZ_adv, SmoothPowerPanMin0, SmoothPowerPanMin0 + 1);

                H.FlowUnscaled(ref PaningX_targ, PaningX_adv, SmoothPowerPanMin0, SmoothPowerPanMin0 + 1);
                H.FlowUnscaled(ref PaningY_targ, PaningY_adv, SmoothPowerPanMin0, SmoothPowerPanMin0 + 1);
                H.FlowUnscaled(ref PaningZ_targ, PaningZ_adv, SmoothPowerPanMin0, SmoothPowerPanMin0 + 1);

            }
            else
            {
                H.FlowUnscaled(ref PaningX_targ, PaningX, SmoothPowerPanMin0, SmoothPowerPanMin0 + 1);
                H.FlowUnscaled(ref PaningY_targ, PaningY, SmoothPowerPanMin0, SmoothPowerPanMin0 + 1);
                H.FlowUnscaled(ref PaningZ_targ, PaningZ, SmoothPowerPanMin0, SmoothPowerPanMin0 + 1);

                H.FlowUnscaled(ref PaningX_targ, PaningX, SmoothPowerPanMin0, SmoothPowerPanMin0 + 1);
                H.FlowUnscaled(ref PaningY_targ, PaningY, SmoothPowerPanMin0, SmoothPowerPanMin0 + 1);
                H.FlowUnscaled(ref PaningZ_targ, PaningZ, SmoothPowerPanMin0, SmoothPowerPanMin0 + 1);
            }
        }
        else
        {
            // Without smoothing, all three stages snap to the raw value, so enabling smoothing
            // later starts from the current position.
            PaningX_adv = PaningX_targ = PaningX;
            PaningY_adv = PaningY_targ = PaningY;
            PaningZ_adv = PaningZ_targ = PaningZ;
        }


        // Position is written in the same space Awake read it from: world when the holder has no
        // parent, local otherwise.
        if (transform.parent.parent == null)
        {
            Vector3 temporary = transform.parent.position;
            temporary.x = PaningX_targ;
            temporary.y = PaningY_targ;
            temporary.z = PaningZ_targ;
            transform.parent.position = temporary;
        }
        else
        {
            Vector3 temporary = transform.parent.localPosition;
            temporary.x = PaningX_targ;
            temporary.y = PaningY_targ;
            temporary.z = PaningZ_targ;
            transform.parent.localPosition = temporary;
        }

        // Sets pitch and yaw to look from the holder to the target; the yaw is made relative to
        // the holder's parent yaw because it is applied as local rotation there.
        if ((Rot_As_Fallow_object != null) && Rot_As_Fallow_Active)
        {
            Quaternion rot = Quaternion.LookRotation(Rot_As_Fallow_object.position - transform.parent.position);
            Rot_X = rot.eulerAngles.x;
            Rot_Z = rot.eulerAngles.y - (transform.parent.parent == null ? 0f : transform.parent.parent.rotation.eulerAngles.y);
        }


        if (!LockCameraControl)
        {
            // VR rotation replaces all three angles with the gyro attitude each frame; pointer and
            // keyboard rotation below still add on top.
            if (Rotation_as_VR)
            {
                Quaternion tempAttitude;
                tempAttitude = new Quaternion();
                tempAttitude.eulerAngles = initial;
                tempAttitude *= Input.gyro.attitude * rotFix;
                Vector3 eulerAngles = tempAttitude.eulerAngles;
                Rot_X = eulerAngles.x;
                Rot_Y = eulerAngles.z;
                Rot_Z = eulerAngles.y;

            }
            // Vertical mouse motion changes pitch and horizontal motion changes yaw; InvY and InvX
            // flip the signs.
            if (Rot_By_MouseMove)
            {
                float dx = Input.GetAxis("Mouse X") * H.Input_DivMultiplayer * 20f;
                float dy = Input.GetAxis("Mouse Y") * H.Input_DivMultiplayer * 20f;

                if (H.singletone.Settings_InvY.isOn)
                {
                    Rot_X += dy * Rot_Speed * H.singletone.Settings_CamSens.value;
                }
                else
                {
                    Rot_X -= dy * Rot_Speed * H.singletone.Settings_CamSens.value;
                }
                if (H.singletone.Settings_InvX.isOn)
                {
                    Rot_Z -= dx * Rot_Speed * H.singletone.Settings_CamSens.value;
                }
                else
                {
                    Rot_Z += dx * Rot_Speed * H.singletone.Settings_CamSens.value;
                }
            }
            // Same as mouse-look but driven by first-pointer drags, only while the second pointer
            // is idle.
            if (((Rot_By_LMB_or_Finger) && (H.Input_Moving[0] && !H.Input_Moving[1])))
            {
                if (H.singletone.Settings_InvY.isOn)
                {
                    Rot_X += H.Input_Frame_delta[0].y * Rot_Speed * H.singletone.Settings_CamSens.value;
                }
                else
                {
                    Rot_X -= H.Input_Frame_delta[0].y * Rot_Speed * H.singletone.Settings_CamSens.value;
                }
                if (H.singletone.Settings_InvX.isOn)
                {
                    Rot_Z -= H.Input_Frame_delta[0].x * Rot_Speed * H.singletone.Settings_CamSens.value;
                }
                else
                {
                    Rot_Z += H.Input_Frame_delta[0].x * Rot_Speed * H.singletone.Settings_CamSens.value;
                }
            }
            if (((Rot_By_RMB_or_TwoFingers) && (H.Input_Moving[1])))
            {
                if (H.singletone.Settings_InvY.isOn)
                {
                    Rot_X += H.Input_Frame_delta[1].y * Rot_Speed * H.singletone.Settings_CamSens.value;
                }
                else
                {
                    Rot_X -= H.Input_Frame_delta[1].y * Rot_Speed * H.singletone.Settings_CamSens.value;
                }
                if (H.singletone.Settings_InvX.isOn)
                {
                    Rot_Z -= H.Input_Frame_delta[1].x * Rot_Speed * H.singletone.Settings_CamSens.value;
                }
                else
                {
                    Rot_Z += H.Input_Frame_delta[1].x * Rot_Speed * H.singletone.Settings_CamSens.value;
                }
            }
            float X_r = 0;
            float Y_r = 0;
            // Keyboard rotation turns yaw by 0.015 × Rot_Speed × sensitivity per frame with
            // Key_Map 6 and 7, and is blocked while BuildPanel is active.
            if (Rot_By_Keyboard)
            {
                if (!USER_UI.singletone.BuildPanel.activeSelf)
                {
                    if (Input.GetKey((KeyCode)H.singletone.Key_Map[6])) { X_r = 0.015F; }
                    if (Input.GetKey((KeyCode)H.singletone.Key_Map[7])) { X_r = -0.015F; }
                }
                if ((X_r != 0) && (Y_r != 0))
                {
                    Y_r *= 0.75F;
                    X_r *= 0.75F;
                }
            }
            if (H.singletone.Settings_InvY.isOn)
            {
                Rot_X += Y_r * Rot_Speed * H.singletone.Settings_CamSens.value;
            }
            else
            {
                Rot_X -= Y_r * Rot_Speed * H.singletone.Settings_CamSens.value;
            }
            if (H.singletone.Settings_InvX.isOn)
            {
                Rot_Z -= X_r * Rot_Speed * H.singletone.Settings_CamSens.value;
            }
            else
            {
                Rot_Z += X_r * Rot_Speed * H.singletone.Settings_CamSens.value;
            }
        }
        // The center is lifted to at least 360 in whole turns (-30 becomes 330, 0 becomes 360),
        // Rot_X is shifted by whole turns to within 180 below it, and the bounds are center ±
        // Rot_Limit_X_value. With direction 0 and value 60, Rot_X 10 becomes 370 inside [300,
        // 420]; Targ_Rot_X is bounded too, so smoothing starts inside.
        if (Rot_Limited_X)
        {
            float fixation = Rot_Limit_X_direction;
            for (; fixation < 360; fixation += 360) { }
            while (Rot_X > 360) { Rot_X -= 360; }
            while (fixation - Rot_X > 180) { Rot_X += 360; }
            H.Limit(ref Rot_X, fixation - Rot_Limit_X_value, fixation + Rot_Limit_X_value);
            H.Limit(ref Targ_Rot_X, fixation - Rot_Limit_X_value, fixation + Rot_Limit_X_value);
        }
        // Yaw limits work the same way; without a limit, yaw is wrapped by one 360 step per frame.
        if (Rot_Limited_Z)
        {
            float fixation = Rot_Limit_Z_direction;
            for (; fixation < 360; fixation += 360) { }
            while (Rot_Z > 360) { Rot_Z -= 360; }
            while (fixation - Rot_Z > 180) { Rot_Z += 360; }
            H.Limit(ref Rot_Z, fixation - Rot_Limit_Z_value, fixation + Rot_Limit_Z_value);
            H.Limit(ref Targ_Rot_Z, fixation - Rot_Limit_Z_value, fixation + Rot_Limit_Z_value);
        }
        else
        if (Rot_Z > 360)
        {
            Rot_Z -= 360;
        }
        else
        if (Rot_Z < 0)
        {
            Rot_Z += 360;
        }

        // Limited axes use plain FlowUnscaled because their values were unwrapped around the
        // center; free axes use H.AngularFlowUnscaled_GRAD. Each axis is run twice per frame.
        if (Smooth_Camera_Rotation)
        {
            if (Rot_Limited_Z)
            {
                H.FlowUnscaled(ref Targ_Rot_Z, Rot_Z, SmoothPowerRotMin0, SmoothPowerRotMin0 + 1);
            }
            else
            {
                H.AngularFlowUnscaled_GRAD(ref Targ_Rot_Z, Rot_Z, SmoothPowerRotMin0, SmoothPowerRotMin0 + 1);
            }
            if (Rot_Limited_X)
            {
                H.FlowUnscaled(ref Targ_Rot_X, Rot_X, SmoothPowerRotMin0, SmoothPowerRotMin0 + 1);
            }
            else
            {
                H.AngularFlowUnscaled_GRAD(ref Targ_Rot_X, Rot_X, SmoothPowerRotMin0, SmoothPowerRotMin0 + 1);
            }
            if (Rot_Limited_Z)
            {
                H.FlowUnscaled(ref Targ_Rot_Z, Rot_Z, SmoothPowerRotMin0, SmoothPowerRotMin0 + 1);
            }
            else
            {
                H.AngularFlowUnscaled_GRAD(ref Targ_Rot_Z, Rot_Z, SmoothPowerRotMin0, SmoothPowerRotMin0 + 1);
            }
            if (Rot_Limited_X)
            {
                H.FlowUnscaled(ref Targ_Rot_X, Rot_X, SmoothPowerRotMin0, SmoothPowerRotMin0 + 1);
            }
            else
            {
                H.AngularFlowUnscaled_GRAD(ref Targ_Rot_X, Rot_X, SmoothPowerRotMin0, SmoothPowerRotMin0 + 1);
            }
        }
        else
        {
            Targ_Rot_Z = Rot_Z;
            Targ_Rot_X = Rot_X;
        }
        // Roll comes straight from Rot_Y; the rotation is written in world or local space,
        // matching the position step.
        if (transform.parent.parent == null)
        {
            transform.parent.rotation = Quaternion.Euler(Targ_Rot_X, Targ_Rot_Z, Rot_Y);
        }
        else
        {
            transform.parent.localRotation = Quaternion.Euler(Targ_Rot_X, Targ_Rot_Z, Rot_Y);
        }
        if (!LockCameraControl)
        {
            // Changes Zoom by 0.03 × Zoom_speed per frame while a key is held; InvZoom swaps the
            // directions.
            if (Zoom_By_Keyboard)
            {
                if (H.singletone.Settings_InvZoom.isOn)
                {
                    if (Input.GetKey(ZoomIn_key)) { Zoom += 0.03F * Zoom_speed; }
                    if (Input.GetKey(ZoomOut_key)) { Zoom -= 0.03F * Zoom_speed; }
                }
                else
                {
                    if (Input.GetKey(ZoomIn_key)) { Zoom -= 0.03F * Zoom_speed; }
                    if (Input.GetKey(ZoomOut_key)) { Zoom += 0.03F * Zoom_speed; }
                }
            }
            if (Zoom_By_Doubletap_or_Click)
            {
                // Jumps to whichever end is farther: with range 0..10, Zoom 3 goes to 10 and Zoom
                // 6 goes to 0; a tie goes to Zoom_min.
                if (H.Input_DoubleClickTap && !H.Input_OverGui)
                {
                    float distanceFromMax = Mathf.Abs(Zoom - Zoom_max);
                    float distanceFromMin = Mathf.Abs(Zoom - Zoom_min);
                    if (distanceFromMax > distanceFromMin)
                    {
                        Zoom = Zoom_max;
                    }
                    else
                    {
                        Zoom = Zoom_min;
                    }
                }
            }
        }
        // Zoom is bounded every frame, even when control is locked, and Zoom_targ flows toward it
        // twice using the pan smoothing strength.
        H.Limit(ref Zoom, Zoom_min, Zoom_max);
        H.FlowUnscaled(ref Zoom_targ, Zoom, SmoothPowerPanMin0, SmoothPowerPanMin0 + 1);
        H.FlowUnscaled(ref Zoom_targ, Zoom, SmoothPowerPanMin0, SmoothPowerPanMin0 + 1);
        // The camera sits Zoom_targ behind the holder on local z, shifted by the hand-held z
        // offset; x and y keep the shake and hand-held changes.
        Vector3 tempLoc = transform.localPosition;
        tempLoc.z = (-Zoom_targ + posOfsZ);
        transform.localPosition = tempLoc;
    }
}
