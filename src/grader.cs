/*
 * Every 2 seconds, compares the BLD's Tov_PROD at indices 20, 21 and 22 with -400, -450 and -500.
 * At the first threshold reached, it swaps the building for BuildPrefabs 216, 217 or 218 at the
 * same position and yaw, carrying over Prior. It also hides the properties panel, sets TerraCheck
 * to 50, flags a UI refresh and destroys the old building.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class grader : MonoBehaviour
{
	private void Start()
	{
	}

	private void Update()
	{
		this.TimerCheck += Time.deltaTime;
		if (this.TimerCheck > 2f)
		{
			// Resetting to 0 drops any leftover time, so checks are at least 2 seconds apart.
			this.TimerCheck = 0f;
			if (this.BuildHere.Tov_PROD[20] <= -400)
			{
				// Yaw, position and Prior are read before BuildDestroy so the replacement can use
				// them. Any tilt in the old rotation is lost.
				float y = this.BuildHere.transform.rotation.eulerAngles.y;
				Vector3 position = this.BuildHere.transform.position;
				int prior = this.BuildHere.Prior;
				USER_UI.TerraCheck = 50f;
				UnityEngine.Object.Instantiate<GameObject>(USER_UI.singletone.BuildPrefabs[216], position, Quaternion.Euler(0f, y, 0f)).GetComponent<global::BLD>().Prior = prior;
				USER_UI.singletone.BuildProperties.SetActive(false);
				USER_UI.NeedRefresh = true;
				this.BuildHere.BuildDestroy(false, false, false, false);
				// Returning ends the check, so at most one replacement happens, with index 20
				// checked first.
				return;
			}
			if (this.BuildHere.Tov_PROD[21] <= -450)
			{
				float y = this.BuildHere.transform.rotation.eulerAngles.y;
				Vector3 position = this.BuildHere.transform.position;
				int prior = this.BuildHere.Prior;
				USER_UI.TerraCheck = 50f;
				UnityEngine.Object.Instantiate<GameObject>(USER_UI.singletone.BuildPrefabs[217], position, Quaternion.Euler(0f, y, 0f)).GetComponent<global::BLD>().Prior = prior;
				USER_UI.singletone.BuildProperties.SetActive(false);
				USER_UI.NeedRefresh = true;
				this.BuildHere.BuildDestroy(false, false, false, false);
				return;
			}
			// Example: if Tov_PROD[20] is -300, [21] is -100 and [22] is -520, only this third
			// branch runs.
			if (this.BuildHere.Tov_PROD[22] <= -500)
			{
				float y = this.BuildHere.transform.rotation.eulerAngles.y;
				Vector3 position = this.BuildHere.transform.position;
				int prior = this.BuildHere.Prior;
				USER_UI.TerraCheck = 50f;
				UnityEngine.Object.Instantiate<GameObject>(USER_UI.singletone.BuildPrefabs[218], position, Quaternion.Euler(0f, y, 0f)).GetComponent<global::BLD>().Prior = prior;
				USER_UI.singletone.BuildProperties.SetActive(false);
				USER_UI.NeedRefresh = true;
				this.BuildHere.BuildDestroy(false, false, false, false);
			}
		}
	}

	private float TimerCheck;

	[SerializeField]
	private global::BLD BuildHere;
}
