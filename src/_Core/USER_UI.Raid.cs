using UnityEngine;

// Raids in play: a raid marks its place for the event button, the tower-defence waves come with the days, and a raid
// ends when its last raider is gone.
public partial class USER_UI : MonoBehaviour
{
    // a raid (Attack) that the event button (ClickLastEventBtn) then shows: Attack leaves the fleet's centre in SpecFleet
    public void Raid(int AddonTD = 0)
    {
        Attack(AddonTD);
        SetLastEvent(SpecFleet.position);
    }

    // Tower defence: a wave each day as the day begins, Attack with the wave number as its addon (wave 1 adds none);
    // the bar then shows the next wave, its timer the game time left to it and its fill how much of the day has passed.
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

    // the raid is over (EnemySignal run out): the colonies' "under attack" marks go off, the main music plays again
    void RaidEnds()
    {
        for (int i = 0; i < UnderAttCliff.Length; i++)
            UnderAttCliff[i].SetActive(false);
        H_Sound_Music.playTrack(0);
    }
}
