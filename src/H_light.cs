/*
 * Manages a static pool of seven point lights. Awake takes the scene object named H_light as slot
 * 0 and clones it six times. PutLight reuses a free slot, or else the oldest one. Update passes
 * each used light's intensity to H.Fade every frame and frees the slot once it comes back as 0.
 */
using UnityEngine;

public class H_light : MonoBehaviour
{
    static Light[] PointLight = new Light[7];
    static float[] LightAge = new float[7];
    public static void PutLight(Vector3 _position, float _Radius, float _Intens, Color _color)
    {
        int id = -1;
        float oldest = 0f;
        // A slot with age 0 is free and is taken at once. Otherwise the largest age wins, because
        // age grows with the time since the light was placed.
        for (int ii = 0; ii < PointLight.Length; ii++)
        {
            if (LightAge[ii] == 0)
            {
                id = ii;
                break;
            }
            else
            {
                if(LightAge[ii] > oldest)
                {
                    oldest = LightAge[ii];
                    id = ii;
                }
            }
        }
        
        PointLight[id].enabled = true;
        PointLight[id].transform.position = _position;
        PointLight[id].range = _Radius;
        PointLight[id].intensity = _Intens;
        PointLight[id].color = _color;
        // Age 1 marks the slot as busy, and Update adds elapsed seconds to it.
        LightAge[id] = 1;
    }

    void Awake()
    {
        PointLight[0] = GameObject.Find("H_light").GetComponent<Light>();
        PointLight[0].intensity = 0;
        LightAge[0] = 0;
        for (int ii = 1; ii < PointLight.Length; ii++)
        {
            PointLight[ii] = Instantiate(PointLight[0]);
            LightAge[ii] = 0;
            PointLight[ii].enabled = false;
        }
        
    }

    void Update()
    {
        for (int ii = 0; ii < PointLight.Length; ii++)
        if (LightAge[ii] != 0)
        {
            float bff_intens = PointLight[ii].intensity;
            if (bff_intens != 0)
            {
                H.Fade(ref bff_intens, 0, 30);
                LightAge[ii] += Time.deltaTime;
                if (bff_intens == 0)
                {
                    LightAge[ii] = 0;
                    PointLight[ii].enabled = false;
                }
                PointLight[ii].intensity = bff_intens;
            }
        }
    }
}
