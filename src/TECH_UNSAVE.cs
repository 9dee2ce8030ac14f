/*
 * Sends a cargo drone on delivery jobs inside one territory and flies it between two buildings.
 * While idle, Update polls the territory's route arrays (DRN_From, DRN_Req, DRN_Tov share an
 * index) and picks one route whose target still needs goods and whose source can spare a load. The
 * drone then reserves the load by moving TovVIRT on both buildings and flies to the source (State
 * 1). There it removes the goods from Tov and flies to the target (State 2), where it adds them to
 * Tov. OnDestroy gives back any reservation still pending, so TovVIRT stays in step with loads
 * actually in flight.
 */
using UnityEngine;


public class TECH_UNSAVE : MonoBehaviour
{

    bool WithSound = false;
    AudioSource MyEngineSound;
    /// <summary>
    /// Static counter shared by every instance, so it decides which drones keep their engine sound.
    /// Starting at -1, the first two drones keep it; after that the count cycles 1, 2, 0, so only
    /// one drone in three keeps it.
    /// </summary>
    static int SounDeleter = -1;
    void Awake()
    {
        // Squares the stop distance because arrival is later tested against sqrMagnitude: the
        // default 4 becomes 16, which still means a radius of 4 units. This runs in Awake, so it
        // applies once per instance, before Start.
        DstStop*=DstStop;
        if (GetComponent<AudioSource>() != null)
        {
            // The random start offset is set before the sound may be destroyed, so drones that
            // keep their sound do not play the clip in unison; the range stops at 80% of the clip
            // length.
            GetComponent<AudioSource>().time = UnityEngine.Random.Range(0f, GetComponent<AudioSource>().clip.length * 0.8f);
            // Values 1 and 2 of the shared counter remove the AudioSource; -1 and 0 keep it and
            // mark the drone as sounding.
            if (SounDeleter >= 1)
            {
                Destroy(GetComponent<AudioSource>());
            }
            else
            {
                MyEngineSound = GetComponent<AudioSource>();
                WithSound = true;
            }
            SounDeleter++;
            if (SounDeleter == 3) SounDeleter = 0;
        }

    }




    /// <summary>
    /// An Agrar drone serves only buildings flagged Agrar; other drones skip buildings with
    /// AgrarTrue while the territory's LActive[6] is on.
    /// </summary>
    public bool Agrar;
    public TERRA MyTerra;

    /// <summary>
    /// Capacity is the largest load. CurrCapacity is the load of the current job, and it is also
    /// the amount held in TovVIRT on both buildings until delivery or destruction. Tov_GetPut is
    /// the goods index of that job.
    /// </summary>
    public int Capacity = 1;
    public int CurrCapacity = 1;
    public int Tov_GetPut = -1;

    public BLD Fly_Get;
    /// <summary>
    /// Landing point at the source, copied when the job is taken; it may be shifted away from the
    /// source's ParkingPlace.
    /// </summary>
    Vector3 parkingCache;
    public BLD Fly_Put;




    float Rot = 0f;
    float Height = 4f;
    float ActTimer = 0f;
    float Speed = 0f;
    public float ActTime = 0.4f;
    public float MaxSpeed = 7f;
    public float DstStop = 4f;
    /// <summary>
    /// Countdown to the next job search. It is reset to a random 0.3 to 1 second, so idle drones do
    /// not all search on the same frame.
    /// </summary>
    float SrchReq = 0.1f;
    // 0 - Ожидает
    // 1 полетел к Fly_Get, отдаваться. 
    // 2 полетел к Fly_Put, с отдачей
    public int State = 0;


