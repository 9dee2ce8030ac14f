/*
 * Handles several panel actions of the user interface partial class: it writes shuttle
 * destinations and fill rates into a terra's reserved stats slots, opens the portal or shuttle
 * building panel, puts building groups to sleep or wakes them, spawns an attack wave against a
 * terra, applies the chosen game mode, advances an in-game date and copies trade limits from text
 * fields into per-terra arrays. Most methods work on state shared across the class, such as
 * BuildHere, CurrentTerra, AllTERRA, TerraFuncLink and UnivDone, so a building must already be
 * selected into BuildHere before SetShuttleTarg or the buy/sell methods run. OkMode reads the
 * toggles that SetMode presets. Attack ends by calling MassOnOffSys to wake group 0 buildings on
 * linked terras whose LActive[12] flag is set.
 */
using UnityEngine;
using UnityEngine.UI;

public partial class USER_UI : MonoBehaviour
{
    /// <summary>
    /// Moves the highlight onto the pressed button, then writes a destination ID into slot 28 and a
    /// fill rate into slot 29 of the selected building's terra. Every rate written here is half its
    /// normal value once UnivDone[56] is set. st must be a valid index into BtnSelectShuttleTarg.
    /// </summary>
    public void SetShuttleTarg(int st)
    {
        ShuttleTargHL.transform.position = BtnSelectShuttleTarg[st].transform.position;

        // Choice 0 writes 10 as the destination, with rate 8, or 4 when UnivDone[56] is set.
        if (st == 0)
        {
            BuildHere.MyTerra.Stats_RESERVED1[28] = 10;
            if (UnivDone[56])
                BuildHere.MyTerra.Stats_RESERVED1[29] = 4; //fillrate
            else
                BuildHere.MyTerra.Stats_RESERVED1[29] = 8;
        }
        else
        {
            // From terra 11, choices 1 to 3 map straight onto the first three TerraFuncLink
            // entries, all with rate 6 (or 3).
            if (BuildHere.MyTerra.ID == 11)
            {
                if (st == 1) BuildHere.MyTerra.Stats_RESERVED1[28] = TerraFuncLink[0].ID;
                if (st == 2) BuildHere.MyTerra.Stats_RESERVED1[28] = TerraFuncLink[1].ID;
                if (st == 3) BuildHere.MyTerra.Stats_RESERVED1[28] = TerraFuncLink[2].ID;
                if (UnivDone[56])
                    BuildHere.MyTerra.Stats_RESERVED1[29] = 3; //fillrate
                else
                    BuildHere.MyTerra.Stats_RESERVED1[29] = 6;
            }
            else
            {
                // From any other terra, choice 1 sends the shuttle back to terra 11.
                if (st == 1)
                {
                    BuildHere.MyTerra.Stats_RESERVED1[28] = 11;
                    if (UnivDone[56])
                        BuildHere.MyTerra.Stats_RESERVED1[29] = 3; //fillrate
                    else
                        BuildHere.MyTerra.Stats_RESERVED1[29] = 6;
                }

                // Choice 2 goes from entry 0 of TerraFuncLink to entry 1, and from entry 1 or 2 to
                // entry 0. If the current terra matches none of the three, slot 28 keeps its old
                // value but the rate 2 (or 1) is still written.
                if (st == 2)
                {
                    if (BuildHere.MyTerra.ID == TerraFuncLink[0].ID) BuildHere.MyTerra.Stats_RESERVED1[28] = TerraFuncLink[1].ID;
                    if (BuildHere.MyTerra.ID == TerraFuncLink[1].ID) BuildHere.MyTerra.Stats_RESERVED1[28] = TerraFuncLink[0].ID;
                    if (BuildHere.MyTerra.ID == TerraFuncLink[2].ID) BuildHere.MyTerra.Stats_RESERVED1[28] = TerraFuncLink[0].ID;
                    if (UnivDone[56])
                        BuildHere.MyTerra.Stats_RESERVED1[29] = 1; //fillrate
                    else
                        BuildHere.MyTerra.Stats_RESERVED1[29] = 2;
                }
                // Choice 3 goes to entry 2 from entries 0 and 1, and to entry 1 from entry 2, with
                // the same rate 2 (or 1).
                if (st == 3)
                {
                    if (BuildHere.MyTerra.ID == TerraFuncLink[0].ID) BuildHere.MyTerra.Stats_RESERVED1[28] = TerraFuncLink[2].ID;
                    if (BuildHere.MyTerra.ID == TerraFuncLink[1].ID) BuildHere.MyTerra.Stats_RESERVED1[28] = TerraFuncLink[2].ID;
                    if (BuildHere.MyTerra.ID == TerraFuncLink[2].ID) BuildHere.MyTerra.Stats_RESERVED1[28] = TerraFuncLink[1].ID;
                    if (UnivDone[56])
                        BuildHere.MyTerra.Stats_RESERVED1[29] = 1; //fillrate
                    else
                        BuildHere.MyTerra.Stats_RESERVED1[29] = 2;
                }
            }
        }
    }

