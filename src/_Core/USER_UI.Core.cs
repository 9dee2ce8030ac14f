/*
 * Runs the game's per-frame loop and the colony panels and cameras. Update plays the narrator
 * queue, handles building clicks and the ghost, and then, only while gameplay runs with a mode
 * chosen and no pause, advances a clock of game minutes. On every active colony that clock fires
 * hourly population moves and daily loan, theft and statistics steps. Statics such as BldID,
 * TerraCheck and NeedRefresh are shared with the building and counter code, so a building change
 * sets TerraCheck and the recount follows frames later in CountersUpdate. Camera switches keep a
 * pan per colony, and the speed and pause toggles drive Time.timeScale through H.
 */
using System;
using UnityEngine;

public partial class USER_UI : MonoBehaviour
{
    // game modes
    public static bool Allow_AllBlds;
    public static bool Allow_OrbitalOrder;
    public static bool Allow_Disaster;
    public static bool Allow_DisasterMaradeurs;
    public static bool Allow_TOWER_DEFENCE_MODE;
    public static bool Allow_UnlimMoney;
    public static bool Allow_FreeBuild;
    public static bool SIMULATION;
    /// <summary>
    /// Once true, OnEnable no longer resets the game and Update lets game time run.
    /// </summary>
    public bool Mode_Selected;
    public int TOWERDEF_WAVE;
    public int doneCnt;

    public static int PointsOfAuthority;
    public int MsgLastShow;
    public static bool SpeedUp;

    // administration / statistics windows
    public static int StatTerraID;
    public int TerraListFunc;
    public int HighlightStats;
    /// <summary>
    /// Frames left until the building recount; 0 means none is pending.
    /// </summary>
    public static float TerraCheck;
    public static bool NeedRefresh;

    // building placement
    public static int BldID = -1;

    // orbital station core building
    public static BLD OrbCoreLink;
    public static bool OrbCoreLinkAsBool;

    // university
    public static int GlobUniver;
    public int UniverResearch;

    // map generation, events
    public int LastSpounedID;
    // the first colony placed
    public int FirstCliff { get { return FirstInitedCliff; } set { FirstInitedCliff = value; } }
    public Vector3 LastEventCoord;
    /// <summary>
    /// Seconds left of the raid signal; Update counts it down and calls RaidEnds when it reaches 0.
    /// </summary>
    public static float EnemySignal;

    // calendar
    public int DayOfRule = 1;
    public int MonOfRule = 1;
    public int YerOfRule = 2100;
    public bool InvokePartyAtNight;

    // the game clock: a new game begins at 8:00
    public static int MinutesOfDay = 8 * 60;
    /// <summary>
    /// The whole hour, 0..23, of MinutesOfDay.
    /// </summary>
    public static int HourOut = 8;
    /// <summary>
    /// True only in the frame in which the hour changed, including the change from 23 to 0.
    /// </summary>
    public static bool HourPass;
    /// <summary>
    /// Ranges from 0 at night to 1 at noon.
    /// </summary>
    public static float DayNightSunFactor;

    /// <summary>
    /// Seconds left of the two sign fades, and seconds since the last autosave.
    /// </summary>
    public static float TaxTimerFade;
    public static float DecreasingPaymentFade;
    public static float AutoSaveTimer;

    // a game minute per 0.1 s: a day lasts 144 s at normal speed
    const float GameMinutesPerSecond = 10f;
    const int MinutesPerDay = 24 * 60;
    // four day phases (lightID): 0 night, 1 morning, 2 day, 3 evening
    const int MinutesPerPhase = 6 * 60;
    // autosave into slot 8 every 300 s
    const float AutoSaveInterval = 300f;
    /// <summary>
    /// The part of a game minute not yet counted; after each running Update it lies between 0 and
    /// just under 1.
    /// </summary>
    float MinuteFraction;

    void Awake()
    {
        // Awake runs before OnEnable on the same object, so singletone is already set when the
        // game starts.
        singletone = this;
    }

