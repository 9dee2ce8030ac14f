/*
 * Drives part of the player UI: it copies the trade limits of the selected building into input
 * fields, raises and shows authority points with medal pop-ups, unlocks or spawns content at set
 * point totals, and switches lock overlays on build menus. Authority follows one path: Honor_inc
 * or Honor_inc_spec raise PointsOfAuthority and may call CallMedalMsg, then Honor_refresh
 * recomputes every lock from the new total and the SIMULATION flag. MsgLastShow is shared state
 * that the medal browsing methods step from. The remaining methods rotate the selected building
 * together with its road or bridge neighbours, and reset cameras, fog and build lists to their
 * startup state.
 */
using UnityEngine;

using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System;

public partial class USER_UI : MonoBehaviour
{
    // TRADING
    public void SetBuySellSettingsAsText()
    {
        // Fills 15 rows, one per good index, so BuyLess, SellMore, OnceSell, OnceBuy and every
        // terrain array read here need at least 15 entries. Only BuildIDs 153, 40 and 24 write
        // anything; for any other selected building the fields are left untouched.
        for (int i = 0; i < 15; i++)
        {
            if (BuildHere.BuildID == 153)
            { // SPACE TRADE
                BuyLess[i].text = BuildHere.MyTerra.Space_BuyLess[i].ToString();
                SellMore[i].text = BuildHere.MyTerra.Space_SellMore[i].ToString();
                OnceSell[i].text = BuildHere.MyTerra.Space_OnceSell[i].ToString();
                OnceBuy[i].text = BuildHere.MyTerra.Space_OnceBuy[i].ToString();
                // Space and portal rows are always editable, unlike bridge rows, which depend on
                // the far end.
                SellMore[i].interactable = BuyLess[i].interactable = OnceSell[i].interactable = OnceBuy[i].interactable = true;


                // Stored sentinel values show as empty text instead of a number: SellMore blanks
                // at 77777 and the other three at 0. A row holding SellMore 77777 and zeros
                // elsewhere therefore shows four empty fields.
                if (BuildHere.MyTerra.Space_SellMore[i] == 77777) SellMore[i].text = ""; // выручить
                if (BuildHere.MyTerra.Space_BuyLess[i] == 0) BuyLess[i].text = ""; // сэкономить
                if (BuildHere.MyTerra.Space_OnceSell[i] == 0) OnceSell[i].text = ""; // разово закнчить
                if (BuildHere.MyTerra.Space_OnceBuy[i] == 0) OnceBuy[i].text = "";

            }
            else if (BuildHere.BuildID == 40)
            {// PORTAL TRADE
                BuyLess[i].text = BuildHere.MyTerra.Portal_BuyLess[i].ToString();
                SellMore[i].text = BuildHere.MyTerra.Portal_SellMore[i].ToString();
                OnceSell[i].text = BuildHere.MyTerra.Portal_OnceSell[i].ToString();
                OnceBuy[i].text = BuildHere.MyTerra.Portal_OnceBuy[i].ToString();
                SellMore[i].interactable = BuyLess[i].interactable = OnceSell[i].interactable = OnceBuy[i].interactable = true;


                if (BuildHere.MyTerra.Portal_SellMore[i] == 77777) SellMore[i].text = ""; // выручить
                if (BuildHere.MyTerra.Portal_BuyLess[i] == 0) BuyLess[i].text = ""; // сэкономить
                if (BuildHere.MyTerra.Portal_OnceSell[i] == 0) OnceSell[i].text = ""; // разово закнчить
                if (BuildHere.MyTerra.Portal_OnceBuy[i] == 0) OnceBuy[i].text = "";
            }
            else if (BuildHere.BuildID == 24)
            {// BRIDGE TRADE
                // A bridge keeps two separate setting sets, chosen by BridgeCouple; any value
                // other than 1 or 2 leaves the row unchanged.
                if (BuildHere.BridgeCouple == 1)
                {
                    BuyLess[i].text = BuildHere.MyTerra.Bridge1_BuyLess[i].ToString();
                    SellMore[i].text = BuildHere.MyTerra.Bridge1_SellMore[i].ToString();
                    OnceSell[i].text = BuildHere.MyTerra.Bridge1_OnceSell[i].ToString();
                    OnceBuy[i].text = BuildHere.MyTerra.Bridge1_OnceBuy[i].ToString();
                    // The row is editable only while the linked end (HaveBridgeThere) still holds
                    // the sentinel set for this good: BuyLess, OnceSell and OnceBuy at 0 and
                    // SellMore at 77777. For example, if the far end has BuyLess 5 for good 3, all
                    // four fields of row 3 here become non-interactable, so only one side of the
                    // pair can set limits on a good.
                    SellMore[i].interactable = BuyLess[i].interactable = OnceSell[i].interactable = OnceBuy[i].interactable = BuildHere.HaveBridgeThere.MyTerra.Bridge1_BuyLess[i] == 0 && BuildHere.HaveBridgeThere.MyTerra.Bridge1_SellMore[i] == 77777 && BuildHere.HaveBridgeThere.MyTerra.Bridge1_OnceSell[i] == 0 && BuildHere.HaveBridgeThere.MyTerra.Bridge1_OnceBuy[i] == 0;

                    if (BuildHere.MyTerra.Bridge1_SellMore[i] == 77777) SellMore[i].text = ""; // выручить
                    if (BuildHere.MyTerra.Bridge1_BuyLess[i] == 0) BuyLess[i].text = ""; // сэкономить
                    if (BuildHere.MyTerra.Bridge1_OnceSell[i] == 0) OnceSell[i].text = ""; // разово закнчить
                    if (BuildHere.MyTerra.Bridge1_OnceBuy[i] == 0) OnceBuy[i].text = "";

                }
                else if (BuildHere.BridgeCouple == 2)
                {
                    BuyLess[i].text = BuildHere.MyTerra.Bridge2_BuyLess[i].ToString();
                    SellMore[i].text = BuildHere.MyTerra.Bridge2_SellMore[i].ToString();
                    OnceSell[i].text = BuildHere.MyTerra.Bridge2_OnceSell[i].ToString();
                    OnceBuy[i].text = BuildHere.MyTerra.Bridge2_OnceBuy[i].ToString();
                    // Same rule as the first couple, checked against the far end's second-couple
                    // arrays.
                    SellMore[i].interactable = BuyLess[i].interactable = OnceSell[i].interactable = OnceBuy[i].interactable = BuildHere.HaveBridgeThere.MyTerra.Bridge2_BuyLess[i] == 0 && BuildHere.HaveBridgeThere.MyTerra.Bridge2_SellMore[i] == 77777 && BuildHere.HaveBridgeThere.MyTerra.Bridge2_OnceSell[i] == 0 && BuildHere.HaveBridgeThere.MyTerra.Bridge2_OnceBuy[i] == 0;


                    if (BuildHere.MyTerra.Bridge2_SellMore[i] == 77777) SellMore[i].text = ""; // выручить
                    if (BuildHere.MyTerra.Bridge2_BuyLess[i] == 0) BuyLess[i].text = ""; // сэкономить
                    if (BuildHere.MyTerra.Bridge2_OnceSell[i] == 0) OnceSell[i].text = ""; // разово закнчить
                    if (BuildHere.MyTerra.Bridge2_OnceBuy[i] == 0) OnceBuy[i].text = "";
                }
            }
        }
    }

