/*
 * Every 1.5 seconds, checks whether the linked BLD has Humans of -9 and USER_UI's UnivDone[73] is
 * set; if both hold, it sets Humans to -2, asks the terra to refresh its stats and disables
 * itself.
 */
using UnityEngine;
using UnityEngine.UI;

public class DroneHubGrader : MonoBehaviour
{
	private void Start()
	{
	}

	private void Update()
	{
		this.TimerCheck += Time.deltaTime;
		if (this.TimerCheck > 1.5f)
		{
			this.TimerCheck -= 1.5f;
			if (this.MyBuild.Humans == -9 && USER_UI.singletone.UnivDone[73])
			{
				this.MyBuild.Humans = -2;
				if (this.MyBuild.MyTerra != null)
				{
					this.MyBuild.MyTerra.statsRefresh = 1f;
				}
				base.enabled = false;
			}
		}
	}

	public global::BLD MyBuild;

	private float TimerCheck = 0.5f;
}
