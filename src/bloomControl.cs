/*
 * Sets bloom intensity each LateUpdate: 0.45 when the current camera's minimum pan X is below
 * -600, else 0.73 minus 1.4 times the background's red.
 */
using UnityEngine;
using UnityStandardAssets.ImageEffects;

public class bloomControl : MonoBehaviour {
	public Bloom CtrlIt;
	public Camera MyCam;
	private void Start(){
	}
	private void LateUpdate () {
		if (H_camera.CurCamera.Pan_Limit_X_min_max.x<-600){
			CtrlIt.bloomIntensity = .45f;
		}else{
			CtrlIt.bloomIntensity = .73f-MyCam.backgroundColor.r*1.4f;
		}
	}
}