    /// <summary>
    /// Reads the edited fields back first, so the portal request below is built from the new
    /// values. Only a portal (BuildID 40) sends a request from here; other building types send
    /// nothing further.
    /// </summary>
    public void ChangeTradingSettings()
    {
        SetBuySellSettingsFromText();

        if (BuildHere != null)
        {
            if (BuildHere.BuildID == 40) BuildHere.MyTerra.SetupTradingRequest_portal();
        }
    }

    // AUTHORITY
    public void CallMedalMsg(int Medal)
    {
        // Medals below 3 have no message, and indices past ImagehonorList or without a sprite are
        // ignored, so a call with 0 to 2 changes nothing. MsgLastShow records the shown medal so
        // the Next and Prew handlers can step from it.
        if (Medal >= 3 && Medal < ImagehonorList.Length && ImagehonorList[Medal] != null)
        {
            MsgLastShow = Medal;
            ImageForHonMsg.sprite = ImagehonorList[Medal];
            TextForHonMsg.text = H_Localization.GetTextLang("MedalMsg" + Medal.ToString(), "");
            HonorMessage.SetActive(true);
            // Next is offered only below the player's current total and Prev only above medal 3.
            // With 12 points, showing medal 5 enables both, while showing medal 12 hides Next.
            HonorMessageNext.SetActive(Medal < PointsOfAuthority);
            HonorMessagePrev.SetActive(Medal > 3);
        }
    }

