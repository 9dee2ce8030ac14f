/*
 * Runs the same alpha pulse as the Image version, but on a SpriteRenderer. Timer moves by
 * deltaTime times Speed and goes back to 0 once it passes H.PI (with HalfPulse) or H.PI2. Its
 * H.RADsin or H.RADcos value, scaled and offset, becomes the clamped alpha.
 */
using UnityEngine;
using UnityEngine.UI;

public class H_PulsarSPRITE : MonoBehaviour
{
    private float Timer;
    private SpriteRenderer Myself;
    public bool HalfPulse = false;
    public bool Backward = false;
    public bool Abs = false;
    public bool Cos = false;
    public float AmpitudeMul;
    public float AmpitudeOffset;
    public float Speed = 2;

    private void Start()
    {
        // Fetched once, so Update needs a SpriteRenderer on the same GameObject.
        Myself = GetComponent<SpriteRenderer>();
    }

    private void Update()
    {
        if (Backward == true)
        {
            Timer -= Time.deltaTime * Speed;
            if (HalfPulse == true)
            {
                if (Timer < -H.PI)
                {
                    Timer = 0;
                }
            }
            else
            {
                if (Timer < -H.PI2)
                {
                    Timer = 0;
                }
            }
        }
        else
        {
            // Resetting to 0 drops whatever overshoot passed the limit, so each cycle starts
            // exactly at zero.
            Timer += Time.deltaTime * Speed;
            if (HalfPulse == true)
            {
                if (Timer > H.PI)
                {
                    Timer = 0;
                }
            }
            else
            {
                if (Timer > H.PI2)
                {
                    Timer = 0;
                }
            }
        }

        Color tempc = Myself.color;

        if (Cos == true)
        {
            if (Abs == true)
            {
                tempc.a = Mathf.Clamp01(Mathf.Abs(H.RADcos(Timer)) * AmpitudeMul + AmpitudeOffset);
            }
            else
            {
                tempc.a = Mathf.Clamp01(H.RADcos(Timer) * AmpitudeMul + AmpitudeOffset);
            }
        }
        else
        {
            if (Abs == true)
            {
                tempc.a = Mathf.Clamp01(Mathf.Abs(H.RADsin(Timer)) * AmpitudeMul + AmpitudeOffset);
            }
            else
            {
                // Example: with AmpitudeMul 0.5 and AmpitudeOffset 0.5, wave values -1, 0 and 1
                // give alpha 0, 0.5 and 1.
                tempc.a = Mathf.Clamp01(H.RADsin(Timer) * AmpitudeMul + AmpitudeOffset);
            }
        }

        Myself.color = tempc;
    }
}
