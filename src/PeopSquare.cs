/*
 * Fills a rectangular area with a small crowd of people built from pooled models that USER_UI
 * hands out, and animates them by level of detail. Each slot in MyPeops is an anchor transform,
 * and PeopLink holds the pooled model currently borrowed for that slot, or null. Start scatters
 * the anchors (unless Sit) and spreads them apart. Then every fifth Update re-runs
 * InvokeLodMechanic, which picks full, LOD or hidden from camera distance and lets SetLOD release
 * and re-borrow models. In standing crowds, slots in the first half of the arrays can walk toward
 * slots in the second half, which never move during Update.
 */
using UnityEngine;

public class PeopSquare : MonoBehaviour{

	/// <summary>
	/// When set, slots are seated: anchors come from MyPeops as assigned, the seated pools are
	/// used, and Update never walks or separates them.
	/// </summary>
	[SerializeField]bool Sit;
	/// <summary>
	/// Only used by seated crowds; makes Update copy each anchor's position and rotation onto its
	/// model every frame, so models follow moving anchors.
	/// </summary>
	[SerializeField]bool NeedKeepCoord;
	/// <summary>
	/// Number of slots used; MyPeops, RotTrag and WalkTarg must each hold at least this many
	/// entries.
	/// </summary>
	[SerializeField]int CountP;
	/// <summary>
	/// Target yaw in degrees per slot, toward which Update turns both anchor and model.
	/// </summary>
	[SerializeField]float[] RotTrag;
	[SerializeField]Transform[] MyPeops;
	[SerializeField]GameObject[] PeopLink;
	/// <summary>
	/// Per-slot walk target, an index into the second half, or -1 when the slot is not walking.
	/// </summary>
	[SerializeField]int[] WalkTarg;


	/// <summary>
	/// Frame counter so that the distance check runs on one frame in five.
	/// </summary>
	int skip;
	/// <summary>
	/// Offsets are scaled by 0.1 before squaring, so each threshold means (distance/10)^2. In
	/// tourist mode, LOD starts past about 11.6 units from the tourist and hiding past about 23.9.
	/// </summary>
	void InvokeLodMechanic(){
		//CurrLOD = 0-normal, 1 - lod, 2 - hide
		if (USER_UI.singletone.TuristON.activeSelf){
			var CurDist = ( ((USER_UI.singletone.TURIST.transform.position - transform.position )  *0.1f ) ).sqrMagnitude;
			bool Lod = (CurDist > 1.35f);
			SetLOD(Lod, (CurDist > 5.7f));
		}else if (USER_UI.singletone.IsometricON.activeSelf){
			// Isometric view measures from a point four fifths of the way from the camera toward
			// TargetDof; thresholds 14 and 120 mean about 37.4 and 109.5 units.
			var CurDist = ( ( ((USER_UI.singletone.TargetDof.position *4)  + H_camera.CurCamera.transform.position ) * 0.2f - transform.position ) *0.1f ) .sqrMagnitude;
			bool Lod = (CurDist > 14f);
			SetLOD(Lod, (CurDist > 120));
		}else{
			// Other views measure from the midpoint of camera and TargetDof: LOD past about 14.8
			// units, hidden past about 38.7.
			var CurDist = ( ( ((USER_UI.singletone.TargetDof.position)  + H_camera.CurCamera.transform.position ) * 0.5f - transform.position ) *0.1f ) .sqrMagnitude;
			bool Lod = (CurDist > 2.2f);
			SetLOD(Lod, (CurDist > 15));
		}
	}

