/*
 * Drives one flying carrier through a three-state loop. State 0 periodically scans its terrain's
 * paired request and source lists for a transfer it can serve. State 1 flies to the source
 * building and picks the goods up, and state 2 flies to the destination, or back to the dock, and
 * unloads. Each assignment reserves the amount in both buildings' TovVIRT counters at once, pickup
 * and drop-off later move the real Tov counts and settle money, and OnDestroy releases an open
 * reservation. Every frame, after the state step, VirtualCoord is steered toward FlightCoord,
 * smoothed into SmoothCoord and written to the transform.
 */
using UnityEngine;
using UnityEngine.UI;

public class TECH_UNSAVED_DAY : MonoBehaviour {

	/// <summary>
	/// Cruise altitude. Awake randomizes it to 7–12, and each assignment replaces it with a height
	/// derived from both parking places.
	/// </summary>
	private float MyWorkHeight = 20.0F;
	/// <summary>
	/// Maximum units per trip. The search raises it from 2 to 3 once UnivDone[50] is set, and each
	/// trip's CurrCapacity is capped by it.
	/// </summary>
	public int Capacity = 2;
	/// <summary>
	/// Index of the good being carried, or -1 when empty. TovVis, TovVIRT, Tov and the price arrays
	/// are all indexed by it.
	/// </summary>
	public int Tov_GetPut = -1;
	/// <summary>
	/// Hover point 1.5 above the destination parking place, or StartCoord on a return to the dock,
	/// that state 2 flies to.
	/// </summary>
	private Vector3 NextPos = Vector3.zero;

	/// <summary>
	/// Floating price labels. Awake detaches them, so they are not destroyed along with the carrier
	/// and OnDestroy removes them.
	/// </summary>
	[SerializeField] private GameObject SellPlash;
	[SerializeField] private GameObject BuyPlash;

	public GameObject MyTrail;

	/// <summary>
	/// When set, the landing heading at a destination is turned by H.PI.
	/// </summary>
	[SerializeField] private bool Plus180;
	/// <summary>
	/// Seconds the carrier must sit settled at a pickup or drop-off point before the action
	/// completes.
	/// </summary>
	private float ActTime = 1.5F;
	/// <summary>
	/// Countdown to the next search pass in state 0, reset to a random 0.3–1 s after each pass.
	/// </summary>
	private float SrchReq = 0.1F;
	/// <summary>
	/// Consecutive search passes that found nothing. On the 11th the carrier returns to the dock.
	/// </summary>
	private int searchesFail;


	/// <summary>
	/// Units reserved for the current trip. It is set during the search and used at pickup, at
	/// drop-off and in OnDestroy.
	/// </summary>
	private int CurrCapacity;
	/// <summary>
	/// Spawn position, used as the landing point when returning to the dock.
	/// </summary>
	private Vector3 StartCoord;
	/// <summary>
	/// Point the carrier is currently heading for. VirtualCoord is moved toward it each frame.
	/// </summary>
	private Vector3 FlightCoord;
	private Vector3 DeltaToCoord;
	/// <summary>
	/// Home building: it supplies MyTerra and the good-5 unit consumed per working period, and it
	/// is the destination of dock returns.
	/// </summary>
	public BLD DockStation;
	/// <summary>
	/// Small wobble built from Sin1 and Sin2 and added at 1% scale to the final position.
	/// </summary>
	private Vector3 OffsetStabilize;
	private float Sin1;
	private float Sin2;

	/// <summary>
	/// Set once one unit of DockStation's good 5 has been consumed. Only the early-hours return to
	/// the dock clears it, and no search runs while it is false.
	/// </summary>
	private bool Filled;

	/// <summary>
	/// Releases an open reservation by lowering the destination's TovVIRT and raising the source's
	/// by CurrCapacity, the reverse of what the assignment did. Each reference is checked because
	/// either may already be cleared or destroyed.
	/// </summary>
	private void OnDestroy () 
	{
		if (SellPlash != null) {Destroy(SellPlash);}
		if (BuyPlash != null) {Destroy (BuyPlash);}

		if (Tov_GetPut != -1) {
			if (State == 1) {
				if (Fly_Put != null) {Fly_Put.TovVIRT[Tov_GetPut] -= CurrCapacity;}
				if (Fly_Get != null) {Fly_Get.TovVIRT[Tov_GetPut] += CurrCapacity;}
			}
			
			if (State == 2) {
				if (Fly_Put != null) {Fly_Put.TovVIRT[Tov_GetPut] -= CurrCapacity;}
				if (Fly_Get != null) {Fly_Get.TovVIRT[Tov_GetPut] += CurrCapacity;}
			}
		}
	}

	/// <summary>
	/// Detaches the labels, picks a random cruise height, records the spawn point and hides every
	/// cargo visual. SellPlash and BuyPlash are dereferenced here, so both must be assigned.
	/// </summary>
	private void Awake () {
		SellPlash.transform.parent = null;
		BuyPlash.transform.parent = null;

		MyWorkHeight = Random.Range(7.0F,12.0F);

		StartCoord = transform.position;

		for (int i = 0; i < TovVis.Length; i++) {
			if (TovVis [i] != null) {
				TovVis [i] .SetActive (false);
			}
		}

	}

	/// <summary>
	/// Seeds the flight state from the current transform, so the carrier starts hovering in place
	/// at its spawn heading. It also randomizes the wobble phases and takes the terrain from
	/// DockStation, which must be set by then.
	/// </summary>
	void Start () 
	{

		FlightCoord = transform.position;
		SmoothCoord = FlightCoord;
		VirtualCoord = FlightCoord;
		Rot = transform.rotation.eulerAngles.y*Mathf.Deg2Rad;
		TargRot = Rot;
		TargRot1 = Rot;
		TargRot2 = Rot;

		Sin1 = Random.Range(0F,H.PI2);
		Sin2 = Random.Range(0F,H.PI2);

		MyTerra = DockStation.MyTerra;
}

	/// <summary>
	/// Cargo visuals, one per good index. The entry for Tov_GetPut is shown between pickup and
	/// drop-off.
	/// </summary>
	public GameObject[] TovVis;

	/// <summary>
	/// Source and destination of the current trip. Unity's null check on them detects buildings
	/// destroyed mid-trip.
	/// </summary>
	public BLD Fly_Get;
	public BLD Fly_Put;
	/// <summary>
	/// Heading in radians that Rot turns toward. TargRot1 is the heading for the pickup leg and
	/// TargRot2 for the delivery leg.
	/// </summary>
	private float TargRot;
	private float TargRot1;
	private float TargRot2;
	private Vector3 BuildsDelta;
	private float Rot;
	private float speed;
	/// <summary>
	/// Unsmoothed logical position. SmoothCoord trails it and is what the transform shows.
	/// </summary>
	private Vector3 VirtualCoord;
	private Vector3 SmoothCoord;
	private TERRA MyTerra;
	/// <summary>
	/// Time spent settled at the current point, compared with ActTime.
	/// </summary>
	private float ActTimer;
	/// <summary>
	/// 0 means searching, 1 flying to pick up from Fly_Get, 2 flying to Fly_Put or back to the
	/// dock.
	/// </summary>
	public int State = 0;

