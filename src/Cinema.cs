/*
 * Plays a scripted camera fly-through. OnEnable picks a range of shot indices from the static ID,
 * records where certain finished buildings stand, and shows the first shot's subtitle and effects.
 * LateUpdate then moves CinemCamera between the From and To transforms of the current shot, sets
 * fog and shake, and steps through the range on two timers. The parallel arrays From, To, TimeFly,
 * FogDens, PFXfrom, PFXto, RegularShake and Subtitles are all indexed by shot number. ExitCinema
 * ends playback behind a black-screen transition, either when the timers run past the range or
 * when a key is pressed.
 */
using UnityEngine;
using UnityEngine.UI;

public class Cinema : MonoBehaviour
{
    public Text SubtitlTxt;
    /// <summary>
    /// From, To and the arrays below are indexed by shot number, so each must be at least as long
    /// as the highest shot of any range in use (49 for ID 11).
    /// </summary>
    public Transform[] From;
    public Transform[] To;
    public float[] TimeFly;
    public float[] FogDens; //_______RenderSettings.fogDensity
    /// <summary>
    /// Inclusive bounds into PFCcam of the effects shown for each shot; see setPfx.
    /// </summary>
    public int[] PFXfrom;
    public int[] PFXto;
    public float[] RegularShake;
    public string[] Subtitles;

    /// <summary>
    /// OnEnable and LateUpdate move these anchors at runtime to the most populated terra and to the
    /// buildings found.
    /// </summary>
    public Transform SpecTerra;
    public Transform SpecFirstStorage;
    public Transform SpecSolar;
    public Transform SpecField;
    public Transform SpecWind;
    public Transform SpecAtom;

    /// <summary>
    /// Set in OnEnable when a matching building exists; when false, LateUpdate flies shot 13's path
    /// instead of the shots that need that building.
    /// </summary>
    public bool HaveSolarRakurs = false;
    public bool HaveFieldRakurs = false;
    public bool HaveWindRakurs = false;
    public bool HaveAtomRakurs = false;
    /// <summary>
    /// Execution drives the current shot's lerp and advances Rakurs; SpecExecution starts one
    /// second ahead and advances SpecRakurs, which alone decides when playback exits.
    /// </summary>
    float Execution = 1.0f;
    float SpecExecution = 1.0f;
    int SpecRakurs = 0;
    int Rakurs = 0;
    public int RakursStart = 0;
    public int RakursEnd = 0;



    public Transform CinemCamera;
    public GameObject[] PFCcam;
    /// <summary>
    /// Read in OnEnable, LateUpdate and ExitCinema to choose the shot range, timing and exit
    /// behaviour; being static, its value persists across instances and enables.
    /// </summary>
    public static int ID = 0;

    /// <summary>
    /// Deactivates every PFCcam object; called at load and again on exit.
    /// </summary>
    public void setPfxOff()
    {
        for (int p = 0; p < PFCcam.Length; p++)
        {
            PFCcam[p].SetActive(false);
        }
    }
    /// <summary>
    /// Activates the PFCcam entries whose index lies in the inclusive range
    /// PFXfrom[Rakurs]..PFXto[Rakurs] and deactivates the rest. For example, 2 to 4 on a 6-entry
    /// array turns on 2, 3 and 4, and a from above to leaves all of them off.
    /// </summary>
    void setPfx()
    {
        for (int p = 0; p < PFCcam.Length; p++)
        {
            bool ON = false;
            if (p >= PFXfrom[Rakurs] && p <= PFXto[Rakurs])
            {
                ON = true;
            }
            PFCcam[p].SetActive(ON);
        }
    }

