using UnityEngine;

// The campaign's disasters: a task with SPEC_OWERRIDE_ID is forecast in the last days of its calm and brings its weather
// when it shows. Weathers: 1 and 8 darken the sky, 2 and 5 clear it, 1, 3 and 7 take health, 4 and 7 slow the traffic.
public partial class USER_UI : MonoBehaviour
{
    // seconds between two lightning strikes of a storm
    const float FlashIntervalMin = 3f;
    const float FlashIntervalMax = 10f;
    // a strike falls within this distance of the colony's centre
    const float FlashSpread = 60f;

    void CampaignWeather()
    {
        if (Campain.CurrentTaskID != -1)
        {
            Campain c = Campain.singletone;
            Task task = c.TASKS[Campain.CurrentTaskID];
            if (task.SPEC_OWERRIDE_DAYS > 0)
            {
                if (!c.Taskbar.activeSelf)
                {
                    // the forecast in the last two days of calm
                    if (Campain.WAIT_DAYS_PROGNOUSE >= task.WAIT_DAYS - 2 && !c.Prognoz.activeSelf)
                        c.Prognoz.SetActive(true);
                }
                else if (Campain.SPEC_OWERRIDE_DAYS < 0)
                {
                    StartTaskOwerride(task);
                }
            }
        }

        if (TARGET_OWERRIDE == 1 || TARGET_OWERRIDE == 8)
        {
            FlashTimer -= Time.deltaTime;
            if (FlashTimer <= 0f)
            {
                FlashTimer = Random.Range(FlashIntervalMin, FlashIntervalMax);
                FlashStrike();
            }
        }
    }

    // the task has shown: its weather comes, its days count from 0, its place is marked
    void StartTaskOwerride(Task task)
    {
        Campain.SPEC_OWERRIDE_DAYS = 0;
        TARGET_OWERRIDE = task.SPEC_OWERRIDE_ID;
        OWERRIDEID = task.SPEC_OWERRIDE_ID;
        SET_OWERRIDE_FX(task.SPEC_OWERRIDE_ID);
        if (task.SPEC_OWERRIDE_ID == 8)
        {
            // a wreck falls below the cliffs
            DropOblomok(true);
            SetLastEvent(SpecOblom.position);
        }
        else
        {
            SetLastEvent(WeatherColony().transform.position);
        }
        if (task.CINEMATIC_ID >= 0)
            RunCinematic(task.CINEMATIC_ID);
    }

    // a lightning strike at a random point of the colony
    void FlashStrike()
    {
        Vector3 point = WeatherColony().transform.position + new Vector3(Random.Range(-FlashSpread, FlashSpread), 0f, Random.Range(-FlashSpread, FlashSpread));
        H_Weather.FlashLight(0.2f, 0.6f);
        H_Sound_Music.PlayClipAt(FlashSound[Random.Range(0, FlashSound.Length)], false, Vector3.zero, 1f, 3f, 25f);
        Instantiate(FlashHitPref, point, H.ZeroAngle);
    }

    // the colony in view, or the first one on the orbital station (it has no weather) or with none in view
    TERRA WeatherColony()
    {
        if (CurrentTerra != null && CurrentTerra.ID != 10)
            return CurrentTerra;
        return AllTERRA[FirstInitedCliff];
    }
}