    /// <summary>
    /// Sets a shuttle destination on the given terra straight from an ID and a fuel count rather
    /// than from a button. A count of 10 is first lowered to 8. When UnivDone[56] is set, the
    /// counts 8, 2 and 6 are halved, which gives the same pairs SetShuttleTarg writes; for example
    /// 10 becomes 8 and then 4.
    /// </summary>
    public void SetShuttleTargT(TERRA link, int terraID, int fuelCnt)
    {
        link.Stats_RESERVED1[28] = terraID;
        if (fuelCnt == 10) fuelCnt = 8;

        if (UnivDone[56])
        {
            // Only these three counts are halved; any other count, such as 5, is stored as is.
            if (fuelCnt == 8 || fuelCnt == 2 || fuelCnt == 6)
                link.Stats_RESERVED1[29] = fuelCnt / 2; //fillrate
            else
                link.Stats_RESERVED1[29] = fuelCnt;
        }
        else
        {
            link.Stats_RESERVED1[29] = fuelCnt;
        }
    }


    /// <summary>
    /// Opens the panel of the first building with BuildID 40 on the current terra. This happens
    /// only when the terra has at least one portal and LOCK_TRADE_PORTAL is active. Entries whose
    /// AllBldsBOOL flag is clear are skipped, and AllBlds must be at least as long as AllBldsBOOL.
    /// </summary>
    public void AutoOpenPortalUI()
    {
        if (CurrentTerra != null && CurrentTerra.PortalCount >= 1 && LOCK_TRADE_PORTAL.activeSelf)
            for (int i = 0; i < CurrentTerra.AllBldsBOOL.Length; i++)
                if (CurrentTerra.AllBldsBOOL[i] && CurrentTerra.AllBlds[i].BuildID == 40)
                {
                    // Clears the first movement input flag before opening the panel. The return
                    // after the first match means only one panel opens.
                    H.Input_Moving[0] = false;
                    BuildListCallNew(CurrentTerra.AllBlds[i]);
                    return;
                }
    }

    /// <summary>
    /// Same search as AutoOpenPortalUI, but for BuildID 153, and only when the terra has a shuttle
    /// and LOCK_TRADE_SHUTTLE is active.
    /// </summary>
    public void AutoOpenShuttleUI()
    {
        if (CurrentTerra != null && CurrentTerra.ShuttleCount >= 1 && LOCK_TRADE_SHUTTLE.activeSelf)
            for (int i = 0; i < CurrentTerra.AllBldsBOOL.Length; i++)
                if (CurrentTerra.AllBldsBOOL[i] && CurrentTerra.AllBlds[i].BuildID == 153)
                {
                    H.Input_Moving[0] = false;
                    BuildListCallNew(CurrentTerra.AllBlds[i]);
                    return;
                }
    }

    /// <summary>
    /// Puts to sleep (_set true) or wakes (_set false) the buildings of one group on terra TerrID.
    /// A building counts when its AllBldsBOOL flag is set, its BuildIt is -1 and its BuildID is in
    /// the list for grp. Groups run from 0 to 9, and any other grp matches nothing.
    /// Admin_OnFlag[grp] is shown when the group is woken and hidden when it is put to sleep.
    /// </summary>
    public void MassOnOffSys(int TerrID, int grp, bool _set)
    {
        Admin_OnFlag[grp].SetActive(!_set);

        bool sw = _set;


        for (int i = 0; i < AllTERRA[TerrID].AllBlds.Length; i++)
            if (AllTERRA[TerrID].AllBldsBOOL[i] && AllTERRA[TerrID].AllBlds[i].BuildIt == -1
                && (
                    (grp == 0 && H.In(AllTERRA[TerrID].AllBlds[i].BuildID, new int[] { 29, 93, 94, 107, 212, 213, 261 })) ||
                    (grp == 1 && H.In(AllTERRA[TerrID].AllBlds[i].BuildID, new int[] { 14, 110, 22, 106 })) ||
                    (grp == 2 && H.In(AllTERRA[TerrID].AllBlds[i].BuildID, new int[] { 11, 36, 111, 44, 48 })) ||
                    (grp == 3 && H.In(AllTERRA[TerrID].AllBlds[i].BuildID, new int[] { 13, 69, 113, 145 })) ||
                    (grp == 4 && H.In(AllTERRA[TerrID].AllBlds[i].BuildID, new int[] { 23, 112, 115 })) ||
                    (grp == 5 && H.In(AllTERRA[TerrID].AllBlds[i].BuildID, new int[] { 1, 63, 64, 65 })) ||
                    (grp == 6 && H.In(AllTERRA[TerrID].AllBlds[i].BuildID, new int[] { 9, 66, 67, 68, 148, 185 })) ||
                    (grp == 7 && H.In(AllTERRA[TerrID].AllBlds[i].BuildID, new int[] { 3, 82, 181, 182, 183 })) ||
                    (grp == 8 && H.In(AllTERRA[TerrID].AllBlds[i].BuildID, new int[] { 28, 103, 104, 105, 92, 91 })) ||
                    (grp == 9 && H.In(AllTERRA[TerrID].AllBlds[i].BuildID, new int[] { 4, 12, 30, 31, 90, 150 }))
                ))
            {
                // BuildSleepToggle flips the state, so it is called only for buildings not already
                // in the wanted state; a second call on the same building would undo the change.
                if (sw && AllTERRA[TerrID].AllBlds[i].Sleep == false)
                    BuildSleepToggle(AllTERRA[TerrID].AllBlds[i]);
                else if (sw == false && AllTERRA[TerrID].AllBlds[i].Sleep)
                    BuildSleepToggle(AllTERRA[TerrID].AllBlds[i]);
            }
    }

