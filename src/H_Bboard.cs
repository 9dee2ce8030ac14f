using UnityEngine;

/// <summary>
/// Overwrites rotation after all Update calls, keeping only yaw; pitch and roll stay zero.
/// </summary>
public class H_Bboard : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// LateUpdate is called once per frame
	void LateUpdate () {

		//use euler Y to match orbit

		transform.rotation =  Quaternion.Euler(0,H_camera.CurCamera.Targ_Rot_Z,0);

		
	}
}
