using UnityEngine;

// The colonies' counts of their buildings by kind, the refresh after a building change, the limit sign, unlimited money.
public partial class USER_UI : MonoBehaviour
{
    // the kinds counted by BuildID
    const int AdminID = 33, BankID = 34, UniverID = 35, ResearchCentrID = 37, IngenBureauID = 38, CapitolID = 39,
        ParliamentID = 41, AirportID = 45, ReciverID = 46, Print3DID = 47, BeitID = 50, FekalijID = 51, EcowallID = 52,
        WaterlineID = 53, BeaconID = 54, SolarRingID = 55, SolarScanerID = 56;
    const int TownSquareID = 121, DomeID = 123, BusStopID = 209;
    // the defences
    static readonly int[] FortifIDs = { 29, 93, 94, 107, 212, 213, 261 };

    // the least money of a colony in the unlimited-money mode
    const int UnlimitedMoney = 1000000;

    // TerraCheck counts down frames after a building change, so that the colonies have rebuilt their lists at the recount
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
        // a change to the open panel's building
        if (NeedRefresh)
        {
            NeedRefresh = false;
            if (BuildProperties.activeSelf && BuildHere != null) BuildListCallNew(BuildHere);
            RefreshInfo();
        }
        // a colony's limit sign fades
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

    // the finished buildings by kind, per colony and over all; the zeppelins and buses in the colony they serve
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
                // a lower-level building counts in its own colony only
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

    // a building's kind by what it makes or gives, otherwise by its BuildID
    static void CountBuilding(TERRA t, BLD b)
    {
        int id = b.BuildID;
        if (id == AdminID) t.AdminCount++;
        if (id == BankID) t.BankCount++;
        if (id == BusStopID) t.BusStopCnt++;
        if (id == DomeID) t.DomeCountLocal++;
        if (id == FekalijID) t.FekalijCount++;
        // metal mines, water plants, salad farms, accumulator makers
        if (b.Tov_PROD[(int)ResType.Metall] > 0)
        {
            t.MetalCount++;
            TERRA.MateriaCountGlobal++;
        }
        if (b.Tov_PROD[(int)ResType.Water] > 0) TERRA.WaterCountGlobal++;
        if (b.Tov_PROD[(int)ResType.ZernoSalad] > 0) TERRA.SaladGlobal++;
        if (b.Tov_PROD[(int)ResType.PumpCrystall] > 0) TERRA.AccumCountGlobal++;
        // offices earn money, fire posts give safety, satellites connection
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
