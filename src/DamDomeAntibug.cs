/*
 * Each instance's Start finds every DamDomeAntibug and destroys the GameObjects of all but the
 * first one returned.
 */
using UnityEngine;

public class DamDomeAntibug : MonoBehaviour
{
    void Start()
    {
        bool First = false;
        DamDomeAntibug[] All = FindObjectsOfType<DamDomeAntibug>();
        foreach(DamDomeAntibug d in All)
        {
            if (!First) { First = true; } else { Destroy(d.gameObject); }
        }
    }
}
