/*
 * Moves one unit of goods at a time between buildings on the owning TERRA, as a four-state machine
 * driven from Update. In state 0 it scans the parallel arrays DRN_Req, DRN_From and DRN_Tov every
 * 0.3–1.0 seconds; on a match it reserves the unit by moving TovVIRT from the source to the
 * target. State 1 takes the unit from the source's real Tov and settles any purchase payment.
 * State 2 slides the node from From to To, and state 3 adds the unit to the target, settles sale
 * payments and lowers once-only quotas before returning to 0. OnDestroy undoes open TovVIRT
 * reservations, and all work pauses while the owning BLD sleeps or its first AlwaysLight object is
 * inactive.
 */
using UnityEngine;
public class DeliveryNode : MonoBehaviour
{
    [SerializeField]
    private BLD mybld;
    [SerializeField]
    private GameObject SellPlash;
    [SerializeField]
    private GameObject BuyPlash;
    /// <summary>
    /// Per-goods visuals indexed by the goods index; the entry for Tov_GetPut is shown from pickup
    /// until Brrrr reaches 1 or the drop-off happens.
    /// </summary>
    public GameObject[] TovVis;

    /// <summary>
    /// Source building of the current job; set at reservation, swapped to the paired
    /// HaveBridgeThere for a side B pickup, and cleared to null right after pickup.
    /// </summary>
    public BLD Fly_Get;
    /// <summary>
    /// Target building of the current job; set at reservation, swapped to HaveBridgeThere for a
    /// side B drop-off, and cleared when the job ends in state 3.
    /// </summary>
    public BLD Fly_Put;
    /// <summary>
    /// Goods index of the current job, -1 before the first job. Completing a delivery does not
    /// reset it, so OnDestroy relies on State to tell whether a reservation is still open.
    /// </summary>
    public int Tov_GetPut=-1;
    private TERRA MyTerra;
    /// <summary>
    /// Countdown in seconds to the next scan in state 0; starting at 0.1 makes the first scan come
    /// quickly.
    /// </summary>
    private float SrchReq=0.1f;

    /// <summary>
    /// Units carried by the current job, clamped to at most 1 when a match is made. The room checks
    /// in the scan compare against the value left by the previous job or iteration. If a match
    /// leaves it at 0, the tests that require CurrCapacity != 0 fail on later iterations until
    /// another match sets it again.
    /// </summary>
    private int CurrCapacity=1;
    /// <summary>
    /// State 2 is travel from From to To and state 3 is drop-off at the target; the else branch of
    /// Update handles states 1 to 3.
    /// </summary>
    public int State=0;//0-wait 1-flygo 
    [SerializeField]
    private DeliveryNode MyConveyer2;
    [SerializeField]
    private float AllowConv2;
    [SerializeField]
    private DeliveryNode MyConveyer3;
    [SerializeField]
    private float AllowConv3;
    /// <summary>
    /// Visible progress from 0 to 1 along From→To, clamped at 1. Other nodes read it to gate their
    /// own searching, and state 3 sets it back to 0.
    /// </summary>
    public float Brrrr;
    /// <summary>
    /// Keeps counting past 1; the trip ends when it exceeds 3. With EfectSummar 1 the speed is 0.3
    /// per second, so Brrrr reaches 1 after about 3.3 s and the node waits at To until about 10 s.
    /// </summary>
    public float InvisibleBrrrr;