    /// <summary>
    /// Toggles a group on the StatTerraID terra. A visible flag marks the group as on, so passing
    /// it as _set puts the group to sleep and hides the flag; the next call wakes the group and
    /// shows the flag again.
    /// </summary>
    public void MassOnOff(int grp)
    {
        MassOnOffSys(StatTerraID, grp, Admin_OnFlag[grp].activeSelf);
    }

    /// <summary>
    /// Spawns a wave against a terra and marks it as under attack. By default the target is the
    /// terra with the most buildings, skipping index 10, while RandomInhabitTerra picks a random
    /// terra that has buildings instead. AddonTD adds ships to each tier, and MainShip controls
    /// whether the lead ship spawns. Ships appear on rings around the target's storage building, at
    /// a bearing pushed away from other linked terras.
    /// </summary>
    public void Attack(int AddonTD = 0, bool RandomInhabitTerra=false, bool MainShip=true)
    {
        // Integer bounds exclude the upper value, so this plays track 18 or 19.
        H_Sound_Music.playTrack(Random.Range(18, 20));

        int terrID = -1;
        Vector3 terrPos = Vector3.zero;
        BLD ctrBLD = null; //container pointer
        
        // Starting at -1 lets even a terra with no buildings win the first comparison, so terrID
        // is set whenever AllTERRA has any index other than 10. The strict comparison keeps the
        // earlier index on ties.
        int maxBldCount = -1;
        for (int i = 0; i < AllTERRA.Length; i++)
            if (i != 10 && AllTERRA[i].AllBlds.Length > maxBldCount)
            {
                terrID = i;
                maxBldCount = AllTERRA[i].AllBlds.Length;
                // Only a terra that takes the lead searches for a storage building (Storage set
                // and BuildID not 254), and the first one found gives the target point, flattened
                // to y 0. If the leading terra has none, ctrBLD and terrPos keep the values from
                // an earlier terra.
                foreach (BLD BB in AllTERRA[i].AllBlds)
                    if (BB.Storage && BB.BuildID != 254)
                    {
                        ctrBLD = BB;
                        terrPos = BB.transform.position;
                        terrPos.y = 0f;
                        break;
                    }
            }

        if (RandomInhabitTerra)
        {
            // Tries up to 1001 random indices and stops once one that is not 10 holds a storage
            // building. terrID is updated for any terra tried that has buildings, even one with no
            // storage building.
            int findCnt = 0;
            bool find = false;
            do
            {
                int ID = Random.Range(0, AllTERRA.Length);
                if (ID != 10 && AllTERRA[ID].AllBlds.Length >= 1)
                {
                    terrID = ID;
                    foreach (BLD BB in AllTERRA[ID].AllBlds)
                        if (BB.Storage && BB.BuildID != 254)
                        {
                            ctrBLD = BB;
                            terrPos = BB.transform.position;
                            terrPos.y = 0f;
                            find = true;
                            break;
                        }
                }
                findCnt++;
            }
            while (!find && findCnt <= 1000);
        }

        // Float bounds give any angle from 0 to 360 degrees.
        float angle = Random.Range(0, 360f);

        if (!SIMULATION)
            if (ctrBLD != null && ctrBLD.MyTerra != null && ctrBLD.MyTerra.ID != 11)
            {
                // Outside simulation, and when the target is not terra 11, each of 20 passes turns
                // the angle by 15 degrees if any other linked terra lies closer to the spawn point
                // than the target does. Squared distances are compared, so the threshold is 420
                // squared, 176400. Once a pass finds no closer terra, the remaining passes leave
                // the angle unchanged, so it turns by at most 300 degrees.
                for (int j = 0; j < 20; j++)
                {
                    Vector3 firstTerraPos = ctrBLD.MyTerra.transform.position; // Target Terra Position
                    firstTerraPos.y = 0f;

                    Vector3 newTerraPos = firstTerraPos + new Vector3(Mathf.Cos(angle * Mathf.Deg2Rad) * 420f, 0f, // orbital space
                        Mathf.Sin(angle * Mathf.Deg2Rad) * 420f);

                    float firstDist = (newTerraPos - firstTerraPos).sqrMagnitude;

                    for (int i = 0; i < TerraFuncLink.Length; i++)
                        if (TerraFuncLink[i].ID != ctrBLD.MyTerra.ID)
                        {
                            Vector3 forCPos = TerraFuncLink[i].transform.position - newTerraPos;
                            forCPos.y = 0f;
                            if (forCPos.sqrMagnitude < firstDist)
                            {
                                angle += 15f;
                                break;
                            }
                        }
                }
            }

        // All spawning below needs a target; terrID stays -1 only when AllTERRA has no entry other
        // than index 10.
        if (terrID != -1)
        {
            Vector3 center_of_attack = Vector3.zero;
            int all_spwn = 0;

            // Shows the under-attack marker for whichever of linked entries 0, 1, 2 and 4 is the
            // target; in simulation only entry 2 is checked.
            if (!SIMULATION)
            {
                if (TerraFuncLink[0].ID == terrID)
                    UnderAttCliff[0].SetActive(true);
                if (TerraFuncLink[1].ID == terrID)
                    UnderAttCliff[1].SetActive(true);
                if (TerraFuncLink[2].ID == terrID)
                    UnderAttCliff[2].SetActive(true);
                if (TerraFuncLink[4].ID == terrID)
                    UnderAttCliff[4].SetActive(true);
            }
            else
            {
                if (TerraFuncLink[2].ID == terrID)
                    UnderAttCliff[2].SetActive(true);
            }

            GameObject ene;
            // The lead ship spawns 420 units out on the chosen bearing, 14 to 16 units up, with
            // the storage building as its StorageStealLink, and SpecSkat is moved onto it.
            if (MainShip)
            {
                ene = Instantiate(BuildPrefabs[102], terrPos + Vector3.up * Random.Range(14f, 16f) + new Vector3(Mathf.Cos(angle * Mathf.Deg2Rad) * 420f, 0f, // orbital space
                    Mathf.Sin(angle * Mathf.Deg2Rad) * 420f), Quaternion.Euler(0f, -angle + 90f, 0f));
                ene.GetComponent<BLD>().MyTerra = AllTERRA[terrID];
                ene.gameObject.tag = AllTERRA[terrID].gameObject.tag;
                ene.transform.GetChild(0).GetComponent<Enemy>().StorageStealLink = ctrBLD;
                SpecSkat.transform.position = ene.transform.position;
                SpecSkat.rotation = ene.transform.rotation;
                center_of_attack += ene.transform.position;
                all_spwn++;
            }

            // The warning arrow sits 93 units out on the same bearing and is destroyed after 40
            // seconds.
            GameObject arrow = Instantiate(AttackArrowPref, terrPos + Vector3.up * 5f + new Vector3(Mathf.Cos(angle * Mathf.Deg2Rad) * 93f, 0f, // orbital space
                Mathf.Sin(angle * Mathf.Deg2Rad) * 93f), Quaternion.Euler(90f, 0f, angle + 90f));

            // On terra 11 the arrow and all its children are moved to layer 20.
            if (AllTERRA[terrID].ID == 11)
            {
                arrow.layer = 20;
                SetChildsLayer(arrow.transform, 20);
            }


            Destroy(arrow, 40f);

            int ene_cnt;

            // First tier (prefab 101) has no ships up to 60 buildings, 1 above 60 and 2 above 80,
            // plus AddonTD / 3 by integer division. For example, 85 buildings and AddonTD 7 give 2
            // + 2 = 4 ships.
            ene_cnt = 0;
            if (AllTERRA[terrID].AllBlds.Length > 60) ene_cnt = 1;
            if (AllTERRA[terrID].AllBlds.Length > 80) ene_cnt = 2;
            ene_cnt += AddonTD / 3;
            for (int i = 0; i < ene_cnt; i++)
            {
                ene = Instantiate(BuildPrefabs[101], terrPos + Vector3.up * Random.Range(22f, 27f) + new Vector3(H.GRADcos(angle) * 400f + Random.Range(-30f, 30f), 0f,
                    H.GRADsin(angle) * 400f + Random.Range(-30f, 30f)), Quaternion.Euler(0f, -angle + 90f, 0f));
                ene.GetComponent<BLD>().MyTerra = AllTERRA[terrID];
                ene.gameObject.tag = AllTERRA[terrID].gameObject.tag;
                center_of_attack += ene.transform.position;
                all_spwn++;
                SpecSkat.transform.position = ene.transform.position;
                SpecSkat.rotation = ene.transform.rotation;
            }

            // Second tier (prefab 100) has 1 ship, 2 or 3 above 80 buildings and 3 or 4 above 110,
            // plus AddonTD / 2; the integer Random.Range excludes its upper bound.
            ene_cnt = 1;
            if (AllTERRA[terrID].AllBlds.Length > 55) ene_cnt = 1;
            if (AllTERRA[terrID].AllBlds.Length > 80) ene_cnt = Random.Range(2, 4);
            if (AllTERRA[terrID].AllBlds.Length > 110) ene_cnt = Random.Range(3, 5);
            ene_cnt += AddonTD / 2;
            for (int i = 0; i < ene_cnt; i++)
            {
                ene = Instantiate(BuildPrefabs[100], terrPos + Vector3.up * Random.Range(15f, 17f) + new Vector3(H.GRADcos(angle) * 450f + Random.Range(-20f, 20f), 0f,
                   H.GRADsin(angle) * 450f + Random.Range(-20f, 20f)), Quaternion.Euler(0f, -angle + 90f, 0f));
                ene.GetComponent<BLD>().MyTerra = AllTERRA[terrID];
                ene.gameObject.tag = AllTERRA[terrID].gameObject.tag;
                center_of_attack += ene.transform.position;
                all_spwn++;
            }

            // Third tier (prefab 99) has 3, 5, 8 or 12 ships at the 40, 60 and 90 building
            // thresholds, plus the full AddonTD. With AddonTD at 0 or more this tier spawns at
            // least 3 ships, so all_spwn is above zero when the average is taken below.
            ene_cnt = 3;
            if (AllTERRA[terrID].AllBlds.Length > 40) ene_cnt = 5;
            if (AllTERRA[terrID].AllBlds.Length > 60) ene_cnt = 8;
            if (AllTERRA[terrID].AllBlds.Length > 90) ene_cnt = 12;
            ene_cnt += AddonTD;
            for (int i = 0; i < ene_cnt; i++)
            {
                ene = Instantiate(BuildPrefabs[99], terrPos + Vector3.up * Random.Range(10f, 25f) + new Vector3(H.GRADcos(angle) * 490f + Random.Range(-27f, 27f), 0f,
                    H.GRADsin(angle) * 480f + Random.Range(-27f, 27f)), Quaternion.Euler(0f, -angle + 90f, 0f));
                ene.GetComponent<BLD>().MyTerra = AllTERRA[terrID];
                ene.gameObject.tag = AllTERRA[terrID].gameObject.tag;
                center_of_attack += ene.transform.position;
                all_spwn++;
                SpecFleet.rotation = ene.transform.rotation;
            }
            // Sets RequestBldReset on the target to 3 and places SpecFleet at the mean position of
            // all ships spawned.
            AllTERRA[terrID].RequestBldReset = 3;
            SpecFleet.position = center_of_attack / all_spwn;
        }


        // After the spawn, group 0 buildings are woken on each linked terra whose LActive[12] flag
        // is set; in simulation only entry 2 is checked.
        if (SIMULATION)
        {
            if (TerraFuncLink[2].LActive[12])
            {
                MassOnOffSys(TerraFuncLink[2].ID, 0, false);
            }
        }
        else
        {
            for (int i = 0; i < TerraFuncLink.Length; i++)
            {
                if (TerraFuncLink[i].LActive[12])
                {
                    MassOnOffSys(TerraFuncLink[i].ID, 0, false);
                }
            }
        }
    }

