/*
 * Runs one cargo drone through a cycle of searching for a delivery job, flying to a pickup
 * building, and flying to a drop-off building or back home. Update advances a state machine in
 * State: 0 searches the TERRA request lists, 1 hovers over the source until cargo is loaded, and 2
 * hovers over the target until cargo is unloaded. Jobs reserve stock through the TovVIRT counters
 * when accepted and move real Tov stock only after a landed wait of ActTime. Movement is computed
 * on VirtualCoord and then smoothed into SmoothCoord, which, with a small wobble, becomes the
 * transform position.
 */
using UnityEngine;

public class TECH_DOWN : MonoBehaviour
{
    private float MyWorkHeight = 20f;
    private int searchesFail = 0;
    /// <summary>
    /// Index of the good being carried, or -1 when the drone has no job or is flying home; used to
    /// index Tov, TovVIRT and TovVis.
    /// </summary>
    public int Tov_GetPut = -1;
    /// <summary>
    /// Units reserved for the current job. It is added to the target's TovVIRT and removed from the
    /// source's TovVIRT when the job is accepted.
    /// </summary>
    private int CurrCapacity;
    /// <summary>
    /// Spawn position, captured in Awake; the drone flies back here when it goes home.
    /// </summary>
    private Vector3 StartCoord;
    /// <summary>
    /// Point the drone is currently steering toward; each active state rewrites it every frame.
    /// </summary>
    private Vector3 FlightCoord;
    private Vector3 DeltaToCoord;
    /// <summary>
    /// Drop-off point chosen when a job is accepted, or StartCoord when going home.
    /// </summary>
    private Vector3 NextPos = Vector3.zero;

    /// <summary>
    /// Seconds the drone must sit landed at a stop before loading or unloading completes.
    /// </summary>
    private float ActTime = 7f;
    private float ActTimer;
    /// <summary>
    /// 0 = searching for a job, 1 = flying to or waiting at the source, 2 = flying to or waiting at
    /// the target or home.
    /// </summary>
    public int State;
    public BLD DockStation;

    private Vector3 OffsetStabilize;
    private float Sin1;
    private float Sin2;
    public MeshRenderer MyColor;
    public Material MyMaterial;

    public Color Down;
    public Color Up;

    /// <summary>
    /// Set when one unit of good 4 has been taken from the dock. Searching requires it, and it
    /// stays set across jobs until the drone goes home.
    /// </summary>
    private bool Filled;
    private AudioSource MyEngineSound;
    private float EngineSpeed;
    public GameObject[] TovVis;
    [HideInInspector] public BLD Fly_Get;
    [HideInInspector] public BLD Fly_Put;
    private float TargRot;
    private float TargRot1;
    private float TargRot2;
    private Vector3 BuildsDelta;
    private float Rot;
    private float speed;
    /// <summary>
    /// Unsmoothed simulated position. Movement logic works on this, and SmoothCoord trails it for
    /// display.
    /// </summary>
    private Vector3 VirtualCoord;
    private Vector3 SmoothCoord;
    /// <summary>
    /// Countdown to the next job search. After each search it is re-rolled between 0.3 and 1
    /// second.
    /// </summary>
    private float SrchReq = 0.1f;

    /// <summary>
    /// Reverses the job's stock reservation when a drone with a job is destroyed. After pickup,
    /// Fly_Get is already null, so only the target's reservation is removed.
    /// </summary>
    private void OnDestroy()
    {
        if (Tov_GetPut != -1)
        {
            if (State == 1)
            {
                if (Fly_Put != null)
                {
                    Fly_Put.TovVIRT[Tov_GetPut] -= CurrCapacity;
                }

                if (Fly_Get != null)
                {
                    Fly_Get.TovVIRT[Tov_GetPut] += CurrCapacity;
                }
            }
            if (State == 2)
            {
                if (Fly_Put != null)
                {
                    Fly_Put.TovVIRT[Tov_GetPut] -= CurrCapacity;
                }

                if (Fly_Get != null)
                {
                    Fly_Get.TovVIRT[Tov_GetPut] += CurrCapacity;
                }
            }
        }
    }

