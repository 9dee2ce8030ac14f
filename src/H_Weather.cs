/*
 * Produces a lightning-like flash. FlashLight saves the current light, fog and ambient colors,
 * enables the component and sets a random duration in seconds. Update brightens all three by a
 * flickering amount that shrinks as the time runs down. When the time is used up, it restores the
 * saved colors and disables itself until the next call.
 */
using UnityEngine;

public class H_Weather : MonoBehaviour 
{
    public static H_Weather singletone = null;

    void Awake()
    {
        singletone = this;
        GetComponent<Light>().shadows = LightShadows.Soft;
    }


    static Color Was_LightGamma, Was_FogGamma, Was_ShadowsGamma;

    static float Flashlight = 0;
    static float FlashMicroTimer = 0;
    static Color FlashColorAddon;
    static float FlashFadingAndRandomizing = 0;
    public static void FlashLight(float PowerMin, float PowerMax)
    {
        // Colors are captured only when no flash is running, so a retrigger mid-flash keeps the
        // original base instead of an already brightened one.
        if (Flashlight <= 0)
        {
            Was_LightGamma = singletone.GetComponent<Light>().color;
            Was_FogGamma = RenderSettings.fogColor;
            Was_ShadowsGamma = RenderSettings.ambientLight;
        }

        // Needs Awake to have run first so that singletone is set.
        singletone.enabled = true;
        Flashlight = Random.Range(PowerMin, PowerMax);
        FlashMicroTimer = 0;
    }

    void Update()
    {
        if (Flashlight > 0)
        {
            Flashlight -= Time.deltaTime;
            if (Flashlight <= 0)
            {
                GetComponent<Light>().color = Was_LightGamma;
                RenderSettings.fogColor = Was_FogGamma;
                RenderSettings.ambientLight = Was_ShadowsGamma;
                enabled = false; return;
            }

            FlashMicroTimer -= Time.deltaTime;
            if (FlashMicroTimer < 0)
            {
                // A new flicker level is drawn every 0.02 to 0.07 seconds, between 0.2 and 2.5
                // times the remaining time. For example, 0.4 s left gives 0.08 to 1.0, and any
                // draw above 2 is redrawn as 1.7 to 2.
                FlashMicroTimer = Random.Range(0.02f, 0.07f);
                FlashFadingAndRandomizing = Random.Range(Flashlight * 0.2f, Flashlight * 2.5f);
                if (FlashFadingAndRandomizing > 2) FlashFadingAndRandomizing = Random.Range(1.7f, 2f);

                // Blue gets the full level and red and green slightly less; fog gets 0.2 and
                // ambient 0.4 of the same addon.
                FlashColorAddon = new Color(FlashFadingAndRandomizing * 0.9f, FlashFadingAndRandomizing * 0.95f, FlashFadingAndRandomizing, 1);
            }

           GetComponent<Light>().color = Was_LightGamma + FlashColorAddon; 
            RenderSettings.fogColor = Was_FogGamma + FlashColorAddon * 0.2f;
            RenderSettings.ambientLight = Was_ShadowsGamma + FlashColorAddon * 0.4f;

           
        }
    }


}