    /// <summary>
    /// Applies the mode window toggles to the static rules and closes the window. Toggle 0 sets
    /// Allow_AllBlds and 15 points of authority, and toggles 1 to 6 feed the other Allow flags.
    /// Toggle 7 completes every UnivDone entry and adds its bonuses, and toggle 8 switches to
    /// simulation on a single cliff. The bonus additions under toggle 7 build up on every call.
    /// </summary>
    public void OkMode()
    {
        LocaRegenBTN.SetActive(true);
        ModeWindow.SetActive(false);
        USER_UI.PointsOfAuthority = 0;

        // Toggles 3 and 4 are never both applied: tower defence (4) wins and
        // Allow_DisasterMaradeurs is cleared.
        if (ModeParams[3].isOn && ModeParams[4].isOn) ModeParams[3].isOn = false;


        USER_UI.Allow_AllBlds = ModeParams[0].isOn;
        if (Allow_AllBlds)
            USER_UI.PointsOfAuthority = 15;

        USER_UI.Allow_OrbitalOrder = ModeParams[1].isOn;
        USER_UI.Allow_Disaster = ModeParams[2].isOn;
        USER_UI.Allow_DisasterMaradeurs = ModeParams[3].isOn;
        USER_UI.Allow_TOWER_DEFENCE_MODE = ModeParams[4].isOn;
        USER_UI.Allow_UnlimMoney = ModeParams[5].isOn;
        USER_UI.Allow_FreeBuild = ModeParams[6].isOn;
        bool cheat = ModeParams[7].isOn;
        if (cheat)
        {
            // Fills every research icon and marks it done; UnivIcons must be at least as long as
            // UnivDone.
            for (int i = 0; i < UnivDone.Length; i++)
            {
                UnivIcons[i].transform.GetChild(0).gameObject.GetComponent<Image>().fillAmount = 1f;
                UnivDone[i] = true;
            }

            // Each lock overlay follows its UnivDone entry, and all of those are now true, so
            // these four locks are hidden.
            UranFilterLock.SetActive(!UnivDone[54]);
            DroneStationLock.SetActive(!UnivDone[49]);
            FekalijLock.SetActive(!UnivDone[51]);
            SuperbankLock.SetActive(!UnivDone[59]);

            for (int i = 0; i < AllTERRA.Length; i++)
                BridgeClearByGrade(AllTERRA[i]);

            // Adds the static bonus steps one after another; for example, WaterADD grows by 0.05 +
            // 0.08 + 0.12 = 0.25 in total. These static fields on TERRA are not reset here.
            TERRA.EnterADD += 0.1f;
            TERRA.EnterADD += 0.15f;
            TERRA.WaterADD += 0.05f;
            TERRA.WaterADD += 0.08f;
            TERRA.WaterADD += 0.12f;
            TERRA.FishADD += 0.05f;
            TERRA.FishADD += 0.1f;
            TERRA.SolarADD += 0.05f;
            TERRA.SolarADD += 0.08f;
            TERRA.SolarADD += 0.12f;
            TERRA.WindADD += 0.05f;
            TERRA.WindADD += 0.1f;
            TERRA.MetalADD += 0.05f;
            TERRA.MetalADD += 0.08f;
            TERRA.MetalADD += 0.12f;
            TERRA.UranADD += 0.1f;


            // Halves slot 29 on each linked terra except entry 3, which gives the same halved
            // rates the shuttle setters write once UnivDone[56] is set. Integer division rounds
            // down, so 6 becomes 3.
            for (int i = 0; i < TerraFuncLink.Length; i++)
                if (TerraFuncLink[i] != null && i != 3) TerraFuncLink[i].Stats_RESERVED1[29] /= 2;
            doneCnt = 60;
        }
        if (ModeParams[8].isOn)
        {
            // Simulation hides every cliff and then shows only NewCliff[12] at the origin, so
            // NewCliff needs at least 13 entries. SIMULATION is set before RefillFuncArray is
            // called.
            for (int i = 0; i < NewCliff.Length; i++)
                NewCliff[i].SetActive(false);
            NewCliff[12].SetActive(true);
            NewCliff[12].transform.position = Vector3.zero;


            SIMULATION = true;
            RefillFuncArray();
            LocaRegenBTN.SetActive(false);
        }

        Honor_refresh();

        // In both modes the LockInMegapolis buttons become interactable. Simulation also disables
        // the LockInSimulation buttons and swaps which of the hide and show object lists is
        // visible.
        if (SIMULATION)
        {
            for (int i = 0; i < LockInMegapolis.Length; i++)
                LockInMegapolis[i].interactable = true;
            for (int i = 0; i < LockInSimulation.Length; i++)
                LockInSimulation[i].interactable = false;

            for (int i = 0; i < LockInMegapolisAsHide.Length; i++)
                LockInMegapolisAsHide[i].SetActive(false);
            for (int i = 0; i < LockInMegapolisAsShow.Length; i++)
                LockInMegapolisAsShow[i].SetActive(true);
        }
        else
        {
            for (int i = 0; i < LockInMegapolis.Length; i++)
                LockInMegapolis[i].interactable = true;

            for (int i = 0; i < LockInMegapolisAsHide.Length; i++)
                LockInMegapolisAsHide[i].SetActive(true);
            for (int i = 0; i < LockInMegapolisAsShow.Length; i++)
                LockInMegapolisAsShow[i].SetActive(false);
        }

        // The tower defence bar is shown only when that mode is on, and its wave label counts from
        // 1 (TOWERDEF_WAVE + 1).
        singletone.TD_BottomBar.SetActive(Allow_TOWER_DEFENCE_MODE);
        singletone.TD_WaveNumOut.text = H_Localization.GetTextLang("Wave", "") + " " + (TOWERDEF_WAVE + 1).ToString();

        Mode_Selected = true;
    }

