/*
 * Drives an effect on this object's ParticleSystem. Awake turns emission off and caches the
 * AudioSources, and Start disables the component and plays once if PlayOnAwake is set. PlayFX or
 * PlayFX_2D starts the particles, pushes nearby rigidbodies, may play one random sound, places a
 * light through H_light and requests a shake from H_camera. While the component is enabled,
 * LateUpdate counts down seconds and stops emission when the count runs out. With
 * DeleteWhenNoParticles it destroys the object once every particle is gone.
 */
using UnityEngine;

public class H_FX : MonoBehaviour
{
    public bool PlayOnAwake;
    public float PlayOnAwake_Sec;
    public bool PlayAsEmmitOne;
    public float CameraShake_Pow;
    public float CameraShake_Regular;
    public int FxPercentWithSound;
    public float SndVol;
    public float SndDstMin;
    public float SndDstMax;
    public bool DeleteWhenNoParticles;

    public bool Explosion;
    public float Explosion_PhysRadius;
    public float Explosion_PhysPower;

    public float seconds;

    public bool PutLight;
    public Color Light_Color;
    public float Light_Intens;
    public float Light_Radius;
    public Vector3 Light_Offset;
    

    AudioSource[] mySFX;
    bool SndLoop;
    
    /// <summary>
    /// Works like PlayFX but first sets the particle start rotation. A Sec of 0 leaves emission
    /// running with no countdown.
    /// </summary>
    public void PlayFX_2D(float Sec = 0, float Start2DRotation = 0)
    {
        GetComponent<ParticleSystem>().startRotation = Start2DRotation;
        seconds = Sec;

        if (Sec > 0 || DeleteWhenNoParticles) 
            enabled = true;

        // PlayAsEmmitOne fires one particle and leaves emission off, so with DeleteWhenNoParticles
        // the object is destroyed once that particle dies.
        if (PlayAsEmmitOne)
            GetComponent<ParticleSystem>().Emit(1);
        else
        {
            ParticleSystem.EmissionModule em = GetComponent<ParticleSystem>().emission;
            em.enabled = true;
        }
        //Explosion
        if (Explosion)
        {
            Collider[] cols = Physics.OverlapSphere(transform.position, Explosion_PhysRadius);
            if (cols.Length > 0) foreach (Collider col in cols)
            {
                // Only colliders whose own GameObject holds a Rigidbody are pushed, so a body with
                // two such colliders gets the impulse twice. The upward modifier is 0.
                if (col.GetComponent<Rigidbody>() != null)
                {
                    col.GetComponent<Rigidbody>().AddExplosionForce(Explosion_PhysPower, transform.position, Explosion_PhysRadius, 0, ForceMode.Impulse);
                }
            }
        }

        //Sound
        if (mySFX != null && mySFX.Length > 0 && Random.Range(0, 100) < FxPercentWithSound)
        {
            // The check above compares Random.Range(0, 100), which gives 0 to 99, with
            // FxPercentWithSound: 30 plays a sound in 30 of 100 outcomes, 0 never plays one and
            // 100 always does. One source is then picked at random.
            int _sfx = Random.Range(0, mySFX.Length);
            mySFX[_sfx].loop = SndLoop;
            mySFX[_sfx].Play();
        }

        if (PutLight)
        {
            H_light.PutLight(transform.position + Light_Offset, Light_Radius, Light_Intens, Light_Color);
        }
        //Camera shake
        if (CameraShake_Pow > 0)
        {
            // The shake strength is a fifth of CameraShake_Pow, so 5 becomes 1.
            H_camera.ShakeOnce(CameraShake_Pow * 0.2f);
        }
    }
    
    public void PlayFX(float Sec = 0)
    {
        seconds = Sec;

        if (Sec > 0 || DeleteWhenNoParticles)
            enabled = true;

        if (PlayAsEmmitOne)
            GetComponent<ParticleSystem>().Emit(1);
        else
        {
            ParticleSystem.EmissionModule em = GetComponent<ParticleSystem>().emission;
            em.enabled = true;
        }
        //Explosion
        if (Explosion)
        {
            Collider[] cols = Physics.OverlapSphere(transform.position, Explosion_PhysRadius);
            if (cols.Length > 0) foreach (Collider col in cols)
            {
                if (col.GetComponent<Rigidbody>() != null)
                {
                    col.GetComponent<Rigidbody>().AddExplosionForce(Explosion_PhysPower, transform.position, Explosion_PhysRadius, 0, ForceMode.Impulse);
                }
            }
        }

        //Sound
        if (mySFX != null && mySFX.Length > 0 && Random.Range(0, 100) < FxPercentWithSound)
        {
            int _sfx = Random.Range(0, mySFX.Length);
            mySFX[_sfx].loop = SndLoop;
            mySFX[_sfx].Play();
        }

        if(PutLight)
        {
            H_light.PutLight(transform.position + Light_Offset, Light_Radius, Light_Intens, Light_Color);
        }
        //Camera shake
        if (CameraShake_Pow > 0)
        {
            H_camera.ShakeOnce(CameraShake_Pow * 0.2f);
        }
    }
    
    void Awake()
    {
        if (GetComponent<AudioSource>() != null)
        {
            mySFX = GetComponents<AudioSource>();
            // The loop flag of the first AudioSource is applied to whichever source plays, and
            // LateUpdate clears loop on all of them when the countdown ends.
            SndLoop = mySFX[0].loop;
        }

        ParticleSystem.EmissionModule em = GetComponent<ParticleSystem>().emission;
        em.enabled = false;
    }

    void Start()
    {
        // The component starts disabled, so LateUpdate runs only after a play call with Sec above
        // 0, or with DeleteWhenNoParticles set, turns it on again.
        enabled = false;
        if (PlayOnAwake)
        {
            PlayFX(PlayOnAwake_Sec);
        }
    }

    void LateUpdate()
    {
        if (seconds > 0)
        {
            seconds -= Time.deltaTime;
            if(CameraShake_Regular > 0)
            {
                // A regular shake is requested on every frame while the countdown runs.
                H_camera.ShakeRegular(CameraShake_Regular);
            }
            if (seconds <= 0)
            {
                ParticleSystem.EmissionModule em = GetComponent<ParticleSystem>().emission;
                em.enabled = false;
                // With DeleteWhenNoParticles the component stays enabled, so the destroy check
                // below keeps running until the last particle is gone.
                if(DeleteWhenNoParticles == false) enabled = false;
                if (mySFX != null && mySFX.Length > 0) 
                for (int i = 0; i < mySFX.Length; i++) mySFX[i].loop = false;
            }
        }
        if(DeleteWhenNoParticles && GetComponent<ParticleSystem>().particleCount == 0) if (!GetComponent<ParticleSystem>().emission.enabled) Destroy(gameObject);
    }
}