	//CurrLOD = 0-normal, 1 - lod, 2 - hide
	int CurrLOD = -1;
	/// <summary>
	/// Work is done only when the level changes, so repeated calls with the same result cost
	/// nothing. Each change back to a visible level first returns every borrowed model to its pool
	/// by deactivating it.
	/// </summary>
	void SetLOD(bool IsLod, bool TotalHide){

		// Turning the detail render setting off hides every crowd regardless of distance.
		if (!(H.singletone.Settings_DetailRender.isOn)){
			TotalHide = true;
		}

		if (TotalHide){
			// Hiding also deactivates the anchors and nulls every link, so Update's per-slot code
			// skips all slots.
			if (CurrLOD != 2){
				CurrLOD = 2;
				for (int i = 0; i < CountP; i++) {
					MyPeops[i].gameObject.SetActive(false);
					if (PeopLink[i] != null) {
						PeopLink[i].gameObject.SetActive(false);
						PeopLink[i] = null;
					}
				}
			}
		}else if (IsLod && CurrLOD != 1|| !IsLod && CurrLOD != 0){
			//clear all objects
			for (int i = 0; i < CountP; i++) {
				if (PeopLink[i] != null) {
					PeopLink[i].gameObject.SetActive(false);
					PeopLink[i] = null;
				}
			}

			// needCount scales with the current terrain's population plus migrants at 500 people
			// per half crowd, clamped to 1..CountP/2. It is 0 when that sum is zero or there is no
			// current terrain. Example: CountP 20 and a sum of 250 give round(10/500*250) = 5.
			float HalfCount = CountP * 0.5f;
			//current terrain factor
			int needCount = 0;
			if(USER_UI.singletone.CurrentTerra != null){
				needCount = Mathf.Clamp(Mathf.RoundToInt (HalfCount / 500f *  (USER_UI.singletone.CurrentTerra.PopulationCount  +  USER_UI.singletone.CurrentTerra.PopulationMIGRANT)   ), 1, CountP / 2);
				if (USER_UI.singletone.CurrentTerra.PopulationCount + USER_UI.singletone.CurrentTerra.PopulationMIGRANT == 0){
					needCount = 0;
				}
			}



			if (IsLod){
				CurrLOD = 1;
			}else{
				CurrLOD = 0;
			}

			if (Sit){
				for (int i = 0; i < CountP; i++) {
					
					// Seated crowds show the first needCount*2 slots, e.g. 10 of 20 with needCount
					// 5.
					bool Readyshow = (i < needCount * 2) ? true : false;
					MyPeops[i].gameObject.SetActive(Readyshow);
					if (Readyshow) {
						
						//IS PREGEN
						if (CurrLOD == 1){
							//Is LOD
							for (int j = 0; j < USER_UI.singletone.PeopPregenSitLOD.Length; j++) {
								// Takes the first inactive model in the pool; if all are active,
								// the anchor is shown but PeopLink stays null and nothing renders
								// there.
								if (!USER_UI.singletone.PeopPregenSitLOD[j].activeSelf) {
									USER_UI.singletone.PeopPregenSitLOD[j].SetActive(true);
									USER_UI.singletone.PeopPregenSitLOD[j].transform.position = MyPeops[i].position;
									USER_UI.singletone.PeopPregenSitLOD[j].transform.rotation = MyPeops[i].rotation;
									PeopLink[i] = USER_UI.singletone.PeopPregenSitLOD[j];
									// Models take this object's layer, children included.
									PeopLink[i].layer = this.gameObject.layer;
									USER_UI.singletone.SetChildsLayer(PeopLink[i].transform, this.gameObject.layer);
									break;
								}
							}
						}else{
							//Not LOD
							for (int j = 0; j < USER_UI.singletone.PeopPregenSit.Length; j++) {
								if (!USER_UI.singletone.PeopPregenSit[j].activeSelf) {
									USER_UI.singletone.PeopPregenSit[j].SetActive(true);
									USER_UI.singletone.PeopPregenSit[j].transform.position = MyPeops[i].position;
									USER_UI.singletone.PeopPregenSit[j].transform.rotation = MyPeops[i].rotation;
									PeopLink[i] = USER_UI.singletone.PeopPregenSit[j];
									// Only full-detail models get an animator call: a random "Sit
									// 1" or "Sit 2" starts at a random point so neighbours are not
									// in step.
									PeopLink[i].GetComponent<Animator>().Play("Sit " + Random.Range(1, 3).ToString(), 0, Random.value);
									PeopLink[i].layer = this.gameObject.layer;
									USER_UI.singletone.SetChildsLayer(PeopLink[i].transform, this.gameObject.layer);
									break;
								}
							}
						}

					}


				}

			}else{

				for (int i = 0; i < CountP; i++) {
					
					bool Readyshow = false;
					// Standing crowds show needCount slots from each half: with CountP 20 and
					// needCount 5, slots 0–4 (walkers) and 10–14 (targets).
					if (i >= CountP / 2 && (i - CountP / 2) < needCount ||
						i < CountP / 2 && i < needCount) {
						Readyshow = true;
					}
					MyPeops[i].gameObject.SetActive(Readyshow);

					if (Readyshow) {
						

						//IS PREGEN
						if (CurrLOD == 1){
							//Is LOD
							for (int j = 0; j < USER_UI.singletone.PeopPregenLOD.Length; j++) {
								if (!USER_UI.singletone.PeopPregenLOD[j].activeSelf) {
									USER_UI.singletone.PeopPregenLOD[j].SetActive(true);
									USER_UI.singletone.PeopPregenLOD[j].transform.position = MyPeops[i].position;
									USER_UI.singletone.PeopPregenLOD[j].transform.rotation = MyPeops[i].rotation;
									PeopLink[i] = USER_UI.singletone.PeopPregenLOD[j];
									PeopLink[i].layer = this.gameObject.layer;
									USER_UI.singletone.SetChildsLayer(PeopLink[i].transform, this.gameObject.layer);
									break;
								}
							}
						}else{
							//Not LOD
							for (int j = 0; j < USER_UI.singletone.PeopPregen.Length; j++) {
								if (!USER_UI.singletone.PeopPregen[j].activeSelf) {
									USER_UI.singletone.PeopPregen[j].SetActive(true);
									USER_UI.singletone.PeopPregen[j].transform.position = MyPeops[i].position;
									USER_UI.singletone.PeopPregen[j].transform.rotation = MyPeops[i].rotation;
									PeopLink[i] = USER_UI.singletone.PeopPregen[j];
									// A slot that was mid-walk when the level changed resumes a
									// walk clip; others pick one of five idle clips.
									if (WalkTarg[i] != -1){
										PeopLink[i].GetComponent<Animator>().Play("Wlk " + Random.Range(1, 3).ToString(), 0, Random.value);
									}else{
										PeopLink[i].GetComponent<Animator>().Play("Idl " + Random.Range(1, 6).ToString(), 0, Random.value);
									}
									PeopLink[i].layer = this.gameObject.layer;
									USER_UI.singletone.SetChildsLayer(PeopLink[i].transform, this.gameObject.layer);

									break;
								}
							}
						}
					}
				}
			}




		}


	}