    /// <summary>
    /// Presets the mode toggles for OkMode without applying them. ID 0 turns on toggles 0, 5, 6, 7
    /// and 8 and clears 1 to 4; ID 1 turns on only 1, 2 and 3; ID 2 turns on only 4. Any other ID
    /// leaves the toggles unchanged.
    /// </summary>
    public void SetMode(int ID)
    {
        if (ID == 0)
        {
            ModeParams[0].isOn = true;
            ModeParams[5].isOn = true;


            ModeParams[1].isOn = false;
            ModeParams[2].isOn = false;
            ModeParams[3].isOn = false;
            ModeParams[4].isOn = false;


            ModeParams[6].isOn = true;
            ModeParams[7].isOn = true;
            ModeParams[8].isOn = true;
        }
        else if (ID == 1)
        {
            ModeParams[0].isOn = false;
            ModeParams[5].isOn = false;


            ModeParams[1].isOn = true;
            ModeParams[2].isOn = true;
            ModeParams[3].isOn = true;
            ModeParams[4].isOn = false;


            ModeParams[6].isOn = false;
            ModeParams[7].isOn = false;
            ModeParams[8].isOn = false;
        }
        else if (ID == 2)
        {
            ModeParams[0].isOn = false;
            ModeParams[5].isOn = false;


            ModeParams[1].isOn = false;
            ModeParams[2].isOn = false;
            ModeParams[3].isOn = false;
            ModeParams[4].isOn = true;


            ModeParams[6].isOn = false;
            ModeParams[7].isOn = false;
            ModeParams[8].isOn = false;
        }
    }