    /// <summary>
    /// Opens the pop-up at the medal for the current authority total; nothing opens if that total
    /// is below 3 or has no sprite.
    /// </summary>
    public void CallMedalMsgCurr()
    {
        CallMedalMsg(PointsOfAuthority);
    }

    public void CallMedalMsgNext()
    {
        // Moves MsgLastShow up one step at a time, skipping indices without a sprite, for at most
        // 100 steps; if no medal is found the pop-up keeps what it shows.
        for (int i = 0; i < 100; i++)
        {
            MsgLastShow++;
            if (MsgLastShow >= 3 && MsgLastShow < ImagehonorList.Length && ImagehonorList[MsgLastShow] != null)
            {
                CallMedalMsg(MsgLastShow);
                break;
            }
        }
    }

    public void CallMedalMsgPrew()
    {
        // Mirror of the forward search toward lower medals; once below 3 nothing more can be
        // shown.
        for (int i = 0; i < 100; i++)
        {
            MsgLastShow--;
            if (MsgLastShow >= 3 && MsgLastShow < ImagehonorList.Length && ImagehonorList[MsgLastShow] != null)
            {
                CallMedalMsg(MsgLastShow);
                break;
            }
        }
    }

    /// <summary>
    /// Adds one point while under 15, or under 30 in SIMULATION. At the cap the call does nothing,
    /// not even the refresh.
    /// </summary>
    public void Honor_inc()
    {// (point leave zero) // без Особых условий на запрет допуска к строениям
        if (PointsOfAuthority < 15 || (PointsOfAuthority < 30 && SIMULATION))
        {
            PointsOfAuthority++;
            //SMERSH POINTS

            // Полигон
            if (PointsOfAuthority == 11)
            { // без Medal DISPLAY
                // At 11 points, metal and uranium of terrain link 2 are scaled to 70% (1.0 becomes
                // 0.7), and outside SIMULATION links 0 and 1 as well. Because this multiplies,
                // reaching 11 again after Honor_Clear lowers them further, 0.7 to 0.49.
                if(!SIMULATION)
                {
                    TerraFuncLink[0].Metal *= 0.7f;
                    TerraFuncLink[0].Uran *= 0.7f;
                    TerraFuncLink[1].Metal *= 0.7f;
                    TerraFuncLink[1].Uran *= 0.7f;
                }
                TerraFuncLink[2].Metal *= 0.7f;
                TerraFuncLink[2].Uran *= 0.7f;
            }
            // MEDAL DISPLAY
            if ((SIMULATION && PointsOfAuthority < 15) || !SIMULATION) CallMedalMsg(PointsOfAuthority);
            // The medal pop-up just above runs for every total outside SIMULATION but only below
            // 15 inside it. The "+1" notice with MedalIcon is added for totals under 100.
            if (PointsOfAuthority < 100)
                H.Notify_add(false, Vector3.zero, MedalIcon, 5f, false, "+1");

            // LAUNCH
            Honor_refresh();
        }
    }
    /// <summary>
    /// Unlike Honor_inc this has no upper cap, and in SIMULATION it does nothing. The events below
    /// key on exact totals, so a total reached another way does not fire them.
    /// </summary>
    public void Honor_inc_spec()
    {// ! работает на всех строениях - без Medal DISPLAY
        //SMERSH POINTS

        if (!SIMULATION)
        {

            PointsOfAuthority++;
            // The pop-up appears only if ImagehonorList holds a sprite at the new total.
            CallMedalMsg(PointsOfAuthority);
            // Верфь, Штаб
            if (PointsOfAuthority==16 && GameObject.FindGameObjectsWithTag("FortifHave").Length==0)
            {
                // At 16, each object tagged Fortif gets an under-construction copy of prefab slot
                // 15 at its pose, but only while nothing carries the FortifHave tag, which keeps
                // the spawn from repeating.
                Debug.Log("Creating Fortification");
                foreach (GameObject Fortif in GameObject.FindGameObjectsWithTag("Fortif"))
                {
                    Instantiate(BuildUnderConstructPrefab[15], Fortif.transform.position, Fortif.transform.rotation); // 15 id - fortif
                }
            }
            // цена ИЦ
            if (PointsOfAuthority == 20)
            {
                // At 20 both the starting and current business sum of terrain 10 are set, and
                // TerraCheck is set with them.
                AllTERRA[10].ICmoneyStart = AllTERRA[10].ICmoney = 152362;//бвм цены + 18%
                TerraCheck = 50f;
            }
            //ОРбитальная модель
            if (PointsOfAuthority == 22)
            {
                Debug.Log("Creating Solar Ring!");
                // Six copies of prefab slot 16 share one off-map point, turned 60 degrees apart
                // (0, 60 up to 300). Each copy takes its costs from build prefab 174: metal into
                // Tov_REQ[0], accum into Tov_REQ[5], engine into Tov_REQ[6], and the IC money
                // price.
                for (int i = 0; i < 6; i++)
                {
                    BLD atomBLD = Instantiate(BuildUnderConstructPrefab[16], new Vector3(-1000f, -7.54f, 0f), Quaternion.Euler(0f, i * 60f, 0f)).GetComponent<BLD>();// прототипы продолжат дальнейшее обновление
                    atomBLD.Tov_REQ[0] = singletone.BuildPrefabs[174].GetComponent<BLD>().BuildPrice_Metal;// 174 - MW
                    atomBLD.Tov_REQ[5] = singletone.BuildPrefabs[174].GetComponent<BLD>().BuildPrice_Accum;// 174 - Accum
                    atomBLD.Tov_REQ[6] = singletone.BuildPrefabs[174].GetComponent<BLD>().BuildPrice_Engine;// 174 - Enine
                    atomBLD.Prod_REQ_ICmoney = singletone.BuildPrefabs[174].GetComponent<BLD>().BuildPrice_ICmoney;// 174 - Icmoney
                }
            }
            if (PointsOfAuthority == 24)
            {
                // At 24 a single copy of prefab slot 17 goes to the same point, with its costs
                // taken from build prefab 175 into the same slots.
                Debug.Log("Creating Solar Scanner!");
                BLD atomBLD = Instantiate(BuildUnderConstructPrefab[17], new Vector3(-1000f, -7.54f, 0f), Quaternion.Euler(0f, 0f, 0f)).GetComponent<BLD>();// прототипы продолжат дальнейшее обновление
                atomBLD.Tov_REQ[0] = singletone.BuildPrefabs[175].GetComponent<BLD>().BuildPrice_Metal;// 175 - MW
                atomBLD.Tov_REQ[5] = singletone.BuildPrefabs[175].GetComponent<BLD>().BuildPrice_Accum;// 175 - Accum
                atomBLD.Tov_REQ[6] = singletone.BuildPrefabs[175].GetComponent<BLD>().BuildPrice_Engine;// 175 - Enine
                atomBLD.Prod_REQ_ICmoney = singletone.BuildPrefabs[175].GetComponent<BLD>().BuildPrice_ICmoney;// 175 - Icmoney
            }
            // new prairie
            if (PointsOfAuthority == 25)
            {
                // ! NEW LAND MOVE
                NewCliff[11].transform.position = new Vector3(1000f, 0f, 0f); // new cliff transform update
                // Writing both current and Start values sets up terrain 11 with a fixed business
                // sum and resource levels after its cliff is moved; Uran and Metal get no Start
                // value here.
                AllTERRA[11].ICmoneyStart = AllTERRA[11].ICmoney = 13500; // prairie business sum
                AllTERRA[11].Sunny = AllTERRA[11].StartSunny = 0.9f;
                AllTERRA[11].WindPower = AllTERRA[11].StartWindPower = 0.9f;
                AllTERRA[11].Fish = AllTERRA[11].StartFish = 0.9f;
                AllTERRA[11].Water = AllTERRA[11].StartWater = 0.9f;
                AllTERRA[11].Ground = AllTERRA[11].StartGround = 0.75f;
                AllTERRA[11].Uran = 0.7f;
                AllTERRA[11].Metal = 0.6f;

            }
            // At 26 the terrain 11 resources are written again with the same values as at 25.
            if (PointsOfAuthority == 26)
            {
                // ! set BBM terra 11 from laking High Technology - НЕ УДАЛЯТЬ - at auth 26
                AllTERRA[11].Sunny = AllTERRA[11].StartSunny = 0.9f;
                AllTERRA[11].WindPower = AllTERRA[11].StartWindPower = 0.9f;
                AllTERRA[11].Fish = AllTERRA[11].StartFish = 0.9f;
                AllTERRA[11].Water = AllTERRA[11].StartWater = 0.9f;
                AllTERRA[11].Ground = AllTERRA[11].StartGround = 0.75f;
                AllTERRA[11].Uran = 0.7f;
                AllTERRA[11].Metal = 0.6f;
            }
            // Also at 26, three wall pieces of prefab slot 18 are placed at fixed positions,
            // turned 0, 120 and -120 degrees about Y.
            if (PointsOfAuthority == 26) // robot wall
            {
                //WALL model
                Debug.Log("Creating WALL RING");
                //terra0
                Instantiate(BuildUnderConstructPrefab[18], new Vector3(1034.04f, 0f, -299.8f), Quaternion.Euler(0f, 0f, 0f));
                Instantiate(BuildUnderConstructPrefab[18], new Vector3(842.5f, 0f, 21.6f), Quaternion.Euler(0f, 120f, 0f));
                Instantiate(BuildUnderConstructPrefab[18], new Vector3(1223.6f, 0f, 26.1f), Quaternion.Euler(0f, -120f, 0f));
            }
            if (PointsOfAuthority == 27)
            {
                //Waterline model
                Debug.Log("Creating WATERLINE");
                // Prefab slot 19 is created at the position and rotation stored in the prefab.
                Instantiate(BuildUnderConstructPrefab[19]);

            }
            // работает сутки
            if (PointsOfAuthority == 30)
            {
                // Only sets the flag; the code that reads InvokePartyAtNight acts on it.
                InvokePartyAtNight = true;
            }
            if (PointsOfAuthority >= 20)
            {
                // Unlike the exact-total events, this runs for every total from 20 up, so later
                // gains keep the orbital order disallowed.
                Allow_OrbitalOrder = false;
            }
            if (PointsOfAuthority < 100)
                H.Notify_add(false, Vector3.zero, MedalIcon, 5f, false, "+1");

            // LAUNCH
            Honor_refresh();
        }
    }
    /// <summary>
    /// Resets to zero and refreshes the locks, which also hides the HonorPoints counter, shown only
    /// for 1 to 100. Resource cuts and objects spawned at earlier totals are not undone here.
    /// </summary>
    public void Honor_Clear()
    {
        PointsOfAuthority = 0;
        Honor_refresh();
        UnderCliffCategoryOpened.SetActive(false);

    }
    public void Honor_refresh()
    {
        // Every lock is recomputed from the current total, so this must run after any change to
        // PointsOfAuthority or Allow_AllBlds.
        HonorOut.text = PointsOfAuthority.ToString();
        HonorPoints.SetActive(PointsOfAuthority > 0 && PointsOfAuthority < 101);
        //SMERSH POINTS
        if(SIMULATION)
        {
            // In SIMULATION the thresholds are 3, 7, 11, 14, 15, 20 and 25. Allow_AllBlds lifts
            // all of them except the 25 lock, and the orbital, megapolis, antenna and plain beacon
            // locks are forced off. At 8 points, for example, HonorLockSide and HonorLockDown hide
            // while ModularLock stays shown.
            HonorLockSide.SetActive(PointsOfAuthority < 3 && !Allow_AllBlds);// № 5 ---->
            DefenceOnWallLock.SetActive(PointsOfAuthority < 3 && !Allow_AllBlds);
            HonorLockDown.SetActive(PointsOfAuthority < 7 && !Allow_AllBlds);//№6
            ModularLock.SetActive(PointsOfAuthority < 11 && !Allow_AllBlds); // № 9
            BeaconLock.SetActive(false);
            BeaconLock15.SetActive(PointsOfAuthority < 15 && !Allow_AllBlds);// № 12
            Lock20ArchitBureau.SetActive(PointsOfAuthority < 20 && !Allow_AllBlds);
            HonorLock25BureauUniver.SetActive(PointsOfAuthority < 25);
            HonorLockTourism.SetActive(PointsOfAuthority < 14 && !Allow_AllBlds);//№8
            HonorLockAntene.SetActive(false);// № 13
            OrbitalButtonCaller.SetActive(false); //№20 ---->
            MegapolisButtonCaller.SetActive(false); //№25 ---->
            HonorLockOrbite.SetActive(false); //№15 
            HonorLockMegapolis.SetActive(false);//№20 ---------- до 25
            //SIMULATION
            SpecTaskLink.SetSpecTask();
        }
        else
        {
            // Outside SIMULATION the beacon lock uses 29, the antenna lock 19 and ignores
            // Allow_AllBlds, and the orbital and megapolis items swap at 15, 20 and 25. At 17
            // points HonorLockOrbite shows; at 22 the orbital button and the megapolis lock; at 25
            // the megapolis button.
            HonorLockSide.SetActive(PointsOfAuthority < 3 && !Allow_AllBlds);// № 5 ----> 
            DefenceOnWallLock.SetActive(PointsOfAuthority < 3 && !Allow_AllBlds);
            HonorLockDown.SetActive(PointsOfAuthority < 7 && !Allow_AllBlds);//№6
            ModularLock.SetActive(PointsOfAuthority < 11 && !Allow_AllBlds);// № 9
            BeaconLock.SetActive(PointsOfAuthority < 29 && !Allow_AllBlds);
            BeaconLock15.SetActive(false);// № 12
            HonorLockTourism.SetActive(PointsOfAuthority < 14 && !Allow_AllBlds);//№8
            HonorLockAntene.SetActive(PointsOfAuthority < 19);// № 13
            Lock20ArchitBureau.SetActive(PointsOfAuthority < 20 && !Allow_AllBlds);
            HonorLock25BureauUniver.SetActive(PointsOfAuthority < 25);
            OrbitalButtonCaller.SetActive(PointsOfAuthority >= 20);//№20
            MegapolisButtonCaller.SetActive(PointsOfAuthority >= 25);//№25
            HonorLockOrbite.SetActive(PointsOfAuthority >= 15 && PointsOfAuthority < 20);//№15
            HonorLockMegapolis.SetActive(PointsOfAuthority >= 20 && PointsOfAuthority < 25);//№20 - до 25
            LocOrderSupport.SetActive(PointsOfAuthority >= 16);
            LocOrderAntene.SetActive(PointsOfAuthority >= 19);
            LocBldAntene.GetComponent<Button>().interactable = PointsOfAuthority >= 19;
            // The cryo block appears only from 21 points and while the current camera's minimum X
            // pan limit lies below -600.
            CrioBlock.SetActive(PointsOfAuthority >= 21 && H_camera.CurCamera.Pan_Limit_X_min_max.x < -600f); // cryo - locked
            //not SIMULATION
            SpecTaskLink.SetSpecTask();
        }
    }

