/*
 * Each instance's Start finds every DamAntibug, logs once per instance found, and destroys the
 * GameObjects of all but the first one returned.
 */
using UnityEngine;

public class DamAntibug : MonoBehaviour
{
    void Start()
    {
        bool First = false;
        DamAntibug[] DamAntibug = FindObjectsOfType<DamAntibug>();
        foreach(DamAntibug d in DamAntibug)
        { 
            Debug.Log("CLEAR DAM");
            if (!First) { First = true; } else { Destroy(d.gameObject); }
        }
    }
}
