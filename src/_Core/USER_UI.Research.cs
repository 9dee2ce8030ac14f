using UnityEngine;
using UnityEngine.UI;

// Research: a university icon chooses the research, the colonies' research buildings fill it on the clock, and a full
// one is done as the mode window's cheat marks it. 60-63 are lasting bonuses while chosen: they never finish.
public partial class USER_UI : MonoBehaviour
{
    public void SetResearch(int ID)
    {
        UniverResearch = ID;
        UnivSelected.transform.SetParent(UnivIcons[ID].transform, false);
        if (H.In(ID, new int[] { 60, 61, 62, 63 })) { GlobUniverRecalc(); UniverDescribeCurrent.text = H_Localization.GetTextLang("Univ" + ID.ToString()) + " (+" + GlobUniver.ToString("0.00") + "%)"; }
        else UniverDescribeCurrent.text = H_Localization.GetTextLang("Univ" + ID.ToString());
    }

    // each research building does a research in a game day
    void ResearchClock()
    {
        if (UnivDone[UniverResearch] || H.In(UniverResearch, new int[] { 60, 61, 62, 63 })) return;
        Image fill = UnivIcons[UniverResearch].transform.GetChild(0).gameObject.GetComponent<Image>();
        fill.fillAmount += GlobUniver * Time.deltaTime * GameMinutesPerSecond / MinutesPerDay;
        if (fill.fillAmount < 1f) return;
        fill.fillAmount = 1f;
        UnivDone[UniverResearch] = true;
        doneCnt++;
        UranFilterLock.SetActive(!UnivDone[54]);
        DroneStationLock.SetActive(!UnivDone[49]);
        FekalijLock.SetActive(!UnivDone[51]);
        SuperbankLock.SetActive(!UnivDone[59]);
        if (UniverResearch == 44 || UniverResearch == 45)
            for (int i = 0; i < AllTERRA.Length; i++)
                BridgeClearByGrade(AllTERRA[i]);
    }
}