    // a game starts on 1 January 2100 with the startup cameras, and the first storages' timers start; shown again once
    // the mode is chosen, it keeps them
    void OnEnable()
    {
        if (Mode_Selected) return;
        ResetDate();
        SetStartupCamera();
        // The true argument also finds firstStorage components on inactive objects, so each one is
        // switched on.
        foreach (firstStorage f in FindObjectsOfType(typeof(firstStorage), true)) f.enabled = true;
    }

    void Update()
    {
        // the narrator's queue: [0] is the line playing
        if (QueuedSpeech > 0f)
        {
            // Unscaled time keeps the narration at its real pace while paused or sped up.
            QueuedSpeech -= Time.unscaledDeltaTime;
            if (QueuedSpeech <= 0f)
            {
                // Shifts the queue one place left and puts -1, the empty mark, in the last slot;
                // e.g. [3,7,-1] becomes [7,-1,-1] and clip 7 starts.
                Array.Copy(SpeecHwomanQueue, 1, SpeecHwomanQueue, 0, SpeecHwomanQueue.Length - 1);
                SpeecHwomanQueue[SpeecHwomanQueue.Length - 1] = -1;
                if (SpeecHwomanQueue[0] != -1)
                {
                    H_Sound_Music.PlayClipAt(SpeechWoman[SpeecHwomanQueue[0]], false, Vector3.zero, 1f, 3f, 25f);
                    // The next shift waits for the clip's length plus half a second of gap.
                    QueuedSpeech = SpeechWoman[SpeecHwomanQueue[0]].length + 0.5f;
                }
            }
        }

        // Both run before the gameplay check, so clicks and the ghost still work while paused or
        // before a mode is chosen.
        ClickBuilding();
        GhostFollow();

        if (!H.Main_Gameplay || !Mode_Selected || H.Pause)
        {
            // Cleared so that HourPass never stays true while the clock is stopped.
            HourPass = false;
            return;
        }

        int minuteWas = MinutesOfDay;
        int hourWas = MinutesOfDay / 60;
        bool dayBegins = false;
        // Scaled time drives the clock, so 3x speed runs it three times faster and a timeScale of
        // 0 stops it.
        MinuteFraction += Time.deltaTime * GameMinutesPerSecond;
        // A long frame can carry several minutes; e.g. 0.25 s gives 2.5, so there are two steps
        // now and 0.5 is kept for later. Passing 1439 wraps to 0 and marks a new day.
        while (MinuteFraction >= 1f)
        {
            MinuteFraction -= 1f;
            MinutesOfDay++;
            if (MinutesOfDay >= MinutesPerDay)
            {
                MinutesOfDay = 0;
                dayBegins = true;
            }
        }
        HourOut = MinutesOfDay / 60;
        HourPass = HourOut != hourWas;
        // The text is rebuilt only when the whole minute changed; e.g. 605 minutes shows as 10:05.
        if (MinutesOfDay != minuteWas)
        {
            Clock.text = HourOut.ToString("00") + ":" + (MinutesOfDay % 60).ToString("00");
        }

        // The fraction keeps the sun and the light phase moving smoothly within a minute; e.g. 720
        // (noon) gives sin(π/2) = 1, 1080 (18:00) gives 0, and the negative values before 6:00
        // clamp to 0.
        float dayMinutes = MinutesOfDay + MinuteFraction;
        // Integer division; e.g. 605 / 360 = 1, morning.
        lightID = MinutesOfDay / MinutesPerPhase;
        // sun up 6..18, highest at noon
        DayNightSunFactor = Mathf.Clamp01(Mathf.Sin((dayMinutes - 360f) / 720f * Mathf.PI));

        if (HourPass)
        {
            // births, arrivals and departures hourly
            for (int i = 0; i < AllTERRA.Length; i++)
            {
                TERRA t = AllTERRA[i];
                // Inactive colonies neither breed nor move.
                if (!t.gameObject.activeInHierarchy) continue;
                t.BirthMechanic();
                // the population wish moves into free places or leaves
                int move = Mathf.Clamp(t.PopulationWISH, -t.PopulationCount, Mathf.Max(0, t.PopulationPlaceMax - t.PopulationCount));
                // e.g. a wish of 10, a count of 40 and 45 places give move = clamp(10, -40, 5) =
                // 5, so the count becomes 45 and 5 of the wish waits for a later hour; a negative
                // wish can take away at most the whole population.
                t.PopulationCount += move;
                t.PopulationCountVirt += move;
                t.PopulationWISH -= move;
            }
        }
        // Set at most once per frame, when the minute count wrapped.
        if (dayBegins)
        {
            IncDate();
            // the campaign's days of calm
            Campain.WAIT_DAYS_PROGNOUSE++;
            // the days of a campaign disaster under way (-1 while none is)
            if (Campain.SPEC_OWERRIDE_DAYS >= 0) Campain.SPEC_OWERRIDE_DAYS++;
            // each day: the loan, theft and the 30-day histories
            for (int i = 0; i < AllTERRA.Length; i++)
            {
                if (AllTERRA[i].gameObject.activeInHierarchy)
                {
                    AllTERRA[i].CreditMechanic();
                    AllTERRA[i].StealMechanic();
                    AllTERRA[i].GeatherStats();
                }
            }
        }

        PartyProc();
        FollowDofPoint();

        // Scaled time again, so at 3x speed the 300 s pass in 100 real seconds and pause halts the
        // timer.
        AutoSaveTimer += Time.deltaTime;
        if (AutoSaveTimer > AutoSaveInterval)
        {
            // Reset to 0 rather than reduced by 300, so any overshoot is dropped.
            AutoSaveTimer = 0;
            H_SAVE_LOAD.SAVE(8);
        }

        // the tax blink and the payment sign fade
        if (TaxTimerFade > 0f)
        {
            TaxTimerFade -= Time.deltaTime;
            // The alpha stays at 0.294 while more than a second remains, then falls linearly to 0
            // over the last second.
            TaxBlinkOnClock.color = new Color(0.7f, 0.937f, 1f, 0.294f * Mathf.Clamp01(TaxTimerFade));
            if (TaxTimerFade <= 0f)
            {
                TaxTimerFade = 0f;
                TaxBlinkOnClock.gameObject.SetActive(false);
            }
        }
        if (DecreasingPaymentFade > 0f)
        {
            DecreasingPaymentFade -= Time.deltaTime;
            // Both signs share one timer; the positive sign peaks at 0.44 alpha, the negative one
            // at full alpha.
            TaxIsMoreZero.color = new Color(0f, 0.79f, 1f, 0.44f * Mathf.Clamp01(DecreasingPaymentFade));
            TaxIsLessZero.color = new Color(1f, 0f, 0f, Mathf.Clamp01(DecreasingPaymentFade));
            if (DecreasingPaymentFade <= 0f)
            {
                DecreasingPaymentFade = 0f;
                TaxIsMoreZero.gameObject.SetActive(false);
                TaxIsLessZero.gameObject.SetActive(false);
            }
        }
        // held up while a raider lives
        if (EnemySignal > 0f)
        {
            EnemySignal = Mathf.Max(0f, EnemySignal - Time.deltaTime);
            // The clamp to 0 makes this exact test hold, so RaidEnds fires once, on the frame the
            // signal runs out.
            if (EnemySignal == 0f) RaidEnds();
        }
        // Receives this frame's day flag and fractional minute of the day.
        if (Allow_TOWER_DEFENCE_MODE) TowerDefenceClock(dayBegins, dayMinutes);
        ResearchClock();
        CountersUpdate();

        CampaignWeather();
        // Progress, 0..1, through the current light phase; e.g. at 605 minutes (605 - 360) / 360 ≈
        // 0.68.
        SetGammaColor((dayMinutes - lightID * MinutesPerPhase) / MinutesPerPhase);
    }