    /// <summary>
    /// Places one of the first three OblomokPrefab entries at a random point within 380 units of
    /// the origin. Each of up to 100 tries needs a 60 by 10 by 60 box cast and a ray along the same
    /// slanted direction to hit the RaycastDOF layers, and the ray must land below y -148. The
    /// first try that passes spawns the piece and stops; if all fail, nothing is placed. With
    /// setCam, SpecOblom is moved to the landing point.
    /// </summary>
    public void DropOblomok(bool setCam = false)
    {
        for (int i = 0; i < 100; i++)
        {
            Vector3 boxsize = new Vector3(60f, 10f, 60f) * 0.5f;
            Vector3 raypos = (Vector3.up) * 20f + Vector3.right * Random.Range(-380, 380) + Vector3.forward * Random.Range(-380, 380);
            if (Physics.BoxCast(raypos, boxsize, new Vector3(-4f, -10f, -4f), out RaycastHit hit, H.ZeroAngle, 50000f * 5, RaycastDOF))
                if (Physics.Raycast(raypos, new Vector3(-4f, -10f, -4f), out RaycastHit hit2, 50000f * 5, RaycastDOF))
                    if (hit2.point.y < -148f)
                    {

                        Instantiate(OblomokPrefab[Random.Range(0, 3)], hit2.point, H.ZeroAngle);
                        if (setCam)
                        {
                            SpecOblom.position = hit2.point;
                        }
                        break;
                    }
        }
    }

