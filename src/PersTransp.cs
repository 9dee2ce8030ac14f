/*
 * Lets the tourist camera board a vehicle and, if Controllable, drive it with the mapped movement
 * keys and the mouse. The static InsideVehicle is shared by every vehicle, so only one can be
 * boarded at a time, while InsideVehicleThis marks which one. Return boards when the camera is
 * close enough and leaves when inside. Leaving restores keyboard panning and the camera height
 * recorded at boarding.
 */
using UnityEngine;
using UnityEngine.UI;

public class PersTransp : MonoBehaviour {

	public bool Controllable;
	/// <summary>
	/// Compared against a squared distance, so 0.8 allows boarding within about 0.89 units.
	/// </summary>
	public float DstToEnter = 0.8f;
	public static bool InsideVehicle;
	bool InsideVehicleThis;
	public AudioClip OnEngine, OffEngine;
	public AudioSource EngineWork;
	public Transform Eyes;
	public Vector3 CrdWhenEnter;
	float SpeedForw, SpeedSide, DeltaSmth;
	Vector3 LocalStartPos;

	void Start()
	{
		LocalStartPos = transform.localPosition;
	}

	void Update()
	{
		if (USER_UI.singletone.TuristON.activeSelf){
			if (InsideVehicleThis)
			{
				if (Controllable){
					// Key_Map slots 2 and 3 push side speed toward 7 or -7, slots 1 and 0 push
					// forward speed toward -8 or 19, and with no key held each eases back to 0.
					if (Input.GetKey((KeyCode)H.singletone.Key_Map[2]))
					{
						H.Fade(ref SpeedSide, 7f, 10.5f);
					}
					else if (Input.GetKey((KeyCode)H.singletone.Key_Map[3]))
					{
						H.Fade(ref SpeedSide, -7f, 10.5f);
					}
					else
					{
						H.Fade(ref SpeedSide, 0f, 12.5f);
					}

					if (Input.GetKey((KeyCode)H.singletone.Key_Map[1]))
					{
						H.Fade(ref SpeedForw, -8f, 9.5f);
					}
					else if (Input.GetKey((KeyCode)H.singletone.Key_Map[0]))
					{
						H.Fade(ref SpeedForw, 19f, 7.5f);
					}
					else
					{
						H.Fade(ref SpeedForw, 0f, 1.5f);
					}
					if (EngineWork != null)
					{
						// Pitch rises with speed: full forward with no side speed gives 0.4 +
						// 19*0.037 ≈ 1.1.
						EngineWork.pitch = 0.4f + (SpeedForw + SpeedSide * 0.3f) * 0.037f;
					}
					// Positive SpeedForw moves along -forward, matching the 180 degrees added to
					// the camera yaw below; side speed also lifts the vehicle.
					transform.position += (-transform.forward * SpeedForw + transform.right * SpeedSide + transform.up * Mathf.Abs(SpeedSide) * 0.65f) * Time.deltaTime;


					float mouseX = Input.GetAxis("Mouse X") * 20;
					H.Flow(ref DeltaSmth, mouseX, 3, 4);

					// Follows the camera's yaw and negated pitch, rolling with side speed and the
					// smoothed mouse motion.
					transform.rotation =  Quaternion.Lerp(transform.rotation, Quaternion.Euler(-H_camera.CurCamera.transform.rotation.eulerAngles.x, H_camera.CurCamera.transform.rotation.eulerAngles.y + 180, - SpeedSide * 5.0f + DeltaSmth), 0.5f);
					H_camera.CurCamera.Rot_Y = (SpeedSide * 3.5f) - DeltaSmth;
					H_camera.ShakeRegular(Mathf.Abs(SpeedForw * 0.42f));

				}

				// Boarding happens in the else branch, so the Return press that boards cannot also
				// leave on that frame.
				if (Input.GetKeyDown(KeyCode.Return)){
					InsideVehicle = false;
					InsideVehicleThis = false;
					if (Controllable){
						// Controllable vehicles go back to their starting local position when
						// left.
						transform.localPosition = LocalStartPos;
					}
					H_camera.CurCamera.Pan_By_Keyboard = true;
					H_camera.CurCamera.Pan_As_Align_To_Object = null;
					H_camera.CurCamera.Pan_As_Align_Active = false;
					H_camera.CurCamera.Smooth_Camera_Paning = true;
					H_camera.CurCamera.PaningY = CrdWhenEnter.y;
					SpeedForw = 0;
					SpeedSide = 0;

					if (OffEngine != null)
						H_Sound_Music.PlayClipAt(OffEngine, false, Vector3.zero, 1f, 3f, 10f);
					if (EngineWork != null)
					{
						EngineWork.Stop();
					}
				}
			}
			else if (!InsideVehicle && ((transform.position) - H_camera.CurCamera.transform.position).sqrMagnitude < DstToEnter)
			{
				USER_UI.singletone.EnterExitVehicle.SetActive(true);
				USER_UI.singletone.EnterExitVehicle.GetComponent<Image>().color = new Color(1f, 1f, 1f, 0.69f);
				USER_UI.singletone.EnterExitVehicle.GetComponent<fadeout>().FadeOutSpd = 0;
				USER_UI.singletone.EnterExitVehicle.GetComponent<fadeout>().StartVis = 1;

				if (Input.GetKeyDown(KeyCode.Return))
				{

					USER_UI.singletone.EnterExitVehicle.SetActive(false);
					// Kept so that leaving restores the camera's height.
					CrdWhenEnter = H_camera.CurCamera.transform.position;
					H_camera.CurCamera.Pan_By_Keyboard = false;
					H_camera.CurCamera.Pan_As_Align_To_Object = Eyes;
					H_camera.CurCamera.Pan_As_Align_Active = true;
					H_camera.CurCamera.Smooth_Camera_Paning = false;
					InsideVehicle = true;
					InsideVehicleThis = true;
					foreach (Elevator elevator in FindObjectsOfType<Elevator>())
					{
						elevator.CatchTurist = false;
					}
					Debug.Log(Eyes);
					Debug.Log(this.gameObject);

					if (OnEngine != null)
						H_Sound_Music.PlayClipAt(OnEngine, false, Vector3.zero, 1f, 3f, 10f);
					if (EngineWork != null)
					{
						EngineWork.Play();
					}

					// Boarding forces normal game speed and clears the speed-up UI.
					H.SetSlowMo(1f);
					H.SystemSlowMo = 1f;
					Time.timeScale = 1;
					USER_UI.SpeedUp = false;
					USER_UI.singletone.SpeedUpStatus.text = H_Localization.GetTextLang("Normal", "Normal");
					USER_UI.singletone.SpeedON.SetActive(false);
				}
			}
		}
	}
}