    private void Awake()
    {
        // Per-drone cruise altitude between 18 and 26, so that drones on the same route fly at
        // different heights.
        this.MyWorkHeight = Random.Range(18f, 26f);
        this.StartCoord = base.transform.position;
        if (base.GetComponent<AudioSource>() != null)
        {
            // Starts the engine clip at a random point within its first 80% so that many drones do
            // not play in unison.
            base.GetComponent<AudioSource>().time = Random.Range(0f, base.GetComponent<AudioSource>().clip.length * 0.8f);
            this.MyEngineSound = base.GetComponent<AudioSource>();
        }

        // Hides every cargo model; State 1 shows one at pickup and State 2 hides it at drop-off.
        for (int i = 0; i < this.TovVis.Length; i++)
        {
            if (this.TovVis[i] != null)
            {
                this.TovVis[i].SetActive(false);
            }
        }
    }

    private void Start()
    {
        this.FlightCoord = this.SmoothCoord = this.VirtualCoord = base.transform.position;
        this.Rot = base.transform.rotation.eulerAngles.y * Mathf.Deg2Rad;
        // Reading Renderer.material gives this renderer its own material instance, so the tint set
        // in Update affects only this drone.
        this.MyMaterial = this.MyColor.material;
        this.TargRot = this.TargRot1 = this.TargRot2 = this.Rot;
        // Random starting phases for the hover wobble, so that neighbouring drones do not bob in
        // sync.
        this.Sin1 = Random.Range(0f, H.PI2);
        this.Sin2 = Random.Range(0f, H.PI2);
    }