    /// <summary>
    /// Maps ID to an inclusive shot range; an ID outside 0 to 11 keeps the range from the previous
    /// enable. Shot 13 lies in no range; LateUpdate reuses it in place of shots whose building is
    /// missing.
    /// </summary>
    void OnEnable() //_____ ID_rakurs
    {
        if (ID == 0) //--------------------------------NORMAL!
        {
            RakursStart = 0;
            RakursEnd = 4;
        }
        else if (ID == 1) //---------------------------RESOURCES!
        {
            RakursStart = 5;
            RakursEnd = 7;
        }
        else if (ID == 2) //---------------------------ORE EXPLORING!
        {
            RakursStart = 8;
            RakursEnd = 12;
        }
        else if (ID == 3) //-------------------------EXPLORING!
        {
            RakursStart = 14;
            RakursEnd =18;
        }
        else if (ID == 4) //-----------------------EXPLORING!
        {
            RakursStart = 19;
            RakursEnd = 22;
        }
        else if (ID == 5) //----------------POWERSTATION!
        {
            RakursStart = 23;
            RakursEnd = 27;
        }
        if (ID == 6) //--------------------------POLLUTION!
        {
            RakursStart = 28;
            RakursEnd = 31;
        }
        if (ID == 7) //---------------------------ATOM!
        {
            RakursStart = 32;
            RakursEnd = 34;
        }
        if (ID == 8) //------------------------NEWTERRAS!
        {
            RakursStart = 35;
            RakursEnd = 38;
        }
        if (ID == 9) //--------------------------STORE TED!
        {
            RakursStart = 39;
            RakursEnd = 43;
        }
        if (ID == 10) //----------------------YAKUDZA!
        {
            RakursStart = 44;
            RakursEnd = 46;
        }
        if (ID == 11) //---------------------------------------EARTH!
        {
            RakursStart = 47;
            RakursEnd = 49;
        }



        // Flags are cleared first, so a building found on an earlier enable does not count now.
        HaveSolarRakurs = false;
        HaveFieldRakurs = false;
        HaveWindRakurs = false;
        HaveAtomRakurs = false;
        for (int t = 0; t < USER_UI.singletone.AllTERRA.Length; t++) //-------BORDERS - ALL
        {
            // Only opened terras count, and indices 10, 11 and 12 are skipped; when several
            // matching buildings exist, the last one scanned sets the anchor position.
            if (USER_UI.singletone.NewCliff[t].activeSelf && t != 10 && t != 11 && t != 12) //-----IF TERRA IS OPENED
            {
                for (int b = 0; b < USER_UI.singletone.AllTERRA[t].AllBlds.Length; b++) //-----BLD
                {
                    // Null slots are skipped, and a building counts only when BuildIt is -1.
                    if (USER_UI.singletone.AllTERRA[t].AllBlds[b] != null && USER_UI.singletone.AllTERRA[t].AllBlds[b].BuildIt == -1) //-----IS IT
                    {
                        if (USER_UI.singletone.AllTERRA[t].AllBlds[b].BuildID == 6 ||
                            USER_UI.singletone.AllTERRA[t].AllBlds[b].BuildID == 43)
                        {
                            HaveSolarRakurs = true;
                            SpecSolar.position = USER_UI.singletone.AllTERRA[t].AllBlds[b].gameObject.transform.position;
                        }
                        if (USER_UI.singletone.AllTERRA[t].AllBlds[b].BuildID == 4 ||//field
                            USER_UI.singletone.AllTERRA[t].AllBlds[b].BuildID == 30)//field ATOM
                        {
                            HaveFieldRakurs = true;
                            SpecField.position = USER_UI.singletone.AllTERRA[t].AllBlds[b].gameObject.transform.position;
                        }
                        if (USER_UI.singletone.AllTERRA[t].AllBlds[b].BuildID == 5 ||
                            USER_UI.singletone.AllTERRA[t].AllBlds[b].BuildID == 32)
                        {
                            HaveWindRakurs = true;
                            SpecWind.position = USER_UI.singletone.AllTERRA[t].AllBlds[b].gameObject.transform.position;
                        }
                        if (USER_UI.singletone.AllTERRA[t].AllBlds[b].BuildID == 10)
                        {
                            HaveAtomRakurs = true;
                            SpecAtom.position = USER_UI.singletone.AllTERRA[t].AllBlds[b].gameObject.transform.position;
                        }
                    }
                }//BLD
            }
        }//BORDERS - ALL
        // Both counters start at the first shot of the range.
        SpecRakurs = Rakurs = RakursStart;
        // Entries of zero or one character blank the subtitle instead of being looked up.
        if (Subtitles[Rakurs].Length > 1)
        {
            SubtitlTxt.text = H_Localization.GetTextLang(Subtitles[Rakurs]);
        }
        else
        {
            SubtitlTxt.text = "";
        }

        setPfx();
        // ID 1 uses TimeShift 0, so its shots start their lerp at t = 0; other IDs start each shot
        // with Execution at 1.
        float TimeShift = 1.0f;
        if (ID == 1)
        {
            TimeShift = 0.0f;
        }
        Execution = TimeShift;
        // SpecExecution starts one second ahead of Execution, so SpecRakurs passes each shot
        // boundary about a second before Rakurs does.
        SpecExecution = 1.0f + TimeShift;
    }