	/// <summary>
	/// Returns borrowed models to the pools so other crowds can take them.
	/// </summary>
	void OnDestroy(){
		for (int i = 0; i < CountP; i++) {
			if (PeopLink[i] != null) {
				PeopLink[i].SetActive(false);
				PeopLink[i] = null;
			}
		}
	}


	void Awake(){
		// PeopLink is rebuilt empty here, so values set in the inspector are discarded.
		PeopLink = new GameObject[MyPeops.Length];
		// The area's own mesh only marks the region and is not drawn.
		GetComponent<MeshRenderer>().enabled = false;
	}

	void Start() {
		if (!Sit){
			for (int j = 0; j < CountP; j++) {
				RotTrag[j] = Random.Range(0, 360);
				// Anchors land within 48% of the local x and y scale on each side of the centre,
				// rotated by the object's yaw, so local y scale acts as depth on the ground.
				float OfsX = Random.Range(-transform.localScale.x, transform.localScale.x) * 0.48f;
				float OfsZ = Random.Range(-transform.localScale.y, transform.localScale.y) * 0.48f;
				H.RotPointInLocalSpace_optSinCos(ref OfsX, ref OfsZ, transform.rotation.eulerAngles.y * Mathf.Deg2Rad);
				var Point = Instantiate(H.singletone.PeopVirtualPoint, new Vector3(transform.position.x + OfsX, transform.position.y, transform.position.z + OfsZ),
					Quaternion.Euler(0, RotTrag[j], 0), transform);
				MyPeops[j] = Point.transform;
			}
		}


		if (!Sit){
			for (int i = 0; i < CountP; i++) {
				// One pass pushes apart pairs closer than 0.5 units. If j is in the first half,
				// both move by half the gap; otherwise only i moves, by the whole gap. Example:
				// pairs 0.3 apart give PushPow 0.1 and either way end 0.5 apart.
				for (int j = i + 1; j < CountP; j++) {
					Vector3 Offset = MyPeops[i].position - MyPeops[j].position;
					Offset.y = 0;
					if (Offset.sqrMagnitude < 0.25f) {
						float PushPow =  (0.5f - (Offset.magnitude)) * 0.5f;
						Offset.Normalize();
						if (j < CountP / 2){
							MyPeops[i].position += Offset * PushPow;
							MyPeops[j].position -= Offset * PushPow;
						}else{
							MyPeops[i].position += Offset * (PushPow * 2);
						}
					}
				}
			}
		}

		// Runs the first LOD check at once rather than waiting five frames.
		InvokeLodMechanic();
	}


	float Timer;

