using UnityEngine;

public class CamDisabler : MonoBehaviour {

	// Use this for initialization
	void Awake () {
		// Only direct children are deactivated; their descendants keep their own active flags.
		for (int q=0; q<transform.childCount;q++){
			transform.GetChild(q).gameObject.SetActive (false);
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
