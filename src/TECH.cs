/*
 * Runs one cargo vehicle that finds a request it can serve in its home TERRA, reserves the goods,
 * flies to the source building to pick them up and then flies to the requesting building to
 * unload. Update is a three-state machine. State 0 scans the TERRA's parallel tables DRN_Req,
 * DRN_From and DRN_Tov for a valid pairing, state 1 flies to Fly_Get and loads, and state 2 flies
 * to Fly_Put and unloads. A job is booked at assignment through each building's TovVIRT, while the
 * real Tov counts change only at pickup and drop-off; OnDestroy takes back the booking of a job
 * still under way. Pickups and drop-offs at buildings with BuildID 24 or 40 also move money
 * between TERRAs, update statistics, quotas and campaign counters, and pop up a floating price
 * text. Start adds the vehicle to its TERRA's per-type count and OnDestroy removes it.
 */
using UnityEngine;

/// <summary>
/// Needs SellPlash and BuyPlash assigned in the inspector, each with a TextMesh component, and a
/// TovVis array indexed by goods index. Every Update moves the object horizontally and then sets
/// its y from Height, so nothing else should move this transform.
/// </summary>
public class TECH : MonoBehaviour
{
    //Общий показатель загрузки грузовика
    // 0 - Не используется
    // 1 - Дрон
    // 2 - Аграрник
    // 5 - Большой грузовик
    public int Capacity = 1;
    /// <summary>
    /// Amount of goods on the current job. It is overwritten while each candidate is sized during a
    /// search, so the bridge and space checks that compare free room against CurrCapacity see
    /// whatever the previous job or candidate left behind. Its starting value of 1 passes the
    /// CurrCapacity != 0 tests on the first search.
    /// </summary>
    public int CurrCapacity = 1;
    //Какой ресурс сейчас перевозим
    public int Tov_GetPut = -1;
    /// <summary>
    /// Current flying altitude. Update writes it straight into transform.position.y every frame, so
    /// all vertical motion comes from fading this value. Start replaces the 4f with the spawn
    /// height.
    /// </summary>
    private float Height = 4f;
    /// <summary>
    /// Cruise altitude for the current trip. It is recomputed at every job assignment from the two
    /// parking heights plus a random 1 to 6 units.
    /// </summary>
    private float MaxHeight = 4f;
    /// <summary>
    /// Seconds the vehicle must stay exactly at parking height before loading or unloading
    /// completes.
    /// </summary>
    public float ActTime = 0.4f;
    /// <summary>
    /// Top speed before the research and override multipliers. It is also the divisor that turns
    /// the current speed into engine pitch.
    /// </summary>
    public float MaxSpeed = 7f;
    /// <summary>
    /// Arrival radius. Awake squares it so that it can be compared with sqrMagnitude: 4 becomes 16,
    /// which means arrival within 4 horizontal units of the parking place.
    /// </summary>
    public float DstStop = 4f;
    /// <summary>
    /// Countdown to the next scan while idle. After each scan it is reset to a random 0.3 to 1
    /// seconds, so vehicles do not all scan in the same frame.
    /// </summary>
    private float SrchReq = 0.1f;

    /// <summary>
    /// Floating "+price" text shown after a sale. Awake unparents it, so it does not follow the
    /// vehicle or die with it, and OnDestroy removes it explicitly.
    /// </summary>
    [SerializeField]
    private GameObject SellPlash;
    /// <summary>
    /// Floating "-price" text shown after a purchase. It is handled the same way as SellPlash.
    /// </summary>
    [SerializeField]
    private GameObject BuyPlash;
    /// <summary>
    /// Static and shared by every TECH instance. It counts vehicles with an AudioSource so that
    /// only some of them keep their engine sound; Awake shows the cycle.
    /// </summary>
    private static int SounDeleter = -1;
    /// <summary>
    /// True only when this instance kept its AudioSource. It guards the pitch update at the end of
    /// Update.
    /// </summary>
    private bool WithSound = false;
    private AudioSource MyEngineSound = null;

    /// <summary>
    /// Agrarian vehicle flag. It limits pairings to requesters and sources whose Agrar flag is set,
    /// and it changes which cargo meshes Awake hides.
    /// </summary>
    public bool Agrar;
    /// <summary>
    /// Home TERRA. Its request tables are scanned, its money pays for bridge purchases and its
    /// statistics record trades. Start finds one if none is assigned.
    /// </summary>
    public TERRA MyTerra;
    /// <summary>
    /// Cargo meshes indexed by goods index. The entry for Tov_GetPut is shown from pickup until
    /// drop-off, and a goods index with a null entry is never assigned as a job.
    /// </summary>
    public GameObject[] TovVis;
    /// <summary>
    /// Source of the current job. It is set at assignment and cleared right after pickup, so it is
    /// non-null only in state 1.
    /// </summary>
    public BLD Fly_Get;
    /// <summary>
    /// Destination of the current job. It is set at assignment and cleared after unloading. The
    /// state 1 and 2 checks treat a destroyed building as null.
    /// </summary>
    public BLD Fly_Put;

    private void Awake()
    {
        // Unparent both price texts so they stay where they pop up while the vehicle flies on.
        SellPlash.transform.parent = null;
        BuyPlash.transform.parent = null;

        // Square the stop distance once so arrival checks can use sqrMagnitude without a square
        // root.
        DstStop *= DstStop;

        if (GetComponent<AudioSource>() != null)
        {
            // The start offset is randomized before the keep-or-destroy decision, somewhere in the
            // first 80% of the clip, so the instances that keep their sound do not play in step.
            GetComponent<AudioSource>().time = Random.Range(0f, GetComponent<AudioSource>().clip.length * 0.8f);
            // SounDeleter starts at -1 and wraps from 3 to 0. The first two vehicles keep their
            // sound (-1, 0), the next two lose it (1, 2), then after the reset one in every three
            // keeps it (0 keeps, 1 and 2 destroy).
            if (SounDeleter >= 1)
            {
                Destroy(GetComponent<AudioSource>());
            }
            else
            {
                MyEngineSound = GetComponent<AudioSource>();
                WithSound = true;
            }
            // Incremented whether or not the source was kept, so the cycle advances once per
            // vehicle that has an AudioSource. Vehicles without one do not affect it.
            SounDeleter++;
            if (SounDeleter == 3)
            {
                SounDeleter = 0;
            }

        }


        // Agrarian vehicles hide only indices 1 to 3 and 11 to 14 and leave the other meshes as
        // the prefab set them; this branch needs TovVis to have at least 15 entries. Every other
        // vehicle hides all of its cargo meshes.
        if (Agrar == true)
        {
            TovVis[1].SetActive(false);
            TovVis[2].SetActive(false);
            TovVis[3].SetActive(false);

            TovVis[11].SetActive(false);
            TovVis[12].SetActive(false);
            TovVis[13].SetActive(false);
            TovVis[14].SetActive(false);
        }
        else
        {
            for (int i = 0; i < TovVis.Length; i++)
            {
                TovVis[i].SetActive(false);
            }
        }

    }
    private void Start()
    {
        // Use the spawn height as the starting altitude so the first Update does not snap the
        // vehicle to the field's 4f.
        Height = transform.position.y;

        // Rot holds yaw in radians because H.AngularFlow_RAD steers in radians. It is converted
        // back to degrees when the rotation is rebuilt each frame.
        Rot = transform.rotation.eulerAngles.y * Mathf.Deg2Rad;
        // In simulation mode the home is fixed to AllTERRA[12]. Otherwise the nearest TERRA whose
        // NewCliff object is active is chosen by squared distance. Because MinDst starts at
        // 100000, a TERRA farther than about 316 units (the square root of 100000) is never
        // chosen.
        if (MyTerra == null)
        {
            if (USER_UI.SIMULATION)
            {
                MyTerra = USER_UI.singletone.AllTERRA[12];
            }
            else
            {
                float MinDst = 100000;
                foreach (TERRA Trr in USER_UI.singletone.AllTERRA)
                {
                    if (USER_UI.singletone.NewCliff[Trr.ID].activeSelf == true)
                    {
                        float tempCheckDist = (transform.position - Trr.transform.position).sqrMagnitude;
                        if (MinDst > tempCheckDist)
                        {
                            //new nearest TERRA;
                            MinDst = tempCheckDist;
                            MyTerra = Trr;
                        }
                    }
                }
            }
        }
        // On the TERRA with ID 11, the vehicle, all of its children and both price texts go to
        // layer 20. The texts need their own assignment because Awake already unparented them.
        if (MyTerra.ID == 11)
        {
           

            gameObject.layer = 20;
            USER_UI.singletone.SetChildsLayer(transform, 20);
            if (SellPlash != null)
            {
                SellPlash.layer = 20;
            }
            if (BuyPlash != null)
            {
                BuyPlash.layer = 20;
            }
        }        

        // Count this vehicle in its TERRA's per-type total. Only Capacity 1, 2 and 5 are counted,
        // and OnDestroy decrements the same counter, so other capacities affect neither side.
        if (Capacity == 1)
        {
            MyTerra.DronesCnt++;
        }
        if (Capacity == 2)
        {
            MyTerra.AgrarCnt++;
        }
        if (Capacity == 5)
        {
            MyTerra.BigCargoCnt++;
        }
    }
    private void OnDestroy()
    {
        // The price texts were unparented in Awake, so destroying the vehicle does not remove
        // them; that is done here.
        if(SellPlash != null)
        {
            Destroy(SellPlash);
        }
        if (BuyPlash != null)
        {
            Destroy(BuyPlash);
        }
        // A job still under way holds a booking. Undo it by taking the booked amount off the
        // destination's TovVIRT and giving it back to the source's. In state 2, Fly_Get was
        // already cleared at pickup, so only the destination side is undone there.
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
        // Undo the registration from Start, using the same Capacity branches.
        if (Capacity == 1)
        {
            MyTerra.DronesCnt--;
        }
        if (Capacity == 2)
        {
            MyTerra.AgrarCnt--;
        }
        if(Capacity == 5)
        {
            MyTerra.BigCargoCnt--;
        }
    }

