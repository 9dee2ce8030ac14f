/*
 * Drives one reusable projectile that a BLD fires at a target BLD. ShootMe places it at a start
 * point, shows its mesh and turns on particle emission. Update then steers it toward the target's
 * first child plus a random offset, moving twice per frame. A hit is detected when a step
 * increases the distance to the aim point; the projectile then hides, deals damage and returns to
 * its start point for the next shot. If the target is gone or has no children, it hides and
 * resets, and destroys itself if its shooter is also gone.
 */
using UnityEngine;

public class bullet : MonoBehaviour {

	public bool RocketMode;
	public BLD Target;
	public BLD asBLD;
	public int BulletSpeed = 60;
	public int DMGCNTR = 15;
	public int DMGSPLASH = 5;
	private Vector3 RandOffset;
	public MeshRenderer myself;
	public ParticleSystem[] MyFX;
	public H_FX BulletHitFX;
	public H_FX ShootFx1;
	public H_FX ShootFx2;
	void Start(){
		if (asBLD!=null && asBLD.MyTerra.ID == 11 && BulletHitFX!=null){
			USER_UI.singletone.SetChildsLayer (BulletHitFX.transform, 20);
		}
		myself = GetComponent<MeshRenderer>();
		myself.enabled = false;
		for (int q=0;q<MyFX.Length;q++){
			MyFX[q].enableEmission = false;
		}
		// The aim offset is drawn once per bullet object (-2..2 on X and Z, 0..3 on Y), so every
		// shot from this object aims at the same point on the target.
		RandOffset = new Vector3(UnityEngine.Random.Range(-2f,2f),UnityEngine.Random.Range(0f,3f),UnityEngine.Random.Range(-2f,2f));
	}
	public void ShootMe(BLD _asBld, BLD _Target, Vector3 StartCoord){
		if (ShootFx1!=null){
			ShootFx1.PlayFX(.01f);
		}
		if (ShootFx2!=null){
			ShootFx2.PlayFX(.01f);
		}
		asBLD=_asBld;
		transform.position = wasStartPos = StartCoord;
		myself.enabled = true;
		Target = _Target;
		for (int q=0;q<MyFX.Length;q++){
			MyFX[q].enableEmission = true;
		}
	}
	Vector3 wasStartPos;
	void Update(){
		if (myself.enabled){
			if (Target!=null && Target.transform.childCount>0){
				// Two movement steps per frame, so the bullet covers twice BulletSpeed per second.
				for (int u=0;u<2;u++){
					var SL = transform.position-Target.transform.GetChild(0).position+RandOffset;
					var mag = SL.sqrMagnitude;
					if (RocketMode){
						transform.rotation = Quaternion.Lerp(transform.rotation,Quaternion.LookRotation(SL),0.7f*Time.deltaTime);
					}else{
						transform.rotation = Quaternion.LookRotation(SL);
					}
					// SL points from the aim point to the bullet, so moving along -forward closes
					// the gap; rockets only lerp toward that direction at 0.7 times deltaTime per
					// step, so they curve in.
					transform.Translate(-transform.forward*BulletSpeed*Time.deltaTime, RocketMode ? Space.Self : Space.World);
					SL = transform.position-Target.transform.GetChild(0).position+RandOffset;
					// A growing distance after a step means the bullet passed the aim point; a
					// rocket also needs a squared distance under 20, otherwise it keeps turning.
					if (SL.sqrMagnitude>mag){
						if (!RocketMode || (RocketMode && SL.sqrMagnitude<20)){
							myself.enabled = false;
							for (int q=0;q<MyFX.Length;q++){
								MyFX[q].enableEmission = false;
							}
							if (RocketMode){
								// A rocket with DMGCNTR of exactly 5 picks one of two explosion
								// prefabs at random; any other value uses the third. Each
								// explosion copies layer 20 from the rocket and is destroyed after
								// 5 seconds.
								if (DMGCNTR==5){
									if (UnityEngine.Random.value>0.5f){
										GameObject Q = (GameObject)Instantiate(USER_UI.singletone.ExplosionPref1,transform.position,H.ZeroAngle);
										if (gameObject.layer ==20){
											Q.layer = 20;
											USER_UI.singletone.SetChildsLayer(Q.transform, 20);
											};
										Destroy(Q, 5);
									}else{
										GameObject Q = (GameObject)Instantiate(USER_UI.singletone.ExplosionPref2,transform.position,H.ZeroAngle);
										if (gameObject.layer ==20){
											Q.layer = 20;
											USER_UI.singletone.SetChildsLayer(Q.transform, 20);
											};
										
										Destroy(Q, 5);
									}
								}else{
									GameObject Q = (GameObject)Instantiate(USER_UI.singletone.ExplosionPref3,transform.position,H.ZeroAngle);
									if (gameObject.layer ==20){
										Q.layer = 20;
										USER_UI.singletone.SetChildsLayer(Q.transform, 20);
										};
									Destroy(Q, 5);
								}
								Target.HP -= DMGCNTR; 
								// Splash hits each building on the target's terrain with BuildID
								// 99 to 102 whose squared distance from the blast is under 200
								// (about 14.1 units), including the target itself if it matches.
								for (int i=Target.MyTerra.AllBlds.Length-1;i>=0;i--){ 
									if (Target.MyTerra.AllBlds[i]!=null){
										if (Target.MyTerra.AllBlds[i].BuildID>=99 && Target.MyTerra.AllBlds[i].BuildID<=102){
											if ((transform.position-Target.MyTerra.AllBlds[i].transform.position).sqrMagnitude<200){
												Target.MyTerra.AllBlds[i].HP -= DMGSPLASH; 
											}
										} 
									} 
								}
							}else{
								BulletHitFX.transform.position = transform.position;
								BulletHitFX.PlayFX(.01f);
								Target.HP -= DMGCNTR;
							}
							
							transform.position = wasStartPos;
						}
					}
				}
			}else{
				// Without a shooter the bullet removes its effects and itself; otherwise it only
				// hides and waits for the next ShootMe.
				if (asBLD==null){
					Destroy(BulletHitFX);
					for (int q=MyFX.Length-1;q>=0;q--){
						Destroy(MyFX[q]);
					}
					Destroy (gameObject);
				}
				myself.enabled = false;
				for (int q=0;q<MyFX.Length;q++){
					MyFX[q].enableEmission = false;
				}
				transform.position = wasStartPos;		
			}
			
		}
		
	}
}
