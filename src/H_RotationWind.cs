/*
 * Spins this object by Euler angles that build up from per-axis speeds each LateUpdate. When a
 * TERRA is set, its WindPower plus TERRA.WindADD, scaled by a random per-instance factor, rewrites
 * SpeedZ (Vertical) or SpeedX every frame before the angles advance.
 */
using UnityEngine;

public class H_RotationWind : MonoBehaviour
{
    public bool Vertical;
    public float SpeedX;
    public float SpeedY;
    public float SpeedZ;
    public float RotX;
    public float RotY;
    public float RotZ;
    public float Decr_Speed_RotX;
    public float Decr_Speed_RotY;
    public float Decr_Speed_RotZ;

    private float Individ;

    public TERRA _Ter;

    private void Start()
    {
        // The factor is negative, between -250 and -230, so copies spin at slightly different
        // rates; for example, a wind of 0.1 with a factor of -240 gives a speed of -24 degrees per
        // second.
        Individ = Random.Range(-230f, -250f);

        // Requires a grandparent; if the grandparent has no BLD, the wind link is dropped.
        if (transform.parent.parent.GetComponent<BLD>() == null)
        {
            _Ter = null;
        }
    }

    private void LateUpdate()
    {
        if (_Ter != null)
        {
            if (Vertical == true)
            {
                SpeedZ = Individ * (_Ter.WindPower + TERRA.WindADD);
            }
            else
            {
                SpeedX = Individ * (_Ter.WindPower + TERRA.WindADD);
            }
        }
        else
        {
            // SpeedY is left alone here, so an inspector value still turns the Y axis.
            SpeedX = 0;
            SpeedZ = 0;
        }

        RotX += SpeedX * Time.deltaTime;
        RotY += SpeedY * Time.deltaTime;
        RotZ += SpeedZ * Time.deltaTime;

        H.Fade(ref SpeedX, 0, Decr_Speed_RotX);
        H.Fade(ref SpeedY, 0, Decr_Speed_RotY);
        H.Fade(ref SpeedZ, 0, Decr_Speed_RotZ);

        // Each axis wraps by one step of 360 per frame: 365 becomes 5, and -10 becomes 350.
        if (RotX > 360)
        {
            RotX -= 360;
        }
        else if (RotX < 0)
        {
            RotX += 360;
        }

        if (RotY > 360)
        {
            RotY -= 360;
        }
        else if (RotY < 0)
        {
            RotY += 360;
        }

        if (RotZ > 360)
        {
            RotZ -= 360;
        }
        else if (RotZ < 0)
        {
            RotZ += 360;
        }

        transform.localRotation = Quaternion.Euler(RotX, RotY, RotZ);
    }
}
