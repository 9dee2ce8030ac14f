/*
 * Saves the whole game to one text file per slot, one value per line, and reads it back in the
 * same order: date, game mode, research, map, campaign, then for each colony its money, credit,
 * trade settings, resources, statistics, buildings with their goods, and drones with loads. Only
 * building and load counts are written, with no names, so SAVE and LOAD and each Save/Load pair
 * must keep exactly the same order and array lengths; one extra line on either side shifts every
 * later read. LOAD rebuilds each colony by destroying its buildings and instantiating the saved
 * ones, then refreshes the UI through ShowLoaded.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.IO;

public class H_SAVE_LOAD : MonoBehaviour
{
    /// <summary>
    /// The slot LOAD reads; SAVE takes its slot as an argument instead. Slot 2 maps to save132.save
    /// and save132.jpg under persistentDataPath.
    /// </summary>
    public static int SAVESLOT;

    // 8x8 grey JPEG: the slot's picture
    static byte[] BlankJpg = new byte[] {
        0xFF, 0xD8, 0xFF, 0xDB, 0x00, 0x43, 0x00, 0x01, 0x01, 0x01, 0x01, 0x01, 0x01, 0x01, 0x01, 0x01, 0x01, 0x01, 0x01, 0x01, 0x01, 0x01,
        0x01, 0x01, 0x01, 0x01, 0x01, 0x01, 0x01, 0x01, 0x01, 0x01, 0x01, 0x01, 0x01, 0x01, 0x01, 0x01, 0x01, 0x01, 0x01, 0x01, 0x01, 0x01,
        0x01, 0x01, 0x01, 0x01, 0x01, 0x01, 0x01, 0x01, 0x01, 0x01, 0x01, 0x01, 0x01, 0x01, 0x01, 0x01, 0x01, 0x01, 0x01, 0x01, 0x01, 0x01,
        0x01, 0x01, 0x01, 0x01, 0x01, 0xFF, 0xC0, 0x00, 0x0B, 0x08, 0x00, 0x08, 0x00, 0x08, 0x01, 0x01, 0x11, 0x00, 0xFF, 0xC4, 0x00, 0x14,
        0x00, 0x01, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0xFF, 0xC4, 0x00, 0x14,
        0x10, 0x01, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0xFF, 0xDA, 0x00, 0x08,
        0x01, 0x01, 0x00, 0x00, 0x3F, 0x00, 0x3F, 0xFF, 0xD9 };

    public static void SAVE(int slot)
    {
        USER_UI U = USER_UI.singletone;
        // The StreamWriter constructor creates or overwrites the file, so an earlier save in the
        // slot is replaced.
        StreamWriter sav = new StreamWriter(Application.persistentDataPath + "/save13" + slot + ".save");
        //date
        sav.WriteLine(U.DayOfRule);
        sav.WriteLine(U.MonOfRule);
        sav.WriteLine(U.YerOfRule);
        sav.WriteLine(USER_UI.MinutesOfDay);
        //mode
        sav.WriteLine(USER_UI.Allow_AllBlds);
        sav.WriteLine(USER_UI.Allow_OrbitalOrder);
        sav.WriteLine(USER_UI.Allow_Disaster);
        sav.WriteLine(USER_UI.Allow_DisasterMaradeurs);
        sav.WriteLine(USER_UI.Allow_TOWER_DEFENCE_MODE);
        sav.WriteLine(USER_UI.Allow_UnlimMoney);
        sav.WriteLine(USER_UI.Allow_FreeBuild);
        sav.WriteLine(USER_UI.SIMULATION);
        sav.WriteLine(U.TOWERDEF_WAVE);
        sav.WriteLine(USER_UI.PointsOfAuthority);
        //research
        for (int i = 0; i < U.UnivDone.Length; i++) sav.WriteLine(U.UnivDone[i]);
        sav.WriteLine(U.UniverResearch);
        // The current research's progress is stored as its progress bar's fill amount.
        sav.WriteLine(U.UnivFill(U.UniverResearch).fillAmount);
        sav.WriteLine(TERRA.WaterADD);
        sav.WriteLine(TERRA.EnterADD);
        sav.WriteLine(TERRA.FishADD);
        sav.WriteLine(TERRA.SolarADD);
        sav.WriteLine(TERRA.WindADD);
        sav.WriteLine(TERRA.MetalADD);
        sav.WriteLine(TERRA.UranADD);
        //map
        sav.WriteLine(U.FirstCliff);
        // LocaRegenBTN's visibility is stored as a flag and restored with SetActive.
        sav.WriteLine(U.LocaRegenBTN.activeSelf);
        sav.WriteLine(U.InvokePartyAtNight);
        SaveCampaign(sav, U);
        //colonies
        for (int t = 0; t < U.AllTERRA.Length; t++)
        {
            TERRA T = U.AllTERRA[t];
            // First whether the colony's cliff is shown, then its position; LOAD moves the cliff
            // before setting it active.
            sav.WriteLine(U.NewCliff[t].activeSelf);
            sav.WriteLine(U.NewCliff[t].transform.position.x);
            sav.WriteLine(U.NewCliff[t].transform.position.y);
            sav.WriteLine(U.NewCliff[t].transform.position.z);
            sav.WriteLine(T.ICmoney);
            sav.WriteLine(T.PopulationCount);
            sav.WriteLine(T.PopulationCountVirt);
            sav.WriteLine(T.Credit);
            sav.WriteLine(T.CreditorTerra);
            sav.WriteLine(T.TaxValue);
            //the accumulator in use
            sav.WriteLine(T.EnergyProduce_Accum);
            sav.WriteLine(T.EnergyProduce_Accum_usage);
            // Four lines per entry.
            for (int i = 0; i < T.LActive.Length; i++)
            {
                sav.WriteLine(T.LActive[i]);
                sav.WriteLine(T.LSignDateY[i]);
                sav.WriteLine(T.LSignDateM[i]);
                sav.WriteLine(T.LSignDateD[i]);
            }
            // Twenty trade-setting arrays, each written at its own length; LOAD fills arrays of
            // the same lengths in the same order.
            SaveArr(sav, T.Portal_SellMore); SaveArr(sav, T.Portal_BuyLess); SaveArr(sav, T.Portal_OnceSell); SaveArr(sav, T.Portal_OnceBuy);
            SaveArr(sav, T.Bridge1_SellMore); SaveArr(sav, T.Bridge1_BuyLess); SaveArr(sav, T.Bridge1_OnceSell); SaveArr(sav, T.Bridge1_OnceBuy);
            SaveArr(sav, T.Bridge2_SellMore); SaveArr(sav, T.Bridge2_BuyLess); SaveArr(sav, T.Bridge2_OnceSell); SaveArr(sav, T.Bridge2_OnceBuy);
            SaveArr(sav, T.Space_SellMore); SaveArr(sav, T.Space_BuyLess); SaveArr(sav, T.Space_OnceSell); SaveArr(sav, T.Space_OnceBuy);
            SaveArr(sav, T.Ice_SellMore); SaveArr(sav, T.Ice_BuyLess); SaveArr(sav, T.Ice_OnceSell); SaveArr(sav, T.Ice_OnceBuy);
            SaveColony(sav, T);
            //buildings
            BLD[] blds = Blds(T);
            // The count is written here because it varies from save to save.
            sav.WriteLine(blds.Length);
            for (int b = 0; b < blds.Length; b++)
            {
                sav.WriteLine(blds[b].BuildID);
                sav.WriteLine(blds[b].transform.position.x);
                sav.WriteLine(blds[b].transform.position.y);
                sav.WriteLine(blds[b].transform.position.z);
                // Only the yaw is kept; LOAD rebuilds the rotation as Euler(0, yaw, 0).
                sav.WriteLine(blds[b].transform.rotation.eulerAngles.y);
                // Only Tov is written; on load, TovVIRT is rebuilt from Tov plus the drones'
                // loads.
                SaveArr(sav, blds[b].Tov);
                SaveBuilding(sav, blds[b]);
            }
            //the drones' loads
            TECH[] carrying = Array.FindAll(FindObjectsOfType<TECH>(), d => d.MyTerra == T && d.Capacity == 1 && d.State == 2 && Array.IndexOf(blds, d.Fly_Put) >= 0);
            sav.WriteLine(carrying.Length);
            foreach (TECH d in carrying)
            {
                sav.WriteLine(d.Tov_GetPut);
                sav.WriteLine(d.CurrCapacity);
                sav.WriteLine(Array.IndexOf(blds, d.Fly_Put));
            }
        }
        sav.Close();
        //a blank picture for the screenshot
        File.WriteAllBytes(Application.persistentDataPath + "/save13" + slot + ".jpg", BlankJpg);
    }

    /// <summary>
    /// Reads the file of the slot named by SAVESLOT. A missing file throws from the StreamReader
    /// constructor, and a line that doesn't parse throws from Parse, leaving the values read so far
    /// in place.
    /// </summary>
    public static void LOAD(bool a, bool b)
    {
        USER_UI U = USER_UI.singletone;
        // the game UI comes up as for a new game, then the save sets the rest
        H.singletone.UserUI.SetActive(true);
        using StreamReader sav = new StreamReader(Application.persistentDataPath + "/save13" + SAVESLOT + ".save");
        //date
        U.DayOfRule = int.Parse(sav.ReadLine());
        U.MonOfRule = int.Parse(sav.ReadLine());
        U.YerOfRule = int.Parse(sav.ReadLine());
        USER_UI.MinutesOfDay = int.Parse(sav.ReadLine());
        //mode
        USER_UI.Allow_AllBlds = bool.Parse(sav.ReadLine());
        USER_UI.Allow_OrbitalOrder = bool.Parse(sav.ReadLine());
        USER_UI.Allow_Disaster = bool.Parse(sav.ReadLine());
        USER_UI.Allow_DisasterMaradeurs = bool.Parse(sav.ReadLine());
        USER_UI.Allow_TOWER_DEFENCE_MODE = bool.Parse(sav.ReadLine());
        USER_UI.Allow_UnlimMoney = bool.Parse(sav.ReadLine());
        USER_UI.Allow_FreeBuild = bool.Parse(sav.ReadLine());
        USER_UI.SIMULATION = bool.Parse(sav.ReadLine());
        U.TOWERDEF_WAVE = int.Parse(sav.ReadLine());
        USER_UI.PointsOfAuthority = int.Parse(sav.ReadLine());
        //research
        for (int i = 0; i < U.UnivDone.Length; i++) U.UnivDone[i] = bool.Parse(sav.ReadLine());
        U.UniverResearch = int.Parse(sav.ReadLine());
        // The progress goes into the bar of the research read just above, so UniverResearch must
        // be set first.
        U.UnivFill(U.UniverResearch).fillAmount = float.Parse(sav.ReadLine());
        TERRA.WaterADD = float.Parse(sav.ReadLine());
        TERRA.EnterADD = float.Parse(sav.ReadLine());
        TERRA.FishADD = float.Parse(sav.ReadLine());
        TERRA.SolarADD = float.Parse(sav.ReadLine());
        TERRA.WindADD = float.Parse(sav.ReadLine());
        TERRA.MetalADD = float.Parse(sav.ReadLine());
        TERRA.UranADD = float.Parse(sav.ReadLine());
        U.FirstCliff = int.Parse(sav.ReadLine());
        U.LocaRegenBTN.SetActive(bool.Parse(sav.ReadLine()));
        U.InvokePartyAtNight = bool.Parse(sav.ReadLine());
        LoadCampaign(sav, U);
        // Marks the mode as chosen and restarts the autosave timer.
        U.Mode_Selected = true;
        USER_UI.AutoSaveTimer = 0;
        //colonies
        for (int t = 0; t < U.AllTERRA.Length; t++)
        {
            TERRA T = U.AllTERRA[t];
            bool cliffActive = bool.Parse(sav.ReadLine());
            // C# evaluates the three Parse calls left to right, which matches the x, y, z order
            // SAVE wrote.
            U.NewCliff[t].transform.position = new Vector3(float.Parse(sav.ReadLine()), float.Parse(sav.ReadLine()), float.Parse(sav.ReadLine()));
            U.NewCliff[t].SetActive(cliffActive);
            T.ICmoney = int.Parse(sav.ReadLine());
            T.PopulationCount = int.Parse(sav.ReadLine());
            T.PopulationCountVirt = int.Parse(sav.ReadLine());
            T.Credit = int.Parse(sav.ReadLine());
            T.CreditorTerra = int.Parse(sav.ReadLine());
            T.TaxValue = int.Parse(sav.ReadLine());
            T.EnergyProduce_Accum = float.Parse(sav.ReadLine());
            T.EnergyProduce_Accum_usage = float.Parse(sav.ReadLine());
            for (int i = 0; i < T.LActive.Length; i++)
            {
                T.LActive[i] = bool.Parse(sav.ReadLine());
                T.LSignDateY[i] = int.Parse(sav.ReadLine());
                T.LSignDateM[i] = int.Parse(sav.ReadLine());
                T.LSignDateD[i] = int.Parse(sav.ReadLine());
            }
            LoadArr(sav, T.Portal_SellMore); LoadArr(sav, T.Portal_BuyLess); LoadArr(sav, T.Portal_OnceSell); LoadArr(sav, T.Portal_OnceBuy);
            LoadArr(sav, T.Bridge1_SellMore); LoadArr(sav, T.Bridge1_BuyLess); LoadArr(sav, T.Bridge1_OnceSell); LoadArr(sav, T.Bridge1_OnceBuy);
            LoadArr(sav, T.Bridge2_SellMore); LoadArr(sav, T.Bridge2_BuyLess); LoadArr(sav, T.Bridge2_OnceSell); LoadArr(sav, T.Bridge2_OnceBuy);
            LoadArr(sav, T.Space_SellMore); LoadArr(sav, T.Space_BuyLess); LoadArr(sav, T.Space_OnceSell); LoadArr(sav, T.Space_OnceBuy);
            LoadArr(sav, T.Ice_SellMore); LoadArr(sav, T.Ice_BuyLess); LoadArr(sav, T.Ice_OnceSell); LoadArr(sav, T.Ice_OnceBuy);
            // The drone count comes last in the colony block but is used only after the buildings
            // are rebuilt.
            int drones = LoadColony(sav, T);
            //buildings: the old ones go, the saved ones come
            BLD[] old = Blds(T);
            // BuildDestroy runs BLD.Leave, which untags each building and takes it out of the
            // colony counts at once. A search by tag no longer finds it, even before Destroy
            // removes it at the end of the frame.
            for (int i = 0; i < old.Length; i++) old[i].BuildDestroy(false);
            int cnt = int.Parse(sav.ReadLine());
            Transform parking = null;
            BLD[] loaded = new BLD[cnt];
            for (int i = 0; i < cnt; i++)
            {
                int id = int.Parse(sav.ReadLine());
                Vector3 pos = new Vector3(float.Parse(sav.ReadLine()), float.Parse(sav.ReadLine()), float.Parse(sav.ReadLine()));
                float yRot = float.Parse(sav.ReadLine());
                // Prefab looks the ID up among both the finished and the construction-site
                // prefabs.
                GameObject item = Instantiate(Prefab(U, id), pos, Quaternion.Euler(0, yRot, 0));
                BLD bld = loaded[i] = item.GetComponent<BLD>();
                // MyTerra is set before BLD.Start runs, so Start skips its nearest-colony search
                // and counts the building into this colony.
                bld.MyTerra = T;
                item.tag = T.gameObject.tag;
                // TovVIRT is set equal to Tov, so no load counts as on its way until LoadDrones
                // adds the drones' cargo.
                for (int j = 0; j < bld.Tov.Length; j++) { bld.Tov[j] = int.Parse(sav.ReadLine()); bld.TovVIRT[j] = bld.Tov[j]; }
                LoadBuilding(sav, bld);
                bld.RefreshStorageVis();
                // a storage counts itself again as it starts
                if (bld.Storage)
                {
                    // For a saved count of 3 with three storages, loading sets 3, this loop takes
                    // it to 0, and each Start adds one back, ending at 3.
                    Campain.BuildStorageCnt--;
                    // The first storage in save order gives the drones their parking place.
                    if (parking == null) parking = bld.ParkingPlace;
                }
            }
            LoadDrones(U, T, drones, parking, sav, loaded);
            // The same rebuild request BLD.Start makes.
            T.RequestBldReset = 3;
        }
        sav.Close();
        // These run once, after every colony is loaded.
        U.RefillFuncArray();
        ShowLoaded(U);
        U.RefreshDate();
        U.SetGameCamera();
        H.Show_Cursor();
        U.CinamaticUI.SetActive(false);
        U.transform.GetChild(0).gameObject.SetActive(true);
        U.SetCamDefault();
        H_Sound_Music.playTrack(0);
    }

    // the campaign's task, days, disasters, goal counters and weather; the last event; the raids
    static void SaveCampaign(StreamWriter sav, USER_UI U)
    {
        // Must match LoadCampaign line for line; EvntPool is written at its array length with no
        // count.
        sav.WriteLine(Campain.CurrentTaskID);
        sav.WriteLine(Campain.WAIT_DAYS_PROGNOUSE);
        sav.WriteLine(Campain.SPEC_OWERRIDE_DAYS);
        SaveArr(sav, Campain.EvntPool);
        sav.WriteLine(Campain.BuildStorageCnt);
        sav.WriteLine(Campain.GainTrainCOINS);
        sav.WriteLine(Campain.GainPortalCOINS);
        sav.WriteLine(Campain.SalePortalENGINE);
        sav.WriteLine(Campain.SalePortalGADGET);
        sav.WriteLine(Campain.SalePortalACCUM);
        sav.WriteLine(Campain.SalePortalFOOD);
        sav.WriteLine(Campain.SalePortalWATER);
        sav.WriteLine(Campain.SalePortalURAN);
        sav.WriteLine(Campain.SalePortalMATTER);
        sav.WriteLine(Campain.SalePortalSALAD);
        sav.WriteLine(Campain.SalePortalAPPLE);
        sav.WriteLine(Campain.SalePortalGRAPE);
        sav.WriteLine(Campain.QuestAdaptSaver);
        sav.WriteLine(Campain.TimeToDone);
        sav.WriteLine(U.TARGET_OWERRIDE);
        sav.WriteLine(U.OWERRIDEID);
        sav.WriteLine(U.OWER_FADE);
        //the last event's place and button
        sav.WriteLine(U.LastEventCoord.x);
        sav.WriteLine(U.LastEventCoord.y);
        sav.WriteLine(U.LastEventCoord.z);
        sav.WriteLine(U.EventButton.activeSelf);
        sav.WriteLine(U.EventButtonNew.activeSelf);
        //the colonies under raid
        for (int i = 0; i < U.UnderAttCliff.Length; i++) sav.WriteLine(U.UnderAttCliff[i].activeSelf);
    }
    static void LoadCampaign(StreamReader sav, USER_UI U)
    {
        // Reads in SaveCampaign's order; the event buttons and raid markers are applied with
        // SetActive as they are read.
        Campain.CurrentTaskID = int.Parse(sav.ReadLine());
        Campain.WAIT_DAYS_PROGNOUSE = int.Parse(sav.ReadLine());
        Campain.SPEC_OWERRIDE_DAYS = int.Parse(sav.ReadLine());
        LoadArr(sav, Campain.EvntPool);
        Campain.BuildStorageCnt = int.Parse(sav.ReadLine());
        Campain.GainTrainCOINS = int.Parse(sav.ReadLine());
        Campain.GainPortalCOINS = int.Parse(sav.ReadLine());
        Campain.SalePortalENGINE = int.Parse(sav.ReadLine());
        Campain.SalePortalGADGET = int.Parse(sav.ReadLine());
        Campain.SalePortalACCUM = int.Parse(sav.ReadLine());
        Campain.SalePortalFOOD = int.Parse(sav.ReadLine());
        Campain.SalePortalWATER = int.Parse(sav.ReadLine());
        Campain.SalePortalURAN = int.Parse(sav.ReadLine());
        Campain.SalePortalMATTER = int.Parse(sav.ReadLine());
        Campain.SalePortalSALAD = int.Parse(sav.ReadLine());
        Campain.SalePortalAPPLE = int.Parse(sav.ReadLine());
        Campain.SalePortalGRAPE = int.Parse(sav.ReadLine());
        Campain.QuestAdaptSaver = int.Parse(sav.ReadLine());
        Campain.TimeToDone = int.Parse(sav.ReadLine());
        U.TARGET_OWERRIDE = int.Parse(sav.ReadLine());
        U.OWERRIDEID = int.Parse(sav.ReadLine());
        U.OWER_FADE = float.Parse(sav.ReadLine());
        U.LastEventCoord = new Vector3(float.Parse(sav.ReadLine()), float.Parse(sav.ReadLine()), float.Parse(sav.ReadLine()));
        U.EventButton.SetActive(bool.Parse(sav.ReadLine()));
        U.EventButtonNew.SetActive(bool.Parse(sav.ReadLine()));
        for (int i = 0; i < U.UnderAttCliff.Length; i++) U.UnderAttCliff[i].SetActive(bool.Parse(sav.ReadLine()));
    }

    // a colony's name, resources, statistics and number of drones
    static void SaveColony(StreamWriter sav, TERRA T)
    {
        // Writes the current resources, then their start values, eleven statistics arrays and the
        // prestige values. DronesCnt comes last, and LoadColony returns it.
        sav.WriteLine(T.CustomName);
        sav.WriteLine(T.Water); sav.WriteLine(T.Metal); sav.WriteLine(T.Uran); sav.WriteLine(T.WindPower);
        sav.WriteLine(T.Fish); sav.WriteLine(T.Ground); sav.WriteLine(T.Sunny);
        sav.WriteLine(T.StartFish); sav.WriteLine(T.StartWater); sav.WriteLine(T.StartWindPower); sav.WriteLine(T.StartGround); sav.WriteLine(T.StartSunny);
        SaveArr(sav, T.Stats_RESERVED1); SaveArr(sav, T.Stats_Reserved2); SaveArr(sav, T.Stats_Reserved3);
        SaveArr(sav, T.Stats_TovProduced); SaveArr(sav, T.Stats_TovBuys); SaveArr(sav, T.Stats_TovConsumeProd);
        SaveArr(sav, T.Stats_TovConsumeHumans); SaveArr(sav, T.Stats_TovSales); SaveArr(sav, T.Stats_TovOnBuilding);
        SaveArr(sav, T.Stats_Finances); SaveArr(sav, T.Stats_Population);
        for (int i = 0; i < T.Stats_Prestige.Length; i++) sav.WriteLine(T.Stats_Prestige[i]);
        sav.WriteLine(T.DronesCnt);
    }
    // gives the colony's number of drones
    static int LoadColony(StreamReader sav, TERRA T)
    {
        // Reads the colony block in SaveColony's order; the last line is returned rather than
        // stored, for LoadDrones.
        T.CustomName = sav.ReadLine();
        T.Water = float.Parse(sav.ReadLine()); T.Metal = float.Parse(sav.ReadLine()); T.Uran = float.Parse(sav.ReadLine()); T.WindPower = float.Parse(sav.ReadLine());
        T.Fish = float.Parse(sav.ReadLine()); T.Ground = float.Parse(sav.ReadLine()); T.Sunny = float.Parse(sav.ReadLine());
        T.StartFish = float.Parse(sav.ReadLine()); T.StartWater = float.Parse(sav.ReadLine()); T.StartWindPower = float.Parse(sav.ReadLine());
        T.StartGround = float.Parse(sav.ReadLine()); T.StartSunny = float.Parse(sav.ReadLine());
        LoadArr(sav, T.Stats_RESERVED1); LoadArr(sav, T.Stats_Reserved2); LoadArr(sav, T.Stats_Reserved3);
        LoadArr(sav, T.Stats_TovProduced); LoadArr(sav, T.Stats_TovBuys); LoadArr(sav, T.Stats_TovConsumeProd);
        LoadArr(sav, T.Stats_TovConsumeHumans); LoadArr(sav, T.Stats_TovSales); LoadArr(sav, T.Stats_TovOnBuilding);
        LoadArr(sav, T.Stats_Finances); LoadArr(sav, T.Stats_Population);
        for (int i = 0; i < T.Stats_Prestige.Length; i++) T.Stats_Prestige[i] = float.Parse(sav.ReadLine());
        return int.Parse(sav.ReadLine());
    }

    // the drones come back at the first storage's parking place; those that carried goods carry them on
    static void LoadDrones(USER_UI U, TERRA T, int drones, Transform parking, StreamReader sav, BLD[] loaded)
    {
        // Without a storage, the drones gather at the colony's own position.
        Vector3 at = parking != null ? parking.position : T.transform.position;
        int carrying = int.Parse(sav.ReadLine());
        // Makes max(drones, carrying) drones and gives the first carrying ones their loads: 5
        // drones with 2 loads gives 5 drones, 2 of them loaded.
        for (int i = 0; i < Mathf.Max(drones, carrying); i++)
        {
            // i % 3 - 1 gives -1, 0, 1, so the drones stand in rows of three spaced 2.5 apart, one
            // unit up; the fourth drone takes the first one's spot again.
            TECH drone = Instantiate(U.AviationPrefab[1], at + Vector3.left * 2.5f * (i % 3 - 1) + Vector3.up, H.ZeroAngle).GetComponent<TECH>();
            drone.MyTerra = T;
            if (i < carrying)
            {
                drone.Tov_GetPut = int.Parse(sav.ReadLine());
                drone.CurrCapacity = int.Parse(sav.ReadLine());
                drone.Fly_Put = loaded[int.Parse(sav.ReadLine())];
                // Adding the load to TovVIRT makes the building's TovVIRT exceed Tov, which BLD
                // reads as a load on its way.
                drone.Fly_Put.TovVIRT[drone.Tov_GetPut] += drone.CurrCapacity;
                drone.TovVis[drone.Tov_GetPut].SetActive(true);
                // State 2 is the state SAVE used to pick out carrying drones.
                drone.State = 2;
            }
        }
    }

    // a building besides its goods: a site's building, goods and price; priority, sleep, progress, health, bridge
    // settings, the colony its zeppelin or bus serves
    static void SaveBuilding(StreamWriter sav, BLD b)
    {
        // The layout varies: a site's goods and price follow only when BuildIt isn't -1, and the
        // zeppelin and bus lines appear only when the prefab holds them, inactive children
        // included. LOAD meets the same layout because it builds from the same prefab and reads
        // BuildIt first.
        sav.WriteLine(b.BuildIt);
        if (b.BuildIt != -1)
        {
            SaveArr(sav, b.Tov_REQ);
            sav.WriteLine(b.Prod_REQ_ICmoney);
        }
        sav.WriteLine(b.Prior);
        sav.WriteLine(b.Sleep);
        sav.WriteLine(b.Seconds);
        sav.WriteLine(b.HP);
        sav.WriteLine(b.BridgeCouple);
        TRANSP_ZEP zeppelin = b.gameObject.GetComponentInChildren<TRANSP_ZEP>(true);
        if (zeppelin != null)
        {
            // A colony is stored by its ID, or -1 for none; Colony turns the ID back into a
            // colony.
            sav.WriteLine(zeppelin.MyTerra != null ? zeppelin.MyTerra.ID : -1);
            sav.WriteLine(zeppelin.AtHome);
        }
        TRANSP_SOC transport = b.gameObject.GetComponentInChildren<TRANSP_SOC>(true);
        if (transport != null) sav.WriteLine(transport.MyTerra != null ? transport.MyTerra.ID : -1);
    }
    static void LoadBuilding(StreamReader sav, BLD b)
    {
        b.BuildIt = int.Parse(sav.ReadLine());
        if (b.BuildIt != -1)
        {
            LoadArr(sav, b.Tov_REQ);
            b.Prod_REQ_ICmoney = int.Parse(sav.ReadLine());
        }
        b.Prior = int.Parse(sav.ReadLine());
        b.Sleep = bool.Parse(sav.ReadLine());
        // The sleep marker is shown to match the Sleep flag.
        if (b.MyZZZAsAllowSleep != null) b.MyZZZAsAllowSleep.SetActive(b.Sleep);
        b.Seconds = float.Parse(sav.ReadLine());
        b.HP = int.Parse(sav.ReadLine());
        b.BridgeCouple = int.Parse(sav.ReadLine());
        TRANSP_ZEP zeppelin = b.gameObject.GetComponentInChildren<TRANSP_ZEP>(true);
        if (zeppelin != null)
        {
            zeppelin.MyTerra = Colony(int.Parse(sav.ReadLine()));
            zeppelin.AtHome = bool.Parse(sav.ReadLine());
        }
        TRANSP_SOC transport = b.gameObject.GetComponentInChildren<TRANSP_SOC>(true);
        if (transport != null) transport.MyTerra = Colony(int.Parse(sav.ReadLine()));
    }
    static TERRA Colony(int id)
    {
        // A negative ID gives null.
        return id >= 0 ? USER_UI.singletone.AllTERRA[id] : null;
    }

    // a building's or construction site's prefab by its BuildID
    static GameObject Prefab(USER_UI U, int id)
    {
        // BuildPrefabs is tried first with the ID as its index, and that entry is taken only if
        // its BuildID matches. Otherwise the construction-site prefabs are searched by BuildID,
        // and an unknown ID gives null.
        if (id < U.BuildPrefabs.Length && U.BuildPrefabs[id].GetComponent<BLD>().BuildID == id) return U.BuildPrefabs[id];
        for (int i = 0; i < U.BuildUnderConstructPrefab.Length; i++)
            if (U.BuildUnderConstructPrefab[i].GetComponent<BLD>().BuildID == id) return U.BuildUnderConstructPrefab[i];
        return null;
    }

    // the loaded game shows what it holds, as OkMode does for a new game
    static void ShowLoaded(USER_UI U)
    {
        // Hides the mode window and fills the bars of finished research before the locks and the
        // current research are applied.
        U.ModeWindow.SetActive(false);
        for (int i = 0; i < U.UnivDone.Length; i++)
            if (U.UnivDone[i]) U.UnivFill(i).fillAmount = 1f;
        U.ResearchLocks();
        U.SetResearch(U.UniverResearch);
        U.Honor_refresh();
        for (int i = 0; i < U.LockInMegapolis.Length; i++) U.LockInMegapolis[i].interactable = true;
        // SIMULATION is part of the loop condition, so outside simulation none of these buttons is
        // touched.
        for (int i = 0; i < U.LockInSimulation.Length && USER_UI.SIMULATION; i++) U.LockInSimulation[i].interactable = false;
        for (int i = 0; i < U.LockInMegapolisAsHide.Length; i++) U.LockInMegapolisAsHide[i].SetActive(!USER_UI.SIMULATION);
        for (int i = 0; i < U.LockInMegapolisAsShow.Length; i++) U.LockInMegapolisAsShow[i].SetActive(USER_UI.SIMULATION);
        U.TD_BottomBar.SetActive(USER_UI.Allow_TOWER_DEFENCE_MODE);
        // The wave is shown counting from 1: TOWERDEF_WAVE 0 reads as Wave 1.
        U.TD_WaveNumOut.text = H_Localization.GetTextLang("Wave", "") + " " + (U.TOWERDEF_WAVE + 1).ToString();

        U.CrioRefresh();
        for (int t = 0; t < U.AllTERRA.Length; t++)
            U.SetShuttleTargT(U.AllTERRA[t], U.AllTERRA[t].Stats_RESERVED1[28], U.AllTERRA[t].Stats_RESERVED1[29]);
        Campain c = Campain.singletone;
        // The skip button shows while CurrentTaskID is below 24; a task ID of -1 leaves the task
        // window as it is.
        c.SkipTutBtn.SetActive(Campain.CurrentTaskID < 24);
        if (Campain.CurrentTaskID != -1) c.RefreshTaskWindow();
        U.SET_OWERRIDE_FX(U.TARGET_OWERRIDE);
    }

    static BLD[] Blds(TERRA T)
    {
        List<BLD> list = new List<BLD>();
        GameObject[] all = GameObject.FindGameObjectsWithTag(T.gameObject.tag);
        for (int i = 0; i < all.Length; i++)
            if (all[i].GetComponent<BLD>() != null) list.Add(all[i].GetComponent<BLD>());
        return list.ToArray();
    }
    static void SaveArr(StreamWriter sav, int[] arr)
    {
        // Writes arr.Length lines and no count.
        for (int i = 0; i < arr.Length; i++) sav.WriteLine(arr[i]);
    }
    static void LoadArr(StreamReader sav, int[] arr)
    {
        // Fills the existing array in place, reading as many lines as it holds.
        for (int i = 0; i < arr.Length; i++) arr[i] = int.Parse(sav.ReadLine());
    }
}