    /// <summary>
    /// Restarts the calendar at its first day and month and refreshes the label.
    /// </summary>
    public void ResetDate()
    {
        DayOfRule = 1;
        MonOfRule = 1;
        YerOfRule = 2100;
        RefreshDate();
    }

    /// <summary>
    /// Advances one day in a calendar of 30-day months and 12-month years. Day 31 rolls over to day
    /// 1 of the next month, and month 13 rolls over to month 1 of the next year, which also sets
    /// InvokePartyAtNight. This method never clears that flag, so PartyTime runs on every later
    /// call while the flag stays set.
    /// </summary>
    public void IncDate()
    {
        DayOfRule += 1;
        if (DayOfRule == 31)
        {
            DayOfRule = 1;
            MonOfRule += 1;
            if (MonOfRule == 13)
            {
                MonOfRule = 1;
                YerOfRule += 1;
                InvokePartyAtNight = true;
            }
        }
        if (InvokePartyAtNight) PartyTime();

        RefreshDate();
    }

    public void RefreshDate()
    {
        // Builds the label from the day, the localized month name under the key Month_ followed by
        // the month number, and the year.
        DateOut.text = DayOfRule + " " + H_Localization.GetTextLang("Month_" + MonOfRule, "wasas") + " " + YerOfRule;
    }