    void Start()
    {
        // The y position at spawn becomes the first flight height, and the spawn yaw, converted
        // with H.DEG2RAD, becomes Rot.
        Height = transform.position.y;
        Rot = transform.rotation.eulerAngles.y * H.DEG2RAD;
        // With no assigned territory, simulation mode takes AllTERRA[12]. Otherwise the drone
        // takes the nearest territory whose NewCliff entry is active.
        if (MyTerra == null)
        {
            if (USER_UI.SIMULATION)
            {
                MyTerra = USER_UI.singletone.AllTERRA[12];
            }
            else
            {
                // Starting bound for the squared distance. A territory must be closer than about
                // 316 units to be picked; if none is, MyTerra is left unassigned.
                float MagNum = 100000f;
                foreach (TERRA T in USER_UI.singletone.AllTERRA)
                {
                    if (USER_UI.singletone.NewCliff[T.ID].activeSelf) // если территория открытая 
                    {
                        var MagNow = (transform.position - T.transform.position).sqrMagnitude;
                        if (MagNum > MagNow)
                        {
                            MagNum = MagNow; // запомнтна минимальный маг для определения в какой терре был корабль
                            MyTerra = T;
                        }
                    }
                }
            }
        }
    }


    private void OnDestroy()
    {
      

        // Both active states undo the reservation made when the job was taken: TovVIRT goes down
        // on the target and up on the source. In State 2, Fly_Get has already been set to null, so
        // only the target side is released.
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


    void Update()
    {
        float OldSpeed = Speed;
        // Job search runs only while idle and while the territory's RequestBldReset is 0. In any
        // other idle case the else-if chain below matches nothing, so Speed is left as it is and
        // the drone keeps drifting at that speed.
        if (State == 0 && MyTerra.RequestBldReset == 0)
        {
            H.Fade(ref Speed, 0f, 9.5f);

            SrchReq -= Time.deltaTime;
            if (SrchReq <= 0)
            {
                SrchReq = UnityEngine.Random.Range(0.3f, 1f);
                bool HaveWork = false;
                // Each search starts at full Capacity. The checks below compare free room against
                // this value before CurrCapacity is cut down to the real job size.
                CurrCapacity = Capacity;
                for (int R = 0; R < MyTerra.DRN_Req.Length; R++)
                {
                    if (MyTerra.DRN_Req[R].Sleep == false && MyTerra.DRN_Req[R].ImDownBuilding == false && MyTerra.DRN_From[R].ImDownBuilding == false)
                    {
                        // Each eligible route passes only 30% of the time, so drones polling at
                        // once tend to spread over routes rather than all taking the first one.
                        if (UnityEngine.Random.value > 0.7f)
                        {
                            // Agrar filter on the target, the same rule as applied to the source
                            // further down.
                            if ((!Agrar && (!MyTerra.LActive[6] || (MyTerra.LActive[6] && !MyTerra.DRN_Req[R].AgrarTrue))) || (Agrar && MyTerra.DRN_Req[R].Agrar))
                            {
                                int AddToCliffBilo1 = 0;
                                int AddToCliffSell1 = 0;
                                int AddToCliffBilo2 = 0;
                                int AddToCliffSell2 = 0;
                                // The checks below decide how much the target may take.
                                // Construction requests (BuildIt not -1) are filled up to Tov_REQ,
                                // most finished buildings up to TovMax, and bridge and BuildID 153
                                // buildings up to amounts set by territory rules. Each check
                                // subtracts TovVIRT, so loads already reserved by other drones
                                // count as delivered.
                                int Tov = MyTerra.DRN_Tov[R];


                                ////////////////////////////////////////////////////////
                                ///  CHECK       SPACERK            REQ
                                ////////////////////////////////////////////////////////
                                var CheckSpcrkReq = (MyTerra.DRN_Req[R].BuildIt != -1 && 
                                                         MyTerra.DRN_Req[R].Tov_REQ[Tov] != 0 &&
                                                         MyTerra.DRN_Req[R].Tov_REQ[Tov] - MyTerra.DRN_Req[R].TovVIRT[Tov] > 0);
                                ////////////////////////////////////////////////////////
                                ///  CHECK       BARGE            REQ
                                ////////////////////////////////////////////////////////
                                var CheckBargeReq = (MyTerra.DRN_Req[R].BuildIt == -1 && 
                                                         (MyTerra.DRN_Req[R].BuildID == 26 || MyTerra.DRN_Req[R].BuildID == 42 /*big+lite*/) &&
                                                         MyTerra.DRN_Req[R].Tov_REQ[Tov] != 0 &&
                                                         MyTerra.DRN_Req[R].Tov_REQ[Tov] - MyTerra.DRN_Req[R].TovVIRT[Tov] > 0);                              
                                ///////////////////////////////////////////////////////
                                ///  CHECK       OTHER  FOR BARGE           REQ
                                ////////////////////////////////////////////////////////
                                var CheckOtherReq = (MyTerra.DRN_Req[R].BuildIt == -1 && 
                                                         MyTerra.DRN_Req[R].BuildID != 42 && 
                                                         MyTerra.DRN_Req[R].BuildID != 26 && 
                                                         MyTerra.DRN_Req[R].BuildID != 24 && 
                                                         MyTerra.DRN_Req[R].BuildID != 40 && 
                                                         MyTerra.DRN_Req[R].BuildID != 153 &&
                                                         MyTerra.DRN_Req[R].Tov_REQ[Tov] != 0 &&
                                                         MyTerra.DRN_Req[R].TovMax[Tov] - MyTerra.DRN_Req[R].TovVIRT[Tov] > 0);
                                ////////////////////////////////////////////////////////
                                ///  CHECK       SMORCH           REQ
                                ////////////////////////////////////////////////////////
                                var CheckHospReq = (MyTerra.DRN_Req[R].BuildID == 40 &&
                                                         MyTerra.DRN_Req[R].BargeCanInteract &&
                                                         MyTerra.DRN_Req[R].Tov_REQ[Tov] != 0 &&
                                                         MyTerra.DRN_Req[R].Tov_REQ[Tov] - MyTerra.DRN_Req[R].TovVIRT[Tov] > 0 &&
                                                         ( USER_UI.singletone.AllTERRA[10].ICmoney > 0 ||    (USER_UI.singletone.AllTERRA[10].LActive[11] && (Tov == 0|| Tov == 1|| Tov == 2|| Tov == 5) ) )
                                                 );
                                /////////////////////////////////////////////////
                                /// RESRVS            BRIDGE     OTHER
                                /////////////////////////////////////////////////
                                bool OtherBridg = true;
                                // For BuildID 24 (a bridge), TovACTb adds this bridge's stock to
                                // its partner's stock when a partner exists. The rule arrays are
                                // chosen by BridgeCouple (1 or 2).
                                if (MyTerra.DRN_Req[R].BuildID == 24)
                                {
                                    // Если мосты
                                    int TovACTb = MyTerra.DRN_Req[R].Tov[Tov];
                                    if (MyTerra.DRN_Req[R].HaveBridgeThereBOOL)
                                    {
                                        TovACTb += MyTerra.DRN_Req[R].HaveBridgeThere.Tov[Tov];
                                    }


                                    if (MyTerra.DRN_Req[R].BridgeCouple == 1)
                                    {
                                        // OtherBridg stays true only when all four rule entries
                                        // for this goods still hold their defaults: 77777 for
                                        // SellMore, 0 for the other three.
                                        if (MyTerra.Bridge1_SellMore[Tov] != 77777) OtherBridg = false; // если  имеет правила
                                        if (MyTerra.Bridge1_BuyLess[Tov] != 0) OtherBridg = false; // если  имеет правила
                                        if (MyTerra.Bridge1_OnceBuy[Tov] != 0) OtherBridg = false;
                                        if (MyTerra.Bridge1_OnceSell[Tov] != 0) OtherBridg = false;
                                        if (!OtherBridg)
                                        {

                                            // With own rules set, Bilo1 is the stock above the
                                            // SellMore line. Example: SellMore 50, territory count
                                            // 60, TovACTb 5 gives 15. If SellMore is still 77777
                                            // while OnceSell is set, the result is negative and is
                                            // clamped to 0.
                                            AddToCliffBilo1 = -(MyTerra.Bridge1_SellMore[Tov] - (MyTerra.TovCntSuperAlllVirt[Tov] + TovACTb));
                                            AddToCliffSell1 = MyTerra.Bridge1_OnceSell[Tov];
                                            if (AddToCliffBilo1 < 0) AddToCliffBilo1 = 0;
                                            if (AddToCliffSell1 < 0) AddToCliffSell1 = 0;
                                        }
                                        else
                                        {
                                            if (MyTerra.DRN_Req[R].HaveBridgeThereBOOL)
                                            {
                                                // Without own rules, the partner territory's BuyLess
                                                // sets the amount. Example: BuyLess 40, partner
                                                // count 30, TovACTb 5 gives 5; a negative result is
                                                // clamped to 0.
                                                AddToCliffBilo2 = MyTerra.DRN_Req[R].HaveBridgeThere.MyTerra.Bridge1_BuyLess[Tov] - (MyTerra.DRN_Req[R].HaveBridgeThere.MyTerra.TovCntSuperAlllVirt[Tov] + TovACTb);
                                                AddToCliffSell2 = MyTerra.DRN_Req[R].HaveBridgeThere.MyTerra.Bridge1_OnceBuy[Tov];
                                                if (AddToCliffBilo2 < 0) AddToCliffBilo2 = 0;
                                                if (AddToCliffSell2 < 0) AddToCliffSell2 = 0;
                                            }
                                        }
                                    }
                                    else if (MyTerra.DRN_Req[R].BridgeCouple == 2)
                                    {
                                        if (MyTerra.Bridge2_SellMore[Tov] != 77777) OtherBridg = false; // если  имеет правила
                                        if (MyTerra.Bridge2_BuyLess[Tov] != 0) OtherBridg = false; // если  имеет правила
                                        if (MyTerra.Bridge2_OnceBuy[Tov] != 0) OtherBridg = false;
                                        if (MyTerra.Bridge2_OnceSell[Tov] != 0) OtherBridg = false;
                                        if (!OtherBridg)
                                        {

                                            AddToCliffBilo1 = -(MyTerra.Bridge2_SellMore[Tov] - (MyTerra.TovCntSuperAlllVirt[Tov] + TovACTb));
                                            AddToCliffSell1 = MyTerra.Bridge2_OnceSell[Tov];
                                            if (AddToCliffBilo1 < 0) AddToCliffBilo1 = 0;
                                            if (AddToCliffSell1 < 0) AddToCliffSell1 = 0;
                                        }
                                        else
                                        {
                                            if (MyTerra.DRN_Req[R].HaveBridgeThereBOOL)
                                            {
                                                AddToCliffBilo2 = MyTerra.DRN_Req[R].HaveBridgeThere.MyTerra.Bridge2_BuyLess[Tov] - (MyTerra.DRN_Req[R].HaveBridgeThere.MyTerra.TovCntSuperAlllVirt[Tov] + TovACTb);
                                                AddToCliffSell2 = MyTerra.DRN_Req[R].HaveBridgeThere.MyTerra.Bridge2_OnceBuy[Tov];
                                                if (AddToCliffBilo2 < 0) AddToCliffBilo2 = 0;
                                                if (AddToCliffSell2 < 0) AddToCliffSell2 = 0;
                                            }

                                        }
                                    }

                                }

                                /////////////////////////////////////////////////
                                /// RESRVS      BARGE      REQ
                                /////////////////////////////////////////////////
                                var CheckBargeRquest = (
                                                           MyTerra.DRN_Req[R].RozgruzFirst == false
                                                           && MyTerra.DRN_Req[R].BuildID == 24 && MyTerra.DRN_Req[R].Side_A_wait &&
                                                           MyTerra.DRN_Req[R].TovMax[Tov] - MyTerra.DRN_Req[R].TovVIRT[Tov] >= CurrCapacity
                                                           && CurrCapacity != 0 && (
                                                           (!OtherBridg && AddToCliffBilo1 + AddToCliffSell1 > 0 && MyTerra.DRN_Req[R].TovVIRT[Tov] < AddToCliffBilo1 + AddToCliffSell1)
                                                           ||
                                                           (AddToCliffBilo2 + AddToCliffSell2 > 0 && MyTerra.DRN_Req[R].TovVIRT[Tov] < AddToCliffBilo2 + AddToCliffSell2))
                                                           );

                                // Same test as the side-A check above, but against the partner
                                // bridge's side B, its RozgruzFirst flag and its own TovMax and
                                // TovVIRT.
                                var CheckBargeHaveBridgeThereBOOL = (
                                                                         MyTerra.DRN_Req[R].BuildID == 24 && MyTerra.DRN_Req[R].HaveBridgeThereBOOL 
                                                                                                          && MyTerra.DRN_Req[R].HaveBridgeThere.Side_B_wait 
                                                                                                          && MyTerra.DRN_Req[R].HaveBridgeThere.RozgruzFirst== false &&
                                                                         MyTerra.DRN_Req[R].HaveBridgeThere.TovMax[Tov] - MyTerra.DRN_Req[R].HaveBridgeThere.TovVIRT[Tov] >= CurrCapacity
                                                                         && CurrCapacity != 0 && (
                                                                         (!OtherBridg && AddToCliffBilo1 + AddToCliffSell1 > 0 && MyTerra.DRN_Req[R].HaveBridgeThere.TovVIRT[Tov] < AddToCliffBilo1 + AddToCliffSell1)
                                                                         ||
                                                                         (AddToCliffBilo2 + AddToCliffSell2 > 0 && MyTerra.DRN_Req[R].HaveBridgeThere.TovVIRT[Tov] < AddToCliffBilo2 + AddToCliffSell2))
                                                                     );
                                // For BuildID 153, Bilo1 and Sell1 are computed from the Space
                                // rules, with the same clamping as the bridge rules. This runs
                                // after the bridge checks, so it does not affect them.
                                if (MyTerra.DRN_Req[R].BuildID == 153) // space
                                {
                                    AddToCliffBilo1 = -(MyTerra.Space_SellMore[Tov] - (MyTerra.TovCntSuperAlllVirt[Tov] + MyTerra.DRN_Req[R].Tov[Tov]));
                                    AddToCliffSell1 = MyTerra.Space_OnceSell[Tov];
                                    if (AddToCliffBilo1 < 0) AddToCliffBilo1 = 0;
                                    if (AddToCliffSell1 < 0) AddToCliffSell1 = 0;
                                }


                                /////////////////////////////////////////////////
                                /// RESRVS      BARGE      SPACE
                                /////////////////////////////////////////////////
                                var CheckBargeSpaceReq = (
                                                             MyTerra.DRN_Req[R].BargeCanInteract && MyTerra.DRN_Req[R].BuildID == 153 &&
                                                             MyTerra.DRN_Req[R].TovMax[Tov] - MyTerra.DRN_Req[R].TovVIRT[Tov] >= CurrCapacity
                                                             && CurrCapacity != 0 && 
                                                             AddToCliffBilo1 + AddToCliffSell1 > 0 );


                                /////////////////////////////////////////////////
                                /// RESRVS      HOSPITAL CAPS SPACE
                                /////////////////////////////////////////////////
                                if (MyTerra.DRN_Req[R].TovMax[Tov] - MyTerra.DRN_Req[R].TovVIRT[Tov] >= CurrCapacity && MyTerra.DRN_Req[R].BargeCanInteract
                                  && CurrCapacity != 0 && MyTerra.DRN_Req[R].BuildID == 153 && Tov == 4 && MyTerra.DRN_Req[R].TovVIRT[Tov] < MyTerra.DRN_Req[R].MyTerra.Stats_RESERVED1[29])
                                {
                                    // For BuildID 153 and goods 4, while reserved stock is below
                                    // that territory's Stats_RESERVED1[29], the request is handled
                                    // as a plain fill to TovMax instead of the Space rule amount.
                                    CheckBargeSpaceReq = false;
                                    CheckOtherReq = true;
                                }



                                // When both bridge sides qualify, side A is kept and the
                                // partner-side check is dropped.
                                if (CheckBargeRquest && CheckBargeHaveBridgeThereBOOL) CheckBargeHaveBridgeThereBOOL = false;
                                // A construction request takes priority: every other flag is
                                // cleared, so the amount below stays the outstanding Tov_REQ minus
                                // TovVIRT.
                                if (CheckSpcrkReq)
                                {
                                    CheckBargeRquest = false;
                                    CheckBargeSpaceReq = false;
                                    CheckBargeHaveBridgeThereBOOL = false;
                                    CheckOtherReq = false;
                                    CheckBargeReq = false;
                                    CheckHospReq = false;
                                }
                                if (CheckSpcrkReq
                                   || CheckBargeRquest
                                   || CheckBargeSpaceReq
                                   || CheckBargeHaveBridgeThereBOOL
                                   || CheckOtherReq
                                   || CheckBargeReq
                                   || CheckHospReq)
                                {

                                    // The amount defaults to the outstanding requirement, or to
                                    // the free room up to TovMax for plain fills. Bridge and Space
                                    // matches then replace it with their rule totals.
                                    CurrCapacity = MyTerra.DRN_Req[R].Tov_REQ[Tov] - MyTerra.DRN_Req[R].TovVIRT[Tov];
                                    if (CheckOtherReq) CurrCapacity = MyTerra.DRN_Req[R].TovMax[Tov] - MyTerra.DRN_Req[R].TovVIRT[Tov];




                                    // Bridge loads use rule set 2 (the partner's BuyLess) when
                                    // this bridge has no own rules, and set 1 otherwise. This is
                                    // the same choice made when the amounts were computed.
                                    if (OtherBridg)
                                    {
                                        if (CheckBargeRquest)
                                        {
                                            CurrCapacity = AddToCliffBilo2 + AddToCliffSell2;
                                        }
                                        if (CheckBargeHaveBridgeThereBOOL)
                                        {
                                            CurrCapacity = AddToCliffBilo2 + AddToCliffSell2;
                                        }
                                    }
                                    else
                                    {
                                        if (CheckBargeRquest)
                                        {
                                            CurrCapacity = AddToCliffBilo1 + AddToCliffSell1;
                                        }
                                        if (CheckBargeHaveBridgeThereBOOL)
                                        {

                                            CurrCapacity = AddToCliffBilo1 + AddToCliffSell1;
                                        }
                                    }
                                    if(CheckBargeSpaceReq)
                                    {
                                        CurrCapacity = AddToCliffBilo1 + AddToCliffSell1;
                                    }
                                    // A load never exceeds Capacity.
                                    if (CurrCapacity > Capacity) CurrCapacity = Capacity;

                                    // Outside construction, only full loads are sent. With
                                    // Capacity 5 and 3 still needed, a construction site gets a
                                    // load of 3, while any other building gets 0 and the route is
                                    // skipped.
                                    if (MyTerra.DRN_Req[R].BuildIt == -1 && CurrCapacity < Capacity) CurrCapacity = 0;


                                    if (CurrCapacity > 0)
                                    {
                                        // The route is refused only when both ends are storage
                                        // buildings.
                                        if (!MyTerra.DRN_From[R].Storage || !MyTerra.DRN_Req[R].Storage) // если какой-либо из них НЕ склад то все ок
                                        {
                                            if (MyTerra.DRN_From[R].BuildIt == -1)
                                            {

                                                if ((!Agrar && (!MyTerra.LActive[6] || (MyTerra.LActive[6] && !MyTerra.DRN_From[R].AgrarTrue))) || (Agrar && MyTerra.DRN_From[R].Agrar))
                                                {

                                                    bool Check2 = false;
                                                    // Buildings with BuildID 24 or 153 leave Check2
                                                    // false, so they are never used as a source.
                                                    if (MyTerra.DRN_From[R].BuildID != 24 && MyTerra.DRN_From[R].BuildID != 153)
                                                    {
                                                        // The source must hold the load both in real stock
                                                        // and in unreserved stock (TovVIRT). It must also
                                                        // have no requirement of its own for this goods,
                                                        // unless it is storage.
                                                        Check2 = (MyTerra.DRN_From[R].Tov[Tov] >= CurrCapacity && MyTerra.DRN_From[R].TovVIRT[Tov] >= CurrCapacity && (MyTerra.DRN_From[R].Tov_REQ[Tov] == 0 || MyTerra.DRN_From[R].Storage));
                                                        // Goods 10 is not taken from a building that is both
                                                        // a ruin and asleep.
                                                        if (Check2 && Tov == 10 && MyTerra.DRN_From[R].isRuin && MyTerra.DRN_From[R].Sleep) Check2 = false; // НИКАКИХ БАРЖ С РУИН!!!
                                                    }
                                                    if (Check2)
                                                    {

                                                        // Taking the job. This break leaves the route loop,
                                                        // so the first route that passes wins, and the
                                                        // HaveWork checks after it are not reached.
                                                        State = 1;
                                                        Tov_GetPut = Tov;
                                                        Fly_Get = MyTerra.DRN_From[R];
                                                        parkingCache = Fly_Get.ParkingPlace.position;
                                                        // For source BuildID 170 to 173, the landing point
                                                        // is moved by (-0.7, 0, -1) * 50, which is (-35, 0,
                                                        // -50) units from the ParkingPlace.
                                                        if(Fly_Get.BuildID >= 170 && Fly_Get.BuildID <= 173) // чтоб цистерна не наезжала в погреб , когда разгружается
                                                        {
                                                            parkingCache += (new Vector3(-0.7f,0,-1f))*50;
                                                        }
                                                        Fly_Put = MyTerra.DRN_Req[R];
                                                        // Reservation: the load is at once counted as gone
                                                        // from the source and present at the target. This
                                                        // keeps other drones from booking the same stock or
                                                        // the same room. OnDestroy reverses it.
                                                        Fly_Get.TovVIRT[Tov] -= CurrCapacity;
                                                        Fly_Put.TovVIRT[Tov] += CurrCapacity;
                                                        HaveWork = true;
                                                        break;
                                                    }

                                                }

                                            }

                                            if (HaveWork) break;
                                        }
                                        if (HaveWork) break;
                                    }

                                    if (HaveWork) break;

                                }


                                if (HaveWork) break;

                            }
                            if (HaveWork) break;
                        }
                        if (HaveWork) break;
                    }
                }



            }

        }


        // 0 - Ожидает
        // 1 полетел к Fly_Get
        // 2 полетел к Fly_Put
        else
        if (State == 1)
        {


            // The source was destroyed, so the job is dropped and only the target's reservation is
            // released. The drone then returns to idle.
            if (Fly_Get == null)
            {
                Fly_Put.TovVIRT[Tov_GetPut] -= CurrCapacity;
                Fly_Put = null;
                State = 0;
                Debug.Log("FAIL ANTIBUG_1");
            }
            else
            {

                // Rot is passed to H.AngularFlow_RAD together with the result of H.GetAngle2D
                // toward the landing point, and then applied as yaw.
                float AngDelt = H.GetAngle2D(transform.position.x, transform.position.z, parkingCache.x, parkingCache.z);
                H.AngularFlow_RAD(ref Rot, AngDelt, 4, 5);
                transform.rotation = Quaternion.Euler(0, Rot * H.RAD2DEG, 0);




                // Arrival uses horizontal distance only. Standing 3 units away gives 9, which is
                // within the squared stop distance of 16.
                if ((new Vector2(transform.position.x, transform.position.z) - new Vector2(parkingCache.x , parkingCache.z)).sqrMagnitude <= DstStop)
                {
                    H.Fade(ref Speed, 0, 9.5f);
                    H.Fade(ref Height, parkingCache.y, 3f);
                    // Loading waits until Height exactly equals the landing height, then for more
                    // than ActTime seconds (0.4 by default).
                    if (Height == parkingCache.y)
                    {
                        ActTimer += Time.deltaTime;
                        if (ActTimer > ActTime)
                        {
                            ActTimer = 0f;
                            // Only real stock changes here; TovVIRT on the source was already
                            // lowered when the job was taken.
                            Fly_Get.Tov[Tov_GetPut] -= CurrCapacity;
                            Fly_Get.RefreshStorageVis();
                            Fly_Get = null;
                            State = 2;
                        }
                    }
                }
                else
                {
                    // Cruise height is 10.49 on the way to the source and 6.49 on the way to the
                    // target.
                    H.Fade(ref Height, 10.49f, 3f);
                    float CorrSpeed = MaxSpeed;
                    // A set UnivDone[32] raises the cruise speed by 15%. Speed is passed to H.Fade
                    // at rate 9.5 above height 3.5 and at rate 1 below it.
                    if (USER_UI.singletone.UnivDone[32]) CorrSpeed = MaxSpeed * 1.15f;
                    // Override 4 lowers the speed by up to 30% here and override 7 by up to 45%.
                    // With OWER_FADE 1, 7 becomes 4.9 or 3.85.
                    if (USER_UI.singletone.OWERRIDEID == 4) CorrSpeed *= 1f - USER_UI.singletone.OWER_FADE * 0.3f;
                    if (USER_UI.singletone.OWERRIDEID == 7) CorrSpeed *= 1f - USER_UI.singletone.OWER_FADE * 0.45f;
                    if (Height > 3.5f) H.Fade(ref Speed, CorrSpeed, 9.5f); else H.Fade(ref Speed, CorrSpeed, 1f);
                }
                // летим к Fly_Get
            }


        }
        else
        if (State == 2)
        {


            // The target was destroyed; its reservation goes with it, and the load taken from the
            // source is not returned anywhere.
            if (Fly_Put == null)
            {
                State = 0;
                Debug.Log("FAIL ANTIBUG_2");
            }
            else
            {

                float AngDelt = H.GetAngle2D(transform.position.x, transform.position.z, Fly_Put.ParkingPlace.position.x, Fly_Put.ParkingPlace.position.z);
                H.AngularFlow_RAD(ref Rot, AngDelt, 4, 5);
                transform.rotation = Quaternion.Euler(0, Rot * H.RAD2DEG, 0);




                // On this leg the drone lands at Fly_Put's ParkingPlace directly, with no shifted
                // cached point.
                if ((new Vector2(transform.position.x, transform.position.z) - new Vector2(Fly_Put.ParkingPlace.position.x, Fly_Put.ParkingPlace.position.z)).sqrMagnitude <= DstStop)
                {
                    H.Fade(ref Speed, 0, 9.5f);
                    H.Fade(ref Height, Fly_Put.ParkingPlace.transform.position.y, 3f);
                    if (Height == Fly_Put.ParkingPlace.transform.position.y)
                    {
                        ActTimer += Time.deltaTime;
                        if (ActTimer > ActTime)
                        {
                            ActTimer = 0f;
                            // Delivery adds to real stock only; TovVIRT on the target was already
                            // raised when the job was taken.
                            Fly_Put.Tov[Tov_GetPut] += CurrCapacity;
                            Fly_Put.RefreshStorageVis();
                            Fly_Put = null;
                            State = 0;
                        }
                    }
                }
                else
                {
                    H.Fade(ref Height, 6.49f, 3f);
                    float CorrSpeed = MaxSpeed;
                    if (USER_UI.singletone.UnivDone[32]) CorrSpeed = MaxSpeed * 1.15f;
                    // On the return leg, override 4 lowers the speed by up to 25% and override 7
                    // is not applied.
                    if (USER_UI.singletone.OWERRIDEID == 4) CorrSpeed *= 1f - USER_UI.singletone.OWER_FADE * 0.25f;
                    if (Height > 3.5f) H.Fade(ref Speed, CorrSpeed, 9.5f); else H.Fade(ref Speed, CorrSpeed, 1f);
                }
                // летим к Fly_Put
            }

        }
        if (WithSound && Speed != OldSpeed)
        {
            // Pitch goes from 0.4 at rest to 1.2 at MaxSpeed. With the 15% boost it reaches about
            // 1.32.
            MyEngineSound.pitch = 0.4f + (Speed / MaxSpeed) * 0.8f;
        }
        // The drone moves opposite to transform.forward.
        transform.Translate(-transform.forward * Speed * Time.deltaTime, Space.World);
        var Pos = transform.position;
        // Height is written back into y, so any vertical part of the translation is discarded.
        Pos.y = Height;
        transform.position = Pos;


    }


}
