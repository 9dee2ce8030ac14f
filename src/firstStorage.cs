/*
 * One-time start-up effect on a storage BLD. At 9.5 seconds it shakes the camera. At 13.5 seconds,
 * if its terra has no drones, it spawns three AviationPrefab[1] objects above its ParkingPlace,
 * then disables itself.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class firstStorage : MonoBehaviour
{
	private void Start()
	{
		this.MyStorage = base.GetComponent<global::BLD>();
	}

	private void Update()
	{
		this.TimerToSpown -= Time.deltaTime;
		if (this.TimerToSpown <= 0f)
		{
			// Setting the timer to 1000 stops the shake from repeating before the component
			// disables itself at 13.5 seconds.
			this.TimerToSpown = 1000f;
			H_camera.ShakeOnce(20f);
		}
		this.TimerToSpownShips -= Time.deltaTime;
		if (this.TimerToSpownShips <= 0f)
		{
			// A missing BLD or terra counts as having no drones, yet the spawn still reads
			// ParkingPlace from the BLD component.
			if (USER_UI.singletone != null && (this.MyStorage == null || this.MyStorage.MyTerra == null || this.MyStorage.MyTerra.DronesCnt == 0))
			{
				// Vector3.left·2.5 is subtracted for one object and added for another, so the
				// three sit 2.5 units apart along x, one unit up.
				UnityEngine.Object.Instantiate<GameObject>(USER_UI.singletone.AviationPrefab[1], base.GetComponent<global::BLD>().ParkingPlace.transform.position - Vector3.left * 2.5f + Vector3.up, H.ZeroAngle);
				UnityEngine.Object.Instantiate<GameObject>(USER_UI.singletone.AviationPrefab[1], base.GetComponent<global::BLD>().ParkingPlace.transform.position + Vector3.up, H.ZeroAngle);
				UnityEngine.Object.Instantiate<GameObject>(USER_UI.singletone.AviationPrefab[1], base.GetComponent<global::BLD>().ParkingPlace.transform.position + Vector3.left * 2.5f + Vector3.up, H.ZeroAngle);
			}
			// The component disables itself whether or not anything was spawned.
			base.enabled = false;
		}
	}

	private float TimerToSpown = 9.5f;

	private float TimerToSpownShips = 13.5f;

	private global::BLD MyStorage;
}
