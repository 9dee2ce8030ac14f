/*
 * Slides the object between StartPos and TargetPos by ProcFlowed, a smoothed copy of Proc, in a
 * loop: wait 7 seconds, travel out, wait again, travel back. At the end of an outbound wait, if
 * the tourist object is close and the camera is not already aligning, the camera locks onto the
 * elevator. The lock is released once the elevator is back at the start. Arriving at the target
 * can unlock achievement 9 when GiveAchieve is set.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class Elevator : MonoBehaviour
{
	private void Start()
	{
		// A random start value in -5..3 gives a first wait of 7 - value, that is 4 to 12 seconds,
		// so elevators don't all leave together.
		this.TimeOnStop = UnityEngine.Random.Range(-5f, 3f);
	}

	private void Update()
	{
		base.transform.position = Vector3.Lerp(this.StartPos.position, this.TargetPos.position, this.ProcFlowed);
		if (this.TimeOnStop < 7f)
		{
			this.TimeOnStop += Time.deltaTime;
			// Runs only on the frame the wait crosses 7 seconds, and only before an outbound trip.
			// 0.8 is a squared distance, about 0.89 units.
			if (this.TimeOnStop >= 7f && !this.Back && USER_UI.singletone.TuristON.activeSelf && !H_camera.CurCamera.Pan_As_Align_Active && (USER_UI.singletone.TURIST.transform.position - base.transform.position).sqrMagnitude < 0.8f)
			{
				this.CatchTurist = true;
				H_camera.CurCamera.Pan_As_Align_To_Object = base.transform;
				H_camera.CurCamera.Pan_As_Align_Active = true;
				H_camera.CurCamera.Smooth_Camera_Paning = false;
			}
		}
		else if (!this.Back)
		{
			H.Fade(ref this.Proc, 1f, 0.3f);
			// Exact equality means Back flips only once H.Fade has put Proc at exactly 1.
			// Resetting TimeOnStop then starts a 7 second wait at the target.
			if (this.Proc == 1f)
			{
				this.Back = true;
				this.TimeOnStop = 0f;
				if (!H.singletone.Achieve_Btn[9].interactable && this.CatchTurist && this.GiveAchieve)
				{
					H.Achieve_Unlock(9);
				}
			}
		}
		else
		{
			H.Fade(ref this.Proc, 0f, 0.3f);
			// Also waits for the smoothed ProcFlowed to come within 0.01 of 0, so the next wait
			// starts only after the trip back has visibly ended.
			if (this.Proc == 0f && this.ProcFlowed <= 0.01f)
			{
				this.Back = false;
				this.TimeOnStop = 0f;
				if (this.CatchTurist && USER_UI.singletone.TuristON.activeSelf)
				{
					this.CatchTurist = false;
					H_camera.CurCamera.Pan_As_Align_To_Object = null;
					H_camera.CurCamera.Pan_As_Align_Active = false;
					H_camera.CurCamera.Smooth_Camera_Paning = true;
				}
			}
		}
		// Runs after Proc has been updated, so the position set at the top of the next frame
		// follows Proc with a lag.
		H.Flow(ref this.ProcFlowed, this.Proc, 9, 10);
	}

	public bool GiveAchieve;

	private bool Back;

	private float TimeOnStop;

	private float Proc;

	private float ProcFlowed;

	public Transform TargetPos;

	public Transform StartPos;

	public bool CatchTurist;
}