    public void ExitCinema()
    {
        // The restore steps run in a delegate handed to H.singletone.BlackScreen rather than
        // immediately. Disabling this component inside the delegate stops LateUpdate, and pause is
        // applied only if the setting is on and the pause panel isn't already shown.
        H.H_delegate action = delegate ()
        {
            USER_UI.singletone.SetGameCamera();
            H.Show_Cursor();
            USER_UI.singletone.CinamaticUI.SetActive(false);
            USER_UI.singletone.transform.GetChild(0).gameObject.SetActive(true);
            this.enabled = false;
            if (ID == 0)
            {
                USER_UI.singletone.SetCamDefault();
            }
            setPfxOff();

            USER_UI.singletone.VisibleNewBldBtn(true);

            if (H.singletone.Settings_PauseOnTask.isOn)
            {
                if (!USER_UI.singletone.PauseON.activeSelf)
                {
                    USER_UI.singletone.ToggleIngamePause();
                }
            }
        };
        H.singletone.BlackScreen(action, false);
    }

    /// <summary>
    /// Effects start hidden until OnEnable selects the first shot's set.
    /// </summary>
    void Awake()
    {
        setPfxOff();
    }

    private void LateUpdate()
    {
        //__________Rakurs CINEM
        if (Rakurs <= RakursEnd && H.Main_Gameplay)
        {
            // The enclosing block runs only while Rakurs is within the range and H.Main_Gameplay
            // holds. Once Rakurs passes RakursEnd the camera is no longer driven, but the exit
            // keys below are still checked.
            H_camera.ShakeRegular(RegularShake[Rakurs]);
            // NOBLD stays true when no opened terra other than 10 has a positive PopulationCount
            // or PopulationCountVirt.
            bool NOBLD = true;
            for (int t = 0; t < USER_UI.singletone.AllTERRA.Length; t++)
            {
                if (USER_UI.singletone.NewCliff[t].activeSelf && t != 10) //_______________ANY STORES
                {

                    if (USER_UI.singletone.AllTERRA[t].PopulationCountVirt > 0 || USER_UI.singletone.AllTERRA[t].PopulationCount > 0)
                    {
                        NOBLD = false;
                        break;
                    }
                }
            }//_________isNO BUILD
            if (NOBLD)
            {
                // With no population, SpecTerra goes to the first opened terra other than 10, 11
                // and 12.
                for (int t = 0; t < USER_UI.singletone.AllTERRA.Length; t++)
                {
                    if (USER_UI.singletone.NewCliff[t].activeSelf && t != 10 && t!= 11 && t != 12) //_______________FIRST STORE
                    {
                        SpecTerra.position = USER_UI.singletone.AllTERRA[t].transform.position;
                        break;
                    }
                }
            }
            else
            {
                // Otherwise SpecTerra goes to the opened terra with the largest
                // max(PopulationCount, PopulationCountVirt): counts 3/5 give 5 and beat 4/0, and
                // ties keep the earlier terra. If only terras 11 or 12 are populated, no candidate
                // matches and SpecTerra keeps its old position.
                int MostPlace = 0;
                for (int t = 0; t < USER_UI.singletone.AllTERRA.Length; t++)
                {
                    if (USER_UI.singletone.NewCliff[t].activeSelf && t != 10 && t != 11 && t != 12) //_______________ANY STORES
                    {
                        if (USER_UI.singletone.AllTERRA[t].PopulationCountVirt > 0 || USER_UI.singletone.AllTERRA[t].PopulationCount > 0) 
                        {
                            int MINICOUNT = USER_UI.singletone.AllTERRA[t].PopulationCount;
                            if (MINICOUNT < USER_UI.singletone.AllTERRA[t].PopulationCountVirt)
                            {
                                MINICOUNT = USER_UI.singletone.AllTERRA[t].PopulationCountVirt;
                            }
                            if (MostPlace < MINICOUNT)
                            {
                                MostPlace = MINICOUNT;
                                SpecTerra.position = USER_UI.singletone.AllTERRA[t].transform.position;
                            }
                        }
                    }
                }
            }



            // Shots 9, 15, 20 and 25 need a solar building; 11, 17 and 36 need a field; 34 needs
            // an atom building; 21, 24 and 37 need a wind one. Without it the camera flies shot
            // 13's path instead, still timed by TimeFly[Rakurs].
            if (((Rakurs == 9 || Rakurs == 15 || Rakurs == 20 || Rakurs == 25) && !HaveSolarRakurs) ||
                ((Rakurs == 11 || Rakurs == 17 || Rakurs == 36) && !HaveFieldRakurs) || ((Rakurs == 34) && !HaveAtomRakurs) ||
                (((Rakurs == 21 || Rakurs == 24 || Rakurs == 37) && !HaveWindRakurs)))
            {
                CinemCamera.transform.position = Vector3.Lerp(From[13].transform.position, To[13].transform.position, Execution / TimeFly[Rakurs]);
                CinemCamera.transform.rotation = Quaternion.Lerp(From[13].transform.rotation, To[13].transform.rotation, Execution / TimeFly[Rakurs]);
            }
            else
            {
                // Lerp clamps its factor to 0..1. With TimeShift 1 and TimeFly 5, the factor runs
                // from 0.2 to 0.8, so the camera reaches neither end transform.
                CinemCamera.transform.position = Vector3.Lerp(From[Rakurs].transform.position, To[Rakurs].transform.position, Execution / TimeFly[Rakurs]);
                CinemCamera.transform.rotation = Quaternion.Lerp(From[Rakurs].transform.rotation, To[Rakurs].transform.rotation, Execution / TimeFly[Rakurs]);
            }
            RenderSettings.fogDensity = FogDens[Rakurs];



            // Both timers grow by the same frame time, which keeps their one-second offset.
            Execution += Time.deltaTime;
            SpecExecution += Time.deltaTime;

            float TimeShift = 1.0f;
            if (ID == 1)
            {
                TimeShift = 0.0f;
            }


            // SpecRakurs moving past RakursEnd starts the exit about a second before Rakurs would
            // leave the final shot.
            if (SpecExecution >= TimeFly[Rakurs] - TimeShift)
            {
                SpecExecution = TimeShift;
                SpecRakurs++;
                if (SpecRakurs > RakursEnd)
                {
                    ExitCinema();
                }
            }
            // Rakurs advances on its own timer. The subtitle and effects update is skipped once
            // SpecRakurs has passed the end, which normally keeps Subtitles from being read for
            // the shot after the range.
            if (Execution >= TimeFly[Rakurs] - TimeShift)
            {
                Execution = TimeShift;
               
                Rakurs++;
               
                if (SpecRakurs <= RakursEnd)
                {
                    if (Subtitles[Rakurs].Length > 1)
                    {
                        SubtitlTxt.text = H_Localization.GetTextLang(Subtitles[Rakurs]);
                    }
                    else
                    {
                        SubtitlTxt.text = "";
                    }
                    setPfx();
                }
            }


        }//___________Rakurs NORMAL
        // GetKey reports held keys, so these exits are checked every frame, even after the shot
        // range has ended.
        if (UnityEngine.Input.GetKey(KeyCode.Space) || UnityEngine.Input.GetKey(KeyCode.Escape) || UnityEngine.Input.GetKey(KeyCode.Return))
        {
            ExitCinema();
        }
    }






}
