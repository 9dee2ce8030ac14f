using UnityEngine;

public class DamDomeAntibug : MonoBehaviour
{
    void Start()
    {
        bool First = false;
        DamDomeAntibug[] DamAntibug = FindObjectsOfType<DamDomeAntibug>();
        foreach(DamDomeAntibug d in DamAntibug)
        {
            if (!First) { First = true; } else { Destroy(d.gameObject); }
        }
    }
}
