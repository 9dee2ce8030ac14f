using UnityEngine;

// The colonies' counts of their buildings by kind (the administration, bank and university windows and their locks,
// TERRA's needs, the campaign's and the special tasks' building goals read them), the refresh after a building change,
// the administration's limit sign and the unlimited-money mode.
public partial class USER_UI : MonoBehaviour
{
    // The kinds that no BLD field and no line of the game names by a BuildID: the scene's prefab of each kind.
    const int AdminID = 33, BankID = 34, UniverID = 35, ResearchCentrID = 37, IngenBureauID = 38, CapitolID = 39,
        ParliamentID = 41, AirportID = 45, ReciverID = 46, Print3DID = 47, BeitID = 50, FekalijID = 51, EcowallID = 52,
        WaterlineID = 53, BeaconID = 54, SolarRingID = 55, SolarScanerID = 56;
    // the town square with its crowd (PeopSquare), the megapolis's dome (one at a time, DamDomeAntibug)
    const int TownSquareID = 121, DomeID = 123;
    // the bus station whose bus (TECH_UNSAVED_BUS) drives to the other stations (BuildID 209)
    const int BusStopID = 209;
    // the defences, MassOnOff's group 0
    static readonly int[] FortifIDs = { 29, 93, 94, 107, 212, 213, 261 };

    // in the unlimited-money mode each colony's money is kept at least this: more than anything costs
    const int UnlimitedMoney = 1000000;

    // What USER_UI.Update does each frame of play for these: TerraCheck (50 after a building change) counts down a frame at
    // a time, so that the colonies have rebuilt their building lists (RequestBldReset) when the counters are recounted.
    void CountersUpdate()
    {
        if (TerraCheck > 0f)
        {
            TerraCheck -= 1f;
            if (TerraCheck <= 0f)
            {
                TerraCheck = 0f;
                CountBuildings();
            }
        }
        // a change to the open panel's building (an upgrade, a module, a site from the orbit's panel): the building panel,
        // where it is still open, and the colony's figures show it
        if (NeedRefresh)
        {
            NeedRefresh = false;
            if (BuildProperties.activeSelf && BuildHere != null) BuildListCallNew(BuildHere);
            RefreshInfo();
        }
        // TerraFunction lights a colony's limit sign (AdminFade 1.1); it fades as the tax blink and hides at 0
        for (int i = 0; i < AdminFade.Length; i++)
        {
            if (AdminFade[i] <= 0f) continue;
            AdminFade[i] -= Time.deltaTime;
            Color c = Spec_AdminLimitGained[i].color;
            Spec_AdminLimitGained[i].color = new Color(c.r, c.g, c.b, Mathf.Clamp01(AdminFade[i]));
            if (AdminFade[i] <= 0f)
            {
                AdminFade[i] = 0f;
                Spec_AdminLimitGained[i].gameObject.SetActive(false);
            }
        }
        if (Allow_UnlimMoney)
        {
            foreach (TERRA t in AllTERRA)
            {
                if (t.ICmoney < UnlimitedMoney) t.ICmoney = UnlimitedMoney;
            }
        }
    }