    [SerializeField]
    private Transform From;
    [SerializeField]
    private Transform To;
    /// <summary>
    /// Destroys the detached labels, then rolls back an open reservation. Target TovVIRT drops by
    /// CurrCapacity and source TovVIRT rises by it. In state 2 Fly_Get is already null after
    /// pickup, so only the target side is undone; the source's real stock was already taken and its
    /// virtual count stays matched to it.
    /// </summary>
    void OnDestroy()
    {
        if (SellPlash != null)
        {
            Destroy(SellPlash);
        }
        if (BuyPlash != null)
        {
            Destroy(BuyPlash);
        }
        if (Tov_GetPut != -1) { 
            
            if(State == 1)
            {
                if (Fly_Put != null) { Fly_Put.TovVIRT[Tov_GetPut] -= CurrCapacity; }
                if (Fly_Get != null) { Fly_Get.TovVIRT[Tov_GetPut] += CurrCapacity; }
                
            }
            if (State == 2)
            {
                if (Fly_Put != null) { Fly_Put.TovVIRT[Tov_GetPut] -= CurrCapacity; }
                if (Fly_Get != null) { Fly_Get.TovVIRT[Tov_GetPut] += CurrCapacity; }

            }
        }
    }
    /// <summary>
    /// Runs before the first Update, so MyTerra is cached before any scan reads it. Both labels
    /// move to the scene root, and every non-null goods visual starts hidden.
    /// </summary>
    void Start()
    {
        From.SetParent(gameObject.transform.parent);
        To.SetParent(gameObject.transform.parent);
        SellPlash.transform.parent = null;
        BuyPlash.transform.parent = null;
        for (int i =0;i< TovVis.Length; i++)
        {
            if (TovVis[i] != null) {
                TovVis[i].SetActive(false);
                 }
        }
        MyTerra = mybld.MyTerra;
    }
    /// <summary>
    /// Runs one state step per frame. A successful scan returns at once, so pickup happens no
    /// earlier than the next frame.
    /// </summary>
    void Update()
    {
        // Nothing happens, in any state, while the owning building sleeps or its first AlwaysLight
        // object is missing or inactive.
        if (!mybld.Sleep && mybld.AlwaysLight[0] != null && mybld.AlwaysLight[0].activeSelf)
        {
            // If State is 0 but either conveyor gate is closed, control falls into the else
            // branch, where no state matches, so the frame does nothing.
            if (State == 0 && MyConveyer2.Brrrr > AllowConv2 && MyConveyer3.Brrrr > AllowConv3)
            {

                // Counts the frame time down; each scan sets a fresh random wait between 0.3 and
                // 1.0 seconds.
                SrchReq += -Time.deltaTime;
                if (SrchReq <= 0)
                {
                    SrchReq = Random.Range(0.3f, 1.0f);
                    bool FindSome = false;
                    // Index i pairs a target (DRN_Req[i]), a source (DRN_From[i]) and a goods
                    // index (DRN_Tov[i]); DRN_From and DRN_Tov are read at the same index as
                    // DRN_Req.
                    for (int i = 0; i < MyTerra.DRN_Req.Length; i++)
                    {
                        // Skips pairs whose target sleeps or whose target or source has
                        // ImDownBuilding set. Random.value > 0.6 gives each remaining pair roughly
                        // a 40% chance of being examined on a given scan.
                        if (!MyTerra.DRN_Req[i].Sleep && !MyTerra.DRN_Req[i].ImDownBuilding && !MyTerra.DRN_From[i].ImDownBuilding && Random.value > 0.6f)
                        {
                            // Quantity limits for BuildID 24 targets, taken from the Bridge
                            // settings. The Put counts come from SellMore and OnceSell on this
                            // terra, and the Get counts from BuyLess and OnceBuy on the paired
                            // building's terra. All are clamped at 0 and stay 0 for other
                            // BuildIDs.
                            int GetGetCount = 0;
                            int GetPutCount = 0;
                            int GetGetCountOnce = 0;
                            int GetPutCountOnce = 0;
                            int Tov = MyTerra.DRN_Tov[i];
                            // A target whose BuildIt is not -1 still needs goods while Tov_REQ
                            // minus TovVIRT is positive. For example, Tov_REQ 5 with 3 already
                            // reserved leaves 2 outstanding, so the flag is true.
                            bool MIREQ = MyTerra.DRN_Req[i].BuildIt != -1 && MyTerra.DRN_Req[i].Tov_REQ[Tov] != 0 && MyTerra.DRN_Req[i].Tov_REQ[Tov] - MyTerra.DRN_Req[i].TovVIRT[Tov] > 0;
                            // BuildID 26 or 42 targets with BuildIt -1 use the same outstanding
                            // test against Tov_REQ.
                            bool PAYS_PLACE = MyTerra.DRN_Req[i].BuildIt == -1 && (MyTerra.DRN_Req[i].BuildID == 26 || MyTerra.DRN_Req[i].BuildID == 42) && MyTerra.DRN_Req[i].Tov_REQ[Tov] != 0 && MyTerra.DRN_Req[i].Tov_REQ[Tov] - MyTerra.DRN_Req[i].TovVIRT[Tov] > 0;

                            // Other BuildIDs with BuildIt -1 and any nonzero Tov_REQ are filled up
                            // to TovMax rather than Tov_REQ. The listed BuildIDs are excluded
                            // because they have their own flags.
                            bool MIBRIDGE_NoREQ = MyTerra.DRN_Req[i].BuildIt == -1 && MyTerra.DRN_Req[i].BuildID != 42 && MyTerra.DRN_Req[i].BuildID != 26 && MyTerra.DRN_Req[i].BuildID != 24 && MyTerra.DRN_Req[i].BuildID != 40 && MyTerra.DRN_Req[i].BuildID != 153 && MyTerra.DRN_Req[i].Tov_REQ[Tov] != 0 && MyTerra.DRN_Req[i].TovMax[Tov] - MyTerra.DRN_Req[i].TovVIRT[Tov] > 0;
                            // BuildID 40 targets accept goods only while BargeCanInteract is set
                            // and Tov_REQ is still outstanding.
                            bool MIPORTAL = MyTerra.DRN_Req[i].BuildID == 40 && MyTerra.DRN_Req[i].BargeCanInteract && MyTerra.DRN_Req[i].Tov_REQ[Tov]!=0 && MyTerra.DRN_Req[i].Tov_REQ[Tov] - MyTerra.DRN_Req[i].TovVIRT[Tov] > 0;
                            // Stays true only while the couple's settings for this goods are at
                            // their defaults: SellMore equal to 77777 and BuyLess, OnceBuy and
                            // OnceSell all 0. False selects the sell limits, true selects the buy
                            // limits from the paired terra.
                            bool MIBRIDGE_ABLE = true;
                            int SELLUP_EXTRA = 0;
                            // SELLUP_EXTRA counts the target's real stock plus the paired
                            // building's stock, so goods already waiting at the couple count
                            // toward the limits.
                            if (MyTerra.DRN_Req[i].BuildID == 24) { SELLUP_EXTRA = MyTerra.DRN_Req[i].Tov[Tov]; if (MyTerra.DRN_Req[i].HaveBridgeThereBOOL){ SELLUP_EXTRA+=MyTerra.DRN_Req[i].HaveBridgeThere.Tov[Tov]; } if (MyTerra.DRN_Req[i].BridgeCouple == 1)
                                {
                                    if (MyTerra.Bridge1_SellMore[Tov] != 77777) { MIBRIDGE_ABLE = false; }
                                    if (MyTerra.Bridge1_BuyLess[Tov] != 0) { MIBRIDGE_ABLE = false; }
                                    if (MyTerra.Bridge1_OnceBuy[Tov] != 0) { MIBRIDGE_ABLE = false; }
                                    if (MyTerra.Bridge1_OnceSell[Tov] != 0) { MIBRIDGE_ABLE = false; }
                                    if (!MIBRIDGE_ABLE)
                                    {
                                        // The surplus above the sell threshold: (total virtual
                                        // count + SELLUP_EXTRA) − SellMore. For example, SellMore
                                        // 50, total 58 and extra 2 give 60 − 50 = 10. A total
                                        // below the threshold clamps to 0.
                                        GetPutCount = -(MyTerra.Bridge1_SellMore[Tov] - (MyTerra.TovCntSuperAlllVirt[Tov] + SELLUP_EXTRA));
                                        GetPutCountOnce = MyTerra.Bridge1_OnceSell[Tov];
                                        if (GetPutCount < 0) { GetPutCount = 0; }
                                        if (GetPutCountOnce < 0) { GetPutCountOnce = 0; }
                                    }
                                    else if (MyTerra.DRN_Req[i].HaveBridgeThereBOOL) {
                                        // The shortfall on the paired terra: BuyLess − (that
                                        // terra's total virtual count + SELLUP_EXTRA). For
                                        // example, BuyLess 20, total 12 and extra 3 give 5. This
                                        // is computed only when a paired building exists and the
                                        // settings are at their defaults.
                                        GetGetCount = MyTerra.DRN_Req[i].HaveBridgeThere.MyTerra.Bridge1_BuyLess[Tov] - (MyTerra.DRN_Req[i].HaveBridgeThere.MyTerra.TovCntSuperAlllVirt[Tov] + SELLUP_EXTRA);
                                        GetGetCountOnce = MyTerra.DRN_Req[i].HaveBridgeThere.MyTerra.Bridge1_OnceBuy[Tov];
                                        if (GetGetCount < 0) { GetGetCount = 0; }
                                        if (GetGetCountOnce < 0) { GetGetCountOnce = 0; }
                                    }
                                }
                                else if (MyTerra.DRN_Req[i].BridgeCouple == 2)
                                {
                                    // The same limits, using the Bridge2 arrays for BridgeCouple
                                    // 2.
                                    if (MyTerra.Bridge2_SellMore[Tov] != 77777) { MIBRIDGE_ABLE = false; }
                                    if (MyTerra.Bridge2_BuyLess[Tov] != 0) { MIBRIDGE_ABLE = false; }
                                    if (MyTerra.Bridge2_OnceBuy[Tov] != 0) { MIBRIDGE_ABLE = false; }
                                    if (MyTerra.Bridge2_OnceSell[Tov] != 0) { MIBRIDGE_ABLE = false; }
                                    if (!MIBRIDGE_ABLE)
                                    {
                                        GetPutCount = -(MyTerra.Bridge2_SellMore[Tov] - (MyTerra.TovCntSuperAlllVirt[Tov] + SELLUP_EXTRA));
                                        GetPutCountOnce = MyTerra.Bridge2_OnceSell[Tov];
                                        if (GetPutCount < 0) { GetPutCount = 0; }
                                        if (GetPutCountOnce < 0) { GetPutCountOnce = 0; }
                                    }
                                    else if (MyTerra.DRN_Req[i].HaveBridgeThereBOOL)
                                    {
                                        GetGetCount = MyTerra.DRN_Req[i].HaveBridgeThere.MyTerra.Bridge2_BuyLess[Tov] - (MyTerra.DRN_Req[i].HaveBridgeThere.MyTerra.TovCntSuperAlllVirt[Tov] + SELLUP_EXTRA);
                                        GetGetCountOnce = MyTerra.DRN_Req[i].HaveBridgeThere.MyTerra.Bridge2_OnceBuy[Tov];
                                        if (GetGetCount < 0) { GetGetCount = 0; }
                                        if (GetGetCountOnce < 0) { GetGetCountOnce = 0; }
                                    }
                                }
                            }

                            // The target's own side qualifies when it is BuildID 24, has
                            // RozgruzFirst off and Side_A_wait on, and has room for CurrCapacity.
                            // Because && binds tighter than ||, the tail reads (sell mode,
                            // positive Put total and TovVIRT below it) or (positive Get total and
                            // TovVIRT below it). The Get totals are nonzero only in buy mode.
                            bool MIBRIDGE_SIDEA = !MyTerra.DRN_Req[i].RozgruzFirst && MyTerra.DRN_Req[i].BuildID == 24 && MyTerra.DRN_Req[i].Side_A_wait && MyTerra.DRN_Req[i].TovMax[Tov] - MyTerra.DRN_Req[i].TovVIRT[Tov] >= CurrCapacity && CurrCapacity != 0 && (!MIBRIDGE_ABLE && GetPutCount + GetPutCountOnce > 0 && MyTerra.DRN_Req[i].TovVIRT[Tov] < GetPutCount + GetPutCountOnce || GetGetCount + GetGetCountOnce > 0 && MyTerra.DRN_Req[i].TovVIRT[Tov] < GetGetCount + GetGetCountOnce);
                            // The same test applied to the paired building HaveBridgeThere, using
                            // Side_B_wait and that building's room and TovVIRT.
                            bool MIBRIDGE_SIDEB = MyTerra.DRN_Req[i].BuildID == 24 && MyTerra.DRN_Req[i].HaveBridgeThereBOOL && MyTerra.DRN_Req[i].HaveBridgeThere.Side_B_wait && !MyTerra.DRN_Req[i].HaveBridgeThere.RozgruzFirst && MyTerra.DRN_Req[i].HaveBridgeThere.TovMax[Tov] - MyTerra.DRN_Req[i].HaveBridgeThere.TovVIRT[Tov] >= CurrCapacity && CurrCapacity != 0 && (!MIBRIDGE_ABLE && GetPutCount + GetPutCountOnce > 0 && MyTerra.DRN_Req[i].HaveBridgeThere.TovVIRT[Tov] < GetPutCount + GetPutCountOnce || GetGetCount + GetGetCountOnce > 0 && MyTerra.DRN_Req[i].HaveBridgeThere.TovVIRT[Tov] < GetGetCount + GetGetCountOnce);

                                // BuildID 153 targets never enter the BuildID 24 block, so their
                                // Put counts start at 0. Here they come from Space_SellMore and
                                // Space_OnceSell, with the target's own stock in place of
                                // SELLUP_EXTRA.
                                if (MyTerra.DRN_Req[i].BuildID == 153) {
                                GetPutCount = -(MyTerra.Space_SellMore[Tov] - (MyTerra.TovCntSuperAlllVirt[Tov] + MyTerra.DRN_Req[i].Tov[Tov]));
                                GetPutCountOnce = MyTerra.Space_OnceSell[Tov];
                                if (GetPutCount < 0) { GetPutCount = 0; }
                                if (GetPutCountOnce < 0) { GetPutCountOnce = 0; }
                            }
                            // The target qualifies when it accepts interaction, has room for
                            // CurrCapacity and has a positive Put total.
                            bool MISPACE = MyTerra.DRN_Req[i].BargeCanInteract && MyTerra.DRN_Req[i].BuildID == 153 && MyTerra.DRN_Req[i].TovMax[Tov] - MyTerra.DRN_Req[i].TovVIRT[Tov] >= CurrCapacity && CurrCapacity != 0  && GetPutCount + GetPutCountOnce > 0 ;
                            // For goods 4 at a BuildID 153 target, while its TovVIRT[4] is below
                            // its terra's Stats_RESERVED1[29], the pair is handled as a
                            // fill-to-TovMax job instead of a Space sale.
                            if (MyTerra.DRN_Req[i].TovMax[Tov] - MyTerra.DRN_Req[i].TovVIRT[Tov] >= CurrCapacity && MyTerra.DRN_Req[i].BargeCanInteract && CurrCapacity != 0 && MyTerra.DRN_Req[i].BuildID == 153 && Tov==4 && MyTerra.DRN_Req[i].TovVIRT[4]< MyTerra.DRN_Req[i].MyTerra.Stats_RESERVED1[29]) {
                                MISPACE = false;
                                MIBRIDGE_NoREQ = true;
                            }
                            // When both sides of the couple qualify, the target's own side A wins.
                            if (MIBRIDGE_SIDEA && MIBRIDGE_SIDEB) { MIBRIDGE_SIDEB = false; }

                            // A pending Tov_REQ outranks every other case. Clearing the other
                            // flags means capacity comes from Tov_REQ and Fly_Put stays the target
                            // itself, never its paired building.
                            if (MIREQ) {
                                MIBRIDGE_SIDEA = false;
                                MISPACE = false;
                                MIBRIDGE_SIDEB = false;
                                MIBRIDGE_NoREQ = false;
                                PAYS_PLACE = false;
                                MIPORTAL = false;
                            }
                            if (MIREQ || MIBRIDGE_SIDEA || MISPACE || MIBRIDGE_SIDEB || MIBRIDGE_NoREQ || PAYS_PLACE || MIPORTAL)
                            {
                                // Capacity defaults to the outstanding Tov_REQ. Each later branch
                                // that applies overwrites it, so the last matching flag decides.
                                CurrCapacity = MyTerra.DRN_Req[i].Tov_REQ[Tov] - MyTerra.DRN_Req[i].TovVIRT[Tov];
                                if (MIBRIDGE_NoREQ)
                                {
                                    CurrCapacity = MyTerra.DRN_Req[i].TovMax[Tov] - MyTerra.DRN_Req[i].TovVIRT[Tov];
                                }
                                if (MIBRIDGE_ABLE)
                                {
                                    if (MIBRIDGE_SIDEA)
                                    {
                                        CurrCapacity = GetGetCount + GetGetCountOnce;

                                    }
                                    if (MIBRIDGE_SIDEB)
                                    {
                                        CurrCapacity = GetGetCount + GetGetCountOnce;

                                    }
                                }
                                else
                                {
                                    if (MIBRIDGE_SIDEA)
                                    {
                                        CurrCapacity = GetPutCount + GetPutCountOnce;
                                    }
                                    if (MIBRIDGE_SIDEB)
                                    {
                                        CurrCapacity = GetPutCount + GetPutCountOnce;
                                    }
                                }
                                if (MISPACE)
                                {
                                    CurrCapacity = GetPutCount + GetPutCountOnce;
                                }
                                // Each job carries at most one unit; an outstanding amount of 7
                                // still yields a capacity of 1.
                                if (CurrCapacity > 1) { CurrCapacity = 1; }
                                // A capacity of 0 or less skips the source search, leaving the
                                // reservation counts untouched.
                                if (CurrCapacity > 0)
                                {
                                    // Only a source with BuildIt -1 can supply goods.
                                    if (MyTerra.DRN_From[i].BuildIt == -1)
                                    {
                                        // A BuildID 40 source sells when its Tov_REQ for the goods
                                        // is negative, its real and virtual stock cover the
                                        // capacity, and its terra can afford TovPrice × capacity.
                                        // For example, price 12 with 10 in ICmoney fails.
                                        bool BUILDING_WillSell = MyTerra.DRN_From[i].BuildID == 40 && MyTerra.DRN_From[i].Tov_REQ[Tov] < 0 && MyTerra.DRN_From[i].Tov[Tov] >= CurrCapacity && MyTerra.DRN_From[i].TovVIRT[Tov] >= CurrCapacity && MyTerra.DRN_From[i].BargeCanInteract && !(MyTerra.DRN_From[i].MyTerra.TovPrice[Tov] * CurrCapacity > MyTerra.DRN_From[i].MyTerra.ICmoney);
                                        bool MIBRIDGE_SIDEA_FIX = false;
                                        bool MIBRIDGE_SIDEB_FIX = false;
                                        bool MISPACE_FIX = false;
                                        if (MyTerra.DRN_From[i].BridgeCouple == 1)
                                        {
                                            // Recomputed from this terra's Bridge1 settings only
                                            // when the target is BuildID 24; for any other target
                                            // it stays true.
                                            bool MIBRIDGE_ABLE_FIX = true;
                                            if (MyTerra.DRN_Req[i].BuildID == 24)
                                            {
                                                if (MyTerra.Bridge1_SellMore[Tov] != 77777) { MIBRIDGE_ABLE_FIX = false; }
                                                if (MyTerra.Bridge1_BuyLess[Tov] != 0) { MIBRIDGE_ABLE_FIX = false; }
                                                if (MyTerra.Bridge1_OnceBuy[Tov] != 0) { MIBRIDGE_ABLE_FIX = false; }
                                                if (MyTerra.Bridge1_OnceSell[Tov] != 0) { MIBRIDGE_ABLE_FIX = false; }
                                            }
                                            // A side A pickup needs the source's own stock and the
                                            // cost covered, or waived when LActive[11] is on for
                                            // goods 0, 1, 2 or 5. If the settings are default, a
                                            // once-sell quota exists, or TovCntAll has reached
                                            // SellMore, it also needs buy mode, no OnceBuy on the
                                            // paired terra, and paired TovCntAll + SELLUP_EXTRA
                                            // above a nonzero BuyLess. For example, 18 + 3 > 20
                                            // passes.
                                            MIBRIDGE_SIDEA_FIX = MyTerra.DRN_From[i].BuildID == 24 && MyTerra.DRN_From[i].HaveBridgeThereBOOL && MyTerra.DRN_From[i].Side_A_wait && MyTerra.DRN_From[i].RozgruzFirst && MyTerra.DRN_From[i].Tov[Tov] >= CurrCapacity && MyTerra.DRN_From[i].TovVIRT[Tov] >= CurrCapacity && ((MyTerra.TovPrice[Tov] * CurrCapacity <= MyTerra.ICmoney || MyTerra.LActive[11] && (Tov == 0 || Tov == 1 || Tov == 2 || Tov == 5)) && ((MIBRIDGE_ABLE_FIX || MyTerra.Bridge1_OnceSell[Tov] != 0 || MyTerra.Bridge1_SellMore[Tov] != 77777 && MyTerra.TovCntAll[Tov] >= MyTerra.Bridge1_SellMore[Tov]) ? (MIBRIDGE_ABLE && MyTerra.DRN_From[i].HaveBridgeThere.MyTerra.Bridge1_OnceBuy[Tov] == 0 ? MyTerra.DRN_From[i].HaveBridgeThere.MyTerra.Bridge1_BuyLess[Tov] != 0 ? MyTerra.DRN_From[i].HaveBridgeThere.MyTerra.TovCntAll[Tov] + SELLUP_EXTRA > MyTerra.DRN_From[i].HaveBridgeThere.MyTerra.Bridge1_BuyLess[Tov] : true : false) : true));

                                            // The mirror of the side A pickup, using the paired
                                            // building's stock and its Side_B_wait and
                                            // RozgruzFirst flags.
                                            MIBRIDGE_SIDEB_FIX = MyTerra.DRN_From[i].BuildID == 24 && MyTerra.DRN_From[i].HaveBridgeThereBOOL && MyTerra.DRN_From[i].HaveBridgeThere.Side_B_wait && MyTerra.DRN_From[i].HaveBridgeThere.RozgruzFirst && MyTerra.DRN_From[i].HaveBridgeThere.Tov[Tov] >= CurrCapacity && MyTerra.DRN_From[i].HaveBridgeThere.TovVIRT[Tov] >= CurrCapacity && ((MyTerra.TovPrice[Tov] * CurrCapacity <= MyTerra.ICmoney || MyTerra.LActive[11] && (Tov == 0 || Tov == 1 || Tov == 2 || Tov == 5)) && ((MIBRIDGE_ABLE_FIX || MyTerra.Bridge1_OnceSell[Tov] != 0 || MyTerra.Bridge1_SellMore[Tov] != 77777 && MyTerra.TovCntAll[Tov] >= MyTerra.Bridge1_SellMore[Tov]) ? (MIBRIDGE_ABLE && MyTerra.DRN_From[i].HaveBridgeThere.MyTerra.Bridge1_OnceBuy[Tov] == 0 ? MyTerra.DRN_From[i].HaveBridgeThere.MyTerra.Bridge1_BuyLess[Tov] != 0 ? MyTerra.DRN_From[i].HaveBridgeThere.MyTerra.TovCntAll[Tov] + SELLUP_EXTRA > MyTerra.DRN_From[i].HaveBridgeThere.MyTerra.Bridge1_BuyLess[Tov] : true : false) : true));
                                        }
                                        else if (MyTerra.DRN_From[i].BridgeCouple == 2)
                                        {
                                            // The same pickup rules, using the Bridge2 arrays for
                                            // BridgeCouple 2.
                                            bool MIBRIDGE_ABLE_FIX = true;
                                            if (MyTerra.DRN_Req[i].BuildID == 24)
                                            {
                                                if (MyTerra.Bridge2_SellMore[Tov] != 77777) { MIBRIDGE_ABLE_FIX = false; }
                                                if (MyTerra.Bridge2_BuyLess[Tov] != 0) { MIBRIDGE_ABLE_FIX = false; }
                                                if (MyTerra.Bridge2_OnceBuy[Tov] != 0) { MIBRIDGE_ABLE_FIX = false; }
                                                if (MyTerra.Bridge2_OnceSell[Tov] != 0) { MIBRIDGE_ABLE_FIX = false; }
                                            }
                                            MIBRIDGE_SIDEA_FIX = MyTerra.DRN_From[i].BuildID == 24 && MyTerra.DRN_From[i].HaveBridgeThereBOOL && MyTerra.DRN_From[i].Side_A_wait && MyTerra.DRN_From[i].RozgruzFirst && MyTerra.DRN_From[i].Tov[Tov] >= CurrCapacity && MyTerra.DRN_From[i].TovVIRT[Tov] >= CurrCapacity && ((MyTerra.TovPrice[Tov] * CurrCapacity <= MyTerra.ICmoney || MyTerra.LActive[11] && (Tov == 0 || Tov == 1 || Tov == 2 || Tov == 5)) && ((MIBRIDGE_ABLE_FIX || MyTerra.Bridge2_OnceSell[Tov] != 0 || MyTerra.Bridge2_SellMore[Tov] != 77777 && MyTerra.TovCntAll[Tov] >= MyTerra.Bridge2_SellMore[Tov]) ? (MIBRIDGE_ABLE && MyTerra.DRN_From[i].HaveBridgeThere.MyTerra.Bridge2_OnceBuy[Tov] == 0 ? MyTerra.DRN_From[i].HaveBridgeThere.MyTerra.Bridge2_BuyLess[Tov] != 0 ? MyTerra.DRN_From[i].HaveBridgeThere.MyTerra.TovCntAll[Tov] + SELLUP_EXTRA > MyTerra.DRN_From[i].HaveBridgeThere.MyTerra.Bridge2_BuyLess[Tov] : true : false) : true));

                                            MIBRIDGE_SIDEB_FIX = MyTerra.DRN_From[i].BuildID == 24 && MyTerra.DRN_From[i].HaveBridgeThereBOOL && MyTerra.DRN_From[i].HaveBridgeThere.Side_B_wait && MyTerra.DRN_From[i].HaveBridgeThere.RozgruzFirst && MyTerra.DRN_From[i].HaveBridgeThere.Tov[Tov] >= CurrCapacity && MyTerra.DRN_From[i].HaveBridgeThere.TovVIRT[Tov] >= CurrCapacity && ((MyTerra.TovPrice[Tov] * CurrCapacity <= MyTerra.ICmoney || MyTerra.LActive[11] && (Tov == 0 || Tov == 1 || Tov == 2 || Tov == 5)) && ((MIBRIDGE_ABLE_FIX || MyTerra.Bridge2_OnceSell[Tov] != 0 || MyTerra.Bridge2_SellMore[Tov] != 77777 && MyTerra.TovCntAll[Tov] >= MyTerra.Bridge2_SellMore[Tov]) ? (MIBRIDGE_ABLE && MyTerra.DRN_From[i].HaveBridgeThere.MyTerra.Bridge2_OnceBuy[Tov] == 0 ? MyTerra.DRN_From[i].HaveBridgeThere.MyTerra.Bridge2_BuyLess[Tov] != 0 ? MyTerra.DRN_From[i].HaveBridgeThere.MyTerra.TovCntAll[Tov] + SELLUP_EXTRA > MyTerra.DRN_From[i].HaveBridgeThere.MyTerra.Bridge2_BuyLess[Tov] : true : false) : true));
                                        }
                                        // Unlike on the target side, when both source sides
                                        // qualify, side B is kept.
                                        if (MIBRIDGE_SIDEA_FIX && MIBRIDGE_SIDEB_FIX) { MIBRIDGE_SIDEA_FIX = false; }
                                        // A BuildID 153 source gives goods only when
                                        // BargeCanInteract is set, its real and virtual stock
                                        // cover the capacity, and its Tov_REQ for the goods is
                                        // negative.
                                        MISPACE_FIX = MyTerra.DRN_From[i].BuildID == 153 && MyTerra.DRN_From[i].BargeCanInteract && (MyTerra.DRN_From[i].Tov[Tov] >= CurrCapacity && MyTerra.DRN_From[i].TovVIRT[Tov] >= CurrCapacity && MyTerra.DRN_From[i].Tov_REQ[Tov] < 0 );
                                        bool MOVE1 = false;
                                        // A plain source gives goods only if its real and virtual
                                        // stock cover the capacity and it does not list the goods
                                        // in Tov_REQ, unless it is marked Storage.
                                        if (!MIBRIDGE_SIDEA_FIX && !MIBRIDGE_SIDEB_FIX && !BUILDING_WillSell && !MISPACE_FIX && MyTerra.DRN_From[i].BuildID != 24 && MyTerra.DRN_From[i].BuildID != 153) { MOVE1 = MyTerra.DRN_From[i].Tov[Tov] >= CurrCapacity && MyTerra.DRN_From[i].TovVIRT[Tov] >= CurrCapacity && (MyTerra.DRN_From[i].Tov_REQ[Tov] == 0 || MyTerra.DRN_From[i].Storage);
                                            // Goods 10 is not taken from a ruin that is asleep.
                                            if (MOVE1 && Tov == 10 && MyTerra.DRN_From[i].isRuin && MyTerra.DRN_From[i].Sleep) { MOVE1 = false; }
                                                    }

                                        // Reserves the unit by lowering the source's TovVIRT and
                                        // raising the target's TovVIRT. Scans by other nodes read
                                        // these counts, so they treat the unit as already taken
                                        // and the room as already filled.
                                        if (MOVE1 || MIBRIDGE_SIDEA_FIX || MIBRIDGE_SIDEB_FIX || BUILDING_WillSell || MISPACE_FIX)
                                        {
                                            State = 1;
                                            Tov_GetPut = Tov;
                                            Fly_Get = MyTerra.DRN_From[i];
                                            if (MIBRIDGE_SIDEB_FIX) { Fly_Get = MyTerra.DRN_From[i].HaveBridgeThere; }
                                            Fly_Put = MyTerra.DRN_Req[i];
                                            if (MIBRIDGE_SIDEB) { Fly_Put = MyTerra.DRN_Req[i].HaveBridgeThere; }
                                            Fly_Get.TovVIRT[Tov] -= CurrCapacity;
                                            Fly_Put.TovVIRT[Tov] += CurrCapacity;
                                            FindSome = true;
                                            // Returning ends the frame with State 1 set, so the
                                            // pickup runs on a later frame.
                                            return;
                                        }
                                    }
                                    if (FindSome) { break; }

                                }
                                if (FindSome) { break; }





                            }
                            if (FindSome) { break; }
                        }
                    }
                }
            }
            else
            {
                if (State == 1)
                {
                    // The source was destroyed before pickup. The target's reservation is undone
                    // and the node goes back to searching.
                    if (Fly_Get == null) { Fly_Put.TovVIRT[Tov_GetPut] -= CurrCapacity;  Fly_Put = null; State = 0; TovVis[Tov_GetPut].SetActive(false); }
                    else
                    {
                        // A pickup from a BuildID 24 source on another terra charges this node's
                        // terra a blended price of (3 × paired terra price + source terra price) /
                        // 4 × capacity. Integer division happens first: prices 10 and 14 give 44 /
                        // 4 = 11, while 10 and 13 give 43 / 4 = 10.
                        if (Fly_Get.BuildID == 24&&Fly_Get.MyTerra != MyTerra && Fly_Get.Side_B_wait)
                        {
                            int PAY_ADD = (Fly_Get.HaveBridgeThere.MyTerra.TovPrice[Tov_GetPut] * 3 + Fly_Get.MyTerra.TovPrice[Tov_GetPut]) / 4 * CurrCapacity;
                            // With LActive[11] on, goods 0, 1, 2 and 5 are free.
                            if (MyTerra.LActive[11]) { if (Tov_GetPut == 0 || Tov_GetPut == 1 || Tov_GetPut == 2 || Tov_GetPut == 5) { PAY_ADD = 0; } }
                            MyTerra.ICmoney-= PAY_ADD;
                            Fly_Get.HaveBridgeThere.IncTradeStats_BUY(PAY_ADD);
                            MyTerra.Stats_TovBuys[Tov_GetPut]+= CurrCapacity;
                            MyTerra.Stats_RESERVED1[2] += PAY_ADD;
                            BuyPlash.transform.position = Fly_Get.HaveBridgeThere.transform.position + new Vector3(Random.Range(-1f, 1f), Random.Range(0.9f, 2.7f), Random.Range(-1f, 1f));
                            BuyPlash.SetActive(true);
                            BuyPlash.GetComponent<TextMesh>().text = "-"+PAY_ADD+"¢";
                        
                        }
                        // A side A pickup on this terra weights the price the other way: (3 × own
                        // terra price + paired terra price) / 4.
                        if (Fly_Get.BuildID == 24 && Fly_Get.MyTerra == MyTerra && Fly_Get.Side_A_wait && Fly_Get.HaveBridgeThereBOOL)
                        {
                            int PAY_ADD = (Fly_Get.MyTerra.TovPrice[Tov_GetPut] * 3 + Fly_Get.HaveBridgeThere.MyTerra.TovPrice[Tov_GetPut]) / 4 * CurrCapacity;
                            if (MyTerra.LActive[11]) { if (Tov_GetPut == 0 || Tov_GetPut == 1 || Tov_GetPut == 2 || Tov_GetPut == 5) { PAY_ADD = 0; } }
                            MyTerra.ICmoney -= PAY_ADD;
                            Fly_Get.IncTradeStats_BUY(PAY_ADD);
                            MyTerra.Stats_TovBuys[Tov_GetPut]+= CurrCapacity;
                            MyTerra.Stats_RESERVED1[2]+= PAY_ADD;
                            BuyPlash.transform.position = Fly_Get.transform.position + new Vector3(Random.Range(-1f, 1f), Random.Range(0.9f, 2.7f), Random.Range(-1f, 1f));
                            BuyPlash.SetActive(true);
                            BuyPlash.GetComponent<TextMesh>().text = "-" + PAY_ADD+ "¢";
                        }
                        // A BuildID 40 pickup charges the full TovPrice × capacity to the source's
                        // own terra, reports it through BuyFromOrbit, and lowers Portal_OnceBuy,
                        // clamped at 0. The open trade panel is refreshed when it shows that
                        // terra.
                        if (Fly_Get.BuildID == 40)
                        {
                            int PAY_ADD = Fly_Get.MyTerra.TovPrice[Tov_GetPut] * CurrCapacity;
                            Fly_Get.MyTerra.ICmoney -= PAY_ADD;
                            Fly_Get.IncTradeStats_BUY(PAY_ADD);
                            MyTerra.Stats_TovBuys[Tov_GetPut] += CurrCapacity;
                            MyTerra.Stats_RESERVED1[1] += PAY_ADD;

                            USER_UI.BuyFromOrbit(Tov_GetPut, CurrCapacity, false, MyTerra.TovPrice[Tov_GetPut]);
                           
                            BuyPlash.transform.position = transform.position + new Vector3(Random.Range(-1f, 1f), Random.Range(0.3f, 1.7f), Random.Range(-1f, 1f));
                            BuyPlash.SetActive(true);
                            BuyPlash.GetComponent<TextMesh>().text = "-" + PAY_ADD+ "¢";
                            if (Fly_Get.MyTerra.Portal_OnceBuy[Tov_GetPut] > 0) {
                                Fly_Get.MyTerra.Portal_OnceBuy[Tov_GetPut] -= CurrCapacity;
                                if (Fly_Get.MyTerra.Portal_OnceBuy[Tov_GetPut] < 0){ Fly_Get.MyTerra.Portal_OnceBuy[Tov_GetPut] = 0;}
                                if (USER_UI.singletone.Spec_TradeNew.activeInHierarchy&& USER_UI.singletone.BuildHere.MyTerra.ID == Fly_Get.MyTerra.ID) { USER_UI.singletone.SetBuySellSettingsAsText(); }
                            }


                        }
                        // Real stock leaves the source only now; its virtual count was lowered at
                        // reservation. The node then snaps to From with both progress counters at
                        // 0.
                        Fly_Get.Tov[Tov_GetPut] -= CurrCapacity;
                        Fly_Get.RefreshStorageVis();
                        TovVis[Tov_GetPut].SetActive(true);
                        Fly_Get = null;
                        State = 2;
                        transform.position = From.position;
                        Brrrr = 0;
                        InvisibleBrrrr = 0;
                    }
                }
                else if (State == 2)
                {
                    // EfectSummar × 0.3 progress per second; an EfectSummar of 0 stalls the node
                    // in state 2.
                    float ConvSpeed = mybld.EfectSummar*0.3f;
                    if (Brrrr < 1)
                    {
                        Brrrr += Time.deltaTime* ConvSpeed;
                        if (Brrrr >= 1)
                        {
                            // The goods visual hides once the visible trip completes, while
                            // InvisibleBrrrr keeps running toward 3.
                            TovVis[Tov_GetPut].SetActive(false);
                            Brrrr = 1;
                        }
                    }
                    InvisibleBrrrr += Time.deltaTime * ConvSpeed;
                    transform.position = Vector3.Lerp(From.position, To.position, Brrrr);
                    if (InvisibleBrrrr > 3)
                    {
                        State = 3;


                    }

                }
               else if (State == 3)
                {
                    // Resetting Brrrr makes nodes that gate on this one see 0 until its next trip.
                    Brrrr = 0;
                    InvisibleBrrrr = 0;
                    // The target was destroyed during travel; the unit is dropped and the node
                    // goes back to searching.
                    if (Fly_Put == null) { Fly_Put = null; State = 0; if (Tov_GetPut >= 0) {TovVis[Tov_GetPut].SetActive(false); } }
               else
                    {

                        if (Tov_GetPut != -1)
                        {
                            // Real stock arrives at the target; its TovVIRT was already raised at
                            // reservation.
                            Fly_Put.Tov[Tov_GetPut] += CurrCapacity;
                            Fly_Put.RefreshStorageVis();
                            TovVis[Tov_GetPut].SetActive(false);
                            // A side A drop-off at BuildID 24 pays the target's terra (3 × paired
                            // terra price + own terra price) / 4 × capacity. The waiver is read
                            // from the paired terra's LActive[11], and the amount is added to
                            // Campain.GainTrainCOINS.
                            if (Fly_Put.BuildID == 24 && Fly_Put.Side_A_wait)
                            {
                                int PAY_ADD = (Fly_Put.HaveBridgeThere.MyTerra.TovPrice[Tov_GetPut] * 3 + Fly_Put.MyTerra.TovPrice[Tov_GetPut]) / 4 * CurrCapacity;
                                if (Fly_Put.HaveBridgeThere.MyTerra.LActive[11]) { if (Tov_GetPut == 0 || Tov_GetPut == 1 || Tov_GetPut == 2 || Tov_GetPut == 5) { PAY_ADD = 0; } }
                                Fly_Put.MyTerra.ICmoney += PAY_ADD;
                                Fly_Put.IncTradeStats_SELL(PAY_ADD);

                                Campain.GainTrainCOINS += PAY_ADD; 
                                MyTerra.Stats_TovSales[Tov_GetPut] += CurrCapacity;
                                MyTerra.Stats_RESERVED1[16] += PAY_ADD;
                                SellPlash.transform.position = transform.position + new Vector3(Random.Range(-1f, 1f), Random.Range(0.3f, 1.7f), Random.Range(-1f, 1f));
                                SellPlash.SetActive(true);
                                SellPlash.GetComponent<TextMesh>().text = "+" + PAY_ADD+ "¢";
                                // Each once-only quota used by the sale drops by the capacity and
                                // is clamped at 0: OnceSell on the target's terra and OnceBuy on
                                // the paired terra.
                                if (Fly_Put.BridgeCouple == 1)
                                {
                                    if (Fly_Put.MyTerra.Bridge1_OnceSell[Tov_GetPut] > 0) {
                                        Fly_Put.MyTerra.Bridge1_OnceSell[Tov_GetPut] -= CurrCapacity;
                                        if (Fly_Put.MyTerra.Bridge1_OnceSell[Tov_GetPut] < 0) { Fly_Put.MyTerra.Bridge1_OnceSell[Tov_GetPut] = 0; }
                                        if (USER_UI.singletone.Spec_TradeNew.activeInHierarchy&& USER_UI.singletone.BuildHere.MyTerra.ID== Fly_Put.MyTerra.ID) { USER_UI.singletone.SetBuySellSettingsAsText(); }

                                    }
                                    if (Fly_Put.HaveBridgeThereBOOL && Fly_Put.HaveBridgeThere.MyTerra.Bridge1_OnceBuy[Tov_GetPut] > 0) {
                                        Fly_Put.HaveBridgeThere.MyTerra.Bridge1_OnceBuy[Tov_GetPut]-=CurrCapacity;
                                        if (Fly_Put.HaveBridgeThere.MyTerra.Bridge1_OnceBuy[Tov_GetPut] < 0) { Fly_Put.HaveBridgeThere.MyTerra.Bridge1_OnceBuy[Tov_GetPut] = 0; }
                                        if (USER_UI.singletone.Spec_TradeNew.activeInHierarchy && USER_UI.singletone.BuildHere.MyTerra.ID == Fly_Put.HaveBridgeThere.MyTerra.ID) { USER_UI.singletone.SetBuySellSettingsAsText(); }
                                    }
                                }
                                else if (Fly_Put.BridgeCouple == 2)
                                {
                                    if (Fly_Put.MyTerra.Bridge2_OnceSell[Tov_GetPut] > 0) {
                                        Fly_Put.MyTerra.Bridge2_OnceSell[Tov_GetPut] -= CurrCapacity;
                                        if (Fly_Put.MyTerra.Bridge2_OnceSell[Tov_GetPut] < 0) { Fly_Put.MyTerra.Bridge2_OnceSell[Tov_GetPut] = 0; }
                                        if (USER_UI.singletone.Spec_TradeNew.activeInHierarchy && USER_UI.singletone.BuildHere.MyTerra.ID == Fly_Put.MyTerra.ID) { USER_UI.singletone.SetBuySellSettingsAsText(); }

                                    }
                                    if (Fly_Put.HaveBridgeThereBOOL && Fly_Put.HaveBridgeThere.MyTerra.Bridge2_OnceBuy[Tov_GetPut] > 0) {
                                        Fly_Put.HaveBridgeThere.MyTerra.Bridge2_OnceBuy[Tov_GetPut] -= CurrCapacity;
                                        if (Fly_Put.HaveBridgeThere.MyTerra.Bridge2_OnceBuy[Tov_GetPut] < 0) { Fly_Put.HaveBridgeThere.MyTerra.Bridge2_OnceBuy[Tov_GetPut] = 0; }
                                        if (USER_UI.singletone.Spec_TradeNew.activeInHierarchy && USER_UI.singletone.BuildHere.MyTerra.ID == Fly_Put.HaveBridgeThere.MyTerra.ID) { USER_UI.singletone.SetBuySellSettingsAsText(); }
                                    }
                                }
                            }
                            // A side B drop-off pays the paired building's terra (3 × own terra
                            // price + paired terra price) / 4 × capacity, and lowers the mirrored
                            // quotas.
                            if (Fly_Put.BuildID == 24 && Fly_Put.Side_B_wait)
                            {
                                int PAY_ADD = (Fly_Put.MyTerra.TovPrice[Tov_GetPut] * 3 + Fly_Put.HaveBridgeThere.MyTerra.TovPrice[Tov_GetPut]) / 4 * CurrCapacity;
                                if (Fly_Put.MyTerra.LActive[11]) { if (Tov_GetPut == 0 || Tov_GetPut == 1 || Tov_GetPut == 2 || Tov_GetPut == 5) { PAY_ADD = 0; } }
                                Fly_Put.HaveBridgeThere.MyTerra.ICmoney += PAY_ADD;
                                Fly_Put.HaveBridgeThere.IncTradeStats_SELL(PAY_ADD);
                                MyTerra.Stats_TovSales[Tov_GetPut] += CurrCapacity;
                                MyTerra.Stats_RESERVED1[16] += PAY_ADD;

                                Campain.GainTrainCOINS += PAY_ADD;
                                SellPlash.transform.position = transform.position + new Vector3(Random.Range(-1f, 1f), Random.Range(0.3f, 1.7f), Random.Range(-1f, 1f));
                                SellPlash.SetActive(true);
                                SellPlash.GetComponent<TextMesh>().text = "+" + PAY_ADD+ "¢";
                                if (Fly_Put.BridgeCouple == 1)
                                {
                                    if (Fly_Put.HaveBridgeThere.MyTerra.Bridge1_OnceSell[Tov_GetPut] > 0) {
                                        Fly_Put.HaveBridgeThere.MyTerra.Bridge1_OnceSell[Tov_GetPut] -= CurrCapacity;
                                        if (Fly_Put.HaveBridgeThere.MyTerra.Bridge1_OnceSell[Tov_GetPut] < 0) { Fly_Put.HaveBridgeThere.MyTerra.Bridge1_OnceSell[Tov_GetPut] = 0; }
                                        if (USER_UI.singletone.Spec_TradeNew.activeInHierarchy && USER_UI.singletone.BuildHere.MyTerra.ID == Fly_Put.HaveBridgeThere.MyTerra.ID) { USER_UI.singletone.SetBuySellSettingsAsText(); }
                                    }
                                    if (Fly_Put.MyTerra.Bridge1_OnceBuy[Tov_GetPut] > 0) {
                                        Fly_Put.MyTerra.Bridge1_OnceBuy[Tov_GetPut] -= CurrCapacity;
                                        if (Fly_Put.MyTerra.Bridge1_OnceBuy[Tov_GetPut] < 0) { Fly_Put.MyTerra.Bridge1_OnceBuy[Tov_GetPut] = 0; }
                                        if (USER_UI.singletone.Spec_TradeNew.activeInHierarchy && USER_UI.singletone.BuildHere.MyTerra.ID == Fly_Put.MyTerra.ID) { USER_UI.singletone.SetBuySellSettingsAsText(); }
                                    }
                                }
                                else if (Fly_Put.BridgeCouple == 2)
                                {
                                    if (Fly_Put.HaveBridgeThere.MyTerra.Bridge2_OnceSell[Tov_GetPut] > 0) {
                                        Fly_Put.HaveBridgeThere.MyTerra.Bridge2_OnceSell[Tov_GetPut] -= CurrCapacity;
                                        if (Fly_Put.HaveBridgeThere.MyTerra.Bridge2_OnceSell[Tov_GetPut] < 0) { Fly_Put.HaveBridgeThere.MyTerra.Bridge2_OnceSell[Tov_GetPut] = 0; }
                                        if (USER_UI.singletone.Spec_TradeNew.activeInHierarchy && USER_UI.singletone.BuildHere.MyTerra.ID == Fly_Put.HaveBridgeThere.MyTerra.ID) { USER_UI.singletone.SetBuySellSettingsAsText(); }
                                    }
                                    if (Fly_Put.MyTerra.Bridge2_OnceBuy[Tov_GetPut] > 0) {
                                        Fly_Put.MyTerra.Bridge2_OnceBuy[Tov_GetPut] -= CurrCapacity;
                                        if (Fly_Put.MyTerra.Bridge2_OnceBuy[Tov_GetPut] < 0) { Fly_Put.MyTerra.Bridge2_OnceBuy[Tov_GetPut] = 0; }
                                        if (USER_UI.singletone.Spec_TradeNew.activeInHierarchy && USER_UI.singletone.BuildHere.MyTerra.ID == Fly_Put.MyTerra.ID) { USER_UI.singletone.SetBuySellSettingsAsText(); }
                                    }
                                }
                            }
                            // A BuildID 40 sale is priced from AllTERRA[10], including its
                            // LActive[11] waiver.
                            if (Fly_Put.BuildID == 40)
                            {
                                int PAY_ADD = USER_UI.singletone.AllTERRA[10].TovPrice[Tov_GetPut] * CurrCapacity;
                                if (USER_UI.singletone.AllTERRA[10].LActive[11]) { if (Tov_GetPut == 0 || Tov_GetPut == 1 || Tov_GetPut == 2 || Tov_GetPut == 5) { PAY_ADD = 0; } }
                                // Payment, statistics and the label happen only when no
                                // OrbCoreLink is set, when the linked terra can cover the amount,
                                // or when the amount is 0. Otherwise the unit stays in the
                                // target's stock unpaid.
                                if (!USER_UI.OrbCoreLinkAsBool ||(USER_UI.OrbCoreLinkAsBool &&(USER_UI.OrbCoreLink.MyTerra.ICmoney >= PAY_ADD || PAY_ADD == 0)))
                                {
                                Fly_Put.MyTerra.ICmoney += PAY_ADD;
                                USER_UI.SellToOrbit(Tov_GetPut, CurrCapacity, false, PAY_ADD);
                                    MyTerra.Stats_TovSales[Tov_GetPut] += CurrCapacity;
                                    MyTerra.Stats_RESERVED1[15] += PAY_ADD;

                                    // Campaign totals count portal income and, for the listed
                                    // goods indices, units sold.
                                    Campain.GainPortalCOINS += PAY_ADD;
                                    if (Tov_GetPut == 6) { Campain.SalePortalENGINE += CurrCapacity; }
                                    if (Tov_GetPut == 9) { Campain.SalePortalGADGET += CurrCapacity; }
                                    if (Tov_GetPut == 5) { Campain.SalePortalACCUM += CurrCapacity; }
                                    if (Tov_GetPut == 2) { Campain.SalePortalFOOD += CurrCapacity; }
                                    if (Tov_GetPut == 1) { Campain.SalePortalWATER += CurrCapacity; }
                                    if (Tov_GetPut == 4) { Campain.SalePortalURAN += CurrCapacity; }
                                    if (Tov_GetPut == 0) { Campain.SalePortalMATTER += CurrCapacity; }
                                    if (Tov_GetPut == 12) { Campain.SalePortalSALAD += CurrCapacity; }
                                    if (Tov_GetPut == 13) { Campain.SalePortalAPPLE += CurrCapacity; }
                                    if (Tov_GetPut == 11) { Campain.SalePortalGRAPE += CurrCapacity; }

                                    // For CurrSQwest 3 and 5, units of certain goods are also
                                    // added to counters on AllTERRA[10].
                                    if (SpecTaskManage.CurrSQwest == 3) {
                                        if (Tov_GetPut == 0) { USER_UI.singletone.AllTERRA[10].LSignDateY[0] += CurrCapacity; }
                                        if (Tov_GetPut == 1) { USER_UI.singletone.AllTERRA[10].LSignDateY[1] += CurrCapacity; }
                                        if (Tov_GetPut == 2) { USER_UI.singletone.AllTERRA[10].LSignDateY[2] += CurrCapacity; }
                                    }
                                    if (SpecTaskManage.CurrSQwest == 5) {
                                        if (Tov_GetPut == 6) { USER_UI.singletone.AllTERRA[10].Stats_Reserved2[5] += CurrCapacity; }
                                        if (Tov_GetPut == 0) { USER_UI.singletone.AllTERRA[10].Stats_Reserved2[6] += CurrCapacity; }
                                        if (Tov_GetPut == 5) { USER_UI.singletone.AllTERRA[10].Stats_Reserved2[7] += CurrCapacity; }

                                    }
                                    Fly_Put.IncTradeStats_SELL(PAY_ADD);
                             
                                SellPlash.transform.position = transform.position + new Vector3(Random.Range(-1f, 1f), Random.Range(0.3f, 1.7f), Random.Range(-1f, 1f));
                                SellPlash.SetActive(true);
                                SellPlash.GetComponent<TextMesh>().text = "+" + PAY_ADD+ "¢";
                                    // Portal_OnceSell drops by the units sold, clamped at 0, and
                                    // the open trade panel is refreshed when it shows that terra.
                                    if(Fly_Put.MyTerra.Portal_OnceSell[Tov_GetPut] > 0) { 
                                        Fly_Put.MyTerra.Portal_OnceSell[Tov_GetPut] -= CurrCapacity;
                                        if (Fly_Put.MyTerra.Portal_OnceSell[Tov_GetPut] < 0) {Fly_Put.MyTerra.Portal_OnceSell[Tov_GetPut] = 0;}
                                        if (USER_UI.singletone.Spec_TradeNew.activeInHierarchy && USER_UI.singletone.BuildHere.MyTerra.ID == Fly_Put.MyTerra.ID) { USER_UI.singletone.SetBuySellSettingsAsText(); }
                                    }
                                }
                            }
                            // At a BuildID 153 target, any goods except 4 clears its Tov_REQ entry
                            // and lowers Space_OnceSell, clamped at 0.
                            if (Fly_Put.BuildID == 153&&Tov_GetPut!=4)
                            {
                                Fly_Put.Tov_REQ[Tov_GetPut] = 0;
                                if (Fly_Put.MyTerra.Space_OnceSell[Tov_GetPut] > 0) { 
                                    Fly_Put.MyTerra.Space_OnceSell[Tov_GetPut] -= CurrCapacity;
                                    if(Fly_Put.MyTerra.Space_OnceSell[Tov_GetPut] < 0) { Fly_Put.MyTerra.Space_OnceSell[Tov_GetPut] = 0; }
                                    if (USER_UI.singletone.Spec_TradeNew.activeInHierarchy && USER_UI.singletone.BuildHere.MyTerra.ID == Fly_Put.MyTerra.ID) { USER_UI.singletone.SetBuySellSettingsAsText(); }
                                }
                            }

                        }
                        // The job ends with Tov_GetPut left set; State 0 alone marks the node
                        // idle.
                        Fly_Put = null;
                        State = 0;
                    } 
                
                }
            }
        }

    }
}
