/*
 * Loads up to 28 building mods from asset bundles on disk and copies each bundle's BuildParams
 * into a fixed block of building prefabs. It also runs a timed fireworks show, thaws frozen
 * population batches, trades with the orbit stockpile and fills the shuttle target picker.
 * MOD_LOADER overwrites BuildPrefabs[220..247] in place, so it has to run before those prefabs are
 * used. PartyTime arms a counter and a timer, and repeated PartyProc calls then spend them.
 * UnfrostPeop raises the counter in AllTERRA[10].Stats_Reserved2[8], and CrioRefresh turns that
 * counter into visible cells; the static orbit methods touch OrbCoreLink's paired Tov and TovVIRT
 * counters only while OrbCoreLinkAsBool is true.
 */
using System;
using System.IO;
using UnityEngine;

public partial class USER_UI : MonoBehaviour
{
    /// <summary>
    /// Slot i from 0 to 27 looks for a file named mod_bld_(i+1) in the MODS folder. When the file
    /// exists, the slot's menu entry is shown, the bundle's first asset is loaded as a prefab and
    /// its BuildParams are copied onto BuildPrefabs[220 + i]. When it is missing, the entry is
    /// hidden. Slot 0 thus maps to mod_bld_1 and prefab 220, and slot 27 maps to mod_bld_28 and
    /// prefab 247.
    /// </summary>
    public void MOD_LOADER()
    {
        Debug.Log("MOD load Called");
        for (int i = 0; i < 28; i++)
        {
            // Both strings name the same file: the backslash form is used only for the existence
            // check and the slash form for AssetBundle.LoadFromFile. When H.DEV_MODE is true, both
            // carry the extra Build prefix.
            string path = "Build\\MODS\\mod_bld_";
            string pathD = "Build/MODS/mod_bld_";
            if (H.DEV_MODE == false)
            {
                path = "MODS\\mod_bld_";
                pathD = "MODS/mod_bld_";
            }
            if (File.Exists(path + (i + 1).ToString()))
            {
                ModeBuildsList[i].SetActive(true);
                BuildPrefabs[220+i].GetComponent<BLD>().BuildPrice_ICmoney = 777;
                // The bundle must hold at least one asset, and that asset must carry a BuildParams
                // component, because the first name from GetAllAssetNames is taken as the building
                // prefab.
                AssetBunldMOD[i] = AssetBundle.LoadFromFile(pathD + (i + 1).ToString());
                var assetNames = AssetBunldMOD[i].GetAllAssetNames();
                MODE_LOADED[i] = AssetBunldMOD[i].LoadAsset<GameObject>(assetNames[0]);
                BuildParams BParam = MODE_LOADED[i].GetComponent<BuildParams>();
                ModeBuildsList[i].transform.GetChild(0).GetComponent<UnityEngine.UI.Text>().text = BParam.BuildName;
                BLD AccessBuild = BuildPrefabs[220 + i].GetComponent<BLD>();
                AccessBuild.AgrarTrue = AccessBuild.Agrar = BParam.Agrar;
                AccessBuild.Storage = BParam.IsStorage;
                AccessBuild.ProdAutoDeliverSTRG = BParam.ProdAutoDeliverSTRG;
                AccessBuild.ReqAutoDeliverSTRG = BParam.ReqAutoDeliverSTRG;
                AccessBuild.AllowDelete = BParam.AllowDelete;
                AccessBuild.AllowSleep = BParam.AllowSleep;
                AccessBuild.IsHotel = BParam.IsHotel;
                AccessBuild.IsDostoprim = BParam.IsTouristPlace;
                AccessBuild.NotWorkInNight = BParam.SlowWorkInNight;
                AccessBuild.ImmuneEarthQuake = BParam.ImmuneEarthQuake;
                // Every loaded mod starts at 100; ImmuneToMarauders raises the value to 7777.
                AccessBuild.HP = 100;
                if (BParam.ImmuneToMarauders == true)
                {
                    AccessBuild.HP = 7777;
                }
                AccessBuild.UI_showStorage = BParam.UI_showStorage;
                AccessBuild.UI_showProduction = BParam.UI_showProduction;
                AccessBuild.UI_HaveArrowFrom = BParam.UI_HaveArrowFrom;
                AccessBuild.UI_HaveArrowTo = BParam.UI_HaveArrowTo;
                AccessBuild.Prod_AffectEnergy = BParam.Prod_AffectEnergy;
                AccessBuild.Prod_AffectPopultion = BParam.Prod_AffectPopultion;
                AccessBuild.Prod_AffectTourists = BParam.Prod_AffectTourists;
                AccessBuild.Prod_AffectVisitors = BParam.Prod_AffectVisitors;
                AccessBuild.Prod_AffectOverEnergy = BParam.Prod_AffectOverEnergy;
                AccessBuild.Prod_AffectEnergyGround = BParam.Prod_AffectEnergyGround;
                AccessBuild.Prod_AffectWind = BParam.Prod_AffectWind;
                AccessBuild.Prod_AffectWater = BParam.Prod_AffectWater;
                AccessBuild.Prod_AffectSun = BParam.Prod_AffectSun;
                AccessBuild.Prod_AffectGround = BParam.Prod_AffectGround;
                AccessBuild.Prod_AffectUran = BParam.Prod_AffectUran;
                AccessBuild.Prod_AffectMatter = BParam.Prod_AffectMatter;
                // These are the baseline for all sizes: no rotation, the box collider on instead
                // of the mesh collider, the grid sprite visible and the grid's first child hidden.
                // The size branches below override them. A BldSize that matches no branch keeps
                // this baseline, together with whatever collider size and grid transform the
                // prefab already had.
                AccessBuild.CanRot90 = false;
                AccessBuild.CanRot180 = false;
                AccessBuild.GetComponent<MeshCollider>().enabled = false;
                AccessBuild.GetComponent<BoxCollider>().enabled = true;
                AccessBuild.Grid.transform.GetChild(0).gameObject.SetActive(false);
                AccessBuild.Grid.GetComponent<SpriteRenderer>().enabled = true;
                AccessBuild.ImSideBuilding = false;
                // Box collider footprints grow by 5 units per grid cell: G_1x1 gives 5 by 5, G_2x1
                // gives 10 by 5, G_3x2 gives 15 by 10 and G_6x2 gives 30 by 10, while the
                // half-cell sizes use 2.5 on the short side. Sidewall is the only size that marks
                // the building as a side building, and it uses a tall, thin 1 by 15 by 5 collider.
                if (BParam.BldSize == BuildParams.BuildSize.Sidewall)
                {
                    AccessBuild.ImSideBuilding = true;
                    AccessBuild.BldSizeID = 22;
                    AccessBuild.CanRot90 = false;
                    AccessBuild.CanRot180 = false;
                    AccessBuild.GetComponent<BoxCollider>().size = new Vector3(1f, 15f, 5f);
                    AccessBuild.Grid.transform.localPosition = new Vector3(-0.109999f, 0f, 0f);
                    AccessBuild.Grid.transform.localRotation = Quaternion.Euler(180f, 90f, 90f);
                    AccessBuild.Grid.transform.localScale = new Vector3(5.91002f, 2f, 3.95003f);
                }
                if (BParam.BldSize == BuildParams.BuildSize.Gates)
                {
                    AccessBuild.BldSizeID = 11;
                    AccessBuild.CanRot90 = false;
                    AccessBuild.CanRot180 = false;
                    AccessBuild.GetComponent<MeshCollider>().enabled = true;
                    AccessBuild.GetComponent<BoxCollider>().enabled = false;
                    AccessBuild.transform.localScale = new Vector3(0.55f, 0.55f, 0.55f);
                    AccessBuild.Grid.transform.localPosition = new Vector3(0f, -0.42f, 0f);
                    AccessBuild.Grid.transform.localRotation = Quaternion.Euler(90f, 0f, 0f);
                    AccessBuild.Grid.transform.localScale = new Vector3(2f, 2f, 2f);
                    AccessBuild.Grid.transform.GetChild(0).gameObject.SetActive(true);
                    AccessBuild.Grid.GetComponent<SpriteRenderer>().enabled = false;
                }
                if (BParam.BldSize == BuildParams.BuildSize.G_1x05)
                {
                    // Only G_1x1 and G_2x2, whose colliders are square, allow 90-degree turns. The
                    // other grid sizes allow only the 180-degree turn.
                    AccessBuild.BldSizeID = 11;
                    AccessBuild.CanRot90 = false;
                    AccessBuild.CanRot180 = true;
                    AccessBuild.GetComponent<BoxCollider>().size = new Vector3(5f, 1f, 2.5f);
                    AccessBuild.Grid.transform.localPosition = new Vector3(0f, -0.42f, 0f);
                    AccessBuild.Grid.transform.localRotation = Quaternion.Euler(90f, 0f, 0f);
                    AccessBuild.Grid.transform.localScale = new Vector3(1.95f, 0.99f, 3.95f);
                }
                if (BParam.BldSize == BuildParams.BuildSize.G_2x05)
                {
                    AccessBuild.BldSizeID = 10;
                    AccessBuild.CanRot90 = false;
                    AccessBuild.CanRot180 = true;
                    AccessBuild.GetComponent<BoxCollider>().size = new Vector3(10f, 1f, 2.5f);
                    AccessBuild.Grid.transform.localPosition = new Vector3(0f, -0.42f, 0f);
                    AccessBuild.Grid.transform.localRotation = Quaternion.Euler(90f, 0f, 0f);
                    AccessBuild.Grid.transform.localScale = new Vector3(3.95f, 0.99f, 3.95f);
                }
                if (BParam.BldSize == BuildParams.BuildSize.G_1x1)
                {
                    AccessBuild.BldSizeID = 1;
                    AccessBuild.CanRot90 = true;
                    AccessBuild.CanRot180 = true;
                    AccessBuild.GetComponent<BoxCollider>().size = new Vector3(5f, 1f, 5f);
                    AccessBuild.Grid.transform.localPosition = new Vector3(0f, -0.42f, 0f);
                    AccessBuild.Grid.transform.localRotation = Quaternion.Euler(90f, 0f, 0f);
                    AccessBuild.Grid.transform.localScale = new Vector3(2f, 2f, 2f);
                }
                if (BParam.BldSize == BuildParams.BuildSize.G_2x1)
                {
                    AccessBuild.BldSizeID = 2;
                    AccessBuild.CanRot90 = false;
                    AccessBuild.CanRot180 = true;
                    AccessBuild.GetComponent<BoxCollider>().size = new Vector3(10f, 1f, 5f);
                    AccessBuild.Grid.transform.localPosition = new Vector3(0f, -0.42f, 0f);
                    AccessBuild.Grid.transform.localRotation = Quaternion.Euler(90f, 0f, 0f);
                    AccessBuild.Grid.transform.localScale = new Vector3(3.95f, 2f, 3.95f);
                }
                if (BParam.BldSize == BuildParams.BuildSize.G_2x2)
                {
                    AccessBuild.BldSizeID = 4;
                    AccessBuild.CanRot90 = true;
                    AccessBuild.CanRot180 = true;
                    AccessBuild.GetComponent<BoxCollider>().size = new Vector3(10f, 1f, 10f);
                    AccessBuild.Grid.transform.localPosition = new Vector3(0f, -0.42f, 0f);
                    AccessBuild.Grid.transform.localRotation = Quaternion.Euler(90f, 0f, 0f);
                    AccessBuild.Grid.transform.localScale = new Vector3(3.95f, 3.95f, 3.95f);
                }
                if (BParam.BldSize == BuildParams.BuildSize.G_3x2)
                {
                    AccessBuild.BldSizeID = 6;
                    AccessBuild.CanRot90 = false;
                    AccessBuild.CanRot180 = true;
                    AccessBuild.GetComponent<BoxCollider>().size = new Vector3(15f, 1f, 10f);
                    AccessBuild.Grid.transform.localPosition = new Vector3(0f, -0.42f, 0f);
                    AccessBuild.Grid.transform.localRotation = Quaternion.Euler(90f, 0f, 0f);
                    AccessBuild.Grid.transform.localScale = new Vector3(5.91f, 3.95f, 3.95f);
                }
                if (BParam.BldSize == BuildParams.BuildSize.G_6x2)
                {
                    AccessBuild.BldSizeID = 18;
                    AccessBuild.CanRot90 = false;
                    AccessBuild.CanRot180 = true;
                    AccessBuild.GetComponent<BoxCollider>().size = new Vector3(30f, 1f, 10f);
                    AccessBuild.Grid.transform.localPosition = new Vector3(0f, -0.42f, 0f);
                    AccessBuild.Grid.transform.localRotation = Quaternion.Euler(90f, 0f, 0f);
                    AccessBuild.Grid.transform.localScale = new Vector3(13.75f, 5.91f, 3.95f);
                }
                // Prices and service points are copied straight across. The Zerno-prefixed price
                // fields take BuildParams' Food, Grapes, Salad and Fruit prices, and
                // BuildPrice_Accum takes BuildPrice_Battery.
                AccessBuild.MyBldIcon = BParam.MyBldIcon;
                AccessBuild.AllowPrior = BParam.AllowPrior;
                AccessBuild.UnderGroundWhileBuild = BParam.UnderGroundWhileBuild;
                AccessBuild.BuildPrice_ICmoney = BParam.BuildPrice_ICmoney;
                AccessBuild.BuildPrice_Metal = BParam.BuildPrice_Metal;
                AccessBuild.BuildPrice_Water = BParam.BuildPrice_Water;
                AccessBuild.BuildPrice_Zerno = BParam.BuildPrice_Food;
                AccessBuild.BuildPrice_ZernoGrapes = BParam.BuildPrice_Grapes;
                AccessBuild.BuildPrice_ZernoSalad = BParam.BuildPrice_Salad;
                AccessBuild.BuildPrice_ZernoFruit = BParam.BuildPrice_Fruit;
                AccessBuild.BuildPrice_Accum = BParam.BuildPrice_Battery;
                AccessBuild.BuildPrice_Engine = BParam.BuildPrice_Engine;
                AccessBuild.MedicinePoint = BParam.MedicinePoint;
                AccessBuild.JusticePoint = BParam.JusticePoint;
                AccessBuild.EntertainmentPoint = BParam.EntertainmentPoint;
                AccessBuild.BeautyPoint = BParam.BeautyPoint;
                AccessBuild.EcologyPoint = BParam.EcologyPoint;
                AccessBuild.EducationPoint = BParam.EducationPoint;
                AccessBuild.EducationPercent = BParam.EducationPercent;
                AccessBuild.FoodPercentGLO = BParam.FoodPercent;
                AccessBuild.JustPercentGLO = BParam.JustPercent;
                AccessBuild.MedPercentGLO = BParam.MedPercent;
                AccessBuild.SafetyPoints = BParam.SafetyPoints;
                // Copies the 15 goods slots. The REQVIRT flag is set wherever a requirement is
                // above zero, and the building joins deliveries if any slot's maximum is above
                // zero. Example: Tov_REQ of {0,5,0,…} flags only slot 1, and a single Tov_MAX of
                // 20 in any slot sets TakePartInDelivery.
                bool hesTOVtoDelvUI = false;
                for (int jjj = 0; jjj < 15; jjj++)
                {
                    AccessBuild.Tov_REQ[jjj] = BParam.Tov_REQ[jjj];
                    AccessBuild.Tov_REQVIRT[jjj] = AccessBuild.Tov_REQ[jjj]>0;
                    AccessBuild.Tov_PROD[jjj] = BParam.Tov_PROD[jjj];
                    AccessBuild.TovMax[jjj] = BParam.Tov_MAX[jjj];
                    if(BParam.Tov_MAX[jjj]>0)
                    {
                        hesTOVtoDelvUI = true;
                    }
                }
                AccessBuild.TakePartInDelivery = hesTOVtoDelvUI;
                // Both the prefab's own sleep marker and the mod's ZZZicon start hidden; ZZZicon
                // is optional, hence the null check.
                AccessBuild.MyZZZAsAllowSleep.SetActive(false);
                if (BParam.ZZZicon != null)
                {
                    BParam.ZZZicon.SetActive(false);
                }
                AccessBuild.Humans = BParam.Humans;
                AccessBuild.TouristsPlace = BParam.TouristsPlace;
                AccessBuild.VisitorsNeeded = BParam.VisitorsNeeded;
                AccessBuild.Energy = BParam.Energy;
                AccessBuild.SocTransp = BParam.SocTransp;
                AccessBuild.WorkAsSolarPanel = BParam.WorkAsSolarPanel;
                AccessBuild.WorkAsWindGener = BParam.WorkAsWindGener;
                AccessBuild.Prod_INC_ICmoney = BParam.Prod_INC_ICmoney;
                AccessBuild.Prod_REQ_Seconds = BParam.Prod_REQ_Seconds;
                AccessBuild.Prod_REQ_ICmoney = BParam.Prod_REQ_ICmoney;
            }
            else
            {
                // With no file for this slot, the menu entry is hidden and prefab 220 + i is left
                // as it was.
                ModeBuildsList[i].SetActive(false);
            }
        }
    }

