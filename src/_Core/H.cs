/*
 * Keeps the game's shared front-end state in one scene object: the instance reached through the
 * static singletone, mouse input sampled each frame into static arrays, a modal yes/no message
 * window, pop-up notices, and a black screen that fades out, runs a queued action and fades back
 * in. Awake must run before any static helper that goes through singletone, since those helpers
 * read its fields. Update does its work in a fixed order: input first, then the fade. The
 * remaining static methods are angle, clamping and easing helpers with no state of their own.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class H : MonoBehaviour
{
    public delegate void H_delegate();

    /// <summary>
    /// Set in Awake. Message_Show, Notify_add and Achieve_Unlock reach the scene's fields through
    /// it, so they need that Awake to have run first.
    /// </summary>
    public static H singletone;

    public GameObject Menu;
    public GameObject Menu_Play;
    public GameObject Menu_Resume;
    public GameObject Menu_ExitGame;
    public GameObject Menu_ExitToMenu;
    public GameObject Menu_BG_3D;
    public GameObject UserUI;
    public USER_UI SetSingletone;
    public GameObject PeopVirtualPoint;

    public Slider Settings_AddDepth;
    public Slider Settings_CamSens;
    public Slider Settings_EyeDst;
    public Slider Settings_UIsize;
    public Toggle Settings_Cutscenes;
    public Toggle Settings_DetailRender;
    public Toggle Settings_EdgeMove;
    public Toggle Settings_GridInSett;
    public Toggle Settings_InvX;
    public Toggle Settings_InvY;
    public Toggle Settings_InvZoom;
    public Toggle Settings_LockCursorInWindow;
    public Toggle Settings_Narrat;
    public Toggle Settings_PauseOnTask;
    public Toggle Settings_TV3D;

    public Button[] Achieve_Btn;

    // 0-3 pan forward/back/left/right, 6/7 rotate
    public int[] Key_Map = new int[] { (int)KeyCode.W, (int)KeyCode.S, (int)KeyCode.A, (int)KeyCode.D, (int)KeyCode.None, (int)KeyCode.None, (int)KeyCode.Q, (int)KeyCode.R };

    public GameObject MessageWindow;
    public Text MessageText;
    public Text MessageYesText;
    public Text MessageNoText;
    public Button MessageYes;
    public Button MessageNo;
    /// <summary>
    /// The pending answers for the open message. Message_Show replaces them, and MessageAnswer
    /// clears both before calling one.
    /// </summary>
    H_delegate MessageOnYes;
    H_delegate MessageOnNo;

    public GameObject NotifyPrefab;
    public Transform NotifyHolder;

    public Image BlackScreenImg;
    /// <summary>
    /// Non-null while the screen darkens. Update takes it once alpha reaches 1, so each queued
    /// action runs once.
    /// </summary>
    H_delegate BlackAction;

    public const float PI = Mathf.PI;
    public const float PI05 = Mathf.PI * 0.5f;
    public const float PI2 = Mathf.PI * 2f;
    public const float DEG2RAD = Mathf.PI / 180f;
    public const float RAD2DEG = 180f / Mathf.PI;

    public static bool Main_Gameplay;
    public static bool DEV_MODE = false;
    public static bool Pause;
    public static bool WasHack;
    public static float SystemSlowMo = 1f;
    public static float UserSlowMo = 1f;
    public static int Antialias;
    public static int DOF;
    public static Quaternion ZeroAngle = Quaternion.identity;

    // mouse buttons 0, 1, 2; coordinates are pixels / Screen.width
    public static bool[] Input_Click = new bool[3];
    public static bool[] Input_Down = new bool[3];
    public static bool[] Input_Moving = new bool[3];
    public static Vector2[] Input_coord = new Vector2[3];
    public static Vector2[] Input_Frame_delta = new Vector2[3];
    public static Vector2 Input_MMcoord;
    public static bool Input_OverGui;
    public static bool Input_DoubleClickTap;
    public static float Input_DivMultiplayer = 1f;
    /// <summary>
    /// Where each button went down, in the same width-scaled units, so a release can be told apart
    /// from a drag.
    /// </summary>
    static Vector2[] PressCoord = new Vector2[3];
    static float LastClickTime = -1f;
    /// <summary>
    /// Drag distance in screen-width units: on a screen 1920 pixels wide, 0.01 is about 19 pixels.
    /// </summary>
    const float MoveThreshold = 0.01f;

    void Awake()
    {
        singletone = this;
        MessageYes.onClick.AddListener(() => MessageAnswer(true));
        MessageNo.onClick.AddListener(() => MessageAnswer(false));
        // Toggling the 3D setting either way resets stereo on the current camera.
        Settings_TV3D.onValueChanged.AddListener(on => H_camera.CurCamera.ResetStereo3D());
    }

    void Start()
    {
        SetSingletone.GenMenuBG();
        SetSingletone.MOD_LOADER();
    }

    void Update()
    {
        // Both axes are divided by the width, so x runs 0..1 and y runs 0..height/width; on a
        // 1920x1080 screen y tops out at 0.5625.
        Input_DivMultiplayer = 1f / Screen.width;
        Vector2 mm = Input.mousePosition * Input_DivMultiplayer;
        for (int i = 0; i < 3; i++)
        {
            bool down = Input.GetMouseButtonDown(i);
            bool up = Input.GetMouseButtonUp(i);
            Input_Down[i] = Input.GetMouseButton(i);
            if (down)
            {
                PressCoord[i] = mm;
                Input_Moving[i] = false;
            }
            // kept through the release frame
            else if (!Input_Down[i] && !up)
            {
                Input_Moving[i] = false;
            }
            // The delta is taken only while the button is held and not on the press frame. It is
            // measured against last frame's Input_MMcoord, which is why that field is updated only
            // after this loop.
            Input_Frame_delta[i] = (Input_Down[i] && !down) ? mm - Input_MMcoord : Vector2.zero;
            // Once the pointer strays past the threshold from the press point, Moving stays true
            // even if the pointer comes back, until the next press or the frame after release.
            if (Input_Down[i] && (mm - PressCoord[i]).magnitude > MoveThreshold)
            {
                Input_Moving[i] = true;
            }
            // True on the release frame only, and only for a press that never moved, so a drag
            // never counts as a click.
            Input_Click[i] = up && !Input_Moving[i];
            Input_coord[i] = mm;
        }
        Input_DoubleClickTap = false;
        // A click within 0.3 s of unscaled time after the last one is a double, and LastClickTime
        // goes to -1 so the next click starts a new pair. With clicks at 1.00, 1.20 and 1.35 s,
        // 1.20 is a double; 1.35 minus -1 is not under 0.3, so 1.35 becomes a new first click.
        if (Input_Click[0])
        {
            if (Time.unscaledTime - LastClickTime < 0.3f)
            {
                Input_DoubleClickTap = true;
                LastClickTime = -1f;
            }
            else
            {
                LastClickTime = Time.unscaledTime;
            }
        }
        Input_MMcoord = mm;
        // Reads false when the scene has no EventSystem.
        Input_OverGui = EventSystem.current != null && EventSystem.current.IsPointerOverGameObject();

        if (BlackScreenImg.gameObject.activeSelf)
        {
            Color c = BlackScreenImg.color;
            // With an action queued, alpha climbs at 2 per unscaled second, taking 0.5 s from
            // clear to black, and keeps moving while the game is paused. FadeBy stops exactly on
            // the target, so the equality test does end the fade. The action is cleared before it
            // runs, so it may queue another BlackScreen.
            if (BlackAction != null)
            {
                FadeTF(ref c.a, 1f, 2f);
                BlackScreenImg.color = c;
                if (c.a == 1f)
                {
                    H_delegate a = BlackAction;
                    BlackAction = null;
                    a();
                }
            }
            else
            {
                // With nothing queued, the screen clears at the same speed and hides itself once
                // fully clear.
                FadeTF(ref c.a, 0f, 2f);
                BlackScreenImg.color = c;
                if (c.a == 0f)
                {
                    BlackScreenImg.gameObject.SetActive(false);
                }
            }
        }
    }

    public static float RADsin(float a) { return Mathf.Sin(a); }
    public static float RADcos(float a) { return Mathf.Cos(a); }
    public static float GRADsin(float a) { return Mathf.Sin(a * DEG2RAD); }
    public static float GRADcos(float a) { return Mathf.Cos(a * DEG2RAD); }

    // yaw in radians of the direction from (x2, y2) to (x1, y1)
    public static float GetAngle2D(float x1, float y1, float x2, float y2)
    {
        return Mathf.Atan2(x1 - x2, y1 - y2);
    }

    // rotates a local (x, z) offset by a yaw in radians, as Unity's Euler(0, yaw, 0) does
    public static void RotPointInLocalSpace_optSinCos(ref float x, ref float y, float angle)
    {
        // For example, (x, y) = (0, 1) turned by PI/2 gives (1, 0).
        float s = Mathf.Sin(angle);
        float c = Mathf.Cos(angle);
        float nx = x * c + y * s;
        y = y * c - x * s;
        x = nx;
    }

    public static bool In(int v, params int[] list)
    {
        // A linear search; an empty list gives false.
        for (int i = 0; i < list.Length; i++)
        {
            if (list[i] == v) return true;
        }
        return false;
    }

    public static void Limit(ref float v, float min, float max)
    {
        // min is applied first and then max, so when min exceeds max the result is max.
        if (v < min) v = min;
        if (v > max) v = max;
    }

    public static bool AlphaToBool(float a)
    {
        return a > 0f;
    }

    static void FadeBy(ref float v, float target, float step)
    {
        // Moves by step toward target and clamps on it, so it never overshoots and lands exactly
        // on target.
        if (v < target)
        {
            v += step;
            if (v > target) v = target;
        }
        else if (v > target)
        {
            v -= step;
            if (v < target) v = target;
        }
    }

    public static void Fade(ref float v, float target, float speed)
    {
        // speed is in units per second of scaled time, so the fade halts while Time.timeScale is
        // 0.
        FadeBy(ref v, target, speed * Time.deltaTime);
    }

    // unscaled: runs while the game is paused
    public static void FadeTF(ref float v, float target, float speed)
    {
        FadeBy(ref v, target, speed * Time.unscaledDeltaTime);
    }

    // fraction of the way to go per frame: (b - a) / b at 60 frames a second
    static float FlowK(int a, int b, float dt)
    {
        // With a = 9 and b = 10, 10% of the gap closes each frame at 60 fps. At 30 fps the
        // exponent is 2, so 1 - 0.81 = 19%, the same as two 60 fps frames. When a equals b nothing
        // moves, and a = 0 snaps straight to target.
        return 1f - Mathf.Pow((float)a / b, dt * 60f);
    }

    public static void Flow(ref float v, float target, int a, int b)
    {
        v += (target - v) * FlowK(a, b, Time.deltaTime);
    }

    public static void Flow(ref Vector3 v, Vector3 target, int a, int b)
    {
        v += (target - v) * FlowK(a, b, Time.deltaTime);
    }

    public static void FlowUnscaled(ref float v, float target, int a, int b)
    {
        v += (target - v) * FlowK(a, b, Time.unscaledDeltaTime);
    }

    public static void AngularFlow_RAD(ref float v, float target, int a, int b)
    {
        // Wraps the difference into -PI..PI so the turn goes the short way. v itself is not
        // wrapped and can drift past 2PI.
        float d = Mathf.Repeat(target - v + PI, PI2) - PI;
        v += d * FlowK(a, b, Time.deltaTime);
    }

    public static void AngularFlowUnscaled_GRAD(ref float v, float target, int a, int b)
    {
        // From 350 to 10 degrees the difference is +20, not -340.
        float d = Mathf.Repeat(target - v + 180f, 360f) - 180f;
        v += d * FlowK(a, b, Time.unscaledDeltaTime);
    }

    // UserSlowMo: the player's speed; SystemSlowMo: the game's own
    public static void SetSlowMo(float v)
    {
        // Time.timeScale is the product of both factors, and SystemSlowMo is read only at this
        // call: SystemSlowMo 0.5 with a user value of 2 gives 1.
        UserSlowMo = v;
        Time.timeScale = SystemSlowMo * UserSlowMo;
    }

    public static void Show_Cursor()
    {
        Cursor.visible = true;
    }

    public static void Hide_Cursor()
    {
        Cursor.visible = false;
    }

    public void AppExit()
    {
        // Mod data is cleared before the application quits.
        SetSingletone.ClearMOD_Data();
        Application.Quit();
    }

    public static void Achieve_Unlock(int i)
    {
        // i indexes Achieve_Btn, and the same number forms the achievement ID passed on as
        // "Achieve_" + i.
        singletone.Achieve_Btn[i].interactable = true;
        SteamTest.UnlAch("Achieve_" + i.ToString());
    }

    public static Vector3 WorldToScreenPos(Vector3 pos)
    {
        return H_camera.CurCamera.GetComponent<Camera>().WorldToScreenPoint(pos);
    }

    public static void Message_Show(string Text, string Yes, string No, H_delegate OnYes = null, H_delegate OnNo = null)
    {
        H h = singletone;
        // Each text is looked up as a localization key, with the key itself as the fallback. A
        // null No hides the second button, and the new callbacks replace those of any message
        // still open.
        h.MessageText.text = H_Localization.GetTextLang(Text, Text);
        h.MessageYesText.text = H_Localization.GetTextLang(Yes, Yes);
        h.MessageNo.gameObject.SetActive(No != null);
        if (No != null) h.MessageNoText.text = H_Localization.GetTextLang(No, No);
        h.MessageOnYes = OnYes;
        h.MessageOnNo = OnNo;
        h.MessageWindow.SetActive(true);
    }

    void MessageAnswer(bool yes)
    {
        // The window hides and both callbacks are cleared before the chosen one runs, so that
        // callback may open a new message; a null callback does nothing.
        MessageWindow.SetActive(false);
        H_delegate a = yes ? MessageOnYes : MessageOnNo;
        MessageOnYes = MessageOnNo = null;
        if (a != null) a();
    }

    public static void Notify_add(bool AtWorldPos, Vector3 WorldPos, Sprite Icon, float ShowTime, bool Warning, string Msg)
    {
        // The notice becomes a child of NotifyHolder, is placed at the screen point of WorldPos
        // only when AtWorldPos is set, and is destroyed ShowTime seconds later.
        GameObject n = Instantiate(singletone.NotifyPrefab, singletone.NotifyHolder);
        n.SetActive(true);
        if (AtWorldPos) n.transform.position = WorldToScreenPos(WorldPos);
        n.GetComponentInChildren<Image>().sprite = Icon;
        n.GetComponentInChildren<Text>().text = Msg;
        Destroy(n, ShowTime);
    }

    // fade out, action, fade in
    public
 void BlackScreen(H_delegate action, bool Instant)
    {
        // A call made before the first fade reaches black replaces its action. Instant sets alpha
        // to 1 at once, so the next Update runs the action; a null action only fades from the
        // current alpha back to clear.
        BlackAction = action;
        BlackScreenImg.gameObject.SetActive(true);
        if (Instant) BlackScreenImg.color = new Color(BlackScreenImg.color.r, BlackScreenImg.color.g, BlackScreenImg.color.b, 1f);
    }
}
