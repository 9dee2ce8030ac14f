/*
 * Animates a printer-like rig: every 0.3–0.8 seconds _X and _YZ get new random targets that
 * H.FadeTF eases toward. The print height steps by 0.01 from -0.367 and wraps back on the 32nd
 * step.
 */
using UnityEngine;

public class PrintAnimLOL : MonoBehaviour {


    public Transform _X;
    public Transform _YZ;

    float TimerChangeDir;
    float PrintProgress = -0.367f;


    float X;
    float Y;
    float tX;
    float tY;

    void Start()
    {
        TimerChangeDir = Random.Range(0.3f, 0.7f);
    }

    void Update()
    {
        TimerChangeDir -= Time.deltaTime;
        if (TimerChangeDir <= 0)
        {
            TimerChangeDir = Random.Range(0.3f, 0.8f);
            tX = Random.Range(-0.517f, 0.0f);
            tY = Random.Range(-0.307f, 0.306f);
            PrintProgress += 0.01f;
            if (PrintProgress > -0.054f)
            {
                PrintProgress = -0.367f;
            }
        }


        H.FadeTF(ref X, tX, 1.1f);
        H.FadeTF(ref Y, tY, 1.1f);

        _X.localPosition = new Vector3(X, 0, 0);
        _YZ.localPosition = new Vector3(0, PrintProgress, Y);

    }
}