    /// <summary>
    /// Works only where AllowSleep is set: it flips the sleep state, shows or hides the sleep mark,
    /// marks the colony's stats for refresh and schedules a recount 50 frames later through
    /// TerraCheck.
    /// </summary>
    public void BuildSleepToggle(BLD bld)
    {
        if (!bld.AllowSleep) return;
        bld.Sleep = !bld.Sleep;
        bld.MyZZZAsAllowSleep.SetActive(bld.Sleep);
        bld.MyTerra.statsRefresh = 1f;
        TerraCheck = 50f;
    }

    // a left click on a building opens its panel; not on the UI, nor while a ghost is up
    void ClickBuilding()
    {
        if (!H.Input_Click[0] || H.Input_OverGui || GhostOfPrebuild != null || CurrentTerra == null)
        {
            return;
        }
        Ray ray = H_camera.CurCamera.GetComponent<Camera>().ScreenPointToRay(Input.mousePosition);
        // Only the building layers are hit; a hit collider without a BLD opens nothing, but UnderC
        // still takes the null.
        if (Physics.Raycast(ray.origin, ray.direction, out RaycastHit hit, 5000f, RaycastBLDonly))
        {
            UnderC = hit.collider.GetComponent<BLD>();
            if (UnderC != null) BuildListCallNew(UnderC);
        }
    }

