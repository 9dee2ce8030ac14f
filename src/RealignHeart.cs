/*
 * Snaps this object on Start to the position and rotation of the nearest object tagged HeartPlace.
 */
using UnityEngine;

public class RealignHeart : MonoBehaviour {
	void Start () {
		Transform NearestBil = null;
		// Only candidates nearer than 200000 units can be chosen.
		float nearestDist = 200000f;
		var FindAllBil = GameObject.FindGameObjectsWithTag("HeartPlace");
		foreach( GameObject F in FindAllBil){
			float Cur = ( transform.position -  (F.transform.position) ).magnitude;
			if (Cur < nearestDist){
				nearestDist = Cur;
				NearestBil = F.transform;
			}
		} 
		transform.position = NearestBil.position;
		transform.rotation = NearestBil.rotation;
	}
}
