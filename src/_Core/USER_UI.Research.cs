/*
 * Tracks the chosen research and advances it each frame. SetResearch stores the index and moves
 * the selection marker onto that icon. ResearchClock grows the icon's fill image until it reaches
 * 1, then marks the research done and calls ResearchLocks to update the locks tied to finished
 * researches.
 */
using UnityEngine;
using UnityEngine.UI;

// Research: 60-63 are lasting bonuses while chosen, they never finish
public partial class USER_UI : MonoBehaviour
{
    public void SetResearch(int ID)
    {
        UniverResearch = ID;
        UnivSelected.transform.SetParent(UnivIcons[ID].transform, false);
        // GlobUniverRecalc runs before the text is built, so the percent shown is the value it
        // leaves.
        if (ID >= 60 && ID <= 63) { GlobUniverRecalc(); UniverDescribeCurrent.text = H_Localization.GetTextLang("Univ" + ID.ToString()) + " (+" + GlobUniver.ToString("0.00") + "%)"; }
        else UniverDescribeCurrent.text = H_Localization.GetTextLang("Univ" + ID.ToString());
    }

    public Image UnivFill(int ID)
    {
        return UnivIcons[ID].transform.GetChild(0).gameObject.GetComponent<Image>();
    }

    // what research unlocks is locked until it is done
    public void ResearchLocks()
    {
        UranFilterLock.SetActive(!UnivDone[54]);
        DroneStationLock.SetActive(!UnivDone[49]);
        FekalijLock.SetActive(!UnivDone[51]);
        SuperbankLock.SetActive(!UnivDone[59]);
    }

    // each research building does a research in a game day
    void ResearchClock()
    {
        if (UnivDone[UniverResearch] || (UniverResearch >= 60 && UniverResearch <= 63)) return;
        Image fill = UnivFill(UniverResearch);
        // At GlobUniver 1 the bar fills in exactly one game day; at 2 it fills in half a day.
        fill.fillAmount += GlobUniver * Time.deltaTime * GameMinutesPerSecond / MinutesPerDay;
        if (fill.fillAmount < 1f) return;
        fill.fillAmount = 1f;
        UnivDone[UniverResearch] = true;
        doneCnt++;
        ResearchLocks();
        if (UniverResearch == 44 || UniverResearch == 45)
            for (int i = 0; i < AllTERRA.Length; i++)
                BridgeClearByGrade(AllTERRA[i]);
    }
}