    // buildings with a part of the panel of their own
    const int DroneHubID = 155, CathedralID = 156, ModularID = 57;

    // the building's panel with the parts for it; a drag opens nothing
    public void BuildListCallNew(BLD bld)
    {
        if (H.Input_Moving[0]) return;
        // CountersUpdate reopens the panel on BuildHere whenever NeedRefresh is set.
        BuildHere = bld;
        BuildProperties.SetActive(true);
        // The localization key is Name followed by the BuildID, e.g. Name24, with an empty
        // fallback.
        BuildDescr.text = H_Localization.GetTextLang("Name" + bld.BuildID.ToString(), "");
        PriorSetVal();
        Prior.SetActive(bld.AllowPrior);
        Rot90.SetActive(bld.CanRot90);
        Rot_90.SetActive(bld.CanRot90);
        Rot180.SetActive(bld.CanRot180);
        // the first storage's grades, an upgrade's other grades
        bool grade = bld.BuildID == 0 || Array.IndexOf(Spec_GradeID, bld.BuildID) >= 0;
        Spec_GradeAny.SetActive(grade);
        // Spec_GradeBtns[i] pairs with Spec_GradeID[i]; the button for the building's own ID stays
        // hidden.
        for (int i = 0; i < Spec_GradeBtns.Length; i++) Spec_GradeBtns[i].gameObject.SetActive(grade && Spec_GradeID[i] != bld.BuildID);
        // the toggles' marks: the dome up, the bells paused, the day drones kept in
        Spec_Dome.SetActive(bld.BuildID == DomeID);
        // Child 1 of each toggle is its mark: on for a Prior of 0 on the dome, a nonzero Prior on
        // the cathedral, and Seconds below 0.1 on the drone hub.
        Spec_DomeTOGL.transform.GetChild(1).gameObject.SetActive(bld.Prior == 0);
        Spec_NorteDame.SetActive(bld.BuildID == CathedralID);
        Spec_NorteDameTOGL.transform.GetChild(1).gameObject.SetActive(bld.Prior != 0);
        Spec_DronesStation.SetActive(bld.BuildID == DroneHubID);
        Spec_DronesStationTOGL.transform.GetChild(1).gameObject.SetActive(bld.Seconds < 0.1f);
        // a house's variants
        Spec_GradeGardenSmall.SetActive(bld.BuildID >= 199 && bld.BuildID <= 204);
        // Each house range is inclusive and six IDs long, e.g. 16..21.
        Spec_GradeCottegeSmall.SetActive(bld.BuildID >= 16 && bld.BuildID <= 21);
        Spec_GradeRoman.SetActive(bld.BuildID >= 129 && bld.BuildID <= 134);
        Spec_GradeEurope.SetActive(bld.BuildID >= 193 && bld.BuildID <= 198);
        Spec_MODULAR.SetActive(bld.BuildID == ModularID);
        Spec_Bridge.SetActive(bld.BuildID == 24);
        // BuildID 24 is both the bridge and a trade building, so it shows both parts.
        bool trade = bld.BuildID == 40 || bld.BuildID == 153 || bld.BuildID == 24;
        Spec_TradeNew.SetActive(trade);
        Spec_Portal.SetActive(bld.BuildID == 40);
        Spec_Shuttle.SetActive(bld.BuildID == 153);
        // Only trade buildings refresh their buy and sell text; only the shuttle builds its target
        // list.
        if (trade) SetBuySellSettingsAsText();
        if (bld.BuildID == 153) PrepareShuttleSelectTargList();
    }