    private void Update()
    {
        // The two phases advance at different rates (1 and 0.7 per second), so the wobble pattern
        // does not simply repeat along one line.
        this.Sin1 += Time.deltaTime;
        this.Sin2 += Time.deltaTime * 0.7f;
        if (this.Sin1 > H.PI2)
        {
            this.Sin1 -= H.PI2;
        }

        if (this.Sin2 > H.PI2)
        {
            this.Sin2 -= H.PI2;
        }

        this.OffsetStabilize = new Vector3(H.RADcos(this.Sin1), H.RADsin(this.Sin2), H.RADsin(this.Sin1 + 0.4f));
        if (this.Tov_GetPut == 29)
        {
            // Depth tint for good 29. At y = -65, fadeUp is 55/110 = 0.5 and fadeDown is 15/110 ≈
            // 0.14. At y ≥ -10 the color is pure Up.
            float fadeUp = Mathf.Clamp01(-(this.SmoothCoord.y + 10f) / 110f);
            float fadeDown = Mathf.Clamp01(-(this.SmoothCoord.y + 50f) / 110f);
            this.MyMaterial.SetColor("_TintColor", this.Up * (1f - fadeUp) + this.Down * fadeDown);
        }

        if (this.State == 0)
        {
            this.SrchReq -= Time.deltaTime;
            if (this.SrchReq <= 0f)
            {
                this.SrchReq = Random.Range(0.3f, 1f);
                // Before hour 7 the drone abandons searching and heads home with no cargo. It also
                // clears Filled, so the next day starts by taking another unit of good 4.
                if (USER_UI.HourOut < 7)
                {
                    this.State = 2;
                    this.Filled = false;
                    this.Fly_Put = this.DockStation;
                    this.Tov_GetPut = -1;
                    this.NextPos = this.StartCoord;
                    this.TargRot2 = H.GetAngle2D(this.VirtualCoord.x, this.VirtualCoord.z, this.NextPos.x, this.NextPos.z);
                }
                else
                {
                    // Consumes one unit of good 4 from the dock, both real and reserved, as the
                    // precondition for taking jobs.
                    if (USER_UI.HourOut >= 7 && !this.Filled && this.DockStation.Tov[4] > 0)
                    {
                        this.DockStation.Tov[4]--;
                        this.DockStation.TovVIRT[4]--;
                        this.Filled = true;
                        this.DockStation.RefreshStorageVis();
                    }

                    if (this.Filled)
                    {
                        TERRA myTerra = this.DockStation.MyTerra;
                        // DRN_Req, DRN_From and DRN_Tov are read as parallel arrays: target
                        // building, source building and good index for the same entry i.
                        for (int i = 0; i < myTerra.DRN_Req.Length; i++)
                        {
                            // Skips sleeping requests and the excluded BuildIDs unless that
                            // building is under construction. One of the pair must be a down
                            // building, and a 40% roll per entry spreads drones across different
                            // jobs.
                            if (!myTerra.DRN_Req[i].Sleep && (myTerra.DRN_Req[i].BuildIt != -1 || (myTerra.DRN_Req[i].BuildID != 24 && myTerra.DRN_Req[i].BuildID != 40 && myTerra.DRN_Req[i].BuildID != 153)) && (myTerra.DRN_Req[i].ImDownBuilding || myTerra.DRN_From[i].ImDownBuilding) && Random.value > 0.6f)
                            {
                                int tov = myTerra.DRN_Tov[i];
                                // reqBuild applies to a construction site that still needs more
                                // than is already reserved. reqFill applies to a finished building
                                // that has room below TovMax.
                                bool reqBuild = myTerra.DRN_Req[i].BuildIt != -1 && myTerra.DRN_Req[i].Tov_REQ[tov] != 0 && myTerra.DRN_Req[i].Tov_REQ[tov] - myTerra.DRN_Req[i].TovVIRT[tov] > 0;
                                bool reqFill = !reqBuild && myTerra.DRN_Req[i].BuildIt == -1 && myTerra.DRN_Req[i].Tov_REQ[tov] != 0 && myTerra.DRN_Req[i].TovMax[tov] - myTerra.DRN_Req[i].TovVIRT[tov] > 0;
                                int maxLoad = 1;
                                // Goods 4 and 10 travel five at a time; every other good travels
                                // one at a time.
                                if (tov == 4 || tov == 10)
                                {
                                    maxLoad = 5;
                                }

                                this.CurrCapacity = myTerra.DRN_Req[i].Tov_REQ[tov] - myTerra.DRN_Req[i].TovVIRT[tov];
                                if (reqFill)
                                {
                                    this.CurrCapacity = myTerra.DRN_Req[i].TovMax[tov] - myTerra.DRN_Req[i].TovVIRT[tov];
                                }

                                if (this.CurrCapacity > maxLoad)
                                {
                                    this.CurrCapacity = maxLoad;
                                }

                                // Finished buildings accept only full loads. For good 4 with
                                // TovMax 20 and TovVIRT 17, room is 3 < 5, so capacity becomes 0
                                // and the entry is skipped. A construction site needing 2 gets 2.
                                if (myTerra.DRN_Req[i].BuildIt == -1 && this.CurrCapacity < maxLoad)
                                {
                                    this.CurrCapacity = 0;
                                }

                                // The source must hold the amount both in real and unreserved
                                // stock, and must not itself be requesting that good.
                                if (this.CurrCapacity > 0 && (reqBuild || reqFill) && myTerra.DRN_From[i].Tov[tov] >= this.CurrCapacity && myTerra.DRN_From[i].TovVIRT[tov] >= this.CurrCapacity && myTerra.DRN_From[i].Tov_REQ[tov] == 0)
                                {
                                    this.State = 1;
                                    this.Tov_GetPut = tov;
                                    this.Fly_Get = myTerra.DRN_From[i];
                                    this.Fly_Put = myTerra.DRN_Req[i];
                                    // Default drop point is the target's parking place. For parts
                                    // 20–28, the target's current TovVIRT, read before this job is
                                    // added, selects the next free detail slot, if the array has
                                    // one.
                                    this.NextPos = this.Fly_Put.ParkingPlace.position;
                                    if (this.Tov_GetPut == 20 && this.Fly_Put.TovVIRT[20] < this.Fly_Put.V_DET_1.Length)
                                    {
                                        this.NextPos = this.Fly_Put.V_DET_1[this.Fly_Put.TovVIRT[20]].transform.position;
                                    }

                                    if (this.Tov_GetPut == 21 && this.Fly_Put.TovVIRT[21] < this.Fly_Put.V_DET_2.Length)
                                    {
                                        this.NextPos = this.Fly_Put.V_DET_2[this.Fly_Put.TovVIRT[21]].transform.position;
                                    }

                                    if (this.Tov_GetPut == 22 && this.Fly_Put.TovVIRT[22] < this.Fly_Put.V_DET_3.Length)
                                    {
                                        this.NextPos = this.Fly_Put.V_DET_3[this.Fly_Put.TovVIRT[22]].transform.position;
                                    }

                                    if (this.Tov_GetPut == 23 && this.Fly_Put.TovVIRT[23] < this.Fly_Put.V_DET_4.Length)
                                    {
                                        this.NextPos = this.Fly_Put.V_DET_4[this.Fly_Put.TovVIRT[23]].transform.position;
                                    }

                                    if (this.Tov_GetPut == 24 && this.Fly_Put.TovVIRT[24] < this.Fly_Put.V_DET_5.Length)
                                    {
                                        this.NextPos = this.Fly_Put.V_DET_5[this.Fly_Put.TovVIRT[24]].transform.position;
                                    }

                                    if (this.Tov_GetPut == 25 && this.Fly_Put.TovVIRT[25] < this.Fly_Put.V_DET_6.Length)
                                    {
                                        this.NextPos = this.Fly_Put.V_DET_6[this.Fly_Put.TovVIRT[25]].transform.position;
                                    }

                                    if (this.Tov_GetPut == 26 && this.Fly_Put.TovVIRT[26] < this.Fly_Put.V_DET_7.Length)
                                    {
                                        this.NextPos = this.Fly_Put.V_DET_7[this.Fly_Put.TovVIRT[26]].transform.position;
                                    }

                                    if (this.Tov_GetPut == 27 && this.Fly_Put.TovVIRT[27] < this.Fly_Put.V_DET_8.Length)
                                    {
                                        this.NextPos = this.Fly_Put.V_DET_8[this.Fly_Put.TovVIRT[27]].transform.position;
                                    }

                                    if (this.Tov_GetPut == 28 && this.Fly_Put.TovVIRT[28] < this.Fly_Put.V_DET_9.Length)
                                    {
                                        this.NextPos = this.Fly_Put.V_DET_9[this.Fly_Put.TovVIRT[28]].transform.position;
                                    }

                                    if (this.Tov_GetPut == 29)
                                    {
                                        this.NextPos = this.Fly_Put.V_ACCUM[0].transform.position;
                                    }

                                    // These goods are dropped at the parking place, replacing any
                                    // slot position chosen above.
                                    if (this.Tov_GetPut == 4 || this.Tov_GetPut == 10 || this.Tov_GetPut == 18 || this.Tov_GetPut == 29)
                                    {
                                        this.NextPos = this.Fly_Put.ParkingPlace.transform.position;
                                    }

                                    // The drone hovers 6 units above the drop point.
                                    this.NextPos += Vector3.up * 6f;
                                    // TargRot1 is the heading for the leg to the source. TargRot2
                                    // is the heading from the pickup point, 4 up plus 1.5 along
                                    // the detail's local up, to the drop point.
                                    if (this.Fly_Get.V_DET_1.Length != 0)
                                    {
                                        Vector3 pickupPoint = this.Fly_Get.V_DET_1[0].transform.position + Vector3.up * 4f + this.Fly_Get.V_DET_1[0].transform.up * 1.5f;
                                        this.TargRot1 = H.GetAngle2D(this.VirtualCoord.x, this.VirtualCoord.z, this.Fly_Get.ParkingPlace.position.x, this.Fly_Get.ParkingPlace.position.z);
                                        this.TargRot2 = H.GetAngle2D(pickupPoint.x, pickupPoint.z, this.NextPos.x, this.NextPos.z);
                                    }
                                    else if (this.Fly_Get.V_ACCUM.Length != 0)
                                    {
                                        Vector3 pickupPoint = this.Fly_Get.V_ACCUM[0].transform.position + Vector3.up * 4f + this.Fly_Get.V_ACCUM[0].transform.up * 1.5f;
                                        this.TargRot1 = H.GetAngle2D(this.VirtualCoord.x, this.VirtualCoord.z, this.Fly_Get.ParkingPlace.position.x, this.Fly_Get.ParkingPlace.position.z);
                                        this.TargRot2 = H.GetAngle2D(pickupPoint.x, pickupPoint.z, this.NextPos.x, this.NextPos.z);
                                    }

                                    if (this.Tov_GetPut == 4 || this.Tov_GetPut == 10 || this.Tov_GetPut == 18)
                                    {
                                        this.TargRot1 = H.GetAngle2D(this.VirtualCoord.x, this.VirtualCoord.z, this.Fly_Get.ParkingPlace.position.x, this.Fly_Get.ParkingPlace.position.z);
                                        this.TargRot2 = H.GetAngle2D(this.Fly_Get.ParkingPlace.transform.position.x, this.Fly_Get.ParkingPlace.transform.position.z, this.NextPos.x, this.NextPos.z);
                                    }

                                    // Reserves the load on both buildings so that other drones'
                                    // searches see it as taken; OnDestroy and the failure branches
                                    // rely on this.
                                    this.Fly_Get.TovVIRT[tov] -= this.CurrCapacity;
                                    this.Fly_Put.TovVIRT[tov] += this.CurrCapacity;
                                    break;
                                }
                            }

                            if (this.State == 1)
                            {
                                break;
                            }
                        }
                    }
                }

                if (this.State == 0)
                {
                    // Counts search ticks that found nothing. After 11 in a row, roughly 3 to 11
                    // seconds, the drone returns home.
                    this.searchesFail++;
                    if (this.searchesFail > 10)
                    {
                        this.searchesFail = 0;
                        this.State = 2;
                        this.Fly_Put = this.DockStation;
                        this.Tov_GetPut = -1;
                        this.NextPos = this.StartCoord;
                        this.TargRot2 = H.GetAngle2D(this.VirtualCoord.x, this.VirtualCoord.z, this.NextPos.x, this.NextPos.z);
                    }
                }
            }
        }
        else if (this.State == 1)
        {
            // The source was destroyed mid-job: this drops the target's reservation and resumes
            // searching.
            if (this.Fly_Get == null)
            {
                this.Fly_Put.TovVIRT[this.Tov_GetPut] -= this.CurrCapacity;
                this.Fly_Put = null;
                this.State = 0;
                this.TovVis[this.Tov_GetPut].SetActive(false);
                Debug.Log("FAIL ANTIBUG_1");
            }
            else
            {
                if (this.Fly_Get.V_DET_1.Length != 0)
                {
                    // Uses the same pickup point that TargRot2 was computed from.
                    this.FlightCoord = this.Fly_Get.V_DET_1[0].transform.position + Vector3.up * 4f + this.Fly_Get.V_DET_1[0].transform.up * 1.5f;
                }
                else
                {
                    this.FlightCoord = this.Fly_Get.ParkingPlace.transform.position;
                }

                // ActTimer grows only while landed, so loading completes 7 seconds after
                // touchdown. Only then is real stock removed and the cargo model shown.
                if (this.ActTimer > this.ActTime)
                {
                    this.ActTimer = 0f;
                    this.Fly_Get.Tov[this.Tov_GetPut] -= this.CurrCapacity;
                    this.Fly_Get.RefreshStorageVis();
                    this.TovVis[this.Tov_GetPut].SetActive(true);
                    this.Fly_Get = null;
                    this.State = 2;
                }
            }
        }
        else if (this.State == 2)
        {
            // The target was destroyed mid-job: the drone hides the cargo and returns to
            // searching.
            if (this.Fly_Put == null)
            {
                this.Fly_Put = null;
                this.State = 0;
                if (this.Tov_GetPut != -1)
                {
                    this.TovVis[this.Tov_GetPut].SetActive(false);
                }
                Debug.Log("FAIL ANTIBUG_2");
            }
            else
            {
                this.FlightCoord = this.NextPos;
                if (this.ActTimer > this.ActTime)
                {
                    this.ActTimer = 0f;
                    // A homeward trip has Tov_GetPut -1, so landing at home moves no stock and
                    // only ends the trip.
                    if (this.Tov_GetPut != -1)
                    {
                        this.Fly_Put.Tov[this.Tov_GetPut] += this.CurrCapacity;
                        this.Fly_Put.RefreshStorageVis();
                        this.TovVis[this.Tov_GetPut].SetActive(false);
                    }

                    this.Fly_Put = null;
                    this.State = 0;
                    // A completed trip clears the failure count, so the drone gets a full set of
                    // search attempts again.
                    this.searchesFail = 0;
                }
            }
        }

        this.DeltaToCoord = this.FlightCoord - this.VirtualCoord;
        this.DeltaToCoord.y = 0f;
        // Travel mode runs while horizontal distance squared exceeds 10 × H.UserSlowMo; otherwise
        // the drone lines up and descends.
        if (this.DeltaToCoord.sqrMagnitude > 10f * H.UserSlowMo)
        {
            this.DeltaToCoord = Vector3.Normalize(this.DeltaToCoord);
            this.speed = 11f;
            if (USER_UI.singletone.UnivDone[32])
            {
                this.speed = 12.65f;
            }

            if (USER_UI.singletone.OWERRIDEID == 4)
            {
                // Override 4 slows by up to 25% and override 7 by up to 45%, scaled by OWER_FADE.
                // With fade 1, override 7 gives 11 × 0.55 = 6.05.
                this.speed *= 1f - USER_UI.singletone.OWER_FADE * 0.25f;
            }

            if (USER_UI.singletone.OWERRIDEID == 7)
            {
                this.speed *= 1f - USER_UI.singletone.OWER_FADE * 0.45f;
            }

            float climbHeight = this.MyWorkHeight;
            // When both buildings lie below -40, the cruise level becomes 35 above the source.
            // After pickup it becomes 35 above a deep target.
            if (this.Fly_Get != null && this.Fly_Put != null && this.Fly_Get.transform.position.y < -40f && this.Fly_Put.transform.position.y < -40f)
            {
                climbHeight = this.Fly_Get.transform.position.y + 35f;
            }

            if (this.Fly_Get == null && this.Fly_Put != null && this.Fly_Put.transform.position.y < -40f)
            {
                climbHeight = this.Fly_Put.transform.position.y + 35f;
            }

            // A deep cruise level is dropped in favour of MyWorkHeight while the drone is still
            // above -10.
            if (climbHeight < this.VirtualCoord.y && this.VirtualCoord.y > -10f)
            {
                climbHeight = this.MyWorkHeight;
            }

            // The drone climbs before any horizontal movement. The climb passes MyWorkHeight to
            // H.Fade, and horizontal travel starts only once the current height reaches
            // climbHeight.
            if (this.VirtualCoord.y < climbHeight)
            {
                H.Fade(ref this.VirtualCoord.y, this.MyWorkHeight, 12f);
                if (this.State == 1)
                {
                    this.TargRot = this.TargRot1;
                }

                if (this.State == 2)
                {
                    this.TargRot = this.TargRot2;
                }
            }
            else
            {
                this.VirtualCoord += this.DeltaToCoord * this.speed * Time.deltaTime;
                if (this.State == 1)
                {
                    this.TargRot = this.TargRot1;
                }

                if (this.State == 2)
                {
                    this.TargRot = this.TargRot2;
                }
            }
        }
        else
        {
            // Once close, the drone snaps to the stop's x and z and descends, facing the
            // building's parking orientation.
            this.VirtualCoord.x = this.FlightCoord.x;
            this.VirtualCoord.z = this.FlightCoord.z;
            if (this.VirtualCoord.y > this.FlightCoord.y)
            {
                H.Fade(ref this.VirtualCoord.y, this.FlightCoord.y, 12f);
                if (this.State == 1)
                {
                    this.TargRot = this.Fly_Get.ParkingPlace.rotation.eulerAngles.y * Mathf.Deg2Rad;
                }

                if (this.State == 2)
                {
                    this.TargRot = this.Fly_Put.ParkingPlace.rotation.eulerAngles.y * Mathf.Deg2Rad;
                }
            }
            else if (this.State == 1 || this.State == 2)
            {
                // Time counts only after touchdown, at or below FlightCoord.y, and only in States
                // 1 and 2.
                this.ActTimer += Time.deltaTime;
            }
        }

        H.AngularFlow_RAD(ref this.Rot, this.TargRot, 9, 10);
        // Pitch in degrees equals the gap between the simulated height and the displayed height,
        // so the drone tilts while climbing or descending.
        base.transform.rotation = Quaternion.Euler((this.VirtualCoord.y - base.transform.position.y) * 1f, this.Rot * Mathf.Rad2Deg, 0f);
        H.Flow(ref this.SmoothCoord, this.VirtualCoord, 22, 23);
        if (this.MyEngineSound != null)
        {
            // Engine pitch ranges from 0.25 to 0.75 with smoothing lag. A lag of 10 units gives
            // 100 × 0.007 = 0.7, so the pitch is 0.6. The maximum is reached at about 12 units.
            this.EngineSpeed = (this.SmoothCoord - this.VirtualCoord).sqrMagnitude * 0.007f;
            this.MyEngineSound.pitch = 0.25f + Mathf.Clamp01(this.EngineSpeed) * 0.5f;
        }

        // The 0.07 scale keeps the hover wobble small compared with the flight path.
        base.transform.position = this.SmoothCoord + this.OffsetStabilize * 0.07f;
    }
}