    public void CheckLockMainButtons()
    {
        // Without a current terrain only the univer lock below is updated, as it depends on a
        // global count; any overlay left null is skipped.
        if (CurrentTerra != null)
        {
            if(LOCK_STORAGE!=null) LOCK_STORAGE.SetActive(CurrentTerra.StorageCount <= 0);
            if (LOCK_BANK != null) LOCK_BANK.SetActive(CurrentTerra.BankCount <= 0);
            // A capitol anywhere counts toward the admin unlock, so admin opens on a terrain with
            // no admin building of its own.
            if (LOCK_ADMIN != null) LOCK_ADMIN.SetActive(CurrentTerra.AdminCount + TERRA.CapitolCntGlobal <= 0);
            if (LOCK_ADMIN_ORBITE != null) LOCK_ADMIN_ORBITE.SetActive(CurrentTerra.ID != 10);
            // The trade locks show in the opposite case: when a portal or shuttle already exists
            // on the terrain.
            if (LOCK_TRADE_PORTAL != null) LOCK_TRADE_PORTAL.SetActive(CurrentTerra.PortalCount > 0);
            if (LOCK_TRADE_SHUTTLE != null) LOCK_TRADE_SHUTTLE.SetActive(CurrentTerra.ShuttleCount > 0);
        }
        if (LOCK_UNIVER != null) LOCK_UNIVER.SetActive(TERRA.UniverCountBuilded <= 0);
    }
    /// <summary>
    /// Turns the selected building by deg degrees about Y; for the road hubs it also sets
    /// rebuildRoads on child AutoRoad crosses to a random value from 0.3 to 0.7.
    /// </summary>
    public void RotateOn(int deg)
    {// при развороте автодорог - добавляем RANDOM на перезарядку
        BuildHere.gameObject.transform.Rotate(0f, deg, 0f);
        if (BuildHere.BuildID == 61 || BuildHere.BuildID == 140 ) // В - или КОСМОДРОМ
        {
            // предыдущий имеющийся космодром
            for (int i = 0; i < BuildHere.MyTerra.AllBlds.Length; i++)
            {
                if (BuildHere.MyTerra.AllBldsBOOL[i] && BuildHere.MyTerra.AllBlds[i] != null)
                {
                    if (BuildHere.MyTerra.AllBlds[i].BuildID == 61 || BuildHere.MyTerra.AllBlds[i].BuildID == 140)
                    {
                        // A squared distance under 120 means centres closer than about 10.95
                        // units, so only nearby hubs of type 61 or 140 are touched.
                        if ((BuildHere.transform.position - BuildHere.MyTerra.AllBlds[i].transform.position).sqrMagnitude < 120) // 10 шагов - важная защита
                        { 
                            // угловые крестовины
                            int otherCrosses = 4;
                            // Type 140 has two cross children and 61 has four; the first children
                            // by index must carry AutoRoad, or GetComponent returns null and the
                            // assignment throws.
                            if (BuildHere.MyTerra.AllBlds[i].BuildID == 140) otherCrosses = 2;
                            for (int ii = 0; ii < otherCrosses; ii++)
                            {
                                BuildHere.MyTerra.AllBlds[i].transform.GetChild(ii).GetComponent<AutoRoad>().rebuildRoads = UnityEngine.Random.Range(0.3f, 0.7f);
                            }

                        }
                    }
                }
            }
            // The rotated building's own crosses get a random value in the same range.
            int crosses = 4;
            if (BuildHere.BuildID == 140) crosses = 2;
            // this - дочерние - угловые крестовины 
            for (int ii = 0; ii < crosses; ii++)
            {
                BuildHere.transform.GetChild(ii).GetComponent<AutoRoad>().rebuildRoads = UnityEngine.Random.Range(0.3f, 0.7f);
            }

        }
        if (BuildHere.BuildID == 108)
        {//вращение мостов вокруг УлУ (вернее, вращение самих строений вокруг своей оси)
            foreach (BLD mBLD in BuildHere.MyTerra.AllBlds)
            {
                // For building 108, neighbours of types 109 to 114 whose X and Z both lie within
                // 1.2 of its centre swing around its position by the same angle. A bridge object
                // held by the AutoBrdg on child 1 is destroyed first.
                if (mBLD != null && mBLD != BuildHere && mBLD.BuildID >= 109 && mBLD.BuildID <= 114 && Mathf.Abs(mBLD.transform.position.x - BuildHere.transform.position.x) < 1.2f && Mathf.Abs(mBLD.transform.position.z - BuildHere.transform.position.z) < 1.2f)
                {
                    if (mBLD.transform.GetChild(1).GetComponent<AutoBrdg>() != null && mBLD.transform.GetChild(1).GetComponent<AutoBrdg>().HaveBrige != null) Destroy(mBLD.transform.GetChild(1).GetComponent<AutoBrdg>().HaveBrige);
                    mBLD.transform.RotateAround(BuildHere.transform.position, Vector3.up, deg);
                }
            }
        }
    }
    /// <summary>
    /// Restores the startup UI: fixed entries of BuildListHIDE_ORB are shown and every
    /// BuildListSHOW_ORB entry is hidden, then all three cameras get the default culling mask, X
    /// and Z pan limits of -500 to 500 and Rot_Y 0.
    /// </summary>
    public void SetStartupCamera()
    {
        BuildListHIDE_ORB[0].SetActive(true);//From PrefabBLD
        BuildListHIDE_ORB[12].SetActive(true);//localOrderAntene
        BuildListHIDE_ORB[13].SetActive(true);//localOrderVerf
        BuildListHIDE_ORB[14].SetActive(true);//localOrderKamen
        //дополнительное зануление кнопочных кэшей - чтобы в груше не искало, что у выбросов настройки имеются
        for (int i = 0; i < BuildListSHOW_ORB.Length; i++)
        {
            BuildListSHOW_ORB[i].SetActive(false);//CRIO - clear
        }
        //Vertical Pop pos - at camera - depends at Inspector settings
        PopPos.localPosition = Vector3.zero;
        CrioBlock.SetActive(false);
        BuildList.SetActive(false);
        Signal.gameObject.SetActive(false);
        //camera props
        ISOMETRIC.cullingMask = CamDefault;
        NORMAL.cullingMask =  CamDefault;
        TURIST.cullingMask = CamDefault;
        // ISOMETRIC sees farther (1800) than NORMAL and TURIST (1000); NORMAL also gets its
        // rotation limits and pan height reset.
        ISOMETRIC.farClipPlane = 1800;
        NORMAL.farClipPlane = 1000;
        TURIST.farClipPlane = 1000;
        NORMAL.GetComponent<H_camera>().Rot_Limit_X_direction = 40;
        NORMAL.GetComponent<H_camera>().Rot_Limit_X_value = 40;
        NORMAL.GetComponent<H_camera>().PaningY_targ = NORMAL.GetComponent<H_camera>().PaningY = 2.79f;
        //Изометрической ограничения, но НЕ поворот
        ISOMETRIC.GetComponent<H_camera>().Pan_Limit_X_min_max = new Vector2(-500, 500);
        ISOMETRIC.GetComponent<H_camera>().Pan_Limit_Z_min_max = new Vector2(-500, 500);
        ISOMETRIC.GetComponent<H_camera>().Rot_Y = 0;
        //NORMAL
        NORMAL.GetComponent<H_camera>().Pan_Limit_X_min_max = new Vector2(-500, 500);
        NORMAL.GetComponent<H_camera>().Pan_Limit_Z_min_max = new Vector2(-500, 500);
        NORMAL.GetComponent<H_camera>().Rot_Y = 0;
        //TURIST
        TURIST.GetComponent<H_camera>().Pan_Limit_X_min_max = new Vector2(-500, 500);
        TURIST.GetComponent<H_camera>().Pan_Limit_Z_min_max = new Vector2(-500, 500);
        TURIST.GetComponent<H_camera>().Rot_Y = 0;

        //saveusto - если нижняя кнопка горит, то в старт туман включить
        if(IsometricON.activeSelf)// тайм-капсула обьект - в таком состоянии отображать нединамический туман
        {
            // Fog density follows IsometricON: 0.0005 while it is active, 0.0019 otherwise; no
            // other fog setting is changed.
            RenderSettings.fogDensity = 0.0005f;
        }
        else
        {
            RenderSettings.fogDensity = 0.0019f;
        }
    }

    public void SetCameraCliffBTN(int Index)
    {
        // Button entry point: always passes false and two zeros for the remaining SetCameraCliff
        // arguments, so only Index varies.
        SetCameraCliff(Index, false, 0f, 0f);
    }
}