    public void RefreshInfo()
    {
        for (int i = 0; i < TerraFuncLink.Length; i++)
        {
            // Empty slots are skipped, and their texts keep their old values.
            if (TerraFuncLink[i] != null)
            {
                TerrasMoney[i].text = TerraFuncLink[i].ICmoney.ToString() + "¢";
                TerrasSelected[i].SetActive(TerraFuncLink[i] == CurrentTerra);
            }
        }
        if (CurrentTerra == null) return;
        TaxOut.text = CurrentTerra.TaxValue.ToString();
        Popul_CountTxt.text = CurrentTerra.PopulationCount.ToString();
        Popul_PlaceFree.text = (CurrentTerra.PopulationPlaceMax - CurrentTerra.PopulationCount).ToString();
        Popul_Workers.text = CurrentTerra.PopulationWORKS.ToString();
        Popul_Unemploy.text = CurrentTerra.PopulationBEZROB.ToString();
        EnergyRequiredTextVal.text = Mathf.RoundToInt(CurrentTerra.EnergyRequire).ToString();
        // A fraction shown as a percentage, e.g. 0.856 shows as 86%.
        EnergyPercentage.text = Mathf.RoundToInt(CurrentTerra.EnergyAffect * 100f).ToString() + "%";
        for (int i = 0; i < ReourceBarText.Length; i++)
        {
            // TovCntAll needs at least as many entries as ReourceBarText.
            ReourceBarText[i].text = CurrentTerra.TovCntAll[i].ToString();
        }
    }

    // Index: the colony slot (0-2 surface, 3 orbital station, 4 megapolis); UseCoord: look at X, Z
    public void SetCameraCliff(int Index, bool UseCoord, float X, float Z)
    {
        // TerraFuncLink[Index] must not be null, because terra.ID is read below.
        TERRA terra = TerraFuncLink[Index];
        // The colony being left stores the current pan, which is restored when it is next opened
        // without coordinates.
        if (CurrentTerra != null)
        {
            CurrentTerra.haveCamCoord = true;
            CurrentTerra.haveCamCoordX = H_camera.CurCamera.PaningX;
            CurrentTerra.haveCamCoordZ = H_camera.CurCamera.PaningZ;
        }
        CurrentTerra = terra;

        // the surface colonies share x -500..500; the orbital station and the megapolis lie apart
        Vector2 limX = new Vector2(-500, 500);
        int mask = CamDefault;
        // IDs 10 (orbital) and 11 (megapolis) get a range 1000 wide centred on their own x, and
        // their own culling mask.
        if (terra.ID == 10 || terra.ID == 11)
        {
            limX = new Vector2(terra.transform.position.x - 500, terra.transform.position.x + 500);
            mask = terra.ID == 10 ? (int)CamOrbital : (int)CamMegapol;
        }
        // All three view cameras get the same limits and mask, so a later view switch stays on
        // this colony.
        ISOMETRIC.GetComponent<H_camera>().Pan_Limit_X_min_max = limX;
        NORMAL.GetComponent<H_camera>().Pan_Limit_X_min_max = limX;
        TURIST.GetComponent<H_camera>().Pan_Limit_X_min_max = limX;
        ISOMETRIC.cullingMask = mask;
        NORMAL.cullingMask = mask;
        TURIST.cullingMask = mask;

        // The pan comes from the given coordinates, else the colony's stored pan, else the
        // colony's position.
        if (UseCoord)
        {
            H_camera.CurCamera.PaningX = X;
            H_camera.CurCamera.PaningZ = Z;
        }
        else if (terra.haveCamCoord)
        {
            H_camera.CurCamera.PaningX = terra.haveCamCoordX;
            H_camera.CurCamera.PaningZ = terra.haveCamCoordZ;
        }
        else
        {
            H_camera.CurCamera.PaningX = terra.transform.position.x;
            H_camera.CurCamera.PaningZ = terra.transform.position.z;
        }
        // The button locks and the info bar follow the new CurrentTerra.
        CheckLockMainButtons();
        RefreshInfo();
    }