    // Buy Sell Menu // Portal Sheldule
    public void SetBuySellSettingsFromText()
    {
        // Copies the 15 trade rows into arrays on the selected building's terra: a shuttle (153)
        // fills the Space_ arrays, a portal (40) the Portal_ arrays, and a bridge (24) the
        // Bridge1_ or Bridge2_ arrays chosen by BridgeCouple. Minus signs are stripped first. An
        // empty SellMore field stores 77777, any other empty field stores 0, and non-numeric text
        // makes int.Parse throw.
        for (int i = 0; i < 15; i++)
        {
            SellMore[i].text = SellMore[i].text.Replace("-", "");
            BuyLess[i].text = BuyLess[i].text.Replace("-", "");
            OnceSell[i].text = OnceSell[i].text.Replace("-", "");
            OnceBuy[i].text = OnceBuy[i].text.Replace("-", "");
            BuyLess[i].text.Replace("0", "");
            OnceSell[i].text.Replace("0", "");
            OnceBuy[i].text.Replace("0", "");
            // Other BuildIDs leave every array unchanged, and for a bridge only couples 1 and 2
            // are written.
            if (BuildHere.BuildID == 153)
            {

                if (SellMore[i].text == "") BuildHere.MyTerra.Space_SellMore[i] = 77777;
                else BuildHere.MyTerra.Space_SellMore[i] = int.Parse(SellMore[i].text);

                if (BuyLess[i].text == "") BuildHere.MyTerra.Space_BuyLess[i] = 0;
                else BuildHere.MyTerra.Space_BuyLess[i] = int.Parse(BuyLess[i].text);

                if (OnceSell[i].text == "") BuildHere.MyTerra.Space_OnceSell[i] = 0;
                else BuildHere.MyTerra.Space_OnceSell[i] = int.Parse(OnceSell[i].text);

                if (OnceBuy[i].text == "") BuildHere.MyTerra.Space_OnceBuy[i] = 0;
                else BuildHere.MyTerra.Space_OnceBuy[i] = int.Parse(OnceBuy[i].text);
            }
            else if (BuildHere.BuildID == 40)
            {

                if (SellMore[i].text == "") BuildHere.MyTerra.Portal_SellMore[i] = 77777;
                else BuildHere.MyTerra.Portal_SellMore[i] = int.Parse(SellMore[i].text);

                if (BuyLess[i].text == "") BuildHere.MyTerra.Portal_BuyLess[i] = 0;
                else BuildHere.MyTerra.Portal_BuyLess[i] = int.Parse(BuyLess[i].text);

                if (OnceSell[i].text == "") BuildHere.MyTerra.Portal_OnceSell[i] = 0;
                else BuildHere.MyTerra.Portal_OnceSell[i] = int.Parse(OnceSell[i].text);

                if (OnceBuy[i].text == "") BuildHere.MyTerra.Portal_OnceBuy[i] = 0;
                else BuildHere.MyTerra.Portal_OnceBuy[i] = int.Parse(OnceBuy[i].text);
            }
            else if (BuildHere.BuildID == 24)
            {
                if (BuildHere.BridgeCouple == 1)
                {
                    if (SellMore[i].text == "") BuildHere.MyTerra.Bridge1_SellMore[i] = 77777;
                    else BuildHere.MyTerra.Bridge1_SellMore[i] = int.Parse(SellMore[i].text);

                    if (BuyLess[i].text == "") BuildHere.MyTerra.Bridge1_BuyLess[i] = 0;
                    else BuildHere.MyTerra.Bridge1_BuyLess[i] = int.Parse(BuyLess[i].text);

                    if (OnceSell[i].text == "") BuildHere.MyTerra.Bridge1_OnceSell[i] = 0;
                    else BuildHere.MyTerra.Bridge1_OnceSell[i] = int.Parse(OnceSell[i].text);

                    if (OnceBuy[i].text == "") BuildHere.MyTerra.Bridge1_OnceBuy[i] = 0;
                    else BuildHere.MyTerra.Bridge1_OnceBuy[i] = int.Parse(OnceBuy[i].text);
                }
                else if (BuildHere.BridgeCouple == 2)
                {
                    if (SellMore[i].text == "") BuildHere.MyTerra.Bridge2_SellMore[i] = 77777;
                    else BuildHere.MyTerra.Bridge2_SellMore[i] = int.Parse(SellMore[i].text);

                    if (BuyLess[i].text == "") BuildHere.MyTerra.Bridge2_BuyLess[i] = 0;
                    else BuildHere.MyTerra.Bridge2_BuyLess[i] = int.Parse(BuyLess[i].text);

                    if (OnceSell[i].text == "") BuildHere.MyTerra.Bridge2_OnceSell[i] = 0;
                    else BuildHere.MyTerra.Bridge2_OnceSell[i] = int.Parse(OnceSell[i].text);

                    if (OnceBuy[i].text == "") BuildHere.MyTerra.Bridge2_OnceBuy[i] = 0;
                    else BuildHere.MyTerra.Bridge2_OnceBuy[i] = int.Parse(OnceBuy[i].text);
                }
            }
        }
    }

    /// <summary>
    /// Resets both ends of the selected bridge: the couple's arrays on this terra and on the terra
    /// of HaveBridgeThere go back to 77777 for SellMore and 0 for the other three.
    /// SetBuySellSettingsAsText then refills the fields from those arrays.
    /// </summary>
    public void ResetBridgeSettings()
    {
        for (int i = 0; i < 15; i++)
        {
            // Reset Connection Settings (Bridge)
            if (BuildHere.BridgeCouple == 1)
            {
                // THIS
                BuildHere.MyTerra.Bridge1_SellMore[i] = 77777;
                BuildHere.MyTerra.Bridge1_BuyLess[i] = 0;
                BuildHere.MyTerra.Bridge1_OnceBuy[i] = 0;
                BuildHere.MyTerra.Bridge1_OnceSell[i] = 0;

                // TwoSide
                BuildHere.HaveBridgeThere.MyTerra.Bridge1_SellMore[i] = 77777;
                BuildHere.HaveBridgeThere.MyTerra.Bridge1_BuyLess[i] = 0;
                BuildHere.HaveBridgeThere.MyTerra.Bridge1_OnceBuy[i] = 0;
                BuildHere.HaveBridgeThere.MyTerra.Bridge1_OnceSell[i] = 0;
            }
            else if (BuildHere.BridgeCouple == 2)
            {
                // THIS
                BuildHere.MyTerra.Bridge2_SellMore[i] = 77777;
                BuildHere.MyTerra.Bridge2_BuyLess[i] = 0;
                BuildHere.MyTerra.Bridge2_OnceBuy[i] = 0;
                BuildHere.MyTerra.Bridge2_OnceSell[i] = 0;

                // TwoSide
                BuildHere.HaveBridgeThere.MyTerra.Bridge2_SellMore[i] = 77777;
                BuildHere.HaveBridgeThere.MyTerra.Bridge2_BuyLess[i] = 0;
                BuildHere.HaveBridgeThere.MyTerra.Bridge2_OnceBuy[i] = 0;
                BuildHere.HaveBridgeThere.MyTerra.Bridge2_OnceSell[i] = 0;
            }
        }

        SetBuySellSettingsAsText();
    }
}