    /// <summary>
    /// BRState caches the last state applied, so a call with the same value skips the loop. A ring
    /// toggled elsewhere is therefore not corrected until the requested state changes.
    /// </summary>
    public void VisBlockingRings(bool state)
    {
        if (state != BRState)
        {
            BRState = state;
            for (int i = 0; i < BlockingRings.Length; i++)
            {
                BlockingRings[i].SetActive(state);
            }
        }
    }

    /// <summary>
    /// Drops any speed-up back to normal speed, cancels the pending night party and arms the
    /// fireworks. Integer Random.Range excludes its upper bound, so 70 to 84 fireworks are queued.
    /// Setting the timer to zero makes PartyProc fire the first one on its next call.
    /// </summary>
    public void PartyTime()
    {
        H.SetSlowMo(1f);
        H.SystemSlowMo = 1f;
        Time.timeScale = 1f;
        SpeedUp = false;
        SpeedUpStatus.text = H_Localization.GetTextLang("Normal","Normal");
        SpeedON.SetActive(false);
        InvokePartyAtNight = false;
        FireworksCnt = UnityEngine.Random.Range(70, 85);
        FireworkTimer = 0;
    }

    /// <summary>
    /// Each call subtracts Time.deltaTime, so calling it once per frame keeps the timer in seconds.
    /// When the timer runs out, one firework spawns and the timer restarts at 0.2 to 0.4 seconds.
    /// With 70 to 84 fireworks, the show lasts roughly 14 to 34 seconds of game time.
    /// </summary>
    public void PartyProc()
    {
        if (FireworksCnt > 0)
        {
            FireworkTimer -= Time.deltaTime;
            if (FireworkTimer <= 0)
            {
                FireworkTimer = UnityEngine.Random.Range(0.2f, 0.4f);
                FireworksCnt--;
                
                int PosID = UnityEngine.Random.Range(0, 4); // max - 3
                // Mapping 3 to 4 leaves the choices 0, 1, 2 and 4, so TerraFuncLink[3] never gets
                // fireworks. In simulation, every firework goes to entry 2.
                if (PosID == 3) { PosID = 4; }
                if (SIMULATION == true) { PosID = 2; }
                // If the chosen entry has no buildings, the firework is still counted as spent, so
                // fewer than the armed number may appear.
                if (TerraFuncLink[PosID].AllBlds.Length > 0)
                {
                    // Spawns a random firework prefab 10 units above a random building of that
                    // entry, jittered by up to 1 unit in x and z. Each instance is destroyed after
                    // 120 seconds.
                    var FW = GameObject.Instantiate(Fireworks[UnityEngine.Random.Range(0, Fireworks.Length)],
                        TerraFuncLink[PosID].AllBlds[UnityEngine.Random.Range(0, TerraFuncLink[PosID].AllBlds.Length)].transform.position + new Vector3(UnityEngine.Random.Range(-1f, 1f), 10, UnityEngine.Random.Range(-1f, 1f)),
                        H.ZeroAngle);
                    Destroy(FW, 120f);
                    // Fireworks over entry 4 go on layer 20: the root is set directly and its
                    // children through SetChildsLayer.
                    if (PosID == 4)
                    {
                        FW.layer = 20;
                        SetChildsLayer(FW.transform, 20);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Recursively moves the children of parnt, but not parnt itself, onto SetLayer. A child
    /// already on layer 10, 12, 15, 16 or 17 is skipped together with its whole subtree. A child
    /// named MustbeChild0 keeps its own layer, but its children are still processed.
    /// </summary>
    public void SetChildsLayer(Transform parnt, int SetLayer)
    {
        for (int i = 0; i < parnt.childCount; i++)
        {
            if(parnt.GetChild(i).gameObject.layer!=10 && parnt.GetChild(i).gameObject.layer!=12 && parnt.GetChild(i).gameObject.layer != 15 && parnt.GetChild(i).gameObject.layer != 16 && parnt.GetChild(i).gameObject.layer != 17)
            {
                if (parnt.GetChild(i).gameObject.name != "MustbeChild0")
                {
                    parnt.GetChild(i).gameObject.layer = SetLayer;
                }
                if (parnt.GetChild(i).childCount > 0)
                {
                    SetChildsLayer(parnt.GetChild(i), SetLayer);
                }
            }
        }
    }

    /// <summary>
    /// Offers a yes/no dialog that thaws one batch, adding 70 population to AllTERRA[10]. The
    /// counter Stats_Reserved2[8] caps this at 40 batches, or 2800 population, but the cap is
    /// checked only when the dialog opens, not again when yes is chosen.
    /// </summary>
    public void UnfrostPeop()
    {
        if (AllTERRA[10].Stats_Reserved2[8] < 40)
        {
            var onYes = new H.H_delegate(() =>
            {
                // Yes needs 5000 money on AllTERRA[10]. It also needs, on the orbit stockpile, at
                // least 100 of goods 1 and 2 and 50 of goods 9 and 12, in both Tov and TovVIRT.
                // Otherwise it shows nomoney when money is short, or noresour when only goods are
                // short.
                if (AllTERRA[10].ICmoney >= 5000 && OrbCoreLink.Tov[2] >= 100 && OrbCoreLink.TovVIRT[2] >= 100 &&
                    OrbCoreLink.Tov[1] >= 100 && OrbCoreLink.TovVIRT[1] >= 100 && 
                    OrbCoreLink.Tov[12] >= 50 && OrbCoreLink.TovVIRT[12] >= 50 &&
                    OrbCoreLink.Tov[9] >= 50 && OrbCoreLink.TovVIRT[9] >= 50)
                {
                    AllTERRA[10].Stats_Reserved2[8]++;
                    AllTERRA[10].PopulationCount += 70;
                    AllTERRA[10].PopulationCountVirt += 70;
                    // The counter is raised and CrioRefresh runs before the costs are taken, so
                    // one more cell is hidden. The costs are then deducted, shown as notifications
                    // and added to the consumption statistics.
                    CrioRefresh();

                    AllTERRA[10].ICmoney -= 5000;
                    OrbCoreLink.Tov[2] -= 100;
                    OrbCoreLink.TovVIRT[2] -= 100;
                    OrbCoreLink.Tov[1] -= 100;
                    OrbCoreLink.TovVIRT[1] -= 100;
                    OrbCoreLink.Tov[12] -= 50;
                    OrbCoreLink.TovVIRT[12] -= 50;
                    OrbCoreLink.Tov[9] -= 50;
                    OrbCoreLink.TovVIRT[9] -= 50;

                    H.Notify_add(false, Vector3.zero, ICmoneyIcon, 3f, false, "-5000");
                    H.Notify_add(false, Vector3.zero, TovIcon[2], 3f, false, "-100");
                    H.Notify_add(false, Vector3.zero, TovIcon[1], 3f, false, "-100");
                    H.Notify_add(false, Vector3.zero, TovIcon[12], 3f, false, "-50");
                    H.Notify_add(false, Vector3.zero, TovIcon[9], 3f, false, "-50");

                    AllTERRA[10].Stats_TovConsumeHumans[2] += 100;
                    AllTERRA[10].Stats_TovConsumeHumans[1] += 100;
                    AllTERRA[10].Stats_TovConsumeHumans[12] += 50;
                    AllTERRA[10].Stats_TovConsumeHumans[9] += 50;
                }
                else if (AllTERRA[10].ICmoney < 5000)
                {
                    H.Message_Show("nomoney", "ok", null);
                }
                else
                {
                    H.Message_Show("noresour", "ok", null);
                }
                // PriceMessageAddon is visible only while the dialog is open, and both answers
                // hide it again.
                PriceMessageAddon.SetActive(false);
            });
            var onNo = new H.H_delegate(() =>
            {
                PriceMessageAddon.SetActive(false);
            });
            PriceMessageAddon.SetActive(true);
            H.Message_Show("UnfrostAsk", "yes", "no", onYes, onNo);
        }
    }

    /// <summary>
    /// Cell i is shown only when i is not below the thaw counter. With a counter of 3, cells 0 to 2
    /// are hidden and the rest stay visible.
    /// </summary>
    public void CrioRefresh()
    {
        for (int i = 0; i < CrioCELLS.Length; i++)
        {
            CrioCELLS[i].SetActive(i >= AllTERRA[10].Stats_Reserved2[8]);
        }
    }

    /// <summary>
    /// Adds CntPut of good TovID to the orbit stock, clamping Tov and TovVIRT separately at TovMax,
    /// and takes Price once from the orbit's money. The full CntPut goes into Stats_TovBuys, and
    /// the money into Stats_RESERVED1 slot 26 for shuttle trades or slot 1 otherwise. Example: with
    /// stock 90, max 100 and CntPut 20, the stock ends at 100 while 20 is recorded.
    /// </summary>
    public static void SellToOrbit(int TovID, int CntPut, bool Shuttle, int Price)
    {
        if (OrbCoreLinkAsBool == true)
        {
            OrbCoreLink.Tov[TovID] += CntPut;
            OrbCoreLink.TovVIRT[TovID] += CntPut;
            OrbCoreLink.MyTerra.ICmoney -= Price;
            if (OrbCoreLink.Tov[TovID] > OrbCoreLink.TovMax[TovID]) { OrbCoreLink.Tov[TovID] = OrbCoreLink.TovMax[TovID]; }
            if (OrbCoreLink.TovVIRT[TovID] > OrbCoreLink.TovMax[TovID]) { OrbCoreLink.TovVIRT[TovID] = OrbCoreLink.TovMax[TovID]; }

            OrbCoreLink.MyTerra.Stats_TovBuys[TovID] += CntPut;
            if (Shuttle)
            {
                OrbCoreLink.MyTerra.Stats_RESERVED1[26] += Price;
            }
            else
            {
                OrbCoreLink.MyTerra.Stats_RESERVED1[1] += Price;
            }

        }
    }

    /// <summary>
    /// Removes CntRequest of good TovID from the orbit stock, flooring each counter at zero, and
    /// pays CntRequest × Price into the orbit's money; 30 units at 12 give 360. Stats_TovSales
    /// records the full request even when the stock was smaller. The money is logged in
    /// Stats_RESERVED1 slot 27 for shuttles or slot 15 otherwise.
    /// </summary>
    public static void BuyFromOrbit(int TovID, int CntRequest, bool Shuttle, int Price)
    {
        if (OrbCoreLinkAsBool == true)
        {
            OrbCoreLink.Tov[TovID] -= CntRequest;
            OrbCoreLink.TovVIRT[TovID] -= CntRequest;
            if (OrbCoreLink.Tov[TovID] < 0) { OrbCoreLink.Tov[TovID] = 0;  }
            if (OrbCoreLink.TovVIRT[TovID] < 0) { OrbCoreLink.TovVIRT[TovID] = 0; }

            int PRICE = CntRequest * Price;
            OrbCoreLink.MyTerra.ICmoney += PRICE;
            OrbCoreLink.MyTerra.Stats_TovSales[TovID] += CntRequest;
            if (Shuttle)
            {
                OrbCoreLink.MyTerra.Stats_RESERVED1[27] += PRICE;
            }
            else
            {
                OrbCoreLink.MyTerra.Stats_RESERVED1[15] += PRICE;
            }
        }
    }

    /// <summary>
    /// Returns the request capped by both Tov and TovVIRT; with Tov 40, TovVIRT 25 and a request of
    /// 50, it returns 25. Nothing is removed. Without an orbit link, the request comes back
    /// unchanged.
    /// </summary>
    public static int GetFromOrbit(int TovID, int CntRequest)
    {
        if (OrbCoreLinkAsBool == true)
        {
            if (OrbCoreLink.Tov[TovID] < CntRequest) { CntRequest = OrbCoreLink.Tov[TovID]; }
            if (OrbCoreLink.TovVIRT[TovID] < CntRequest) { CntRequest = OrbCoreLink.TovVIRT[TovID]; }
            return CntRequest;
        }
        else
        {
            return CntRequest;
        }
    }

    public void RegenLocation()
    {
        GenLocation();
    }

    /// <summary>
    /// Fills the shuttle target buttons with names and cost labels, and moves ShuttleTargHL onto
    /// the button that matches the target stored in BuildHere.MyTerra.Stats_RESERVED1[28]. A name
    /// is CustomName when that is longer than one character, otherwise the localized text for
    /// TerraName plus the entry's ID. Button 0 always shows TerraFuncLink[3]; the other buttons
    /// depend on whether MyTerra's ID is 11.
    /// </summary>
    public void PrepareShuttleSelectTargList()
    {
        if (TerraFuncLink[3].CustomName.Length > 1)
        {
            BtnSelectShuttleTarg[0].GetChild(0).GetComponent<UnityEngine.UI.Text>().text = TerraFuncLink[3].CustomName;
        }
        else
        {
            BtnSelectShuttleTarg[0].GetChild(0).GetComponent<UnityEngine.UI.Text>().text =
                H_Localization.GetTextLang("TerraName" + TerraFuncLink[3].ID.ToString(), "");
        }
        // UnivDone[56] halves every cost label set here: -8 becomes -4 and -2 becomes -1.
        if (UnivDone[56]==true)
        {
            BtnSelectShuttleTarg[0].GetChild(1).GetComponent<UnityEngine.UI.Text>().text = "-4";
        }
        else
        {
            BtnSelectShuttleTarg[0].GetChild(1).GetComponent<UnityEngine.UI.Text>().text = "-8";
        }
        // This check ties button 0's highlight to stored target 10. The ID-11 branch can move the
        // highlight again, to whichever button matches one of TerraFuncLink's IDs.
        if (BuildHere.MyTerra.Stats_RESERVED1[28] ==10)
        {
            ShuttleTargHL.transform.position = BtnSelectShuttleTarg[0].position;
        }

        // When MyTerra's ID is not 11, button 1 shows TerraFuncLink[4] and is highlighted for
        // target 11. Buttons 2 and 3 list entries 0 to 2 in order, skipping the entry whose ID
        // equals MyTerra's.
        if (BuildHere.MyTerra.ID != 11)
        {
            if (BuildHere.MyTerra.Stats_RESERVED1[28] == 11)
            {
                ShuttleTargHL.transform.position = BtnSelectShuttleTarg[1].transform.position;
            }
            if (TerraFuncLink[4].CustomName.Length > 1)
            {
                BtnSelectShuttleTarg[1].GetChild(0).GetComponent<UnityEngine.UI.Text>().text = TerraFuncLink[4].CustomName;
            }
            else
            {
                BtnSelectShuttleTarg[1].GetChild(0).GetComponent<UnityEngine.UI.Text>().text =
                    H_Localization.GetTextLang("TerraName" + TerraFuncLink[4].ID.ToString(), "");
            }
            // indx advances once per listed entry. If MyTerra is entry 1, entry 0 lands on button
            // 2 and entry 2 on button 3.
            int indx = 2;
            if (SIMULATION == false)
            {
                for (int i = 0; i < 3; i++)
                {
                    if (TerraFuncLink[i].ID != BuildHere.MyTerra.ID)
                    {
                        if (BuildHere.MyTerra.Stats_RESERVED1[28] == TerraFuncLink[i].ID)
                        {
                            ShuttleTargHL.transform.position = BtnSelectShuttleTarg[indx].transform.position;
                        }

                        if (TerraFuncLink[i].CustomName.Length > 1)
                        {
                            BtnSelectShuttleTarg[indx].GetChild(0).GetComponent<UnityEngine.UI.Text>().text = TerraFuncLink[i].CustomName;
                        }
                        else
                        {
                            BtnSelectShuttleTarg[indx].GetChild(0).GetComponent<UnityEngine.UI.Text>().text =
                                H_Localization.GetTextLang("TerraName" + TerraFuncLink[i].ID.ToString(), "");
                        }
                        indx++;
                    }
                }
                // Buttons 2 and 3 are shown outside simulation and hidden inside it. The
                // activeSelf checks skip SetActive when the buttons are already in that state.
                if(BtnSelectShuttleTarg[2].gameObject.activeSelf == false)
                {
                    BtnSelectShuttleTarg[2].gameObject.SetActive(true);
                    BtnSelectShuttleTarg[3].gameObject.SetActive(true);
                }
            }
            else
            {
                if (BtnSelectShuttleTarg[2].gameObject.activeSelf == true)
                {
                    BtnSelectShuttleTarg[2].gameObject.SetActive(false);
                    BtnSelectShuttleTarg[3].gameObject.SetActive(false);
                }
            }

            // Button 1 is available only with at least 25 PointsOfAuthority and outside
            // simulation.
            BtnSelectShuttleTarg[1].gameObject.SetActive(PointsOfAuthority >= 25 && SIMULATION == false);

            if (UnivDone[56] == true)
            {
                BtnSelectShuttleTarg[1].GetChild(1).GetComponent<UnityEngine.UI.Text>().text = "-4";
                BtnSelectShuttleTarg[2].GetChild(1).GetComponent<UnityEngine.UI.Text>().text = "-1";
                BtnSelectShuttleTarg[3].GetChild(1).GetComponent<UnityEngine.UI.Text>().text = "-1";
            }
            else
            {
                BtnSelectShuttleTarg[1].GetChild(1).GetComponent<UnityEngine.UI.Text>().text = "-8";
                BtnSelectShuttleTarg[2].GetChild(1).GetComponent<UnityEngine.UI.Text>().text = "-2";
                BtnSelectShuttleTarg[3].GetChild(1).GetComponent<UnityEngine.UI.Text>().text = "-2";
            }

        }
        else //ORBIT
        {
            // With ID 11, the buttons map one to one: button 0 to entry 3 and buttons 1 to 3 to
            // entries 0 to 2. Button 1 is always shown, and every label reads -8, or -4 with
            // UnivDone[56].
            if (BuildHere.MyTerra.Stats_RESERVED1[28] == TerraFuncLink[3].ID)
            {
                ShuttleTargHL.transform.position = BtnSelectShuttleTarg[0].transform.position;
            }
            if (BuildHere.MyTerra.Stats_RESERVED1[28] == TerraFuncLink[0].ID)
            {
                ShuttleTargHL.transform.position = BtnSelectShuttleTarg[1].transform.position;
            }
            if (BuildHere.MyTerra.Stats_RESERVED1[28] == TerraFuncLink[1].ID)
            {
                ShuttleTargHL.transform.position = BtnSelectShuttleTarg[2].transform.position;
            }
            if (BuildHere.MyTerra.Stats_RESERVED1[28] == TerraFuncLink[2].ID)
            {
                ShuttleTargHL.transform.position = BtnSelectShuttleTarg[3].transform.position;
            }

            if (TerraFuncLink[0].CustomName.Length > 1)
            {
                BtnSelectShuttleTarg[1].GetChild(0).GetComponent<UnityEngine.UI.Text>().text = TerraFuncLink[0].CustomName;
            }
            else
            {
                BtnSelectShuttleTarg[1].GetChild(0).GetComponent<UnityEngine.UI.Text>().text =
                    H_Localization.GetTextLang("TerraName" + TerraFuncLink[0].ID.ToString(), "");
            }
            if (TerraFuncLink[1].CustomName.Length > 1)
            {
                BtnSelectShuttleTarg[2].GetChild(0).GetComponent<UnityEngine.UI.Text>().text = TerraFuncLink[1].CustomName;
            }
            else
            {
                BtnSelectShuttleTarg[2].GetChild(0).GetComponent<UnityEngine.UI.Text>().text =
                    H_Localization.GetTextLang("TerraName" + TerraFuncLink[1].ID.ToString(), "");
            }
            if (TerraFuncLink[2].CustomName.Length > 1)
            {
                BtnSelectShuttleTarg[3].GetChild(0).GetComponent<UnityEngine.UI.Text>().text = TerraFuncLink[2].CustomName;
            }
            else
            {
                BtnSelectShuttleTarg[3].GetChild(0).GetComponent<UnityEngine.UI.Text>().text =
                    H_Localization.GetTextLang("TerraName" + TerraFuncLink[2].ID.ToString(), "");
            }
            BtnSelectShuttleTarg[1].gameObject.SetActive(true);

            if (UnivDone[56] == true)
            {
                BtnSelectShuttleTarg[1].GetChild(1).GetComponent<UnityEngine.UI.Text>().text = "-4";
                BtnSelectShuttleTarg[2].GetChild(1).GetComponent<UnityEngine.UI.Text>().text = "-4";
                BtnSelectShuttleTarg[3].GetChild(1).GetComponent<UnityEngine.UI.Text>().text = "-4";
            }
            else
            {
                BtnSelectShuttleTarg[1].GetChild(1).GetComponent<UnityEngine.UI.Text>().text = "-8";
                BtnSelectShuttleTarg[2].GetChild(1).GetComponent<UnityEngine.UI.Text>().text = "-8";
                BtnSelectShuttleTarg[3].GetChild(1).GetComponent<UnityEngine.UI.Text>().text = "-8";
            }
        }
    }

}