	/// <summary>
	/// Advances the wobble, runs one step of the state machine and then the shared movement code,
	/// so a state change already steers movement in the same frame.
	/// </summary>
	void Update () {

		// The two phases advance at different rates, 1 and 0.7 per second, and each wraps by
		// subtracting H.PI2.
		Sin1 += Time.deltaTime;
		Sin2 += Time.deltaTime*0.7F;

		if (Sin1 > H.PI2) {Sin1 -= H.PI2;}
		if (Sin2 > H.PI2) {Sin2 -= H.PI2;}

		OffsetStabilize = new Vector3 (H.RADcos (Sin1), H.RADsin (Sin2), H.RADsin (Sin1 + 0.4F));
		if (State == 0) {
			
			// Searches run only when this countdown expires, not every frame.
			SrchReq -= Time.deltaTime;
			if (SrchReq <= 0) {

				// The trail is shown while DockStation.Seconds is below 0.1 and hidden once it is
				// above. At exactly 0.1 it keeps its current state.
				if (MyTrail.activeSelf == false && DockStation.Seconds < 0.1F) {MyTrail.SetActive (true);} else
				if (MyTrail.activeSelf == true && DockStation.Seconds > 0.1F) {MyTrail.SetActive (false);}


				// One-time upgrade: afterwards Capacity is 3, so this condition no longer matches.
				if (Capacity == 2 && USER_UI.singletone.UnivDone[50]) {
					Capacity = 3;
					transform.GetChild(0).gameObject.SetActive(true);
					for (int i = 0; i< TovVis.Length;i++) {
						TovVis[i].transform.GetChild(1).gameObject.SetActive(true);
					}
				}
				SrchReq = Random.Range (0.3F, 1F);
				//АВТОМАТ В МАКСИМАЛЬНОМ СЛУЧАЕ, ЗАКУПАЕТ РОВНО В 7 УТРА, ЕСЛИ ИДТ 2-ОЙ СЮЖЕТ ЗАКУПАЕТ В 1 УТРА
				if ((USER_UI.HourOut < 7 && !USER_UI.singletone.UnivDone[73]) || (USER_UI.singletone.UnivDone[73] && USER_UI.HourOut < 1F) ) {
					// During these hours the carrier stops searching and heads for StartCoord with
					// Tov_GetPut at -1, so state 2 lands without unloading. Clearing Filled means
					// the next working period must consume another unit from the dock.
					State = 2;
					Filled = false;
					Fly_Put = DockStation;
					Tov_GetPut = -1;
					NextPos = StartCoord;
					TargRot2 = H.GetAngle2D (VirtualCoord.x, VirtualCoord.z, NextPos.x, NextPos.z);
				} else {

					// Outside those hours the carrier needs one unit of the dock's good 5 before
					// it may search. Both the real and the reserved count must be positive, and
					// both are decremented.
					if ((USER_UI.HourOut >= 7 || (USER_UI.singletone.UnivDone[73] && USER_UI.HourOut >= 1 )) && Filled == false) {
						if (DockStation.Tov[5] > 0 && DockStation.TovVIRT[5] > 0) {
							DockStation.Tov [5]--;
							DockStation.TovVIRT [5]--;
							Filled = true;
							DockStation.RefreshStorageVis ();
						}
					}

					if (Filled == true) {
						bool FindSome = false;

						// DRN_Req, DRN_From and DRN_Tov are parallel arrays: entry i asks for good
						// DRN_Tov[i] to move from DRN_From[i] to DRN_Req[i]. An eligible entry is
						// considered only with a 40% chance per pass, so a pass may skip entries
						// that would qualify.
						for (int i = 0; i < MyTerra.DRN_Req.Length; i++) {
							if (MyTerra.DRN_Req [i].Sleep == false && 
								MyTerra.DRN_Req[i].ImDownBuilding == false &&
								MyTerra.DRN_From[i]. ImDownBuilding == false &&
							    Random.value > 0.6F) {

								// s1/s2 hold sell-side amounts and b1/b2 buy-side amounts for
								// bridge and BuildID 153 destinations. They stay 0 otherwise,
								// which keeps those flags false.
								int s1 = 0;
								int b1 = 0;
								int s2 = 0;
								int b2 = 0;

								int tov_id = MyTerra.DRN_Tov [i];

								// Destination flags, each a different way DRN_Req[i] can accept
								// goods. Req_Buying and Req_DBTBuying need an outstanding Tov_REQ
								// minus reserved stock. Req_UnknSelling fills toward TovMax for
								// BuildIt -1 buildings outside the listed IDs. Req_Portal needs
								// BuildID 40 and money in AllTERRA[10], or an LActive[11] waiver
								// for goods 0, 1, 2 and 5.
								bool Req_Buying = MyTerra.DRN_Req [i].BuildIt != -1 &&
									MyTerra.DRN_Req [i].Tov_REQ [tov_id] != 0 &&
									((MyTerra.DRN_Req [i].Tov_REQ [tov_id] - MyTerra.DRN_Req [i].TovVIRT [tov_id]) > 0);
								bool Req_DBTBuying = MyTerra.DRN_Req [i].BuildIt == -1 &&
									(MyTerra.DRN_Req [i].BuildID == 26 || MyTerra.DRN_Req [i].BuildID == 42) &&
									MyTerra.DRN_Req [i].Tov_REQ [tov_id] != 0 &&
									((MyTerra.DRN_Req [i].Tov_REQ [tov_id] - MyTerra.DRN_Req [i].TovVIRT [tov_id]) > 0);
								bool Req_UnknSelling = MyTerra.DRN_Req [i].BuildIt == -1 &&
									(MyTerra.DRN_Req [i].BuildID != 42 && MyTerra.DRN_Req [i].BuildID != 26 && MyTerra.DRN_Req [i].BuildID != 24 &&
									MyTerra.DRN_Req [i].BuildID != 40 && MyTerra.DRN_Req [i].BuildID != 153) &&
									MyTerra.DRN_Req [i].Tov_REQ [tov_id] != 0 &&
									((MyTerra.DRN_Req [i].TovMax [tov_id] - MyTerra.DRN_Req [i].TovVIRT [tov_id]) > 0);
								bool Req_Portal = MyTerra.DRN_Req[i].BuildID == 40 && MyTerra.DRN_Req[i].BargeCanInteract &&
									MyTerra.DRN_Req[i].Tov_REQ[tov_id] != 0 &&
									((MyTerra.DRN_Req [i].Tov_REQ [tov_id] - MyTerra.DRN_Req [i].TovVIRT [tov_id]) > 0) &&
									(USER_UI.singletone.AllTERRA[10].ICmoney > 0 ||  (USER_UI.singletone.AllTERRA[10].LActive[11]==true && (tov_id == 0 || tov_id ==1 || tov_id == 2 ||tov_id == 5 )))					
								;
								
								// For BuildID 24 destinations, Sale1Bridge stays true only when
								// the matching couple's limits are all unset: SellMore at 77777
								// and BuyLess, OnceBuy and OnceSell at 0. bridgeBuyless counts
								// stock already held by the bridge and its partner.
								bool Sale1Bridge = true;
								int bridgeBuyless = 0;
								if( 
									MyTerra.DRN_Req[i].BuildID == 24
								) {

									bridgeBuyless = MyTerra.DRN_Req[i].Tov[tov_id];
									if(MyTerra.DRN_Req[i].HaveBridgeThereBOOL) {
										bridgeBuyless += MyTerra.DRN_Req[i].HaveBridgeThere.Tov[tov_id];
									}


									if (MyTerra.DRN_Req[i].BridgeCouple == 1) {
										if (MyTerra.Bridge1_SellMore [tov_id] != 77777) {Sale1Bridge = false;}			
										if (MyTerra.Bridge1_BuyLess [tov_id] != 0) {Sale1Bridge = false;}
										if (MyTerra.Bridge1_OnceBuy [tov_id] != 0) {Sale1Bridge = false;}
										if (MyTerra.Bridge1_OnceSell [tov_id] != 0) {Sale1Bridge = false;}
										if (Sale1Bridge == false) {
											// s1 is the surplus above the sell threshold. With
											// TovCntSuperAlllVirt 25, bridge stock 3 and SellMore
											// 20, s1 = 28 - 20 = 8. s2 adds the one-off sell
											// quota, and negatives clamp to 0.
											s1 = -(MyTerra.Bridge1_SellMore[tov_id] - (MyTerra.TovCntSuperAlllVirt[tov_id] + bridgeBuyless));
											s2 = MyTerra.Bridge1_OnceSell[tov_id];
											if (s1 < 0) {
												s1 = 0;
											}
											if (s2 < 0) {
												s2 = 0;
											}
										} else 
										if (MyTerra.DRN_Req[i].HaveBridgeThereBOOL) {
											// With no local limits set, the partner terrain's buy
											// settings decide. b1 is how far its count plus bridge
											// stock falls short of BuyLess, e.g. 30 - (22 + 3) =
											// 5, and b2 is its one-off buy quota.
											b1 = MyTerra.DRN_Req[i].HaveBridgeThere.MyTerra.Bridge1_BuyLess [tov_id] - (MyTerra.DRN_Req[i].HaveBridgeThere.MyTerra.TovCntSuperAlllVirt [tov_id] + bridgeBuyless);
											b2 = MyTerra.DRN_Req[i].HaveBridgeThere.MyTerra.Bridge1_OnceBuy[tov_id];
											if (b1 < 0) {
												b1 = 0;
											}
											if (b2 < 0) {
												b2 = 0;
											}
										}

									} else 		
									if (MyTerra.DRN_Req[i].BridgeCouple == 2) {
										if (MyTerra.Bridge2_SellMore [tov_id] != 77777) {Sale1Bridge = false;}			
										if (MyTerra.Bridge2_BuyLess [tov_id] != 0) {Sale1Bridge = false;}
										if (MyTerra.Bridge2_OnceBuy [tov_id] != 0) {Sale1Bridge = false;}
										if (MyTerra.Bridge2_OnceSell [tov_id] != 0) {Sale1Bridge = false;}
										if (Sale1Bridge == false) {
											s1 = -(MyTerra.Bridge2_SellMore[tov_id] - (MyTerra.TovCntSuperAlllVirt[tov_id] + bridgeBuyless));
											s2 = MyTerra.Bridge2_OnceSell[tov_id];
											if (s1 < 0) {
												s1 = 0;
											}
											if (s2 < 0) {
												s2 = 0;
											}
										} else 
										if (MyTerra.DRN_Req[i].HaveBridgeThereBOOL) {
											b1 = MyTerra.DRN_Req[i].HaveBridgeThere.MyTerra.Bridge2_BuyLess [tov_id] - (MyTerra.DRN_Req[i].HaveBridgeThere.MyTerra.TovCntSuperAlllVirt [tov_id] + bridgeBuyless);
											b2 = MyTerra.DRN_Req[i].HaveBridgeThere.MyTerra.Bridge2_OnceBuy[tov_id];
											if (b1 < 0) {
												b1 = 0;
											}
											if (b2 < 0) {
												b2 = 0;
											}
										}
									}
								}

								// Bridge side A, or side B on the partner bridge, qualifies when
								// it is waiting, not unloading first, has room for CurrCapacity
								// and holds less reserved stock than the s or b target.
								// CurrCapacity here is the value left from the previous
								// assignment, which is 0 before the first one.
								bool Req_BridgeA = MyTerra.DRN_Req [i].RozgruzFirst == false &&
									MyTerra.DRN_Req [i].BuildID == 24 &&
									MyTerra.DRN_Req [i].Side_A_wait == true &&
									MyTerra.DRN_Req [i].TovMax [tov_id] - MyTerra.DRN_Req [i].TovVIRT [tov_id] >= CurrCapacity &&
									CurrCapacity != 0 &&
									 (
									   ((Sale1Bridge == false && s1 + s2 > 0 && MyTerra.DRN_Req[i].TovVIRT[tov_id] < s1 + s2)  ||
									    (b1 +b2 > 0 && MyTerra.DRN_Req[i].TovVIRT[tov_id] < b1+b2))
									   )
								;
								bool Req_BridgeB = 
									MyTerra.DRN_Req [i].BuildID == 24 &&
									MyTerra.DRN_Req [i].HaveBridgeThereBOOL == true &&
									MyTerra.DRN_Req [i].HaveBridgeThere.Side_B_wait == true &&
									MyTerra.DRN_Req [i].HaveBridgeThere.RozgruzFirst == false &&
									MyTerra.DRN_Req [i].HaveBridgeThere.TovMax [tov_id] - MyTerra.DRN_Req [i].HaveBridgeThere.TovVIRT [tov_id] >= CurrCapacity &&
									CurrCapacity != 0 &&
									(
										 ((Sale1Bridge == false && s1 + s2 > 0 && MyTerra.DRN_Req[i].HaveBridgeThere.TovVIRT[tov_id] < s1 + s2) ||
										  (b1 +b2 > 0 && MyTerra.DRN_Req[i].HaveBridgeThere.TovVIRT[tov_id] < b1+b2))
									)
								;

								// For BuildID 153 destinations s1 and s2 come from the Space sell
								// settings, using the building's own stock instead of bridge
								// stock.
								if (MyTerra.DRN_Req [i].BuildID == 153) {
									s1 = -(MyTerra.Space_SellMore[tov_id] - (MyTerra.TovCntSuperAlllVirt[tov_id] + MyTerra.DRN_Req[i].Tov[tov_id]  ));
									s2 = MyTerra.Space_OnceSell[tov_id];
									if (s1 < 0) {
										s1 = 0;
									}
									if (s2 < 0) {
										s2 = 0;
									}
								}
								
								// Delivery to BuildID 153 also requires room for CurrCapacity and
								// a positive s1 + s2.
								bool Req_UnknDelivery = MyTerra.DRN_Req [i].BargeCanInteract &&
									MyTerra.DRN_Req [i].BuildID == 153  &&
									MyTerra.DRN_Req [i].TovMax [tov_id] - MyTerra.DRN_Req [i].TovVIRT [tov_id] >= CurrCapacity &&
									CurrCapacity != 0 &&
									(
										(s1 + s2 > 0)
									);


								// Good 4 going to a BuildID 153 building below its terrain's
								// Stats_RESERVED1[29] level is treated as selling. The amount then
								// fills toward TovMax instead of s1 + s2.
								if (MyTerra.DRN_Req [i].TovMax [tov_id] - MyTerra.DRN_Req [i].TovVIRT [tov_id] >= CurrCapacity &&
								    MyTerra.DRN_Req [i].BargeCanInteract == true &&
								    CurrCapacity != 0 &&
								    MyTerra.DRN_Req [i].BuildID == 153 && tov_id == 4 && 
							        MyTerra.DRN_Req [i].TovVIRT [tov_id] < MyTerra.DRN_Req [i].MyTerra.Stats_RESERVED1[29]
								){
									Req_UnknDelivery = false;
									Req_UnknSelling = true;
								}

								// Priorities: side A wins over side B, and a plain buying request
								// cancels every other flag.
								if (Req_BridgeA && Req_BridgeB) {
									Req_BridgeB = false;
								}

								if (Req_Buying) {
									Req_BridgeA = false;
									Req_BridgeB = false;
									Req_UnknDelivery = false;
									Req_UnknSelling = false;
									Req_DBTBuying = false;
									Req_Portal = false;

								}

								if (Req_Buying || Req_BridgeA || Req_UnknDelivery || Req_BridgeB || Req_UnknSelling || Req_DBTBuying || Req_Portal) {
									// The trip amount defaults to the outstanding request, Tov_REQ
									// - TovVIRT. Selling replaces it with room up to TovMax,
									// bridges with b1 + b2 or s1 + s2, and BuildID 153 with s1 +
									// s2, and Capacity caps the result. E.g. Tov_REQ 5, TovVIRT 1
									// and Capacity 2 give 2; a result of 0 or less skips the
									// entry.
									CurrCapacity = MyTerra.DRN_Req [i].Tov_REQ [tov_id] - MyTerra.DRN_Req [i].TovVIRT [tov_id];
									if (Req_UnknSelling) {CurrCapacity = MyTerra.DRN_Req [i].TovMax [tov_id] - MyTerra.DRN_Req [i].TovVIRT [tov_id];}
									if (Sale1Bridge == true) {
										if (Req_BridgeA) {CurrCapacity = b1+b2;}
										if (Req_BridgeB) {CurrCapacity = b1+b2;}
									} else {
										if (Req_BridgeA) {CurrCapacity = s1+s2;}
										if (Req_BridgeB) {CurrCapacity = s1+s2;}
									}
									if (Req_UnknDelivery) {CurrCapacity = s1+s2;}
									if (CurrCapacity > Capacity) {CurrCapacity = Capacity;}
									if (CurrCapacity > 0 ) {
										// Only sources with BuildIt == -1 are checked.
										// Req_PortalBuy needs a BuildID 40 source offering the
										// good (Tov_REQ below 0), enough real and reserved stock,
										// and enough money in the source's terrain to pay price
										// times amount.
										if (MyTerra.DRN_From [i].BuildIt == -1) {

											//PORTAL BUY
											bool Req_PortalBuy = MyTerra.DRN_From[i].BuildID == 40 &&
												MyTerra.DRN_From [i].Tov_REQ[tov_id] < 0 &&
												MyTerra.DRN_From [i].Tov[tov_id] >= CurrCapacity &&
												MyTerra.DRN_From [i].TovVIRT[tov_id] >= CurrCapacity && MyTerra.DRN_From [i].BargeCanInteract &&
												!(MyTerra.DRN_From [i].MyTerra.TovPrice[tov_id] * CurrCapacity > MyTerra.DRN_From [i].MyTerra.ICmoney);
											
											bool Req_Bridge1A = false;
											bool Req_Bridge1B = false;

											// A bridge source must be unloading first and hold the
											// amount on side A, or on the partner for
											// Req_Bridge1B. MyTerra must afford the purchase
											// unless LActive[11] waives goods 0, 1, 2 and 5.
											// Either its own sell limits or the partner's buy
											// limits must allow the trade.
											if (MyTerra.DRN_From [i].BridgeCouple == 1) {
												

												bool Sale1Bridge1 = true;
												if 
												(
													MyTerra.DRN_Req[i].BuildID == 24
												) {
													if (MyTerra.Bridge1_SellMore [tov_id] != 77777) {Sale1Bridge1 = false;}			
													if (MyTerra.Bridge1_BuyLess [tov_id] != 0) {Sale1Bridge1 = false;}
													if (MyTerra.Bridge1_OnceBuy [tov_id] != 0) {Sale1Bridge1 = false;}
													if (MyTerra.Bridge1_OnceSell [tov_id] != 0) {Sale1Bridge1 = false;}
												}

												Req_Bridge1A = MyTerra.DRN_From [i].BuildID == 24 &&
													MyTerra.DRN_From [i].HaveBridgeThereBOOL == true &&
													MyTerra.DRN_From [i].Side_A_wait == true &&
													MyTerra.DRN_From [i].RozgruzFirst == true &&

													MyTerra.DRN_From [i].Tov [tov_id] >= CurrCapacity &&
													MyTerra.DRN_From [i].TovVIRT [tov_id] >= CurrCapacity &&
													(MyTerra.TovPrice[tov_id] * CurrCapacity <= MyTerra.ICmoney || (MyTerra.LActive[11]==true && (tov_id == 0 || tov_id ==1 || tov_id == 2 ||tov_id == 5 ))) &&
													(!(Sale1Bridge1 == true || MyTerra.Bridge1_OnceSell[tov_id] != 0 || (MyTerra.Bridge1_SellMore [tov_id] != 77777 && MyTerra.TovCntAll [tov_id] >= MyTerra.Bridge1_SellMore [tov_id])) ||
													 (Sale1Bridge == true && MyTerra.DRN_From[i].HaveBridgeThere.MyTerra.Bridge1_OnceBuy[tov_id] == 0 &&
													  (MyTerra.DRN_From[i].HaveBridgeThere.MyTerra.Bridge1_BuyLess [tov_id] == 0 || MyTerra.DRN_From[i].HaveBridgeThere.MyTerra.TovCntAll [tov_id] + bridgeBuyless > MyTerra.DRN_From[i].HaveBridgeThere.MyTerra.Bridge1_BuyLess [tov_id])))
												;

												Req_Bridge1B = MyTerra.DRN_From [i].BuildID == 24 &&
													MyTerra.DRN_From [i].HaveBridgeThereBOOL == true && MyTerra.DRN_From [i].HaveBridgeThere.Side_B_wait == true &&
													MyTerra.DRN_From [i].HaveBridgeThere.RozgruzFirst == true &&
													MyTerra.DRN_From [i].HaveBridgeThere.Tov [tov_id] >= CurrCapacity &&
													MyTerra.DRN_From [i].HaveBridgeThere.TovVIRT [tov_id] >= CurrCapacity &&
													(MyTerra.TovPrice[tov_id] * CurrCapacity <= MyTerra.ICmoney || (MyTerra.LActive[11]==true && (tov_id == 0 || tov_id ==1 || tov_id == 2 ||tov_id == 5 ))) &&
													(!(Sale1Bridge1 == true || MyTerra.Bridge1_OnceSell[tov_id] != 0 || (MyTerra.Bridge1_SellMore [tov_id] != 77777 && MyTerra.TovCntAll [tov_id] >= MyTerra.Bridge1_SellMore [tov_id])) ||
													 (Sale1Bridge == true && MyTerra.DRN_From[i].HaveBridgeThere.MyTerra.Bridge1_OnceBuy[tov_id] == 0 &&
													  (MyTerra.DRN_From[i].HaveBridgeThere.MyTerra.Bridge1_BuyLess [tov_id] == 0 || MyTerra.DRN_From[i].HaveBridgeThere.MyTerra.TovCntAll [tov_id] + bridgeBuyless > MyTerra.DRN_From[i].HaveBridgeThere.MyTerra.Bridge1_BuyLess [tov_id])))
												;



											} else 
											if (MyTerra.DRN_From [i].BridgeCouple == 2) {
												bool Sale1Bridge2 = true;
												if 
												(
													MyTerra.DRN_Req[i].BuildID == 24
												) {
													if (MyTerra.Bridge2_SellMore [tov_id] != 77777) {Sale1Bridge2 = false;}			
													if (MyTerra.Bridge2_BuyLess [tov_id] != 0) {Sale1Bridge2 = false;}
													if (MyTerra.Bridge2_OnceBuy [tov_id] != 0) {Sale1Bridge2 = false;}
													if (MyTerra.Bridge2_OnceSell [tov_id] != 0) {Sale1Bridge2 = false;}
												}

												Req_Bridge1A = MyTerra.DRN_From [i].BuildID == 24 &&
													MyTerra.DRN_From [i].HaveBridgeThereBOOL == true &&
													MyTerra.DRN_From [i].Side_A_wait == true &&
													MyTerra.DRN_From [i].RozgruzFirst == true &&

													MyTerra.DRN_From [i].Tov [tov_id] >= CurrCapacity &&
													MyTerra.DRN_From [i].TovVIRT [tov_id] >= CurrCapacity &&
													(MyTerra.TovPrice[tov_id] * CurrCapacity <= MyTerra.ICmoney || (MyTerra.LActive[11]==true && (tov_id == 0 || tov_id ==1 || tov_id == 2 ||tov_id == 5 ))) &&
													(!(Sale1Bridge2 == true || MyTerra.Bridge2_OnceSell[tov_id] != 0 || (MyTerra.Bridge2_SellMore [tov_id] != 77777 && MyTerra.TovCntAll [tov_id] >= MyTerra.Bridge2_SellMore [tov_id])) ||
													 (Sale1Bridge == true && MyTerra.DRN_From[i].HaveBridgeThere.MyTerra.Bridge2_OnceBuy[tov_id] == 0 &&
													  (MyTerra.DRN_From[i].HaveBridgeThere.MyTerra.Bridge2_BuyLess [tov_id] == 0 || MyTerra.DRN_From[i].HaveBridgeThere.MyTerra.TovCntAll [tov_id] + bridgeBuyless > MyTerra.DRN_From[i].HaveBridgeThere.MyTerra.Bridge2_BuyLess [tov_id])))
												;
												

												Req_Bridge1B = MyTerra.DRN_From [i].BuildID == 24 &&
													MyTerra.DRN_From [i].HaveBridgeThereBOOL == true && MyTerra.DRN_From [i].HaveBridgeThere.Side_B_wait == true && MyTerra.DRN_From [i].HaveBridgeThere.RozgruzFirst == true &&
													MyTerra.DRN_From [i].HaveBridgeThere.Tov [tov_id] >= CurrCapacity &&
													MyTerra.DRN_From [i].HaveBridgeThere.TovVIRT [tov_id] >= CurrCapacity &&
													(MyTerra.TovPrice[tov_id] * CurrCapacity <= MyTerra.ICmoney || (MyTerra.LActive[11]==true && (tov_id == 0 || tov_id ==1 || tov_id == 2 ||tov_id == 5 ))) &&
													(!(Sale1Bridge2 == true || MyTerra.Bridge2_OnceSell[tov_id] != 0 || (MyTerra.Bridge2_SellMore [tov_id] != 77777 && MyTerra.TovCntAll [tov_id] >= MyTerra.Bridge2_SellMore [tov_id])) ||
													 (Sale1Bridge == true && MyTerra.DRN_From[i].HaveBridgeThere.MyTerra.Bridge2_OnceBuy[tov_id] == 0 &&
													  (MyTerra.DRN_From[i].HaveBridgeThere.MyTerra.Bridge2_BuyLess [tov_id] == 0 || MyTerra.DRN_From[i].HaveBridgeThere.MyTerra.TovCntAll [tov_id] + bridgeBuyless > MyTerra.DRN_From[i].HaveBridgeThere.MyTerra.Bridge2_BuyLess [tov_id])))
												;
											}

											// When both source sides qualify, the partner side B
											// is used, the reverse of the destination rule above.
											if (Req_Bridge1A && Req_Bridge1B) { Req_Bridge1A=false; }


											// Pickup from a BuildID 153 building requires it to
											// offer the good (Tov_REQ below 0) and hold the amount
											// in real and reserved stock.
											bool Req_UnknPickup = MyTerra.DRN_From [i].BuildID == 153 && MyTerra.DRN_From [i].BargeCanInteract &&
												(MyTerra.DRN_From [i].Tov [tov_id] >= CurrCapacity && MyTerra.DRN_From [i].TovVIRT [tov_id] >= CurrCapacity && MyTerra.DRN_From [i].Tov_REQ [tov_id] < 0)
											;

											// Any other source qualifies only when no special case
											// matched and it is not BuildID 24 or 153. It needs
											// the amount in both counts and must either not
											// request the good or be a storage. Good 10 is never
											// taken from a sleeping ruin.
											bool NormalDelivery = false;
											
											if (Req_Bridge1A ==false && Req_Bridge1B == false  && Req_PortalBuy == false && Req_UnknPickup == false && MyTerra.DRN_From[i].BuildID != 24 && MyTerra.DRN_From[i].BuildID != 153) {
												NormalDelivery = MyTerra.DRN_From [i].Tov [tov_id] >= CurrCapacity && MyTerra.DRN_From [i].TovVIRT [tov_id] >= CurrCapacity && (MyTerra.DRN_From [i].Tov_REQ [tov_id] == 0 || MyTerra.DRN_From[i].Storage);
												if (NormalDelivery && tov_id == 10) {
													if (MyTerra.DRN_From[i].isRuin) {
														if (MyTerra.DRN_From[i].Sleep) {
															NormalDelivery = false;
														}
													}
												}
											}

											if ( Req_Bridge1A ||
												Req_Bridge1B ||
												Req_PortalBuy ||
												Req_UnknPickup ||
												NormalDelivery
											) {
												// Commit the trip. The B variants swap in the
												// partner bridge as source or destination.
												State = 1;
												Tov_GetPut = tov_id;
												Fly_Get = MyTerra.DRN_From [i];
												if (Req_Bridge1B) {
													Fly_Get = MyTerra.DRN_From [i].HaveBridgeThere;
												}
												Fly_Put = MyTerra.DRN_Req [i];
												if (Req_BridgeB) {
													Fly_Put = MyTerra.DRN_Req [i].HaveBridgeThere;
												}
												// Cruise height becomes the higher parking place
												// plus 3.5, plus a random 1–6. With pickup at y 2
												// and drop-off at y 5 it ends between 9.5 and 14.5.
												MyWorkHeight = -100;
												if (MyWorkHeight < Fly_Get.ParkingPlace.position.y + 6) {MyWorkHeight = Fly_Get.ParkingPlace.position.y + 3.5F;}
												if (MyWorkHeight < Fly_Put.ParkingPlace.position.y + 3.5F) {MyWorkHeight = Fly_Put.ParkingPlace.position.y + 3.5F;}

												MyWorkHeight += Random.Range (1F, 6F);

												// TargRot1 heads from the current position to the
												// pickup, and TargRot2 from the pickup to NextPos.
												NextPos = Fly_Put.ParkingPlace.position + Vector3.up * 1.5F;
												TargRot1 = H.GetAngle2D (VirtualCoord.x, VirtualCoord.z, Fly_Get.ParkingPlace.position.x, Fly_Get.ParkingPlace.position.z);



												TargRot2 = H.GetAngle2D (Fly_Get.ParkingPlace.transform.position.x, Fly_Get.ParkingPlace.transform.position.z, NextPos.x, NextPos.z);
												// Reserve the goods: the source's TovVIRT drops and
												// the destination's rises now, long before Tov
												// changes, so later searches see them as taken.
												// OnDestroy and the missing-source branch reverse
												// this.
												Fly_Get.TovVIRT [tov_id] -= CurrCapacity;
												Fly_Put.TovVIRT [tov_id] += CurrCapacity;
												FindSome = true;
												break;
											}
										}
										if (FindSome == true) {break;}
									}
									if (FindSome == true) {break;}
								}
								if (FindSome == true) {break;}
							}

						}
					}
				}
				// A pass that left State at 0 counts as a failure. On the 11th in a row the
				// carrier returns to the dock empty, without clearing Filled.
				if (State == 0) {
					searchesFail++;
					if (searchesFail > 10) {
						searchesFail = 0;
						State = 2;
						Fly_Put = DockStation;
						Tov_GetPut = -1;
						NextPos = StartCoord;
						TargRot2 = H.GetAngle2D (VirtualCoord.x, VirtualCoord.z, NextPos.x, NextPos.z);
					}
				}
			}

		} else 
		if (State == 1) {

			// Source destroyed before pickup: only the destination's reservation is released, and
			// the carrier searches again.
			if (Fly_Get == null) {

				Fly_Put.TovVIRT [Tov_GetPut] -= CurrCapacity;
				Fly_Put = null;

				State = 0;
				TovVis[Tov_GetPut] .SetActive (false);
			}
			else {
			// Hover 1.5 above the source's parking place. The movement code below lands there and
			// runs ActTimer.
			FlightCoord = Fly_Get.ParkingPlace.position + Vector3.up * 1.5F;



			// Pickup completes after ActTime seconds settled. A partner bridge in another terrain
			// charges MyTerra the partner's price weighted 3 to 1 against Fly_Get's terrain price.
			// Integer math divides before multiplying: prices 10 and 7 give (30 + 7) / 4 = 9 per
			// unit, times CurrCapacity. LActive[11] makes goods 0, 1, 2 and 5 free.
			if (ActTimer > ActTime) {

					if (Fly_Get.BuildID == 24 && Fly_Get.MyTerra != MyTerra && Fly_Get.Side_B_wait == true) {
						int summ = (Fly_Get.HaveBridgeThere.MyTerra.TovPrice[Tov_GetPut] * 3 + Fly_Get.MyTerra.TovPrice[Tov_GetPut])/4*CurrCapacity  ;
						if (MyTerra.LActive[11]==true) {
							if (Tov_GetPut == 0 || Tov_GetPut == 1 || Tov_GetPut == 2 || Tov_GetPut == 5) {
								summ = 0;
							}
						}
						MyTerra.ICmoney -= summ;
						Fly_Get.HaveBridgeThere.IncTradeStats_BUY(summ);
						MyTerra.Stats_TovBuys [Tov_GetPut] += CurrCapacity;
						MyTerra.Stats_RESERVED1[2] += summ;


						BuyPlash.transform.position = Fly_Get.HaveBridgeThere.transform.position +
							new Vector3 (Random.Range (-1F, 1F), Random.Range (0.9F, 2.7F), Random.Range (-1F, 1F));
						BuyPlash.SetActive (true);
						BuyPlash.GetComponent<TextMesh> ().text = "-" + summ.ToString () + "¢";
					}

					// Side A of a bridge in this terrain weights its own terrain's price 3 to 1
					// against the partner's. The money still leaves MyTerra.
					if (Fly_Get.BuildID == 24 && Fly_Get.MyTerra == MyTerra && Fly_Get.Side_A_wait == true && Fly_Get.HaveBridgeThereBOOL == true) {
						int summ = (Fly_Get.MyTerra.TovPrice [Tov_GetPut] * 3 + Fly_Get.HaveBridgeThere.MyTerra.TovPrice [Tov_GetPut]) / 4*CurrCapacity;
						if (MyTerra.LActive[11]==true) {
							if (Tov_GetPut == 0 || Tov_GetPut == 1 || Tov_GetPut == 2 || Tov_GetPut == 5) {
								summ = 0;
							}
						}
						MyTerra.ICmoney -= summ;
						Fly_Get.IncTradeStats_BUY(summ);
						MyTerra.Stats_TovBuys [Tov_GetPut] += CurrCapacity;
						MyTerra.Stats_RESERVED1[2] += summ;


						BuyPlash.transform.position = Fly_Get.transform.position +
						                                new Vector3 (Random.Range (-1F, 1F), Random.Range (0.9F, 2.7F), Random.Range (-1F, 1F));
						BuyPlash.SetActive (true);
						BuyPlash.GetComponent<TextMesh> ().text = "-" + summ.ToString () + "¢";
					}

					// BuildID 40 source: the full price per unit is taken from the source
					// terrain's money. Its one-off buy quota is reduced and clamped at 0, and the
					// trade panel is refreshed if it shows that terrain.
					if (Fly_Get.BuildID == 40) {

						int summ = Fly_Get.MyTerra.TovPrice [Tov_GetPut] *CurrCapacity;

						Fly_Get.MyTerra.ICmoney -= summ;
						Fly_Get.IncTradeStats_BUY(summ);
						MyTerra.Stats_TovBuys [Tov_GetPut] += CurrCapacity;
						MyTerra.Stats_RESERVED1[1] += summ;

						USER_UI.BuyFromOrbit (Tov_GetPut, CurrCapacity, false, MyTerra.TovPrice[Tov_GetPut]);

						BuyPlash.transform.position = transform.position + 
						                              new Vector3(Random.Range(-1F,1F), Random.Range(0.3F,1.7F), Random.Range(-1F,1F));
						BuyPlash.SetActive (true);
						BuyPlash.GetComponent<TextMesh>().text = "-" + summ.ToString() + "¢";

						if (Fly_Get.MyTerra.Portal_OnceBuy[Tov_GetPut] > 0) {
							Fly_Get.MyTerra.Portal_OnceBuy[Tov_GetPut]-=CurrCapacity;
							if (Fly_Get.MyTerra.Portal_OnceBuy[Tov_GetPut] < 0) {Fly_Get.MyTerra.Portal_OnceBuy[Tov_GetPut] = 0;}
							if (USER_UI.singletone.Spec_TradeNew.activeInHierarchy == true && USER_UI.singletone.BuildHere.MyTerra.ID == Fly_Get.MyTerra.ID) {
								USER_UI.singletone.SetBuySellSettingsAsText ();
							}
						}
					}
					// Real stock leaves the source only now; the reservation was already made at
					// assignment.
					ActTimer = 0;
					Fly_Get.Tov [Tov_GetPut] -= CurrCapacity;
					Fly_Get.RefreshStorageVis ();

					TovVis [Tov_GetPut].SetActive (true);
					Fly_Get = null;

					State = 2;
				}
				}
		} else 
		if (State == 2) {
			// Destination gone: hide the cargo and return to searching without delivering.
			if (Fly_Put == null) {
				State = 0;
				if (Tov_GetPut >= 0) {
					TovVis [Tov_GetPut].SetActive (false);
				}
			}
			else {
			// The target is NextPos, which is StartCoord on a dock return.
			FlightCoord = NextPos;
				if (ActTimer > ActTime) {
					ActTimer = 0;
					// A dock return carries nothing (Tov_GetPut is -1), so it only lands and goes
					// back to state 0.
					if (Tov_GetPut != -1) {
						Fly_Put.Tov [Tov_GetPut] += CurrCapacity;
						Fly_Put.RefreshStorageVis ();
						TovVis [Tov_GetPut].SetActive (false);

						// Selling into bridge side A pays Fly_Put's terrain a 3:1 blend weighted
						// toward the partner's price. It consumes the seller's one-off sell quota
						// and the partner's one-off buy quota of the matching couple, each clamped
						// at 0.
						if (Fly_Put.BuildID == 24 && Fly_Put.Side_A_wait == true) {
							int summ = (Fly_Put.HaveBridgeThere.MyTerra.TovPrice [Tov_GetPut] * 3 + Fly_Put.MyTerra.TovPrice [Tov_GetPut]) / 4*CurrCapacity;
							if (Fly_Put.HaveBridgeThere.MyTerra.LActive[11]==true) {
								if (Tov_GetPut == 0 || Tov_GetPut == 1 || Tov_GetPut == 2 || Tov_GetPut == 5) {
									summ = 0;
								}
							}
							Fly_Put.MyTerra.ICmoney += summ;
							Fly_Put.IncTradeStats_SELL(summ);
							Campain.GainTrainCOINS += summ;
							MyTerra.Stats_TovSales [Tov_GetPut] += CurrCapacity;
							MyTerra.Stats_RESERVED1[16] += summ;

							SellPlash.transform.position = transform.position + 
								new Vector3 (Random.Range (-1F, 1F), Random.Range (0.3F, 1.7F), Random.Range (-1F, 1F));
							SellPlash.SetActive (true);
							SellPlash.GetComponent<TextMesh> ().text = "+" + summ.ToString () + "¢";
							if (Fly_Put.BridgeCouple == 1) {
								if (Fly_Put.MyTerra.Bridge1_OnceSell [Tov_GetPut] > 0) {
									Fly_Put.MyTerra.Bridge1_OnceSell [Tov_GetPut] -= CurrCapacity;
									if (Fly_Put.MyTerra.Bridge1_OnceSell [Tov_GetPut] < 0) {
										Fly_Put.MyTerra.Bridge1_OnceSell [Tov_GetPut] = 0;
									}
									if (USER_UI.singletone.Spec_TradeNew.activeInHierarchy == true && USER_UI.singletone.BuildHere.MyTerra.ID == Fly_Put.MyTerra.ID) {
										USER_UI.singletone.SetBuySellSettingsAsText ();
									}
								}

								if (Fly_Put.HaveBridgeThereBOOL && Fly_Put.HaveBridgeThere.MyTerra.Bridge1_OnceBuy [Tov_GetPut] > 0) {
									Fly_Put.HaveBridgeThere.MyTerra.Bridge1_OnceBuy [Tov_GetPut] -= CurrCapacity;
									if (Fly_Put.HaveBridgeThere.MyTerra.Bridge1_OnceBuy [Tov_GetPut] < 0) {
										Fly_Put.HaveBridgeThere.MyTerra.Bridge1_OnceBuy [Tov_GetPut] = 0;
									}
									if (USER_UI.singletone.Spec_TradeNew.activeInHierarchy == true && USER_UI.singletone.BuildHere.MyTerra.ID == Fly_Put.HaveBridgeThere.MyTerra.ID) {
										USER_UI.singletone.SetBuySellSettingsAsText ();
									}
								}
							} else
							if (Fly_Put.BridgeCouple == 2) {
								if (Fly_Put.MyTerra.Bridge2_OnceSell [Tov_GetPut] > 0) {
									Fly_Put.MyTerra.Bridge2_OnceSell [Tov_GetPut] -= CurrCapacity;
									if (Fly_Put.MyTerra.Bridge2_OnceSell [Tov_GetPut] < 0) {
										Fly_Put.MyTerra.Bridge2_OnceSell [Tov_GetPut] = 0;
									}
									if (USER_UI.singletone.Spec_TradeNew.activeInHierarchy == true && USER_UI.singletone.BuildHere.MyTerra.ID == Fly_Put.MyTerra.ID) {
										USER_UI.singletone.SetBuySellSettingsAsText ();
									}
								}

									if (Fly_Put.HaveBridgeThereBOOL && Fly_Put.HaveBridgeThere.MyTerra.Bridge2_OnceBuy [Tov_GetPut] > 0) {
									Fly_Put.HaveBridgeThere.MyTerra.Bridge2_OnceBuy [Tov_GetPut] -= CurrCapacity;
									if (Fly_Put.HaveBridgeThere.MyTerra.Bridge2_OnceBuy [Tov_GetPut] < 0) {
										Fly_Put.HaveBridgeThere.MyTerra.Bridge2_OnceBuy [Tov_GetPut] = 0;
									}
									if (USER_UI.singletone.Spec_TradeNew.activeInHierarchy == true && USER_UI.singletone.BuildHere.MyTerra.ID == Fly_Put.HaveBridgeThere.MyTerra.ID) {
										USER_UI.singletone.SetBuySellSettingsAsText ();
									}
								}
							}
						}

					// Side B mirrors this: the partner terrain is paid, and the price weights and
					// quota owners are swapped.
					if (Fly_Put.BuildID == 24 && Fly_Put.Side_B_wait == true) {
						int summ = (Fly_Put.MyTerra.TovPrice [Tov_GetPut] * 3 + Fly_Put.HaveBridgeThere.MyTerra.TovPrice [Tov_GetPut]) / 4*CurrCapacity;
							if (Fly_Put.MyTerra.LActive[11] ==true) {
								if (Tov_GetPut == 0 || Tov_GetPut == 1 || Tov_GetPut == 2 || Tov_GetPut == 5) {
									summ = 0;
								}
							}
						Fly_Put.HaveBridgeThere.MyTerra.ICmoney += summ;
						Fly_Put.HaveBridgeThere.IncTradeStats_SELL(summ);
						MyTerra.Stats_TovSales [Tov_GetPut] += CurrCapacity;
						MyTerra.Stats_RESERVED1[16] += summ;
						Campain.GainTrainCOINS += summ;

						SellPlash.transform.position = transform.position + 
							new Vector3 (Random.Range (-1F, 1F), Random.Range (0.3F, 1.7F), Random.Range (-1F, 1F));
						SellPlash.SetActive (true);
						SellPlash.GetComponent<TextMesh> ().text = "+" + summ.ToString () + "¢";
						if (Fly_Put.BridgeCouple == 1) {
							if (Fly_Put.HaveBridgeThere.MyTerra.Bridge1_OnceSell [Tov_GetPut] > 0) {
								Fly_Put.HaveBridgeThere.MyTerra.Bridge1_OnceSell [Tov_GetPut] -= CurrCapacity;
								if (Fly_Put.HaveBridgeThere.MyTerra.Bridge1_OnceSell [Tov_GetPut] < 0) {
									Fly_Put.HaveBridgeThere.MyTerra.Bridge1_OnceSell [Tov_GetPut] = 0;
								}
								if (USER_UI.singletone.Spec_TradeNew.activeInHierarchy == true && USER_UI.singletone.BuildHere.MyTerra.ID == Fly_Put.HaveBridgeThere.MyTerra.ID) {
									USER_UI.singletone.SetBuySellSettingsAsText ();
								}
							}

							if (Fly_Put.MyTerra.Bridge1_OnceBuy [Tov_GetPut] > 0) {
								Fly_Put.MyTerra.Bridge1_OnceBuy [Tov_GetPut] -= CurrCapacity;
								if (Fly_Put.MyTerra.Bridge1_OnceBuy [Tov_GetPut] < 0) {
									Fly_Put.MyTerra.Bridge1_OnceBuy [Tov_GetPut] = 0;
								}
								if (USER_UI.singletone.Spec_TradeNew.activeInHierarchy == true && USER_UI.singletone.BuildHere.MyTerra.ID == Fly_Put.MyTerra.ID) {
									USER_UI.singletone.SetBuySellSettingsAsText ();
								}
							}
						} else 
							if (Fly_Put.BridgeCouple == 2) {
								if (Fly_Put.HaveBridgeThere.MyTerra.Bridge2_OnceSell [Tov_GetPut] > 0) {
									Fly_Put.HaveBridgeThere.MyTerra.Bridge2_OnceSell [Tov_GetPut] -= CurrCapacity;
									if (Fly_Put.HaveBridgeThere.MyTerra.Bridge2_OnceSell [Tov_GetPut] < 0) {
										Fly_Put.HaveBridgeThere.MyTerra.Bridge2_OnceSell [Tov_GetPut] = 0;
									}
									if (USER_UI.singletone.Spec_TradeNew.activeInHierarchy == true && USER_UI.singletone.BuildHere.MyTerra.ID == Fly_Put.HaveBridgeThere.MyTerra.ID) {
										USER_UI.singletone.SetBuySellSettingsAsText ();
									}
								}

								if (Fly_Put.MyTerra.Bridge2_OnceBuy [Tov_GetPut] > 0) {
									Fly_Put.MyTerra.Bridge2_OnceBuy [Tov_GetPut] -= CurrCapacity;
									if (Fly_Put.MyTerra.Bridge2_OnceBuy [Tov_GetPut] < 0) {
										Fly_Put.MyTerra.Bridge2_OnceBuy [Tov_GetPut] = 0;
									}
									if (USER_UI.singletone.Spec_TradeNew.activeInHierarchy == true && USER_UI.singletone.BuildHere.MyTerra.ID == Fly_Put.MyTerra.ID) {
										USER_UI.singletone.SetBuySellSettingsAsText ();
									}
								}
							}
					}

					// BuildID 40 sale at AllTERRA[10]'s price. Payment, stats, campaign counters
					// and quota updates happen only when there is no OrbCoreLink, or its terrain
					// can pay summ, or summ is 0. The goods were already added to Fly_Put.Tov
					// either way.
					if (Fly_Put.BuildID == 40) {

							int summ = USER_UI.singletone.AllTERRA[10].TovPrice [Tov_GetPut]*CurrCapacity;
							if (USER_UI.singletone.AllTERRA[10].LActive[11] ==true) {
								if (Tov_GetPut == 0 || Tov_GetPut == 1 || Tov_GetPut == 2 || Tov_GetPut == 5) {
									summ = 0;
								}
							}

							if (USER_UI.OrbCoreLinkAsBool==false || (USER_UI.OrbCoreLinkAsBool==true && (USER_UI.OrbCoreLink.MyTerra.ICmoney >= summ || summ == 0))) {
								Fly_Put.MyTerra.ICmoney += summ;

								USER_UI.SellToOrbit (Tov_GetPut, CurrCapacity, false,summ);

								MyTerra.Stats_TovSales [Tov_GetPut] += CurrCapacity;
								MyTerra.Stats_RESERVED1[15] += summ;
								Campain.GainPortalCOINS += summ;

								// Per-good campaign totals. Goods not listed here count only
								// toward the coin total.
								if (Tov_GetPut == 6) {Campain.SalePortalENGINE += CurrCapacity;}
								if (Tov_GetPut == 9) {Campain.SalePortalGADGET += CurrCapacity;}
								if (Tov_GetPut == 5) {Campain.SalePortalACCUM += CurrCapacity;}
								if (Tov_GetPut == 2) {Campain.SalePortalFOOD += CurrCapacity;}
								if (Tov_GetPut == 1) {Campain.SalePortalWATER += CurrCapacity;}
								if (Tov_GetPut == 4) {Campain.SalePortalURAN += CurrCapacity;}
								if (Tov_GetPut == 0) {Campain.SalePortalMATTER += CurrCapacity;}
								if (Tov_GetPut == 12) {Campain.SalePortalSALAD += CurrCapacity;}
								if (Tov_GetPut == 13) {Campain.SalePortalAPPLE += CurrCapacity;}
								if (Tov_GetPut == 11) {Campain.SalePortalGRAPE += CurrCapacity;}


								// These extra counters are kept only while
								// SpecTaskManage.CurrSQwest is 3 or 5.
								if (SpecTaskManage.CurrSQwest == 3) {
									if (Tov_GetPut == 0) {USER_UI.singletone.AllTERRA[10].LSignDateY[0] += CurrCapacity;}
									if (Tov_GetPut == 1) {USER_UI.singletone.AllTERRA[10].LSignDateY[1] += CurrCapacity;}
									if (Tov_GetPut == 2) {USER_UI.singletone.AllTERRA[10].LSignDateY[2] += CurrCapacity;}
								}

								if (SpecTaskManage.CurrSQwest == 5) {
									if (Tov_GetPut == 6) {USER_UI.singletone.AllTERRA[10].Stats_Reserved2[5] += CurrCapacity;}
									if (Tov_GetPut == 0) {USER_UI.singletone.AllTERRA[10].Stats_Reserved2[6] += CurrCapacity;}
									if (Tov_GetPut == 5) {USER_UI.singletone.AllTERRA[10].Stats_Reserved2[7] += CurrCapacity;}
								}

								Fly_Put.IncTradeStats_SELL(summ);


								SellPlash.transform.position = transform.position + 
								                               new Vector3(Random.Range(-1F,1F), Random.Range(0.3F,1.7F), Random.Range(-1F,1F));
								SellPlash.SetActive (true);
								SellPlash.GetComponent<TextMesh>().text = "+" + summ.ToString() + "¢";

							if (Fly_Put.MyTerra.Portal_OnceSell[Tov_GetPut] > 0) {
								Fly_Put.MyTerra.Portal_OnceSell[Tov_GetPut]-=CurrCapacity;
								if (Fly_Put.MyTerra.Portal_OnceSell[Tov_GetPut] < 0) {Fly_Put.MyTerra.Portal_OnceSell[Tov_GetPut] = 0;}
								if (USER_UI.singletone.Spec_TradeNew.activeInHierarchy == true && USER_UI.singletone.BuildHere.MyTerra.ID == Fly_Put.MyTerra.ID) {
									USER_UI.singletone.SetBuySellSettingsAsText ();
								}
							}
						}
					}

					// Delivering any good except 4 to a BuildID 153 building clears its request
					// for that good. It also reduces the one-off space sell quota, clamped at 0.
					if (Fly_Put.BuildID == 153 && Tov_GetPut != 4) {
										Fly_Put.Tov_REQ[Tov_GetPut] = 0;
						if (Fly_Put.MyTerra.Space_OnceSell[Tov_GetPut]>0) {
							Fly_Put.MyTerra.Space_OnceSell[Tov_GetPut]-=CurrCapacity;
							if (Fly_Put.MyTerra.Space_OnceSell[Tov_GetPut] < 0) {Fly_Put.MyTerra.Space_OnceSell[Tov_GetPut] = 0;}
							if (USER_UI.singletone.Spec_TradeNew.activeInHierarchy == true && USER_UI.singletone.BuildHere.MyTerra.ID == Fly_Put.MyTerra.ID) {
								USER_UI.singletone.SetBuySellSettingsAsText ();
							}
						}
					}
				}
					// Every completed drop-off, loaded or not, ends the trip and resets the
					// failure counter.
					Fly_Put = null;
					State = 0;
					searchesFail = 0;
				}
			}


				
		}

		// Movement shared by all states measures distance horizontally only.
		DeltaToCoord = FlightCoord - VirtualCoord;
		DeltaToCoord.y = 0;

		// Far from the target, meaning squared distance above 10 times H.UserSlowMo: climb to
		// MyWorkHeight first, then fly straight. Speed is 9, or 10.35 with UnivDone[32].
		// OWERRIDEID 4 or 7 reduces it by OWER_FADE times 0.25 or 0.45.
		if (DeltaToCoord.sqrMagnitude > 10F * H.UserSlowMo) {

			DeltaToCoord = Vector3.Normalize (DeltaToCoord);
			speed = 9F;

			if (USER_UI.singletone.UnivDone [32]) 
				{speed = 11.5F * 0.9F;}

			if (USER_UI.singletone.OWERRIDEID == 4) {
				speed *= 1F - USER_UI.singletone.OWER_FADE * 0.25F;
			}
			if (USER_UI.singletone.OWERRIDEID == 7) {
				speed *= 1F - USER_UI.singletone.OWER_FADE * 0.45F;
			}

			float climbHeight = MyWorkHeight;
			if (climbHeight < VirtualCoord.y && VirtualCoord.y > -10) {climbHeight = MyWorkHeight;}

			// While below cruise height the carrier only climbs. It does not move horizontally
			// until it reaches that height, but the heading is already set to the leg's target.
			if (VirtualCoord.y < climbHeight) {
				H.Fade (ref VirtualCoord.y, MyWorkHeight, 12F);
				if (State == 1) {TargRot = TargRot1;}
				if (State == 2) {TargRot = TargRot2;}
			}  else {
				VirtualCoord += DeltaToCoord * speed * Time.deltaTime;
				if (State == 1) {TargRot = TargRot1;}
				if (State == 2) {TargRot = TargRot2;}
			}

		} else {
			// Close enough: snap onto the target horizontally, then descend with H.Fade while
			// turning to the parking place's heading. ActTimer counts only once the carrier is at
			// or below FlightCoord.y.
			VirtualCoord.x = FlightCoord.x;
			VirtualCoord.z = FlightCoord.z;
			if (VirtualCoord.y > FlightCoord.y) {
				H.Fade (ref VirtualCoord.y, FlightCoord.y, 12F);
				if (State == 1) {TargRot = Fly_Get.ParkingPlace.rotation.eulerAngles.y*Mathf.Deg2Rad;}
				if (State == 2) {TargRot = Fly_Put.ParkingPlace.rotation.eulerAngles.y*Mathf.Deg2Rad;if (Plus180) {TargRot+=H.PI;}}
			} else 
			if (State == 1 || State == 2) {
				ActTimer += Time.deltaTime;
			}
		}

		// Rot turns toward TargRot through H.AngularFlow_RAD. Pitch is three degrees per unit of
		// height still to cover between VirtualCoord and the shown position.
		H.AngularFlow_RAD (ref Rot, TargRot, 3, 4);
		transform.rotation = Quaternion.Euler ((VirtualCoord.y - transform.position.y)*3F,Rot*Mathf.Rad2Deg,0F);

		// H.Flow pulls SmoothCoord toward VirtualCoord twice per frame, and then the wobble is
		// added at 1% scale.
		H.Flow (ref SmoothCoord, VirtualCoord, 11, 12);
		H.Flow (ref SmoothCoord, VirtualCoord, 11, 12); 
		transform.position = SmoothCoord + OffsetStabilize*0.01F;
	}
}
