/*
 * Runs a trade barge at a portal building from the shared lightID cycle: a change to 3 brings it
 * and loads goods, and a change to 0 sends it away. Appear runs between -3 (gone) and 4 (docked).
 * It drives the barge's position, dissolve cutoff, sound and effects, and whether the building
 * allows barge trade.
 */
using UnityEngine;
using UnityEngine.UI;

public class Portal : MonoBehaviour {

	public AudioSource PortalSound;
	public bool BargeHere;
	public GameObject Barge;
	public Renderer BargeFade;
	public ParticleSystem[] BargeFX;
	public MeshRenderer[] BargeTov;
	public ParticleSystem[] BargeAppearFx;

	float Appear = -3;
	int wasLightID = -1;

	BLD MyBld;

	void Start(){
		MyBld = GetComponent<BLD>();
		wasLightID = USER_UI.singletone.lightID;
	}

	void Update(){

		// Acts only when lightID changes, so arrival and departure each fire once per cycle.
		if (wasLightID != USER_UI.singletone.lightID){
			
			if (USER_UI.singletone.lightID == 3 && !BargeHere && USER_UI.singletone.OWERRIDEID != 8){
				
				MyBld.MyTerra.SetupTradingRequest_portal();
    			  for (int i=0;i<MyBld.Tov.Length;i++){
				    // Entries with a negative requirement are filled from orbit with the negated
				    // amount.
				    if (MyBld.Tov_REQ[i]<0){
					  MyBld.Tov[i] = MyBld.TovVIRT[i] = USER_UI.GetFromOrbit(i, (-MyBld.Tov_REQ[i])); 
			        }
                  }
			      MyBld.RefreshStorageVis(); 
			      MyBld.FillTradeStats_SELL(0);
			      MyBld.FillTradeStats_BUY(0);

				BargeHere = true;
				USER_UI.singletone.CallWomanSpeech(5);
			}

			if (USER_UI.singletone.lightID == 0 && BargeHere){
				BargeHere = false;
			}

		}
		wasLightID = USER_UI.singletone.lightID;

		if (BargeHere){
			float wasAppear = Appear;
			H.Fade(ref Appear, 4,  1);
			if (Appear != wasAppear){
				if (Appear > -1){
					float volume = PortalSound.volume;
					H.Fade(ref volume, 0.65f,  0.2f);
					PortalSound.volume = volume;
				}
			}
		}else{
			float wasAppear = Appear;
			H.Fade(ref Appear, -3,  1);
			if (Appear != wasAppear){
				if (Appear < 2){
					float volume = PortalSound.volume;
					H.Fade(ref volume, 0f,  0.2f);
					PortalSound.volume = volume;
				}
			}
		}

		// Trading opens only once the barge is nearly docked (Appear above 2) and closes as soon
		// as it is sent away.
		MyBld.BargeCanInteract = (Appear > 2f && BargeHere);

		bool Prv = BargeAppearFx[0].enableEmission;
		// Arrival effects emit while Appear sits between its end values; the camera shakes on
		// frames where they were already emitting.
		bool Cur = (Appear != 4 && Appear != -3);

		if (Prv){
			H_camera.ShakeRegular(0.6f);
		}

		if (Prv != Cur){
			for (int i = 0; i < BargeAppearFx.Length; i++) {
				BargeAppearFx[i].enableEmission = Cur;
			}
			if (!Cur){
				// When the barge finishes leaving, the building's goods are cleared.
				if (!BargeHere){
      				for (int i = 0; i < MyBld.Tov.Length; i++) {
      				    MyBld.Tov[i] = MyBld.TovVIRT[i] = 0;
      				}
			      	MyBld.RefreshStorageVis();
				}
			}
		}


		for (int i = 0; i < BargeFX.Length; i++) {
			BargeFX[i].enableEmission = (-BargeFX[i].transform.localPosition.y + Barge.transform.localPosition.z < -0.4f) ? true : false;
		}

		for (int i = 0; i < BargeTov.Length; i++) {
			if (Appear > 3.7f){
				BargeTov[i].enabled = true;
				if (BargeTov[i].GetComponent<TovLOD>() != null)
					BargeTov[i].GetComponent<TovLOD>().enabled = true;
			}else{
				BargeTov[i].enabled = H.AlphaToBool(-(-BargeTov[i].transform.localPosition.y + Barge.transform.localPosition.z + 0.6f));
				if (BargeTov[i].GetComponent<TovLOD>() != null)
					BargeTov[i].GetComponent<TovLOD>().enabled = BargeTov[i].enabled;
			}
		}

		// Cutoff runs from 1 at Appear -3 to 0 at 4, and the barge slides from local z 2.8 to
		// -4.2.
		BargeFade.material.SetFloat("_Cutoff", 1 - (Appear + 3f) / 7);
		Barge.transform.localPosition = new Vector3(0, 8.03f, -Appear - 0.2f);
	}
}
