/*
 * Makes a light flicker by choosing a new brightness target between 0.4 and 1, passing CurrLight
 * and that target to H.Flow, and tinting with BaseColor scaled by CurrLight.
 */
using UnityEngine;

public class H_FireNoise : MonoBehaviour
{
    public Light MyLight;
    public Color BaseColor;
    public float TargLight, CurrLight;
    public float LightChangeSpeed;

    void Awake()
    {
        MyLight = GetComponent<Light>();
    }

    void Update()
    {
        LightChangeSpeed += Time.deltaTime;
        if (LightChangeSpeed > 0.3f)
        {
            TargLight = Random.Range(0.4f, 1f);
            // The timer restarts between -0.1 and 0.2, so it passes 0.3 again 0.1 to 0.4 seconds
            // later and the next target is chosen then.
            LightChangeSpeed = Random.Range(-0.1f, 0.2f);
        }

        H.Flow(ref CurrLight, TargLight, 1, 2);

        MyLight.color = BaseColor * CurrLight;
    }
}
