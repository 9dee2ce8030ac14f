using UnityEngine;

public partial class USER_UI : MonoBehaviour
{
    // a raid whose place the event button shows
    public void Raid(int AddonTD = 0)
    {
        Attack(AddonTD);
        SetLastEvent(SpecFleet.position);
    }

    // tower defence: a wave as each day begins; the bar shows the next wave and the time left to it
    void TowerDefenceClock(bool dayBegins, float dayMinutes)
    {
        if (dayBegins)
        {
            Raid(TOWERDEF_WAVE);
            TOWERDEF_WAVE++;
            TD_WaveNumOut.text = H_Localization.GetTextLang("Wave", "") + " " + (TOWERDEF_WAVE + 1).ToString();
        }
        int left = MinutesPerDay - MinutesOfDay;
        TD_WaveTimer.text = (left / 60).ToString("00") + ":" + (left % 60).ToString("00");
        TD_FillTimer.fillAmount = dayMinutes / MinutesPerDay;
    }

    // the raid is over: the "under attack" marks go off, the main music plays again
    void RaidEnds()
    {
        for (int i = 0; i < UnderAttCliff.Length; i++)
            UnderAttCliff[i].SetActive(false);
        H_Sound_Music.playTrack(0);
    }
}