    // the grids over the open cliffs
    public void SetCliffHL(bool state)
    {
        for (int i = 0; i < Grid.Length; i++)
        {
            // Grid and NewCliff are read by the same index; the grid of a hidden cliff keeps its
            // state.
            if (NewCliff[i].activeSelf) Grid[i].SetActive(state);
        }
    }

    public void GhostSetColor(bool canBuild)
    {
        // Only the root and its direct children are recoloured; deeper descendants keep their
        // material.
        Material mat = canBuild ? CanBuildHere : NotBuildHere;
        if (GhostOfPrebuild.GetComponent<Renderer>() != null) GhostOfPrebuild.GetComponent<Renderer>().material = mat;
        for (int i = 0; i < GhostOfPrebuild.childCount; i++)
        {
            if (GhostOfPrebuild.GetChild(i).GetComponent<Renderer>() != null) GhostOfPrebuild.GetChild(i).GetComponent<Renderer>().material = mat;
        }
    }

    // each research building adds one percent to the Univ60..63 bonus
    public void GlobUniverRecalc()
    {
        // CountBuildings calls this after it recounts the three global counts.
        GlobUniver = TERRA.UniverCountGlobal + TERRA.ResearchCentrCountGlobal + TERRA.IngenBureauCountGlobal;
    }

    public void SetGameCamera()
    {
        // The tourist toggle wins over the isometric one; with neither on, the normal view is
        // used.
        if (TuristON.activeSelf)
            SetViewCamera(TURIST);
        else if (IsometricON.activeSelf)
            SetViewCamera(ISOMETRIC);
        else
            SetViewCamera(NORMAL);
    }

    // a view looks where the last camera looked; back from a cinematic it is where it was
    void SetViewCamera(Camera view)
    {
        H_camera cam = view.GetComponent<H_camera>();
        // Coming from the cinematic camera, or re-selecting the same view, leaves the view's own
        // pan untouched.
        if (H_camera.CurCamera != cam && H_camera.CurCamera != CINEMATIC.GetComponent<H_camera>())
        {
            cam.PaningX = H_camera.CurCamera.PaningX;
            cam.PaningZ = H_camera.CurCamera.PaningZ;
        }
        H_camera.ChangeCamera(view);
    }

    // the depth of field's focus: the ground the camera looks at
    void FollowDofPoint()
    {
        Transform cam = H_camera.CurCamera.transform;
        // The megapolis (ID 11) uses its own ground mask.
        int ground = CurrentTerra != null && CurrentTerra.ID == 11 ? (int)RaycastDOF_Megapolis : (int)RaycastDOF;
        // The ray follows the view up to the far clip plane; without a hit, both points keep their
        // last position.
        if (Physics.Raycast(cam.position, cam.forward, out RaycastHit hit, cam.GetComponent<Camera>().farClipPlane, ground))
        {
            TargetDof.position = DofPoint.position = hit.point;
        }
    }

    // the speed button: three times the speed, again the normal one
    public void ToggleSpeedUp()
    {
        SpeedUp = !SpeedUp;
        SpeedUpStatus.text = SpeedUp ? H_Localization.GetTextLang("Fast", "Fast") : H_Localization.GetTextLang("Normal", "Normal");
        SpeedON.SetActive(SpeedUp);
        H.SetSlowMo(SpeedUp ? 3f : 1f);
        // While paused, timeScale is forced back to 0 after the speed change, so the new speed
        // waits for the unpause.
        if (H.Pause) Time.timeScale = 0f;
    }

    public void ToggleIngamePause()
    {
        // PauseON's active state is the pause state; unpausing passes H.UserSlowMo to SetSlowMo.
        bool pause = !PauseON.activeSelf;
        PauseON.SetActive(pause);
        H.Pause = pause;
        if (pause)
            Time.timeScale = 0f;
        else
            H.SetSlowMo(H.UserSlowMo);
    }
}