    /// <summary>
    /// Heading in radians, smoothed toward the target bearing every travel frame.
    /// </summary>
    private float Rot = 0f;
    /// <summary>
    /// Time spent parked at the target height. It is reset when it passes ActTime and the load or
    /// unload completes.
    /// </summary>
    private float ActTimer = 0f;
    /// <summary>
    /// Horizontal speed. It is eased by H.Fade toward 0 when idle or arriving, and toward the
    /// cruise speed while travelling.
    /// </summary>
    private float Speed = 0f;
    /// <summary>
    /// Job state: 0 is idle and searching, 1 is flying to Fly_Get, 2 is carrying to Fly_Put.
    /// OnDestroy reads it to decide whether a booking must be undone.
    /// </summary>
    public int State = 0;
    void Update()
    {
        // Keep last frame's speed so the engine pitch is recomputed only when the speed changed.
        float OldSpeed = Speed;

        // While the TERRA has a building reset pending (RequestBldReset nonzero), an idle vehicle
        // neither scans nor brakes; in that case the speed is left as it was for the frame.
        if (State == 0 && MyTerra.RequestBldReset == 0)
        {
            H.Fade(ref Speed, 0f, 9.5f);
            // Scans happen only when the countdown expires, not every frame, because one scan can
            // walk the whole request table.
            SrchReq -= Time.deltaTime;
            if (SrchReq <= 0f)
            {
                SrchReq = Random.Range(0.3f, 1f);

                bool FindSome = false;

                //BEGIN##### Поиск что можно перевезти
                for (int t = 0; t < MyTerra.DRN_Req.Length; t++)
                {                    
                    // Index t pairs DRN_Req[t] (where the goods go), DRN_From[t] (where they come
                    // from) and DRN_Tov[t] (which goods), so all three arrays need at least
                    // DRN_Req.Length entries. A sleeping requester, or either building with
                    // ImDownBuilding set, skips the pair.
                    if(MyTerra.DRN_Req[t].Sleep == false && MyTerra.DRN_Req[t].ImDownBuilding == false && MyTerra.DRN_From[t].ImDownBuilding == false)
                    {
                        // Each eligible pair is considered only about 40% of the time per scan, so
                        // a scan does not always settle on the first valid entry.
                        if (Random.value > 0.6f)
                        {
                            // A normal vehicle accepts any requester while LActive[6] is off. Once
                            // it is on, it accepts only requesters whose AgrarTrue is false. An
                            // agrarian vehicle accepts only requesters whose Agrar flag is set.
                            if((Agrar == false && (!MyTerra.LActive[6] || (MyTerra.LActive[6] && MyTerra.DRN_Req[t].AgrarTrue == false))) || (Agrar == true && MyTerra.DRN_Req[t].Agrar == true))
                            {
                                // The _From/_To pair holds quotas taken from the home TERRA's own
                                // bridge or space sell settings. The pair ending in 2 holds quotas
                                // from the buy settings of the bridge TERRA on the other side.
                                int Gained_From = 0;
                                int Gained_To = 0;

                                int Gained_From2 = 0;
                                int Gained_To2 = 0;

                                int Tov = MyTerra.DRN_Tov[t];
                                // These flags classify the requester. _BUILD_: under construction
                                // (BuildIt not -1) with an outstanding need, meaning Tov_REQ minus
                                // TovVIRT above 0. _PackHard_: finished, BuildID 26 or 42,
                                // outstanding need. _CargoPickFast_: finished, any BuildID except
                                // 42, 26, 24, 40 and 153, a nonzero Tov_REQ and free room (TovMax
                                // minus TovVIRT above 0).
                                bool _BUILD_ = (MyTerra.DRN_Req[t].BuildIt != -1 && MyTerra.DRN_Req[t].Tov_REQ[Tov] != 0 && (MyTerra.DRN_Req[t].Tov_REQ[Tov] - MyTerra.DRN_Req[t].TovVIRT[Tov]) > 0);
                                bool _PackHard_ = (MyTerra.DRN_Req[t].BuildIt == -1 && (MyTerra.DRN_Req[t].BuildID == 26 || MyTerra.DRN_Req[t].BuildID == 42) && MyTerra.DRN_Req[t].Tov_REQ[Tov] != 0 && (MyTerra.DRN_Req[t].Tov_REQ[Tov] - MyTerra.DRN_Req[t].TovVIRT[Tov]) > 0);
                                bool _CargoPickFast_ = (MyTerra.DRN_Req[t].BuildIt == -1 && (MyTerra.DRN_Req[t].BuildID != 42 && MyTerra.DRN_Req[t].BuildID != 26 && MyTerra.DRN_Req[t].BuildID != 24 && MyTerra.DRN_Req[t].BuildID != 40 && MyTerra.DRN_Req[t].BuildID != 153) && MyTerra.DRN_Req[t].Tov_REQ[Tov] != 0 && (MyTerra.DRN_Req[t].TovMax[Tov] - MyTerra.DRN_Req[t].TovVIRT[Tov]) > 0);
                                // A BuildID 40 requester needs BargeCanInteract and an outstanding
                                // need, and AllTERRA[10] must either have money or have
                                // LActive[11] set with goods 0, 1, 2 or 5.
                                bool _Barge_ = (MyTerra.DRN_Req[t].BuildID == 40 && MyTerra.DRN_Req[t].BargeCanInteract == true && MyTerra.DRN_Req[t].Tov_REQ[Tov] != 0 && MyTerra.DRN_Req[t].Tov_REQ[Tov] - MyTerra.DRN_Req[t].TovVIRT[Tov] > 0 && (USER_UI.singletone.AllTERRA[10].ICmoney > 0 || (USER_UI.singletone.AllTERRA[10].LActive[11] == true && ( (Tov == 0 || Tov == 1 || Tov == 2 || Tov == 5)))));
                                // _LinkMe stays true only while all four bridge tables for this
                                // goods hold their unset values: SellMore 77777 and BuyLess,
                                // OnceBuy and OnceSell 0. Any other value turns on the limit-based
                                // quota below.
                                bool _LinkMe = true;

                                // Stock already held in the requesting bridge, plus the stock in
                                // its paired bridge if there is one. It is added to the TERRA
                                // totals when quotas are worked out, and it stays 0 for requesters
                                // other than BuildID 24.
                                int WorkRestrControl_P0 = 0;
                                if (MyTerra.DRN_Req[t].BuildID == 24)
                                {
                                    WorkRestrControl_P0 = MyTerra.DRN_Req[t].Tov[Tov];
                                    if (MyTerra.DRN_Req[t].HaveBridgeThereBOOL == true)
                                    {
                                        WorkRestrControl_P0 += MyTerra.DRN_Req[t].HaveBridgeThere.Tov[Tov];
                                    }
                                    if (MyTerra.DRN_Req[t].BridgeCouple == 1)
                                    {
                                        if (MyTerra.Bridge1_SellMore[Tov] != 77777)
                                        {
                                            _LinkMe = false;
                                        }
                                        if (MyTerra.Bridge1_BuyLess[Tov] != 0)
                                        {
                                            _LinkMe = false;
                                        }
                                        if (MyTerra.Bridge1_OnceBuy[Tov] != 0)
                                        {
                                            _LinkMe = false;
                                        }
                                        if (MyTerra.Bridge1_OnceSell[Tov] != 0)
                                        {
                                            _LinkMe = false;
                                        }

                                        if (!_LinkMe)
                                        {
                                            // The quota is the amount above the SellMore threshold
                                            // plus any one-time sell amount, and each part is
                                            // clamped at 0. Example: SellMore 50,
                                            // TovCntSuperAlllVirt 40 and P0 20 give -(50 - 60) =
                                            // 10; with OnceSell 3 the quota is 13.
                                            Gained_From = -(MyTerra.Bridge1_SellMore[Tov] - (MyTerra.TovCntSuperAlllVirt[Tov] + WorkRestrControl_P0));
                                            Gained_To = MyTerra.Bridge1_OnceSell[Tov];
                                            if (Gained_From < 0)
                                            {
                                                Gained_From = 0;
                                            }
                                            if (Gained_To < 0)
                                            {
                                                Gained_To = 0;
                                            }
                                        }
                                        else if(MyTerra.DRN_Req[t].HaveBridgeThereBOOL == true)
                                        {
                                            // With no limits set on this side, the quota comes
                                            // from the far TERRA instead: its BuyLess minus its
                                            // virtual total and P0, plus its OnceBuy, with each
                                            // part clamped at 0. Example: BuyLess 30, far total 10
                                            // and P0 5 give 15.
                                            Gained_From2 = MyTerra.DRN_Req[t].HaveBridgeThere.MyTerra.Bridge1_BuyLess[Tov] - (MyTerra.DRN_Req[t].HaveBridgeThere.MyTerra.TovCntSuperAlllVirt[Tov] + WorkRestrControl_P0);
                                            Gained_To2 = MyTerra.DRN_Req[t].HaveBridgeThere.MyTerra.Bridge1_OnceBuy[Tov];
                                            if (Gained_From2 < 0)
                                            {
                                                Gained_From2 = 0;
                                            }
                                            if (Gained_To2 < 0)
                                            {
                                                Gained_To2 = 0;
                                            }
                                        }
                                    }
                                    // Same quota computation for the second bridge pair, using the
                                    // Bridge2 tables.
                                    if (MyTerra.DRN_Req[t].BridgeCouple == 2)
                                    {
                                        if (MyTerra.Bridge2_SellMore[Tov] != 77777)
                                        {
                                            _LinkMe = false;
                                        }
                                        if (MyTerra.Bridge2_BuyLess[Tov] != 0)
                                        {
                                            _LinkMe = false;
                                        }
                                        if (MyTerra.Bridge2_OnceBuy[Tov] != 0)
                                        {
                                            _LinkMe = false;
                                        }
                                        if (MyTerra.Bridge2_OnceSell[Tov] != 0)
                                        {
                                            _LinkMe = false;
                                        }

                                        if (!_LinkMe)
                                        {
                                            Gained_From = -(MyTerra.Bridge2_SellMore[Tov] - (MyTerra.TovCntSuperAlllVirt[Tov] + WorkRestrControl_P0));
                                            Gained_To = MyTerra.Bridge2_OnceSell[Tov];
                                            if (Gained_From < 0)
                                            {
                                                Gained_From = 0;
                                            }
                                            if (Gained_To < 0)
                                            {
                                                Gained_To = 0;
                                            }
                                        }
                                        else if(MyTerra.DRN_Req[t].HaveBridgeThereBOOL == true)
                                        {
                                            Gained_From2 = MyTerra.DRN_Req[t].HaveBridgeThere.MyTerra.Bridge2_BuyLess[Tov] - (MyTerra.DRN_Req[t].HaveBridgeThere.MyTerra.TovCntSuperAlllVirt[Tov] + WorkRestrControl_P0);
                                            Gained_To2 = MyTerra.DRN_Req[t].HaveBridgeThere.MyTerra.Bridge2_OnceBuy[Tov];
                                            if (Gained_From2 < 0)
                                            {
                                                Gained_From2 = 0;
                                            }
                                            if (Gained_To2 < 0)
                                            {
                                                Gained_To2 = 0;
                                            }
                                        }
                                    }

                                }

                                // _Bridge_A_: the requester is a side A bridge that is waiting and
                                // not unloading first. It has room for at least CurrCapacity
                                // (which must be nonzero), and the quota chosen by _LinkMe is
                                // positive and still above what is already booked in TovVIRT.
                                bool _Bridge_A_ = (MyTerra.DRN_Req[t].RozgruzFirst == false && MyTerra.DRN_Req[t].BuildID == 24 && MyTerra.DRN_Req[t].Side_A_wait == true && MyTerra.DRN_Req[t].TovMax[Tov] - MyTerra.DRN_Req[t].TovVIRT[Tov] >= CurrCapacity && CurrCapacity != 0 && (!_LinkMe && (Gained_From + Gained_To > 0 && MyTerra.DRN_Req[t].TovVIRT[Tov] < Gained_From + Gained_To)
                                || _LinkMe && (Gained_From2 + Gained_To2 > 0 && MyTerra.DRN_Req[t].TovVIRT[Tov] < Gained_From2 + Gained_To2)));
                                
                                // _BARIAN_B_ is the same test applied to the paired bridge's side
                                // B. When it wins, the goods go to the paired bridge instead of
                                // DRN_Req[t].
                                bool _BARIAN_B_ = (MyTerra.DRN_Req[t].BuildID == 24 && MyTerra.DRN_Req[t].HaveBridgeThereBOOL == true && MyTerra.DRN_Req[t].HaveBridgeThere.Side_B_wait == true && MyTerra.DRN_Req[t].HaveBridgeThere.RozgruzFirst == false && MyTerra.DRN_Req[t].HaveBridgeThere.TovMax[Tov] - MyTerra.DRN_Req[t].HaveBridgeThere.TovVIRT[Tov] >= CurrCapacity && CurrCapacity != 0 && (!_LinkMe && (Gained_From + Gained_To > 0 && MyTerra.DRN_Req[t].HaveBridgeThere.TovVIRT[Tov] < Gained_From + Gained_To)
                                || _LinkMe && (Gained_From2 + Gained_To2 > 0 && MyTerra.DRN_Req[t].HaveBridgeThere.TovVIRT[Tov] < Gained_From2 + Gained_To2)));

                                if (MyTerra.DRN_Req[t].BuildID == 153)
                                {
                                    // A BuildID 153 requester gets its quota from the Space sell
                                    // tables, counting the requester's own stock in place of
                                    // bridge stock. As in the bridge case, each part is clamped at
                                    // 0.
                                    Gained_From = -(MyTerra.Space_SellMore[Tov] - (MyTerra.TovCntSuperAlllVirt[Tov] + MyTerra.DRN_Req[t].Tov[Tov]));
                                    Gained_To = MyTerra.Space_OnceSell[Tov];
                                    if (Gained_From < 0)
                                    {
                                        Gained_From = 0;
                                    }
                                    if (Gained_To < 0)
                                    {
                                        Gained_To = 0;
                                    }
                                }
                                // _Space_ needs BargeCanInteract, room for the current
                                // CurrCapacity (which must be nonzero) and a positive Space quota.
                                bool _Space_ = (MyTerra.DRN_Req[t].BargeCanInteract && MyTerra.DRN_Req[t].BuildID == 153 && MyTerra.DRN_Req[t].TovMax[Tov] - MyTerra.DRN_Req[t].TovVIRT[Tov] >= CurrCapacity && CurrCapacity != 0 && Gained_From + Gained_To > 0);

                                // Goods 4 at a BuildID 153 requester is handled like an ordinary
                                // fill-up as long as its booked amount is below the requester
                                // TERRA's Stats_RESERVED1[29]. The load is then sized by free
                                // room, not by the Space quota.
                                if(MyTerra.DRN_Req[t].TovMax[Tov] - MyTerra.DRN_Req[t].TovVIRT[Tov] >= CurrCapacity && MyTerra.DRN_Req[t].BargeCanInteract && CurrCapacity != 0 && MyTerra.DRN_Req[t].BuildID == 153 && Tov == 4 && (MyTerra.DRN_Req[t].TovVIRT[Tov] < MyTerra.DRN_Req[t].MyTerra.Stats_RESERVED1[29]))
                                {
                                    _Space_ = false;
                                    _CargoPickFast_ = true;
                                }


                                // If both sides of a bridge qualify, side A wins.
                                if (_Bridge_A_ && _BARIAN_B_)
                                {
                                    _BARIAN_B_ = false;
                                }

                                // A building under construction takes priority over every other
                                // way of classifying the requester.
                                if (_BUILD_)
                                {
                                    _Bridge_A_ = false;
                                    _Space_ = false;
                                    _BARIAN_B_ = false;
                                    _CargoPickFast_ = false;
                                    _PackHard_ = false;
                                    _Barge_ = false;
                                }

                                if (_BUILD_ || _Bridge_A_ || _Space_ || _BARIAN_B_ || _CargoPickFast_ || _PackHard_ || _Barge_)
                                {
                                    //Может, от куда то отправим

                                    CurrCapacity = MyTerra.DRN_Req[t].Tov_REQ[Tov] - MyTerra.DRN_Req[t].TovVIRT[Tov];

                                    // Ordinary fill-ups take as much as fits (TovMax minus
                                    // TovVIRT), not just the outstanding requirement that the line
                                    // above set.
                                    if (_CargoPickFast_)
                                    {
                                        CurrCapacity = MyTerra.DRN_Req[t].TovMax[Tov] - MyTerra.DRN_Req[t].TovVIRT[Tov];
                                    }

                                    // Bridges with limits use this TERRA's sell quota; bridges
                                    // without limits use the far side's buy quota.
                                    if (_LinkMe == false)
                                    {

                                        if (_Bridge_A_)
                                        {
                                            CurrCapacity = Gained_From + Gained_To;
                                        }
                                        if (_BARIAN_B_)
                                        {
                                            CurrCapacity = Gained_From + Gained_To;
                                        }
                                    }
                                    else
                                    {

                                        if (_Bridge_A_)
                                        {
                                            CurrCapacity = Gained_From2 + Gained_To2;
                                        }
                                        if (_BARIAN_B_)
                                        {
                                            CurrCapacity = Gained_From2 + Gained_To2;
                                        }
                                    }
                                    if (_Space_)
                                    {
                                        CurrCapacity = Gained_From + Gained_To;
                                    }
                                    //Защита от ненормального груза

                                    int Work_C = Capacity;
                                    // Clamp the load to what the vehicle can carry. Capacity 1
                                    // allows up to 2 units and needs at least 1 at the source, and
                                    // Capacity 5 allows up to 5 and needs 4. Any other capacity
                                    // allows and needs Capacity itself, for example 2 for an
                                    // agrarian vehicle.
                                    if (Capacity == 1)
                                    {
                                        Work_C = 1;

                                        if (CurrCapacity > 2)
                                        {
                                            CurrCapacity = 2;
                                        }
                                    }
                                    else
                                    {
                                        if (Capacity == 5)
                                        {
                                            Work_C = 4;

                                            if (CurrCapacity > Capacity)
                                            {
                                                CurrCapacity = Capacity;
                                            }

                                            // A big cargo vehicle skips finished buildings when
                                            // the load would be under 4. Example: a need of 3
                                            // becomes 0 and the pair is dropped, while a need of 7
                                            // is clamped to 5. Construction sites still accept
                                            // partial loads.
                                            if (MyTerra.DRN_Req[t].BuildIt == -1)
                                            {
                                                if (CurrCapacity < Work_C)
                                                {
                                                    CurrCapacity = 0;
                                                }
                                            }

                                        }
                                        else
                                        {
                                            if (CurrCapacity > Capacity)
                                            {
                                                CurrCapacity = Capacity;
                                            }
                                        }                                       
                                    }




                                    // A load that is not positive rejects this candidate, and the
                                    // loop moves on to the next t.
                                    if (CurrCapacity > 0)
                                    {
                                        //Могут ли отправить ресурс?

                                        if (MyTerra.DRN_From[t].BuildIt == -1)
                                        {
                                           

                                            // The source must be finished and must pass the same
                                            // agrarian filter that was applied to the requester.
                                            if ((Agrar == false && (!MyTerra.LActive[6] || (MyTerra.LActive[6] && MyTerra.DRN_From[t].AgrarTrue == false))) || (Agrar == true && MyTerra.DRN_From[t].Agrar == true))
                                            {
                                                // _BARIAN_MINE_: a BuildID 40 source offering the
                                                // goods (Tov_REQ below 0) with at least Work_C both
                                                // in real and in booked stock, BargeCanInteract set,
                                                // and a source TERRA that can pay TovPrice times
                                                // CurrCapacity, because the price is charged to that
                                                // TERRA at pickup.
                                                bool _BARIAN_MINE_ = (MyTerra.DRN_From[t].BuildID == 40 && MyTerra.DRN_From[t].Tov_REQ[Tov] < 0 && MyTerra.DRN_From[t].Tov[Tov] >= Work_C && MyTerra.DRN_From[t].TovVIRT[Tov] >= Work_C && MyTerra.DRN_From[t].BargeCanInteract && !(MyTerra.DRN_From[t].MyTerra.TovPrice[Tov] * CurrCapacity > MyTerra.DRN_From[t].MyTerra.ICmoney));

                                                bool _Bridge_B_ = false;
                                                bool _BARIAN_BRIDGE_ = false;

                                                if (MyTerra.DRN_From[t].BridgeCouple == 1)
                                                {
                                                    bool temp_Bridge1;
                                                    // Starts true and becomes false only when the
                                                    // requester is a bridge with any limit set for this
                                                    // goods. For any other requester it stays true, and
                                                    // only the _LinkMe clause of the tests below can
                                                    // pass.
                                                    bool _Has_W_Tovs_R = true;
                                                    if (MyTerra.DRN_Req[t].BuildID == 24)
                                                    {
                                                        if (MyTerra.Bridge1_SellMore[Tov] != 77777)
                                                        {
                                                            _Has_W_Tovs_R = false;
                                                        }
                                                        if (MyTerra.Bridge1_BuyLess[Tov] != 0)
                                                        {
                                                            _Has_W_Tovs_R = false;
                                                        }
                                                        if (MyTerra.Bridge1_OnceBuy[Tov] != 0)
                                                        {
                                                            _Has_W_Tovs_R = false;
                                                        }
                                                        if (MyTerra.Bridge1_OnceSell[Tov] != 0)
                                                        {
                                                            _Has_W_Tovs_R = false;
                                                        }
                                                    }


                                                    // Source is a paired side A bridge that unloads
                                                    // first, holds at least Work_C both really and
                                                    // booked, and MyTerra can pay TovPrice ×
                                                    // CurrCapacity unless LActive[11] frees goods 0, 1,
                                                    // 2 or 5. Then either limits are set here, there is
                                                    // no OnceSell and SellMore is 77777 or not yet
                                                    // reached by TovCntAll; or no limits are set and the
                                                    // far TERRA has no OnceBuy and either no BuyLess or
                                                    // one already exceeded.
                                                    if (MyTerra.DRN_From[t].BuildID == 24 && MyTerra.DRN_From[t].HaveBridgeThereBOOL == true && MyTerra.DRN_From[t].Side_A_wait == true && MyTerra.DRN_From[t].RozgruzFirst == true && MyTerra.DRN_From[t].Tov[Tov] >= Work_C && MyTerra.DRN_From[t].TovVIRT[Tov] >= Work_C && (MyTerra.TovPrice[Tov] * CurrCapacity <= MyTerra.ICmoney || (MyTerra.LActive[11] == true && ((Tov == 0 || Tov == 1 || Tov == 2 || Tov == 5)))) && (!(_Has_W_Tovs_R || MyTerra.Bridge1_OnceSell[Tov] != 0 || (MyTerra.Bridge1_SellMore[Tov] != 77777 && MyTerra.TovCntAll[Tov] >= MyTerra.Bridge1_SellMore[Tov])) || (_LinkMe && MyTerra.DRN_From[t].HaveBridgeThere.MyTerra.Bridge1_OnceBuy[Tov] == 0 && (MyTerra.DRN_From[t].HaveBridgeThere.MyTerra.Bridge1_BuyLess[Tov] == 0 || (MyTerra.DRN_From[t].HaveBridgeThere.MyTerra.TovCntAll[Tov] + WorkRestrControl_P0 > MyTerra.DRN_From[t].HaveBridgeThere.MyTerra.Bridge1_BuyLess[Tov])))))
                                                    {
                                                        temp_Bridge1 = true;
                                                    }
                                                    else
                                                    {
                                                        temp_Bridge1 = false;
                                                    }
                                                    _Bridge_B_ = temp_Bridge1;



                                                    bool temp_Bridge2;
                                                    
                                                    // Same test for side B of the paired bridge, with
                                                    // stock read from HaveBridgeThere. When it passes,
                                                    // the vehicle loads at the far bridge.
                                                    if (MyTerra.DRN_From[t].BuildID == 24 && MyTerra.DRN_From[t].HaveBridgeThereBOOL == true && MyTerra.DRN_From[t].HaveBridgeThere.Side_B_wait == true && MyTerra.DRN_From[t].HaveBridgeThere.RozgruzFirst == true && MyTerra.DRN_From[t].HaveBridgeThere.Tov[Tov] >= Work_C && MyTerra.DRN_From[t].HaveBridgeThere.TovVIRT[Tov] >= Work_C && (MyTerra.TovPrice[Tov] * CurrCapacity <= MyTerra.ICmoney || (MyTerra.LActive[11] == true && ((Tov == 0 || Tov == 1 || Tov == 2 || Tov == 5)))) && (!(_Has_W_Tovs_R || MyTerra.Bridge1_OnceSell[Tov] != 0 || (MyTerra.Bridge1_SellMore[Tov] != 77777 && MyTerra.TovCntAll[Tov] >= MyTerra.Bridge1_SellMore[Tov])) || (_LinkMe && MyTerra.DRN_From[t].HaveBridgeThere.MyTerra.Bridge1_OnceBuy[Tov] == 0 && (MyTerra.DRN_From[t].HaveBridgeThere.MyTerra.Bridge1_BuyLess[Tov] == 0 || (MyTerra.DRN_From[t].HaveBridgeThere.MyTerra.TovCntAll[Tov] + WorkRestrControl_P0 > MyTerra.DRN_From[t].HaveBridgeThere.MyTerra.Bridge1_BuyLess[Tov])))))
                                                        
                                                    {
                                                        temp_Bridge2 = true;
                                                    }
                                                    else
                                                    {
                                                        temp_Bridge2 = false;
                                                    }
                                                    _BARIAN_BRIDGE_ = temp_Bridge2;
                                                    
                                                }
                                                else
                                                {
                                                    // The second bridge pair repeats both tests with the
                                                    // Bridge2 tables.
                                                    if (MyTerra.DRN_From[t].BridgeCouple == 2)
                                                    {
                                                        bool temp_Bridge1;
                                                        bool _Has_W_Tovs_R = true;
                                                        if (MyTerra.DRN_Req[t].BuildID == 24)
                                                        {
                                                            if (MyTerra.Bridge2_SellMore[Tov] != 77777)
                                                            {
                                                                _Has_W_Tovs_R = false;
                                                            }
                                                            if (MyTerra.Bridge2_BuyLess[Tov] != 0)
                                                            {
                                                                _Has_W_Tovs_R = false;
                                                            }
                                                            if (MyTerra.Bridge2_OnceBuy[Tov] != 0)
                                                            {
                                                                _Has_W_Tovs_R = false;
                                                            }
                                                            if (MyTerra.Bridge2_OnceSell[Tov] != 0)
                                                            {
                                                                _Has_W_Tovs_R = false;
                                                            }
                                                        }


                                                        if (MyTerra.DRN_From[t].BuildID == 24 && MyTerra.DRN_From[t].HaveBridgeThereBOOL == true && MyTerra.DRN_From[t].Side_A_wait == true && MyTerra.DRN_From[t].RozgruzFirst == true && MyTerra.DRN_From[t].Tov[Tov] >= Work_C && MyTerra.DRN_From[t].TovVIRT[Tov] >= Work_C && (MyTerra.TovPrice[Tov] * CurrCapacity <= MyTerra.ICmoney || (MyTerra.LActive[11] == true && ((Tov == 0 || Tov == 1 || Tov == 2 || Tov == 5)))) && (!(_Has_W_Tovs_R || MyTerra.Bridge2_OnceSell[Tov] != 0 || (MyTerra.Bridge2_SellMore[Tov] != 77777 && MyTerra.TovCntAll[Tov] >= MyTerra.Bridge2_SellMore[Tov])) || (_LinkMe && MyTerra.DRN_From[t].HaveBridgeThere.MyTerra.Bridge2_OnceBuy[Tov] == 0 && (MyTerra.DRN_From[t].HaveBridgeThere.MyTerra.Bridge2_BuyLess[Tov] == 0 || (MyTerra.DRN_From[t].HaveBridgeThere.MyTerra.TovCntAll[Tov] + WorkRestrControl_P0 > MyTerra.DRN_From[t].HaveBridgeThere.MyTerra.Bridge2_BuyLess[Tov])))))
                                                        {
                                                            temp_Bridge1 = true;
                                                        }
                                                        else
                                                        {
                                                            temp_Bridge1 = false;
                                                        }
                                                        _Bridge_B_ = temp_Bridge1;

                                                        

                                                        bool temp_Bridge2 ;

                                                        if (MyTerra.DRN_From[t].BuildID == 24 && MyTerra.DRN_From[t].HaveBridgeThereBOOL == true && MyTerra.DRN_From[t].HaveBridgeThere.Side_B_wait == true && MyTerra.DRN_From[t].HaveBridgeThere.RozgruzFirst == true && MyTerra.DRN_From[t].HaveBridgeThere.Tov[Tov] >= Work_C && MyTerra.DRN_From[t].HaveBridgeThere.TovVIRT[Tov] >= Work_C && (MyTerra.TovPrice[Tov] * CurrCapacity <= MyTerra.ICmoney || (MyTerra.LActive[11] == true && ((Tov == 0 || Tov == 1 || Tov == 2 || Tov == 5)))) && (!(_Has_W_Tovs_R || MyTerra.Bridge2_OnceSell[Tov] != 0 || (MyTerra.Bridge2_SellMore[Tov] != 77777 && MyTerra.TovCntAll[Tov] >= MyTerra.Bridge2_SellMore[Tov])) || (_LinkMe && MyTerra.DRN_From[t].HaveBridgeThere.MyTerra.Bridge2_OnceBuy[Tov] == 0 && (MyTerra.DRN_From[t].HaveBridgeThere.MyTerra.Bridge2_BuyLess[Tov] == 0 || (MyTerra.DRN_From[t].HaveBridgeThere.MyTerra.TovCntAll[Tov] + WorkRestrControl_P0 > MyTerra.DRN_From[t].HaveBridgeThere.MyTerra.Bridge2_BuyLess[Tov])))))
                                                        {
                                                            temp_Bridge2 = true;
                                                        }
                                                        else
                                                        {
                                                            temp_Bridge2 = false;
                                                        }
                                                        _BARIAN_BRIDGE_ = temp_Bridge2;
                                                    }                                     
                                                }

                                                // If both sides of the source bridge qualify,
                                                // loading at the paired side B wins.
                                                if (_Bridge_B_ && _BARIAN_BRIDGE_)
                                                {
                                                    _Bridge_B_ = false;
                                                }

                                                // A BuildID 153 source qualifies when it can
                                                // interact, is offering the goods (Tov_REQ below 0)
                                                // and holds at least Work_C both really and booked.
                                                bool _Space_Way_M_ = (MyTerra.DRN_From[t].BuildID == 153 && MyTerra.DRN_From[t].BargeCanInteract == true && (MyTerra.DRN_From[t].Tov[Tov] >= Work_C && MyTerra.DRN_From[t].TovVIRT[Tov] >= Work_C && MyTerra.DRN_From[t].Tov_REQ[Tov] < 0));
                                                bool _Zavod_Base_ = false;

                                                // An ordinary source is tried only when no special
                                                // source matched and the source is not a BuildID 24
                                                // or 153 building. It must hold at least Work_C
                                                // units and either not need the goods itself
                                                // (Tov_REQ 0) or be marked as Storage.
                                                if (!_Bridge_B_ && !_BARIAN_BRIDGE_ && !_BARIAN_MINE_ && !_Space_Way_M_ && MyTerra.DRN_From[t].BuildID != 24 && MyTerra.DRN_From[t].BuildID != 153)
                                                {
                                                    _Zavod_Base_ = MyTerra.DRN_From[t].Tov[Tov] >= Work_C && MyTerra.DRN_From[t].TovVIRT[Tov] >= Work_C && (MyTerra.DRN_From[t].Tov_REQ[Tov] == 0 || MyTerra.DRN_From[t].Storage == true);
                                                    // Goods 10 is never taken from a sleeping ruin.
                                                    if(_Zavod_Base_ == true && Tov == 10)
                                                    {
                                                        if(MyTerra.DRN_From[t].isRuin == true && MyTerra.DRN_From[t].Sleep == true)
                                                        {
                                                            _Zavod_Base_ = false;
                                                        }
                                                    }
                                                }


                                               

                                                //Есть что либо отправить!!
                                                if (_Zavod_Base_ || _BARIAN_BRIDGE_ || _Bridge_B_ || _BARIAN_MINE_ || _Space_Way_M_)
                                                {
                                                    // Only goods with a cargo mesh can be carried,
                                                    // because the mesh is switched on at pickup and off
                                                    // at drop-off.
                                                    if (TovVis[Tov] != null)
                                                    {
                                                        State = 1;

                                                        Tov_GetPut = Tov;
                                                        Fly_Get = MyTerra.DRN_From[t];
                                                        // The load comes from the far bridge when the paired
                                                        // side B was chosen, and it goes to the far bridge
                                                        // when the requester's side B was chosen.
                                                        if (_BARIAN_BRIDGE_)
                                                        {
                                                            Fly_Get = MyTerra.DRN_From[t].HaveBridgeThere;
                                                        }
                                                        Fly_Put = MyTerra.DRN_Req[t];
                                                        if (_BARIAN_B_)
                                                        {
                                                            Fly_Put = MyTerra.DRN_Req[t].HaveBridgeThere;
                                                        }
                                                        // Cruise altitude is the higher parking height plus
                                                        // 3.5, plus a random 1 to 6. Example: source parking
                                                        // at y 2 and destination at y 5 give 5.5, then 8.5,
                                                        // then for instance 11.5 after adding 3.
                                                        MaxHeight = -100;
                                                        if(MaxHeight < Fly_Get.ParkingPlace.position.y + 6f)
                                                        {
                                                            MaxHeight = Fly_Get.ParkingPlace.position.y + 3.5f;
                                                        }
                                                        if (MaxHeight < Fly_Put.ParkingPlace.position.y + 3.5f)
                                                        {
                                                            MaxHeight = Fly_Put.ParkingPlace.position.y + 3.5f;
                                                        }

                                                        MaxHeight += Random.Range(1f, 6f);

                                                        // If the source has fewer units booked than planned
                                                        // but at least the minimum, shrink the load to that
                                                        // minimum. Example: a big cargo vehicle planning 5
                                                        // from a source holding 4 takes 4.
                                                        if(Fly_Get.TovVIRT[Tov] < CurrCapacity && Fly_Get.TovVIRT[Tov] >= Work_C)
                                                        {
                                                            CurrCapacity = Work_C;
                                                        }

                                                        // Book the job: move the amount from the source's
                                                        // TovVIRT to the destination's, so later scans by
                                                        // other vehicles see it as already taken. The real
                                                        // Tov counts stay unchanged until pickup and
                                                        // drop-off.
                                                        Fly_Get.TovVIRT[Tov] -= CurrCapacity;
                                                        Fly_Put.TovVIRT[Tov] += CurrCapacity;


                                                        FindSome = true;
                                                        // Once a job is assigned the scan ends, so each scan
                                                        // assigns at most one job.
                                                        break;
                                                    }
                                                }
                                            }
                                        }
                                        
                                        if (FindSome)
                                        {
                                            break;
                                        }
                                    }
                                    if (FindSome)
                                    {
                                        break;
                                    }
                                }
                                if (FindSome)
                                {
                                    break;
                                }
                            }                           
                        }
                        if (FindSome)
                        {
                            break;
                        }
                    }
                }
                //END#####

            }
        }
        //Едет за ресурсом   
        else if (State == 1)
        {
            // If the source disappeared, return the destination's booking and go idle without
            // loading. The source's booking is not restored here.
            if(Fly_Get == null)
            {
                Fly_Put.TovVIRT[Tov_GetPut] -= CurrCapacity;
                Fly_Put = null;
                State = 0;
                TovVis[Tov_GetPut].SetActive(false);
                Debug.Log("FAIL ANTIBUG_1");
            }
            else
            {
                // Turn smoothly toward the target's parking place in the horizontal plane. Forward
                // motion itself is applied once at the end of Update.
                float NeedRot = H.GetAngle2D(transform.position.x, transform.position.z, Fly_Get.ParkingPlace.position.x, Fly_Get.ParkingPlace.position.z);
                H.AngularFlow_RAD(ref Rot, NeedRot, 4, 5);
                transform.rotation = Quaternion.Euler(0f, Rot * Mathf.Rad2Deg, 0f);
                // Arrival is judged on x and z only. Once inside the radius the vehicle brakes and
                // descends to parking height while still turning.
                if ((new Vector2(transform.position.x, transform.position.z) - new Vector2(Fly_Get.ParkingPlace.position.x, Fly_Get.ParkingPlace.position.z)).sqrMagnitude <= DstStop)
                {
                    H.Fade(ref Speed, 0, 9.5f);
                    H.Fade(ref Height, Fly_Get.ParkingPlace.transform.position.y, 3);
                    // The dwell timer runs only after Height exactly equals the parking height, so
                    // loading starts only when the descent has finished.
                    if (Height == Fly_Get.ParkingPlace.transform.position.y)
                    {
                        ActTimer += Time.deltaTime;
                        if (ActTimer > ActTime)
                        {
                            ActTimer = 0f;
                            //Забираем ресурс
                            if (Fly_Get.BuildID == 24 && Fly_Get.MyTerra != MyTerra && Fly_Get.Side_B_wait == true)
                            {
                                // Buying from the far side of a bridge: the unit price is weighted
                                // 3 to 1 toward the HaveBridgeThere TERRA's price, divided as
                                // integers and then multiplied by the load. Example: prices 10 and
                                // 7 give (30 + 7) / 4 = 9, times 4 units = 36, which is taken from
                                // MyTerra.
                                int BuyPrice = (Fly_Get.HaveBridgeThere.MyTerra.TovPrice[Tov_GetPut] * 3 + Fly_Get.MyTerra.TovPrice[Tov_GetPut]) / 4 * CurrCapacity;
                                if (MyTerra.LActive[11])
                                {
                                    if (Tov_GetPut == 0 || Tov_GetPut == 1 || Tov_GetPut == 2 || Tov_GetPut == 5)
                                    {
                                        BuyPrice = 0;
                                    }
                                }
                                MyTerra.ICmoney -= BuyPrice;
                                Fly_Get.HaveBridgeThere.IncTradeStats_BUY(BuyPrice);
                                MyTerra.Stats_TovBuys[Tov_GetPut] += CurrCapacity;
                                MyTerra.Stats_RESERVED1[2] += BuyPrice;

                                BuyPlash.transform.position = Fly_Get.HaveBridgeThere.transform.position + new Vector3(Random.Range(-1f, 1f), Random.Range(0.9f, 2.7f), Random.Range(-1f, 1f));
                                BuyPlash.SetActive(true);
                                BuyPlash.GetComponent<TextMesh>().text = "-" + BuyPrice.ToString() + "¢";
                            }
                            // Buying from this TERRA's own side A bridge uses the same formula
                            // with the weighting turned around, so the source bridge's own TERRA
                            // price counts three times. The price is free under LActive[11] for
                            // goods 0, 1, 2 and 5.
                            if (Fly_Get.BuildID == 24 && Fly_Get.MyTerra == MyTerra && Fly_Get.Side_A_wait == true && Fly_Get.HaveBridgeThereBOOL == true)
                            {
                                int BuyPrice = (Fly_Get.MyTerra.TovPrice[Tov_GetPut] * 3 + Fly_Get.HaveBridgeThere.MyTerra.TovPrice[Tov_GetPut]) / 4 * CurrCapacity;
                                if (MyTerra.LActive[11])
                                {
                                    if (Tov_GetPut == 0 || Tov_GetPut == 1 || Tov_GetPut == 2 || Tov_GetPut == 5)
                                    {
                                        BuyPrice = 0;
                                    }
                                }
                                MyTerra.ICmoney -= BuyPrice;
                                Fly_Get.IncTradeStats_BUY(BuyPrice);
                                MyTerra.Stats_TovBuys[Tov_GetPut] += CurrCapacity;
                                MyTerra.Stats_RESERVED1[2] += BuyPrice;

                                BuyPlash.transform.position = Fly_Get.transform.position + new Vector3(Random.Range(-1f, 1f), Random.Range(0.9f, 2.7f), Random.Range(-1f, 1f));
                                BuyPlash.SetActive(true);
                                BuyPlash.GetComponent<TextMesh>().text = "-" + BuyPrice.ToString() + "¢";
                            }
                            // Loading at a BuildID 40 building charges the source building's TERRA
                            // (Fly_Get.MyTerra) at its own price, not the vehicle's TERRA, and
                            // reports the purchase through USER_UI.BuyFromOrbit.
                            if (Fly_Get.BuildID == 40)
                            {
                                int BuyPrice = Fly_Get.MyTerra.TovPrice[Tov_GetPut] * CurrCapacity;
                                Fly_Get.MyTerra.ICmoney -= BuyPrice;
                                Fly_Get.IncTradeStats_BUY(BuyPrice);
                                MyTerra.Stats_TovBuys[Tov_GetPut] += CurrCapacity;
                                MyTerra.Stats_RESERVED1[1] += BuyPrice;

                                USER_UI.BuyFromOrbit(Tov_GetPut, CurrCapacity, false, MyTerra.TovPrice[Tov_GetPut]);

                                BuyPlash.transform.position = transform.position + new Vector3(Random.Range(-1f, 1f), Random.Range(0.3f, 1.7f), Random.Range(-1f, 1f));
                                BuyPlash.SetActive(true);
                                BuyPlash.GetComponent<TextMesh>().text = "-" + BuyPrice.ToString() + "¢";

                                // A one-time purchase order is used up by the load and clamped at
                                // 0. The trade panel text is refreshed only if it is open for that
                                // TERRA.
                                if (Fly_Get.MyTerra.Portal_OnceBuy[Tov_GetPut] > 0)
                                {
                                    Fly_Get.MyTerra.Portal_OnceBuy[Tov_GetPut] -= CurrCapacity;
                                    if (Fly_Get.MyTerra.Portal_OnceBuy[Tov_GetPut] < 0)
                                    {
                                        Fly_Get.MyTerra.Portal_OnceBuy[Tov_GetPut] = 0;
                                    }
                                    if (USER_UI.singletone.Spec_TradeNew.activeInHierarchy && USER_UI.singletone.BuildHere.MyTerra.ID == Fly_Get.MyTerra.ID)
                                    {
                                        USER_UI.singletone.SetBuySellSettingsAsText();
                                    }
                                }
                            }


                           

                            // Only now does the real stock leave the source. Its TovVIRT was
                            // already lowered at assignment, so it is not touched again.
                            Fly_Get.Tov[Tov_GetPut] -= CurrCapacity;
                            Fly_Get.RefreshStorageVis();
                            TovVis[Tov_GetPut].SetActive(true);
                            Fly_Get = null;
                            State = 2;
                        }
                    }
                }
                else
                {
                    // Away from the target, climb toward cruise altitude while speeding up.
                    H.Fade(ref Height, MaxHeight, 3);

                    // Research 32 raises speed by 15%, and overrides 4 and 7 scale it down by
                    // OWER_FADE. Example: MaxSpeed 7 becomes 8.05, and under override 4 with
                    // OWER_FADE 1 it becomes 5.635.
                    float MSPD = MaxSpeed;
                    if (USER_UI.singletone.UnivDone[32] == true)
                    {
                        MSPD = MaxSpeed * 1.15f;
                    }
                    if (USER_UI.singletone.OWERRIDEID == 4)
                    {
                        MSPD *= 1f - (USER_UI.singletone.OWER_FADE * 0.3f);
                    }
                    if (USER_UI.singletone.OWERRIDEID == 7)
                    {
                        MSPD *= 1f - (USER_UI.singletone.OWER_FADE * 0.45f);
                    }

                    // The vehicle speeds up quickly only once it is within 7 units of cruise
                    // altitude. Below that it uses the slow rate 1.0, so it mostly climbs before
                    // flying off.
                    if (Height > MaxHeight - 7)
                    {
                        H.Fade(ref Speed, MSPD, 9.5f);
                    }
                    else
                    {
                        H.Fade(ref Speed, MSPD, 1.0f);
                    }
                }
            }

            
            

        }
        //Едет обратно
        else if (State == 2)
        {
            // If the destination disappeared, go idle and hide the cargo. The carried amount is
            // not returned anywhere.
            if(Fly_Put == null)
            {
                State = 0;
                TovVis[Tov_GetPut].SetActive(false);
                Debug.Log("FAIL ANTIBUG_2");
            }
            else
            {
                
                float NeedRot = H.GetAngle2D(transform.position.x, transform.position.z, Fly_Put.ParkingPlace.position.x, Fly_Put.ParkingPlace.position.z);
                H.AngularFlow_RAD(ref Rot, NeedRot, 4, 5);
                transform.rotation = Quaternion.Euler(0f, Rot * Mathf.Rad2Deg, 0f);
                if ((new Vector2(transform.position.x, transform.position.z) - new Vector2(Fly_Put.ParkingPlace.position.x, Fly_Put.ParkingPlace.position.z)).sqrMagnitude <= DstStop)
                {
                    H.Fade(ref Speed, 0, 9.5f);
                    H.Fade(ref Height, Fly_Put.ParkingPlace.transform.position.y, 3);
                    if (Height == Fly_Put.ParkingPlace.transform.position.y)
                    {
                        ActTimer += Time.deltaTime;
                        if (ActTimer > ActTime)
                        {
                            ActTimer = 0f;


                            //Отдаём ресурс
                            Fly_Put.Tov[Tov_GetPut] += CurrCapacity;

                            Fly_Put.RefreshStorageVis ();

                            TovVis[Tov_GetPut].SetActive(false);

                            // Delivering to side A of a bridge is a sale. The unit price is
                            // weighted 3 to 1 toward the far TERRA's price and is free under the
                            // far TERRA's LActive[11] for goods 0, 1, 2 and 5. The money goes to
                            // the destination bridge's own TERRA.
                            if (Fly_Put.BuildID == 24 && Fly_Put.Side_A_wait == true)
                            {
                                int SellPrice = (Fly_Put.HaveBridgeThere.MyTerra.TovPrice[Tov_GetPut] * 3 + Fly_Put.MyTerra.TovPrice[Tov_GetPut]) / 4 * CurrCapacity;
                                if (Fly_Put.HaveBridgeThere.MyTerra.LActive[11])
                                {
                                    if (Tov_GetPut == 0 || Tov_GetPut == 1 || Tov_GetPut == 2 || Tov_GetPut == 5)
                                    {
                                        SellPrice = 0;
                                    }
                                }

                                Fly_Put.MyTerra.ICmoney += SellPrice;
                                Fly_Put.IncTradeStats_SELL(SellPrice);
                                Campain.GainTrainCOINS += SellPrice;
                                MyTerra.Stats_TovSales[Tov_GetPut] += CurrCapacity;
                                MyTerra.Stats_RESERVED1[16] += SellPrice;

                                SellPlash.transform.position = transform.position + new Vector3(Random.Range(-1f, 1f), Random.Range(0.3f, 1.7f), Random.Range(-1f, 1f));
                                SellPlash.SetActive(true);
                                SellPlash.GetComponent<TextMesh>().text = "+" + SellPrice.ToString() + "¢";

                                // The sale uses up this TERRA's one-time sell order and the far
                                // TERRA's one-time buy order, each clamped at 0, in the table set
                                // chosen by BridgeCouple.
                                if (Fly_Put.BridgeCouple == 1)
                                {
                                    if (Fly_Put.MyTerra.Bridge1_OnceSell[Tov_GetPut] > 0)
                                    {
                                        Fly_Put.MyTerra.Bridge1_OnceSell[Tov_GetPut] -= CurrCapacity;
                                        if (Fly_Put.MyTerra.Bridge1_OnceSell[Tov_GetPut] < 0)
                                        {
                                            Fly_Put.MyTerra.Bridge1_OnceSell[Tov_GetPut] = 0;
                                        }
                                        if (USER_UI.singletone.Spec_TradeNew.activeInHierarchy && USER_UI.singletone.BuildHere.MyTerra.ID == Fly_Put.MyTerra.ID)
                                        {
                                            USER_UI.singletone.SetBuySellSettingsAsText();
                                        }
                                    }
                                    if (Fly_Put.HaveBridgeThereBOOL == true && Fly_Put.HaveBridgeThere.MyTerra.Bridge1_OnceBuy[Tov_GetPut] > 0)
                                    {
                                        Fly_Put.HaveBridgeThere.MyTerra.Bridge1_OnceBuy[Tov_GetPut] -= CurrCapacity;
                                        if (Fly_Put.HaveBridgeThere.MyTerra.Bridge1_OnceBuy[Tov_GetPut] < 0)
                                        {
                                            Fly_Put.HaveBridgeThere.MyTerra.Bridge1_OnceBuy[Tov_GetPut] = 0;
                                        }
                                        if (USER_UI.singletone.Spec_TradeNew.activeInHierarchy && USER_UI.singletone.BuildHere.MyTerra.ID == Fly_Put.HaveBridgeThere.MyTerra.ID)
                                        {
                                            USER_UI.singletone.SetBuySellSettingsAsText();
                                        }
                                    }
                                }
                                else if (Fly_Put.BridgeCouple == 2)
                                {
                                    if (Fly_Put.MyTerra.Bridge2_OnceSell[Tov_GetPut] > 0)
                                    {
                                        Fly_Put.MyTerra.Bridge2_OnceSell[Tov_GetPut] -= CurrCapacity;
                                        if (Fly_Put.MyTerra.Bridge2_OnceSell[Tov_GetPut] < 0)
                                        {
                                            Fly_Put.MyTerra.Bridge2_OnceSell[Tov_GetPut] = 0;
                                        }
                                        if (USER_UI.singletone.Spec_TradeNew.activeInHierarchy && USER_UI.singletone.BuildHere.MyTerra.ID == Fly_Put.MyTerra.ID)
                                        {
                                            USER_UI.singletone.SetBuySellSettingsAsText();
                                        }
                                    }
                                    if (Fly_Put.HaveBridgeThereBOOL == true && Fly_Put.HaveBridgeThere.MyTerra.Bridge2_OnceBuy[Tov_GetPut] > 0)
                                    {
                                        Fly_Put.HaveBridgeThere.MyTerra.Bridge2_OnceBuy[Tov_GetPut] -= CurrCapacity;
                                        if (Fly_Put.HaveBridgeThere.MyTerra.Bridge2_OnceBuy[Tov_GetPut] < 0)
                                        {
                                            Fly_Put.HaveBridgeThere.MyTerra.Bridge2_OnceBuy[Tov_GetPut] = 0;
                                        }
                                        if (USER_UI.singletone.Spec_TradeNew.activeInHierarchy && USER_UI.singletone.BuildHere.MyTerra.ID == Fly_Put.HaveBridgeThere.MyTerra.ID)
                                        {
                                            USER_UI.singletone.SetBuySellSettingsAsText();
                                        }
                                    }
                                }
                            }

                            // Delivering to side B mirrors side A. The price is weighted toward
                            // the destination bridge's own TERRA, free under its LActive[11], and
                            // the money goes to the far bridge's TERRA.
                            if (Fly_Put.BuildID == 24 && Fly_Put.Side_B_wait == true)
                            {
                                int SellPrice = (Fly_Put.MyTerra.TovPrice[Tov_GetPut] * 3 + Fly_Put.HaveBridgeThere.MyTerra.TovPrice[Tov_GetPut]) / 4 * CurrCapacity;
                                if (Fly_Put.MyTerra.LActive[11])
                                {
                                    if (Tov_GetPut == 0 || Tov_GetPut == 1 || Tov_GetPut == 2 || Tov_GetPut == 5)
                                    {
                                        SellPrice = 0;
                                    }
                                }
                                Fly_Put.HaveBridgeThere.MyTerra.ICmoney += SellPrice;
                                Fly_Put.HaveBridgeThere.IncTradeStats_SELL(SellPrice);

                                MyTerra.Stats_TovSales[Tov_GetPut] += CurrCapacity;
                                MyTerra.Stats_RESERVED1[16] += SellPrice;
                                Campain.GainTrainCOINS += SellPrice;

                                SellPlash.transform.position = transform.position + new Vector3(Random.Range(-1f, 1f), Random.Range(0.3f, 1.7f), Random.Range(-1f, 1f));
                                SellPlash.SetActive(true);
                                SellPlash.GetComponent<TextMesh>().text = "+" + SellPrice.ToString() + "¢";

                                if (Fly_Put.BridgeCouple == 1)
                                {
                                    if (Fly_Put.HaveBridgeThere.MyTerra.Bridge1_OnceSell[Tov_GetPut] > 0)
                                    {
                                        Fly_Put.HaveBridgeThere.MyTerra.Bridge1_OnceSell[Tov_GetPut] -= CurrCapacity;
                                        if (Fly_Put.HaveBridgeThere.MyTerra.Bridge1_OnceSell[Tov_GetPut] < 0)
                                        {
                                            Fly_Put.HaveBridgeThere.MyTerra.Bridge1_OnceSell[Tov_GetPut] = 0;
                                        }
                                        if (USER_UI.singletone.Spec_TradeNew.activeInHierarchy && USER_UI.singletone.BuildHere.MyTerra.ID == Fly_Put.HaveBridgeThere.MyTerra.ID)
                                        {
                                            USER_UI.singletone.SetBuySellSettingsAsText();
                                        }
                                    }
                                    if (Fly_Put.MyTerra.Bridge1_OnceBuy[Tov_GetPut] > 0)
                                    {
                                        Fly_Put.MyTerra.Bridge1_OnceBuy[Tov_GetPut] -= CurrCapacity;
                                        if (Fly_Put.MyTerra.Bridge1_OnceBuy[Tov_GetPut] < 0)
                                        {
                                            Fly_Put.MyTerra.Bridge1_OnceBuy[Tov_GetPut] = 0;
                                        }
                                        if (USER_UI.singletone.Spec_TradeNew.activeInHierarchy && USER_UI.singletone.BuildHere.MyTerra.ID == Fly_Put.MyTerra.ID)
                                        {
                                            USER_UI.singletone.SetBuySellSettingsAsText();
                                        }
                                    }
                                }
                                else if (Fly_Put.BridgeCouple == 2)
                                {
                                    if (Fly_Put.HaveBridgeThere.MyTerra.Bridge2_OnceSell[Tov_GetPut] > 0)
                                    {
                                        Fly_Put.HaveBridgeThere.MyTerra.Bridge2_OnceSell[Tov_GetPut] -= CurrCapacity;
                                        if (Fly_Put.HaveBridgeThere.MyTerra.Bridge2_OnceSell[Tov_GetPut] < 0)
                                        {
                                            Fly_Put.HaveBridgeThere.MyTerra.Bridge2_OnceSell[Tov_GetPut] = 0;
                                        }
                                        if (USER_UI.singletone.Spec_TradeNew.activeInHierarchy && USER_UI.singletone.BuildHere.MyTerra.ID == Fly_Put.HaveBridgeThere.MyTerra.ID)
                                        {
                                            USER_UI.singletone.SetBuySellSettingsAsText();
                                        }
                                    }
                                    if (Fly_Put.MyTerra.Bridge2_OnceBuy[Tov_GetPut] > 0)
                                    {
                                        Fly_Put.MyTerra.Bridge2_OnceBuy[Tov_GetPut] -= CurrCapacity;
                                        if (Fly_Put.MyTerra.Bridge2_OnceBuy[Tov_GetPut] < 0)
                                        {
                                            Fly_Put.MyTerra.Bridge2_OnceBuy[Tov_GetPut] = 0;
                                        }
                                        if (USER_UI.singletone.Spec_TradeNew.activeInHierarchy && USER_UI.singletone.BuildHere.MyTerra.ID == Fly_Put.MyTerra.ID)
                                        {
                                            USER_UI.singletone.SetBuySellSettingsAsText();
                                        }
                                    }
                                }
                            }

                            if (Fly_Put.BuildID == 40)
                            {

                                // A BuildID 40 sale is priced from AllTERRA[10]'s prices and is
                                // free for goods 0, 1, 2 and 5 when that TERRA has LActive[11]
                                // set.
                                int SellPrice = USER_UI.singletone.AllTERRA[10].TovPrice[Tov_GetPut] * CurrCapacity;
                                if (USER_UI.singletone.AllTERRA[10].LActive[11])
                                {
                                    if (Tov_GetPut == 0 || Tov_GetPut == 1 || Tov_GetPut == 2 || Tov_GetPut == 5)
                                    {
                                        SellPrice = 0;
                                    }
                                }
                                // When the OrbCoreLink is active and its TERRA cannot pay a
                                // nonzero price, the sale is skipped: the goods stay added to
                                // Fly_Put.Tov, but no money, statistics or price text follow.
                                if(USER_UI.OrbCoreLinkAsBool == false || (USER_UI.OrbCoreLinkAsBool == true && (USER_UI.OrbCoreLink.MyTerra.ICmoney >= SellPrice || SellPrice == 0)))
                                {
                                    Fly_Put.MyTerra.ICmoney += SellPrice;

                                    USER_UI.SellToOrbit(Tov_GetPut, CurrCapacity, false, SellPrice);

                                    MyTerra.Stats_TovSales[Tov_GetPut] += CurrCapacity;
                                    MyTerra.Stats_RESERVED1[15] += SellPrice;
                                    Campain.GainPortalCOINS += SellPrice;

                                    // Each tracked goods index adds the delivered amount to its
                                    // own Campain.SalePortal counter.
                                    if (Tov_GetPut == 6)
                                    {
                                        Campain.SalePortalENGINE += CurrCapacity;
                                    }
                                    if (Tov_GetPut == 9)
                                    {
                                        Campain.SalePortalGADGET += CurrCapacity;
                                    }
                                    if (Tov_GetPut == 5)
                                    {
                                        Campain.SalePortalACCUM += CurrCapacity;
                                    }
                                    if (Tov_GetPut == 2)
                                    {
                                        Campain.SalePortalFOOD += CurrCapacity;
                                    }
                                    if (Tov_GetPut == 1)
                                    {
                                        Campain.SalePortalWATER += CurrCapacity;
                                    }
                                    if (Tov_GetPut == 4)
                                    {
                                        Campain.SalePortalURAN += CurrCapacity;
                                    }
                                    if (Tov_GetPut == 0)
                                    {
                                        Campain.SalePortalMATTER += CurrCapacity;
                                    }
                                    if (Tov_GetPut == 12)
                                    {
                                        Campain.SalePortalSALAD += CurrCapacity;
                                    }
                                    if (Tov_GetPut == 13)
                                    {
                                        Campain.SalePortalAPPLE += CurrCapacity;
                                    }
                                    if (Tov_GetPut == 11)
                                    {
                                        Campain.SalePortalGRAPE += CurrCapacity;
                                    }

                                    // During special quest 3, sales of goods 0, 1 and 2 are added
                                    // to AllTERRA[10].LSignDateY[0..2]. During quest 5, goods 6, 0
                                    // and 5 go to Stats_Reserved2[5..7].
                                    if (SpecTaskManage.CurrSQwest == 3)
                                    {
                                        if (Tov_GetPut == 0)
                                        {
                                            USER_UI.singletone.AllTERRA[10].LSignDateY[0] += CurrCapacity;
                                        }
                                        if (Tov_GetPut == 1)
                                        {
                                            USER_UI.singletone.AllTERRA[10].LSignDateY[1] += CurrCapacity;
                                        }
                                        if (Tov_GetPut == 2)
                                        {
                                            USER_UI.singletone.AllTERRA[10].LSignDateY[2] += CurrCapacity;
                                        }
                                    }

                                    if (SpecTaskManage.CurrSQwest == 5)
                                    {
                                        if (Tov_GetPut == 6)
                                        {
                                            USER_UI.singletone.AllTERRA[10].Stats_Reserved2[5] += CurrCapacity;
                                        }
                                        if (Tov_GetPut == 0)
                                        {
                                            USER_UI.singletone.AllTERRA[10].Stats_Reserved2[6] += CurrCapacity;
                                        }
                                        if (Tov_GetPut == 5)
                                        {
                                            USER_UI.singletone.AllTERRA[10].Stats_Reserved2[7] += CurrCapacity;
                                        }
                                    }

                                    Fly_Put.IncTradeStats_SELL(SellPrice);

                                    SellPlash.transform.position = transform.position + new Vector3(Random.Range(-1f, 1f), Random.Range(0.3f, 1.7f), Random.Range(-1f, 1f));
                                    SellPlash.SetActive(true);
                                    SellPlash.GetComponent<TextMesh>().text = "+" + SellPrice.ToString() + "¢";

                                    // A one-time portal sell order is used up by the delivery and
                                    // clamped at 0, and the trade panel refreshes if it shows that
                                    // TERRA.
                                    if (Fly_Put.MyTerra.Portal_OnceSell[Tov_GetPut] > 0)
                                    {
                                        Fly_Put.MyTerra.Portal_OnceSell[Tov_GetPut] -= CurrCapacity;
                                        if (Fly_Put.MyTerra.Portal_OnceSell[Tov_GetPut] < 0)
                                        {
                                            Fly_Put.MyTerra.Portal_OnceSell[Tov_GetPut] = 0;
                                        }
                                        if (USER_UI.singletone.Spec_TradeNew.activeInHierarchy && USER_UI.singletone.BuildHere.MyTerra.ID == Fly_Put.MyTerra.ID)
                                        {
                                            USER_UI.singletone.SetBuySellSettingsAsText();
                                        }
                                    }
                                }

                                
                            }

                            // Any delivery to a BuildID 153 building except goods 4 sets that
                            // goods' requirement to 0, so later scans see no outstanding need
                            // until Tov_REQ is set again. It also uses up the Space one-time sell
                            // order.
                            if(Fly_Put.BuildID == 153 && Tov_GetPut != 4)
                            {
                                //ОТКЛЮЧАЕМ
                                Fly_Put.Tov_REQ[Tov_GetPut] = 0;
                                
                                if (Fly_Put.MyTerra.Space_OnceSell[Tov_GetPut] > 0)
                                {
                                    Fly_Put.MyTerra.Space_OnceSell[Tov_GetPut] -= CurrCapacity;
                                    if (Fly_Put.MyTerra.Space_OnceSell[Tov_GetPut] < 0)
                                    {
                                        Fly_Put.MyTerra.Space_OnceSell[Tov_GetPut] = 0;
                                    }
                                    if (USER_UI.singletone.Spec_TradeNew.activeInHierarchy && USER_UI.singletone.BuildHere.MyTerra.ID == Fly_Put.MyTerra.ID)
                                    {
                                        USER_UI.singletone.SetBuySellSettingsAsText();
                                    }
                                }
                            }


                            // The job is finished and the vehicle goes back to searching. From now
                            // on OnDestroy has no booking to undo.
                            Fly_Put = null;
                            State = 0;
                        }
                    }
                }
                else
                {
                    // The return leg climbs and speeds up like the outbound leg, but only override
                    // 4 applies here, with a factor of 0.25.
                    H.Fade(ref Height, MaxHeight, 3);

                    float MSPD = MaxSpeed;
                    if (USER_UI.singletone.UnivDone[32] == true)
                    {
                        MSPD = MaxSpeed * 1.15f;
                    }
                    if (USER_UI.singletone.OWERRIDEID == 4)
                    {
                        MSPD *= 1f - (USER_UI.singletone.OWER_FADE * 0.25f);
                    }

                    if (Height > MaxHeight - 7)
                    {
                        H.Fade(ref Speed, MSPD, 9.5f);
                    }
                    else
                    {
                        H.Fade(ref Speed, MSPD, 1.0f);
                    }
                }
            }

           

        }

        if (WithSound == true)
        {
            if (Speed != OldSpeed)
            {
                // Pitch rises linearly from 0.4 at rest to 1.2 at MaxSpeed, and to about 1.32 when
                // research 32 allows 1.15 times MaxSpeed.
                MyEngineSound.pitch = 0.4f + (Speed / MaxSpeed) * 0.8f;
            }
        }

        // Move in world space along the negative of transform.forward. The heading set from Rot
        // each travel frame decides the horizontal direction, including while braking when idle.
        transform.Translate(-transform.forward * Speed * Time.deltaTime, Space.World);
        Vector3 APose = transform.position;
        // Override y with Height after the horizontal move, so altitude follows only the faded
        // Height and never drifts with the translation.
        APose.y = Height;
        transform.position = APose;
    }

    

  
}