    // Counts the finished buildings of the colonies in play by kind: per colony and over all of them; the zeppelins and
    // social transports in the colony they serve (TerraFunction moves them between colonies). Then the research bonus
    // and the locks of the colony's windows follow.
    void CountBuildings()
    {
        TERRA.CapitolCntGlobal = TERRA.BeitCountGlobal = TERRA.UniverCountGlobal = TERRA.ResearchCentrCountGlobal = 0;
        TERRA.IngenBureauCountGlobal = TERRA.ParliamentCentrCountGlobal = TERRA.AirportCountGlobal = TERRA.FirePostCountGlobal = 0;
        TERRA.BridgeTwoSideCountGlobal = TERRA.AccumCountGlobal = TERRA.OfficeCountGlobal = TERRA.TownSquareGlobal = 0;
        TERRA.MedicineGlobal = TERRA.JusticeGlobal = TERRA.SaladGlobal = TERRA.PortalCountGlobal = TERRA.MateriaCountGlobal = 0;
        TERRA.WaterCountGlobal = TERRA.PoleCountGlobal = TERRA.Print3DCountGlobal = TERRA.HousesPlaceGlobal = 0;
        TERRA.ReciverCountGlobal = TERRA.FortifGlobal = TERRA.EcowallGlobal = TERRA.BeaconGlobal = TERRA.WaterlineGlobal = 0;
        TERRA.SatteliteGlobal = TERRA.SolarRingGlobal = TERRA.SolarScanerGlobal = 0;
        int bridgeEnds = 0;
        foreach (TERRA t in AllTERRA)
        {
            t.AdminCount = t.BankCount = t.BusStopCnt = t.DomeCountLocal = t.FekalijCount = t.MetalCount = 0;
            t.ZeppelinTransport = t.SocialTransport = 0;
            if (!t.gameObject.activeInHierarchy || t.AllBlds == null) continue;
            for (int i = 0; i < t.AllBlds.Length; i++)
            {
                BLD b = t.AllBlds[i];
                // a lower-level building is in the lists of the three surface colonies: it counts in its own
                if (!t.AllBldsBOOL[i] || b == null || b.MyTerra != t || b.BuildIt != -1) continue;
                CountBuilding(t, b);
                if (b.BuildID == 24 && b.HaveBridgeThereBOOL) bridgeEnds++;
            }
        }
        // a bridge of two sides: two ends paired
        TERRA.BridgeTwoSideCountGlobal = bridgeEnds / 2;
        TERRA.UniverCountBuilded = TERRA.UniverCountGlobal;
        foreach (TRANSP_ZEP zep in FindObjectsOfType<TRANSP_ZEP>())
        {
            if (zep.MyTerra != null) zep.MyTerra.ZeppelinTransport++;
        }
        foreach (TRANSP_SOC soc in FindObjectsOfType<TRANSP_SOC>())
        {
            if (soc.MyTerra != null) soc.MyTerra.SocialTransport++;
        }
        GlobUniverRecalc();
        CheckLockMainButtons();
    }

    // A building's kind by the BLD field that names it (what it makes, its points, places, fields), otherwise by its BuildID.
    static void CountBuilding(TERRA t, BLD b)
    {
        int id = b.BuildID;
        if (id == AdminID) t.AdminCount++;
        if (id == BankID) t.BankCount++;
        if (id == BusStopID) t.BusStopCnt++;
        if (id == DomeID) t.DomeCountLocal++;
        if (id == FekalijID) t.FekalijCount++;
        // the matter (metal) mines, the water plants, the salad farms, the accumulator makers
        if (b.Tov_PROD[(int)ResType.Metall] > 0)
        {
            t.MetalCount++;
            TERRA.MateriaCountGlobal++;
        }
        if (b.Tov_PROD[(int)ResType.Water] > 0) TERRA.WaterCountGlobal++;
        if (b.Tov_PROD[(int)ResType.ZernoSalad] > 0) TERRA.SaladGlobal++;
        if (b.Tov_PROD[(int)ResType.PumpCrystall] > 0) TERRA.AccumCountGlobal++;
        // the offices earn money; the fire posts give safety; the satellites give connection
        if (b.Prod_INC_ICmoney > 0) TERRA.OfficeCountGlobal++;
        if (b.MedicinePoint > 0) TERRA.MedicineGlobal++;
        if (b.JusticePoint > 0) TERRA.JusticeGlobal++;
        if (b.SafetyPoints > 0) TERRA.FirePostCountGlobal++;
        if (b.ConnectionPoint > 0) TERRA.SatteliteGlobal++;
        if (b.Agrar) TERRA.PoleCountGlobal++;
        if (b.Humans > 0) TERRA.HousesPlaceGlobal += b.Humans;
        if (b.BuildID == 40) TERRA.PortalCountGlobal++;
        if (H.In(id, FortifIDs)) TERRA.FortifGlobal++;
        if (id == CapitolID) TERRA.CapitolCntGlobal++;
        if (id == BeitID) TERRA.BeitCountGlobal++;
        if (id == UniverID) TERRA.UniverCountGlobal++;
        if (id == ResearchCentrID) TERRA.ResearchCentrCountGlobal++;
        if (id == IngenBureauID) TERRA.IngenBureauCountGlobal++;
        if (id == ParliamentID) TERRA.ParliamentCentrCountGlobal++;
        if (id == AirportID) TERRA.AirportCountGlobal++;
        if (id == ReciverID) TERRA.ReciverCountGlobal++;
        if (id == Print3DID) TERRA.Print3DCountGlobal++;
        if (id == TownSquareID) TERRA.TownSquareGlobal++;
        if (id == EcowallID) TERRA.EcowallGlobal++;
        if (id == WaterlineID) TERRA.WaterlineGlobal++;
        if (id == BeaconID) TERRA.BeaconGlobal++;
        if (id == SolarRingID) TERRA.SolarRingGlobal++;
        if (id == SolarScanerID) TERRA.SolarScanerGlobal++;
    }
}