	void Update() {
		if (CurrLOD != 2){
			if (!Sit){
				//Physic that split start position
				if (CurrLOD == 0){
					// Same separation at 0.17 units, but only for shown slots at full detail, and
					// i stays in the first half, so second-half targets never move here.
					for (int i = 0; i < CountP / 2; i++) {
						if (PeopLink[i] != null){
							for (int j = i + 1; j < CountP; j++) {
								if (PeopLink[j] != null){
									Vector3 Offset = MyPeops[i].position - MyPeops[j].position;
									Offset.y = 0;
									if (Offset.sqrMagnitude < 0.0289f) {
										float PushPow =  (0.17f - (Offset.magnitude)) * 0.5f;
										Offset.Normalize();
										if (j < CountP / 2){
											MyPeops[i].position += Offset * PushPow;
											MyPeops[j].position -= Offset * PushPow;
											PeopLink[i].transform.position = MyPeops[i].position;
											PeopLink[j].transform.position = MyPeops[j].position;
										}else{
											MyPeops[i].position += Offset * (PushPow * 2);
											PeopLink[i].transform.position = MyPeops[i].position;
										}
									}
								}
							}
						}
					}
				}

				//Walking Update
				Timer += Time.deltaTime;
				if (Timer > 1)
				{
					// After a pick the timer restarts between -2 and -0.5, so the next pick comes
					// 1.5 to 3 seconds later.
					Timer = Random.Range(-2f, -0.5f);
					// Up to CountP random draws look for a shown, idle walker. The first one found
					// gets a random second-half target and the loop stops, so at most one walker
					// starts per pick.
					for (int i = 0; i < CountP; i++) {
						var Walker = Random.Range(0, CountP / 2);
						if (PeopLink[Walker] != null) {
							if (WalkTarg[Walker] == -1)
							{
								var FindRandTarg = Random.Range(CountP / 2, CountP);
								WalkTarg[Walker] = FindRandTarg;
								float FindAngleTarg = H.GetAngle2D(MyPeops[Walker].position.x, MyPeops[Walker].position.z, MyPeops[FindRandTarg].position.x, MyPeops[FindRandTarg].position.z) * Mathf.Rad2Deg;
								RotTrag[Walker] = FindAngleTarg + 180;

								if (CurrLOD == 0){
									PeopLink[Walker].GetComponent<Animator>().Play("Wlk " + Random.Range(1, 3).ToString(), 0, Random.value);
								}
								break;
							}
						}
					}
				}

				for (int i = 0; i < CountP / 2; i++) {
					if (PeopLink[i] != null) {
						if (WalkTarg[i] != -1) {
							// Walkers move along the anchor's forward at 0.435 units per second
							// while the rotation update turns them toward the target.
							MyPeops[i].position += MyPeops[i].forward * 0.435f * Time.deltaTime;
							PeopLink[i].transform.position = MyPeops[i].position;
							float FindAngleTarg = H.GetAngle2D(MyPeops[i].position.x, MyPeops[i].position.z, MyPeops[WalkTarg[i]].position.x, MyPeops[WalkTarg[i]].position.z) * Mathf.Rad2Deg;
							RotTrag[i] = FindAngleTarg + 180;
							// Arrival is within about 0.37 units; the target slot is turned to the
							// found angle without the 180 offset. At full detail the walker then
							// plays a talk clip if the target is shown, or an idle clip if not.
							if ((MyPeops[i].position - MyPeops[WalkTarg[i]].position).sqrMagnitude < 0.14f)
							{
								RotTrag[WalkTarg[i]] = FindAngleTarg;
								if (CurrLOD == 0){
									if (PeopLink[WalkTarg[i]] != null)
									{
										PeopLink[i].GetComponent<Animator>().Play("Tlk " + Random.Range(1, 4).ToString(), 0, Random.value);
									}
									else
									{
										PeopLink[i].GetComponent<Animator>().Play("Idl " + Random.Range(1, 6).ToString(), 0, Random.value);
									}
								}
								WalkTarg[i] = -1;
							}
						}
					}
				}

				//Rotation Update
				for (int i = 0; i < CountP; i++){
					if (PeopLink[i] != null){
						// Anchor and model ease toward RotTrag by a factor of 2 times the frame
						// time.
						PeopLink[i].transform.rotation = MyPeops[i].transform.rotation = Quaternion.Lerp(MyPeops[i].transform.rotation,
							Quaternion.Euler(0, RotTrag[i], 0), 2.0f * Time.deltaTime);
					}
				}
			}else{
				if (NeedKeepCoord){
					for (int i = 0; i < CountP; i++) {
						if (PeopLink[i] != null) {
							PeopLink[i].transform.position = MyPeops[i].transform.position;
							PeopLink[i].transform.rotation = MyPeops[i].transform.rotation;
						}
					}
				}
			}



		}

		// Runs even while hidden, which is how a hidden crowd can come back.
		skip++;
		if (skip >= 5){
			skip = 0;
			InvokeLodMechanic();
		}

	}

}
