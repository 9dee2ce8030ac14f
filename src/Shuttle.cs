/*
 * Drives a shuttle for the BLD on the same GameObject through a repeating per-frame state machine
 * kept in State. The shuttle opens its doors at home, and on an hour tick pays a cost in good
 * index 4. It then flies either to an orbit point or to a storage building on the terra named by
 * Stats_RESERVED1[28], sells goods, buys goods, and flies back. Selling and buying move one good
 * per 0.5 s tick and update stock, money and statistics on both sides. Timing comes from the
 * ShuttleDoors and ShuttleFlyAnim clip times, and after each frame's step a check at x = 819 moves
 * the child Shutl between layers 20 and 0.
 */
using System;
using UnityEngine;

public class Shuttle : MonoBehaviour
{
	private void Start()
	{
		// Every step of Update is skipped while this is null, so a GameObject without a BLD never
		// runs the cycle.
		this.MyBld = base.GetComponent<BLD>();
		// Because LayerMegap starts true on terra ID 11, the first frame with Shutl at x 819 or
		// less takes the layer-0 branch at the end of Update.
		if (this.MyBld != null && (this.MyBld.MyTerra != null) && this.MyBld.MyTerra.ID == 11) { this.LayerMegap = true; }
		// 0.05 is the same idle level that states 7 and 13 return the engine to after a flight.
		this.EngineSound.volume = 0.05f;
	}

	/// <summary>
	/// Each case either waits on a condition or does its work and sets the next State, so a
	/// transition takes effect on the following frame.
	/// </summary>
	private void Update() //WE WILL USE 20 LAYER FOR HIDING THIS GO
	{
		if (this.MyBld != null)
		{
			switch (this.State)
			{
				case 0:
					// The door clip restarts from time 0 at a random speed between 0.85 and 1, and
					// BargeCanInteract stays false until the clip passes 5 s in state 1.
					this.ShuttleDoors["ShuttleDoors"].time = 0f;
					this.ShuttleDoors["ShuttleDoors"].speed = UnityEngine.Random.Range(0.85f, 1f);
					this.ShuttleDoors.Play();
					this.MyBld.BargeCanInteract = false;
					this.State = 1;
					break;					
				case 1: //ROUTE TOWARD BLD
					// Angles are converted to radians before H.AngularFlow_RAD and back to degrees
					// after, and the yaw it leaves in a becomes Shutl's yaw, aimed at this
					// transform's yaw. Roll is minus the clamped local height above 10: local y 40
					// gives -30 degrees, and local y 100 or more gives -65.
					float a = this.Shutl.transform.rotation.eulerAngles.y * Mathf.Deg2Rad;
					float b = base.transform.rotation.eulerAngles.y * Mathf.Deg2Rad;
					H.AngularFlow_RAD(ref a, b, 29, 30);
					this.Shutl.transform.rotation = Quaternion.Euler(0, a * Mathf.Rad2Deg, -Mathf.Clamp(this.Shutl.transform.localPosition.y - 10, 0, 65));

					if(!this.MyBld.BargeCanInteract)
                    {
						if(this.ShuttleDoors["ShuttleDoors"].time > 5f) { this.MyBld.BargeCanInteract = true; }
                    }

					// State 2 is reached only once the door clip has played to its full length.
					if (this.ShuttleDoors["ShuttleDoors"].time >= this.ShuttleDoors["ShuttleDoors"].length)
					{
						this.State = 2;
					}
					break;
				case 2: //CHECK TIME IF NEW HOUR - >	plus1 hour
					// Work happens only on frames where USER_UI.HourPass is set, and on all other
					// frames the shuttle stays parked.
					if (USER_UI.HourPass)
					{
						// Departure needs enough of good 4 to cover Stats_RESERVED1[29] and the
						// building not sleeping, otherwise the check repeats on the next hour.
						if (this.MyBld.Tov[4] >= this.MyBld.MyTerra.Stats_RESERVED1[29] && !this.MyBld.Sleep)
						{
							// Departure is also held back while any TovVIRT entry differs from its
							// Tov entry.
							bool NoEmpties = true;
							for (int i = 0; i < this.MyBld.TovVIRT.Length; i++)
							{
								if (this.MyBld.TovVIRT[i] != this.MyBld.Tov[i]) { NoEmpties = false; break; }
							}
							if (NoEmpties)
							{
								//CONSUME URAN
								this.MyBld.Tov[4] -= this.MyBld.MyTerra.Stats_RESERVED1[29];
								this.MyBld.TovVIRT[4] -= this.MyBld.MyTerra.Stats_RESERVED1[29];
								this.MyBld.MyTerra.Stats_TovConsumeProd[4] += this.MyBld.MyTerra.Stats_RESERVED1[29];
								this.MyBld.RefreshStorageVis();
								// The doors play backwards from their end, and state 3 waits for
								// the clip time to reach 0.
								this.ShuttleDoors["ShuttleDoors"].time = this.ShuttleDoors["ShuttleDoors"].length;
								this.ShuttleDoors["ShuttleDoors"].speed = -UnityEngine.Random.Range(0.85f, 1f);
								this.ShuttleDoors.Play();
								this.MyBld.BargeCanInteract = false;
								this.State = 3;
							}
						}

					}
					break;
				case 3: //WAIT TILL OPEN
					if (this.ShuttleDoors["ShuttleDoors"].time <= 0f)
					{
						this.State = 4;
					}
					break;
				case 4: //set TARGETS					

					// A value of 10 selects the orbit, and any other value is used as an index
					// into AllTERRA.
					if (this.MyBld.MyTerra.Stats_RESERVED1[28] == 10)
					{
						//TO ORBIT LOCATIONS
						if (this.MyBld.MyTerra.ID == 11)
                        {
							// For own terra ID 11 the target falls in x 400 to 600 and z 1200 to
							// 1400, while other terras use x -800 to -600 and z 700 to 900.
							this.TargX = 500f + UnityEngine.Random.Range(-100f, 100f);
							this.TargZ = 1300f + UnityEngine.Random.Range(-100f, 100f);
                        }
						else
                        {
							this.TargX = -700f + UnityEngine.Random.Range(-100f, 100f);
							this.TargZ = 800f + UnityEngine.Random.Range(-100f, 100f);
						}
							
						// Orbit height 708 lies above the world y of 600 that also ends cruising
						// in state 5.
						this.TargHeight = 708f;
                        this.OnOrbit = true;
						this.State = 5;

						// The fly clip restarts from 0, and state 5 does not cruise until it
						// passes 4 s.
						this.ShuttleFlyAnim["ShuttleFly"].speed = UnityEngine.Random.Range(0.85f, 1f);
						this.ShuttleFlyAnim.Play();
						this.ShuttleFlyAnim["ShuttleFly"].time = 0f;

						// With an orbit core linked, its FakeAnims gets CallShuttle as the shuttle
						// leaves for orbit.
						if (USER_UI.OrbCoreLinkAsBool) { USER_UI.OrbCoreLink.GetComponent<FakeAnims>().CallShuttle(); }
					}
					else
					{
						int BuildTerra = this.MyBld.MyTerra.Stats_RESERVED1[28];
						// Only the first active storage building (AllBldsBOOL set and Storage
						// true) becomes the target. If none exists, State stays 4 and the search
						// runs again next frame.
						if (USER_UI.singletone.AllTERRA[BuildTerra].StorageCount > 0)
						{
							for (int i2 = 0; i2 < USER_UI.singletone.AllTERRA[BuildTerra].AllBlds.Length; i2++)
							{
								if (USER_UI.singletone.AllTERRA[BuildTerra].AllBldsBOOL[i2] && USER_UI.singletone.AllTERRA[BuildTerra].AllBlds[i2].Storage)
								{									
									this.TargX = USER_UI.singletone.AllTERRA[BuildTerra].AllBlds[i2].transform.position.x;
									this.TargZ = USER_UI.singletone.AllTERRA[BuildTerra].AllBlds[i2].transform.position.z;
									// TargHeightRemember keeps the storage-based height so the
									// layer check can restore it, and on terra 11 the working
									// height is then overridden to 5.
									this.TargHeight = USER_UI.singletone.AllTERRA[BuildTerra].AllBlds[i2].transform.position.y + 5.6f; //HEIGHT SETUP RULESET
                                    this.TargHeightRemember = this.TargHeight;
                                    if (BuildTerra == 11) { this.TargHeight = 5f; }

									this.State = 5;

									this.ShuttleFlyAnim["ShuttleFly"].speed = UnityEngine.Random.Range(0.85f, 1f);
									this.ShuttleFlyAnim.Play();
									this.ShuttleFlyAnim["ShuttleFly"].time = 0f;

                                    this.OnOrbit = false;

									break; //selected
								}
							}
						}
					}
					break;
				case 5: //ENGINE SOUND UP AND FLY TO TARGET POINT							
					// AudioSource.volume is a property and cannot be passed by ref, so it goes
					// through a local and is written back.
					float eng = this.EngineSound.volume;
					H.Fade(ref eng, 0.3f, 0.2f);
					this.EngineSound.volume = eng;

					if (this.ShuttleFlyAnim["ShuttleFly"].time > 4f)
					{
						H.Fade(ref this.MoovSpeed, 10f, 1f); //fade from 0 to MAX

						// Shutl always moves along its own -right axis, so turning its yaw is what
						// steers the flight.
						this.Shutl.transform.position += (-this.Shutl.transform.right) * this.MoovSpeed * Time.deltaTime;
						// Height is compared in world space but changed in local space at 2 units
						// per second, aiming 3 above TargHeight; the final descent in state 6
						// drops the +3.
						if (this.Shutl.transform.position.y < this.TargHeight + 3) { this.Shutl.transform.localPosition += (Vector3.up * 2f) * Time.deltaTime; }
						if (this.Shutl.transform.position.y > this.TargHeight + 3) { this.Shutl.transform.localPosition -= (Vector3.up * 2f) * Time.deltaTime; }
						float c = this.Shutl.transform.rotation.eulerAngles.y * Mathf.Deg2Rad;
						float d = H.GetAngle2D(this.Shutl.transform.position.x, this.Shutl.transform.position.z, this.TargX, this.TargZ) - H.PI05;
						H.AngularFlow_RAD(ref c, d, 29, 30);
                        // Roll from height is applied only on orbit trips, and planet trips fly
                        // with zero roll.
                        if (this.OnOrbit)
                        { this.Shutl.transform.rotation = Quaternion.Euler(0, c * Mathf.Rad2Deg, -Mathf.Clamp(this.Shutl.transform.localPosition.y - 10, 0, 65)); }
                        else
                        { this.Shutl.transform.rotation = Quaternion.Euler(0, c * Mathf.Rad2Deg, 0); }


						// Cruising ends within 20 units horizontally of the target or once Shutl
						// is above world y 600, which an orbit trip climbing toward 708 can reach
						// before the distance test passes.
						if (UnityEngine.Vector2.Distance(new Vector2(this.Shutl.transform.position.x, this.Shutl.transform.position.z), new Vector2( this.TargX, this.TargZ)) <= 20 || this.Shutl.transform.position.y > 600) //MinimalFadeWhereHeWas
						{
							this.State = 6;
						}
					}
					break;
				case 6: //GROW DOWN HEIGHT TO TargHeight					
					// MoovSpeed is a field, so unlike the volume it is passed by ref directly,
					// here with target 0 while Shutl keeps coasting and settles to TargHeight.
					H.Fade(ref this.MoovSpeed, 0, 2.5f);

					this.Shutl.transform.position += (-this.Shutl.transform.right) * this.MoovSpeed * Time.deltaTime;
					if (this.Shutl.transform.position.y > this.TargHeight) { this.Shutl.transform.localPosition -= (Vector3.up * 2f) * Time.deltaTime; }
					if (this.Shutl.transform.position.y < this.TargHeight) { this.Shutl.transform.localPosition += (Vector3.up * 2f) * Time.deltaTime; }					

					if (this.MoovSpeed <= 3f) //ADJUST PRECISE ROTATION
					{
                        float rot = this.Shutl.transform.rotation.eulerAngles.y * Mathf.Deg2Rad;
                        //ADJUST LANDING POINT!!!
                        float dif1 = Mathf.Abs(this.Shutl.transform.position.x - this.TargX);
                        float dif2 = Mathf.Abs(this.Shutl.transform.position.z - this.TargZ);
                        float target2 = 0f; //on x bigger dif
                        // Landing yaw is set to one of two axes: H.PI05 when the x gap to the
                        // target is larger than the z gap, else 0. For example, gaps of x 8 and z
                        // 3 choose H.PI05.
                        if (dif1 > dif2) { target2 = H.PI05; } else { target2 = 0f; }
                        H.AngularFlow_RAD(ref rot, target2, 29, 30);
                        if (OnOrbit) 
						{ this.Shutl.transform.rotation = Quaternion.Euler(0, rot * Mathf.Rad2Deg, -Mathf.Clamp(this.Shutl.transform.localPosition.y - 10, 0, 65)); }
                        else 
						{ this.Shutl.transform.rotation = Quaternion.Euler(0, rot * Mathf.Rad2Deg, 0); }
					}					

					// The exact comparison means the landing sequence starts only on a frame where
					// MoovSpeed is exactly 0.
					if (this.MoovSpeed == 0) //SET ANIMATION
					{						
						// The fly clip plays backwards from its end while the doors open forwards
						// from 0, and state 7 waits for the fly clip to return to 0.
						this.ShuttleFlyAnim["ShuttleFly"].speed = -UnityEngine.Random.Range(0.85f, 1f);
						this.ShuttleFlyAnim["ShuttleFly"].time = this.ShuttleFlyAnim["ShuttleFly"].length;
						this.ShuttleFlyAnim.Play();

						this.ShuttleDoors["ShuttleDoors"].time = 0f;
						this.ShuttleDoors["ShuttleDoors"].speed = UnityEngine.Random.Range(0.85f, 1f);
						this.ShuttleDoors.Play();
						this.State = 7;
					}
					break;
				case 7:
					// The engine eases back to the 0.05 idle level while the landing yaw keeps
					// being corrected.
					float eng2 = this.EngineSound.volume;
					H.Fade(ref eng2, 0.05f, 0.2f);
					this.EngineSound.volume = eng2;

					//ADJUST LANDING POINT!!!
					float dif0 = Mathf.Abs(this.Shutl.transform.position.x - this.TargX);
					float dif01 = Mathf.Abs(this.Shutl.transform.position.z - this.TargZ);
					float target0 = 0f; //on x bigger dif
					if (dif0 > dif01) { target0 = H.PI05; } else { target0 = 0f; }
					float a1 = this.Shutl.transform.rotation.eulerAngles.y * Mathf.Deg2Rad;
					H.AngularFlow_RAD(ref a1, target0, 29, 30);
					if (OnOrbit)
					{ this.Shutl.transform.rotation = Quaternion.Euler(0, a1 * Mathf.Rad2Deg, -Mathf.Clamp(this.Shutl.transform.localPosition.y - 10, 0, 65)); }
					else
					{ this.Shutl.transform.rotation = Quaternion.Euler(0, a1 * Mathf.Rad2Deg, 0); }

					if (this.ShuttleFlyAnim["ShuttleFly"].time <= 0f)
					{						
						this.State = 8;																
						// Resetting FillTimer makes the first sale happen 0.5 s after touchdown.
						this.FillTimer = 0f;
					}
					break;
				case 8:
					// At most one sale happens per 0.5 s, and the state stays 8 until a whole tick
					// sells nothing.
					this.FillTimer += Time.deltaTime;
					if (this.FillTimer > 0.5f)
					{
						this.FillTimer = 0f;
						int TargTerra = this.MyBld.MyTerra.Stats_RESERVED1[28]; //ORBITOID
						bool ToSell = false;
						bool ToCustomSell = false;
						// Goods are scanned from index 0 to 14 and the scan stops after the first
						// sale, so lower indices are emptied first.
						for (int i4 = 0; i4 < 15; i4++)
						{							
							// Good 4 pays for the flight in state 2 and is never sold here.
							if (i4 != 4) //NO URAN
							{
								if (TargTerra == 10) //FILL ORBIT
								{
									int Pri = USER_UI.singletone.AllTERRA[10].TovPrice[i4];
									// With LActive[11] set on the orbit terra, goods 0, 1, 2 and 5
									// are sold at price 0.
									if (USER_UI.singletone.AllTERRA[10].LActive[11]) { if (i4 == 0 || i4 == 1 || i4 == 2 || i4 == 5) { Pri = 0; } }
									if (this.MyBld.Tov[i4] > 0)
									{
										// The batch is a third of the stock clamped to 1..5: stock
										// 2 gives 1, stock 9 gives 3, and stock 30 gives 5.
										int amount = this.MyBld.Tov[i4] / 3;
										if (amount < 1) { amount = 1; }
										if (amount > 5) { amount = 5; }
										if (USER_UI.OrbCoreLinkAsBool)
										{
											// With an orbit core linked, SellToOrbit runs when the
											// core's terra can cover one unit's price or the price
											// is 0.
											if (USER_UI.OrbCoreLink.MyTerra.ICmoney >= Pri || Pri == 0)
                                            {
												USER_UI.SellToOrbit(i4, amount, true, Pri * amount);
                                            }											
										}
										// This reduces to: the core is linked, its money is below
										// Pri, and Pri is not 0, in which case this good is
										// skipped unsold. With no core linked, the sale below is
										// still booked locally.
										if (USER_UI.OrbCoreLinkAsBool && (!USER_UI.OrbCoreLinkAsBool || USER_UI.OrbCoreLink.MyTerra.ICmoney < Pri && Pri != 0))
                                        {
											continue;
                                        }

										//MOVE TOVAR
										this.MyBld.Tov[i4] -= amount;
										this.MyBld.TovVIRT[i4] -= amount;
										this.MyBld.RefreshStorageVis();

										//TRADE STATS
										this.MyBld.IncTradeStats_SELL(amount * Pri);
										this.MyBld.MyTerra.Stats_TovSales[i4] += amount;
										this.MyBld.MyTerra.Stats_RESERVED1[27] += Pri * amount;
										this.MyBld.MyTerra.ICmoney += Pri * amount;
										// Campain totals are kept per good index.
										if (i4 == 6) { Campain.SalePortalENGINE += amount; }
										if (i4 == 9) { Campain.SalePortalGADGET += amount; }
										if (i4 == 5) { Campain.SalePortalACCUM += amount; }
										if (i4 == 2) { Campain.SalePortalFOOD += amount; }
										if (i4 == 1) { Campain.SalePortalWATER += amount; }
										if (i4 == 4) { Campain.SalePortalURAN += amount; }
										if (i4 == 0) { Campain.SalePortalMATTER += amount; }
										if (i4 == 12) { Campain.SalePortalSALAD += amount; }
										if (i4 == 13) { Campain.SalePortalAPPLE += amount; }
										if (i4 == 11) { Campain.SalePortalGRAPE += amount; }

										// Special quests 3 and 5 count sales of certain goods into
										// fields on AllTERRA[10].
										if (SpecTaskManage.CurrSQwest == 3)
										{
											if (i4 == 0) { USER_UI.singletone.AllTERRA[10].LSignDateY[0] += amount; }
											if (i4 == 1) { USER_UI.singletone.AllTERRA[10].LSignDateY[1] += amount; }
											if (i4 == 2) { USER_UI.singletone.AllTERRA[10].LSignDateY[2] += amount; }
										}

										if (SpecTaskManage.CurrSQwest == 5)
										{
											if (i4 == 6) { USER_UI.singletone.AllTERRA[10].Stats_Reserved2[5] += amount; }
											if (i4 == 0) { USER_UI.singletone.AllTERRA[10].Stats_Reserved2[6] += amount; }
											if (i4 == 5) { USER_UI.singletone.AllTERRA[10].Stats_Reserved2[7] += amount; }
										}

										// Floating price text spawns at a random offset near this
										// transform.
										GameObject G = UnityEngine.Object.Instantiate<GameObject>(USER_UI.singletone.PrefSellFade, base.transform.position + new Vector3(UnityEngine.Random.Range(-1f, 1f), UnityEngine.Random.Range(0.3f, 1.7f), UnityEngine.Random.Range(-1f, 1f)), H.ZeroAngle);
										TextMesh T = G.GetComponent<TextMesh>();
										T.text = "+" + (Pri * amount).ToString() + "¢";
										ToSell = true;
										break;
									}
								}
								else //FILL PLANET
								{
									//PLANET PRICE
									int Pri = (USER_UI.singletone.AllTERRA[TargTerra].TovPrice[i4] * 3 + this.MyBld.MyTerra.TovPrice[i4]) / 4;
									// The free-goods rule here follows the buying terra's
									// LActive[11].
									if (USER_UI.singletone.AllTERRA[TargTerra].LActive[11]) { if (i4 == 0 || i4 == 1 || i4 == 2 || i4 == 5) { Pri = 0; } }
									int amount = this.MyBld.Tov[i4] / 3;
									if (amount < 1) { amount = 1; }
									if (amount > 5) { amount = 5; }
									if (this.MyBld.Tov[i4] > 0)
									{
										// The target terra must afford the whole batch, not just
										// one unit.
										if (USER_UI.singletone.AllTERRA[TargTerra].ICmoney >= Pri * amount || Pri == 0)
										{
											//FIND STORAGE AND TRNANSFER TOVAR																						
											for (int l = 0; l < USER_UI.singletone.AllTERRA[TargTerra].AllBlds.Length; l++)
											{
												if (USER_UI.singletone.AllTERRA[TargTerra].AllBldsBOOL[l] && USER_UI.singletone.AllTERRA[TargTerra].AllBlds[l].Storage)
												{													
													// Only a storage whose TovVIRT plus the batch fits
													// within its TovMax takes the goods, and the first
													// such building wins. If none fits, this good is
													// passed over for the next.
													if (USER_UI.singletone.AllTERRA[TargTerra].AllBlds[l].TovVIRT[i4] + amount <= USER_UI.singletone.AllTERRA[TargTerra].AllBlds[l].TovMax[i4])
													{
														// Both buildings get matching Tov and TovVIRT
														// changes, and money moves from the target terra to
														// this one.
														USER_UI.singletone.AllTERRA[TargTerra].AllBlds[l].TovVIRT[i4] += amount;
														USER_UI.singletone.AllTERRA[TargTerra].AllBlds[l].Tov[i4] += amount;
														this.MyBld.Tov[i4] -= amount;
														this.MyBld.TovVIRT[i4] -= amount;
														this.MyBld.RefreshStorageVis();
														USER_UI.singletone.AllTERRA[TargTerra].AllBlds[l].RefreshStorageVis();
														USER_UI.singletone.AllTERRA[TargTerra].Stats_TovBuys[i4] += amount;
														USER_UI.singletone.AllTERRA[TargTerra].Stats_RESERVED1[26] += Pri * amount;
														USER_UI.singletone.AllTERRA[TargTerra].ICmoney -= Pri * amount;
														this.MyBld.IncTradeStats_SELL(Pri * amount);
														// Two popups appear: "-" at the ParkingPlace for the
														// buyer, and "+" at the shuttle for this terra.
														GameObject G2 = UnityEngine.Object.Instantiate<GameObject>(USER_UI.singletone.PrefBuyFade, this.MyBld.ParkingPlace.position + new Vector3(UnityEngine.Random.Range(-1f, 1f), UnityEngine.Random.Range(0.3f, 1.7f), UnityEngine.Random.Range(-1f, 1f)), H.ZeroAngle);
														TextMesh T2 = G2.GetComponent<TextMesh>();
														T2.text = "-" + (Pri * amount).ToString() + "¢";

														USER_UI.TerraCheck = 50f; //LIMITED ALREADT

														//MY STATS
														this.MyBld.MyTerra.Stats_TovSales[i4] += amount;
														this.MyBld.MyTerra.Stats_RESERVED1[27] += Pri * amount;
														this.MyBld.MyTerra.ICmoney += Pri * amount;

														GameObject G = UnityEngine.Object.Instantiate<GameObject>(USER_UI.singletone.PrefSellFade, base.transform.position + new Vector3(UnityEngine.Random.Range(-1f, 1f), UnityEngine.Random.Range(0.3f, 1.7f), UnityEngine.Random.Range(-1f, 1f)), H.ZeroAngle);
														TextMesh T = G.GetComponent<TextMesh>();
														T.text = "+" + (Pri * amount).ToString() + "¢";
														
														ToCustomSell = true;
														ToSell = true;

														break;
													}	
												}
											}
											// ToCustomSell ends the good scan once a transfer has
											// happened.
											if (ToCustomSell) { break; }
										}
									}
								}
							}
						}
						
						// A tick with no sale moves on to buying, and this break leaves the
						// switch.
						if (!ToSell)
                        {
							this.State = 9; //NEXT STATE	
							this.FillTimer = 0f;
							break;
						}						
					}
					break;
				case 9:
					// Buying also moves at most one unit per 0.5 s tick, and it includes index 4,
					// the good that state 2 consumes.
					this.FillTimer += Time.deltaTime;
					if (this.FillTimer > 0.5f)
					{
						this.FillTimer = 0f;
						int TargTerra = this.MyBld.MyTerra.Stats_RESERVED1[28]; //ORBITOID
						bool ToBuy = false;
						bool ToCustomBuy = false;
						for (int i4 = 0; i4 < 15; i4++)
						{
							if (TargTerra == 10) //FILL ORBIT
							{
								// Orbit purchases use this terra's own price.
								int Pri = this.MyBld.MyTerra.TovPrice[i4];	
								// Stock of every good is capped by TovMax[0], and one unit must be
								// affordable unless it is free.
								if (this.MyBld.Tov[i4] < this.MyBld.TovMax[0] && (this.MyBld.MyTerra.ICmoney >= Pri || Pri == 0))
								{
									// MaxStore is Space_OnceBuy plus, when Space_BuyLess exceeds
									// TovCntAll, the room left under it after this building's
									// stock, floored at 0 and capped at TovMax[0]. For example,
									// OnceBuy 2, BuyLess 50, TovCntAll 30 and Tov 5 give 2 + 15 =
									// 17. Only MaxStore > 0 is tested, since one unit moves per
									// tick.
									int MaxStore = this.MyBld.MyTerra.Space_OnceBuy[i4];
									if (this.MyBld.MyTerra.Space_BuyLess[i4] > this.MyBld.MyTerra.TovCntAll[i4])
									{
										int bmaxstore = this.MyBld.MyTerra.Space_BuyLess[i4] - this.MyBld.MyTerra.TovCntAll[i4] - this.MyBld.Tov[i4]; if (bmaxstore < 0) { bmaxstore = 0; }
										MaxStore += bmaxstore;
									}
									if (MaxStore > this.MyBld.TovMax[0]) { MaxStore = this.MyBld.TovMax[0]; }
									if (MaxStore > 0)
									{
										// GetFromOrbit must report at least one unit before
										// BuyFromOrbit is called.
										if (USER_UI.GetFromOrbit(i4, 1) > 0)
										{
											this.MyBld.Tov[i4]++;
											this.MyBld.TovVIRT[i4]++;
											USER_UI.BuyFromOrbit(i4, 1, true, Pri);
											this.MyBld.Tov_REQ[i4] = -1;
											// Each purchase uses up one unit of Space_OnceBuy,
											// never going below 0, and the trade settings text is
											// redrawn if that panel is open for this terra.
											if (this.MyBld.MyTerra.Space_OnceBuy[i4] > 0)
											{
												this.MyBld.MyTerra.Space_OnceBuy[i4] -= 1;
												if (this.MyBld.MyTerra.Space_OnceBuy[i4] < 0) { this.MyBld.MyTerra.Space_OnceBuy[i4] = 0; }
												if (USER_UI.singletone.Spec_TradeNew.activeInHierarchy && USER_UI.singletone.BuildHere.MyTerra.ID == this.MyBld.MyTerra.ID) { USER_UI.singletone.SetBuySellSettingsAsText(); } //REFRESH SETTINGS
											}
											this.MyBld.RefreshStorageVis();

											//TRADE STATS
											this.MyBld.IncTradeStats_BUY(Pri);
											this.MyBld.MyTerra.Stats_TovBuys[i4]++;
											this.MyBld.MyTerra.Stats_RESERVED1[26] += Pri;
											this.MyBld.MyTerra.ICmoney -= Pri;

											GameObject G = UnityEngine.Object.Instantiate<GameObject>(USER_UI.singletone.PrefBuyFade, base.transform.position + new Vector3(UnityEngine.Random.Range(-1f, 1f), UnityEngine.Random.Range(0.3f, 1.7f), UnityEngine.Random.Range(-1f, 1f)), H.ZeroAngle);
											TextMesh T = G.GetComponent<TextMesh>();
											T.text = "-" + Pri.ToString() + "¢";
											ToCustomBuy = true;
											ToBuy = true;
											break;
										}
									}
								}
							}
							else //FILL PLANET
							{
								// The buy price mirrors the sale price by weighting this terra 3
								// to 1: own 8 and target 12 give (24 + 12) / 4 = 9.
								int Pri = (this.MyBld.MyTerra.TovPrice[i4] * 3 + USER_UI.singletone.AllTERRA[TargTerra].TovPrice[i4]) / 4;
								// Here the free-goods rule follows this terra's LActive[11], as
								// this terra is the buyer.
								if (this.MyBld.MyTerra.LActive[11]) { if (i4 == 0 || i4 == 1 || i4 == 2 || i4 == 5) { Pri = 0; } }
								if (this.MyBld.Tov[i4] < this.MyBld.TovMax[0] && (this.MyBld.MyTerra.ICmoney >= Pri || Pri == 0))
								{
									int MaxStore = this.MyBld.MyTerra.Space_OnceBuy[i4];
									if (this.MyBld.MyTerra.Space_BuyLess[i4] > this.MyBld.MyTerra.TovCntAll[i4])
									{
										int bmaxstore = this.MyBld.MyTerra.Space_BuyLess[i4] - this.MyBld.MyTerra.TovCntAll[i4] - this.MyBld.Tov[i4]; if (bmaxstore < 0) { bmaxstore = 0; }
										MaxStore += bmaxstore;
									}
									if (MaxStore > this.MyBld.TovMax[0]) { MaxStore = this.MyBld.TovMax[0]; }
									if (MaxStore > 0)
									{
										//CHECK TOVAR AND PRICE
										//FIND STORAGE
										for (int l = 0; l < USER_UI.singletone.AllTERRA[TargTerra].AllBlds.Length; l++)
										{
											if (USER_UI.singletone.AllTERRA[TargTerra].AllBldsBOOL[l] && USER_UI.singletone.AllTERRA[TargTerra].AllBlds[l].Storage)
											{
												// Both TovVIRT and Tov of the storage must be above
												// 0, so neither goes negative.
												if (USER_UI.singletone.AllTERRA[TargTerra].AllBlds[l].TovVIRT[i4] > 0 && USER_UI.singletone.AllTERRA[TargTerra].AllBlds[l].Tov[i4] > 0)
												{
													USER_UI.singletone.AllTERRA[TargTerra].AllBlds[l].TovVIRT[i4]--;
													USER_UI.singletone.AllTERRA[TargTerra].AllBlds[l].Tov[i4]--;
													this.MyBld.Tov[i4]++;
													this.MyBld.TovVIRT[i4]++;
													this.MyBld.Tov_REQ[i4] = -1;
													if (this.MyBld.MyTerra.Space_OnceBuy[i4] > 0)
													{
														this.MyBld.MyTerra.Space_OnceBuy[i4] -= 1;
														if (this.MyBld.MyTerra.Space_OnceBuy[i4] < 0) { this.MyBld.MyTerra.Space_OnceBuy[i4] = 0; }
														if (USER_UI.singletone.Spec_TradeNew.activeInHierarchy && USER_UI.singletone.BuildHere.MyTerra.ID == this.MyBld.MyTerra.ID) { USER_UI.singletone.SetBuySellSettingsAsText(); } //REFRESH SETTINGS
													}
													this.MyBld.RefreshStorageVis();
													USER_UI.singletone.AllTERRA[TargTerra].AllBlds[l].RefreshStorageVis();
													USER_UI.singletone.AllTERRA[TargTerra].Stats_TovSales[i4]++;
													USER_UI.singletone.AllTERRA[TargTerra].Stats_RESERVED1[27] += Pri;
													USER_UI.singletone.AllTERRA[TargTerra].ICmoney += Pri;
													this.MyBld.IncTradeStats_BUY(Pri);

													GameObject G2 = UnityEngine.Object.Instantiate<GameObject>(USER_UI.singletone.PrefSellFade, this.MyBld.ParkingPlace.position + new Vector3(UnityEngine.Random.Range(-1f, 1f), UnityEngine.Random.Range(0.3f, 1.7f), UnityEngine.Random.Range(-1f, 1f)), H.ZeroAngle);
													TextMesh T2 = G2.GetComponent<TextMesh>();
													T2.text = "+" + Pri.ToString() + "¢";

													USER_UI.TerraCheck = 50f; //LIMITED ALREADT

													//MY STATS
													this.MyBld.MyTerra.Stats_TovBuys[i4]++;
													this.MyBld.MyTerra.Stats_RESERVED1[26] += Pri;
													this.MyBld.MyTerra.ICmoney -= Pri;

													GameObject G = UnityEngine.Object.Instantiate<GameObject>(USER_UI.singletone.PrefBuyFade, base.transform.position + new Vector3(UnityEngine.Random.Range(-1f, 1f), UnityEngine.Random.Range(0.3f, 1.7f), UnityEngine.Random.Range(-1f, 1f)), H.ZeroAngle);
													TextMesh T = G.GetComponent<TextMesh>();
													T.text = "-" + Pri.ToString() + "¢";

													ToCustomBuy = true;
													ToBuy = true;
													break;
												}
											}
										}
										if (ToCustomBuy) { break; }
									}
								}
							}
						}

						// When a tick buys nothing, the doors play backwards to close and the
						// return trip begins.
						if (!ToBuy) //DIRECTLY TO PLANET
						{							
							this.ShuttleDoors["ShuttleDoors"].time = this.ShuttleDoors["ShuttleDoors"].length;
							this.ShuttleDoors["ShuttleDoors"].speed = -UnityEngine.Random.Range(0.85f, 1f);
							this.ShuttleDoors.Play();
							this.MyBld.BargeCanInteract = false;
							this.State = 10;
						}						
					}
					break;
				case 10: //FLY TO PLANET, DOORS CLOSING
					if (this.ShuttleDoors["ShuttleDoors"].time <= 0f)
					{						
						// The return target is this component's own transform, which state 13
						// pulls back toward.
						this.TargX = base.transform.position.x;
						this.TargZ = base.transform.position.z;


						// On terra 11 the return height is this transform's y after an orbit trip
						// and 5 after a planet trip, while on other terras it is this transform's
						// y.
						if (this.MyBld.MyTerra.ID == 11)
                        {
							if (this.OnOrbit)
							{ this.TargHeight = this.transform.position.y; }
							else
                            { this.TargHeight = 5; }
						}
						else
                        {
							this.TargHeight = this.transform.position.y;
						}						

						this.ShuttleFlyAnim["ShuttleFly"].speed = UnityEngine.Random.Range(0.85f, 1f);
						this.ShuttleFlyAnim.Play();
						this.ShuttleFlyAnim["ShuttleFly"].time = 0f;
						this.State = 11;
					}
					break;
				case 11: //ENGINE SOUND UP AND FLY BACK TO BLD					
					float eng3 = this.EngineSound.volume;
					H.Fade(ref eng3, 0.3f, 0.2f);
					this.EngineSound.volume = eng3;

					if (this.ShuttleFlyAnim["ShuttleFly"].time > 4f)
					{
						H.Fade(ref this.MoovSpeed, 10f, 1f); //fade from 0 to MAX

						this.Shutl.transform.position += (-this.Shutl.transform.right) * this.MoovSpeed * Time.deltaTime;
						if (this.Shutl.transform.position.y > this.TargHeight + 3) { this.Shutl.transform.localPosition -= (Vector3.up * 2f) * Time.deltaTime; }
						if (this.Shutl.transform.position.y < this.TargHeight + 3) { this.Shutl.transform.localPosition += (Vector3.up * 2f) * Time.deltaTime; }						
						float c = this.Shutl.transform.rotation.eulerAngles.y * Mathf.Deg2Rad;
						float d = H.GetAngle2D(this.Shutl.transform.position.x, this.Shutl.transform.position.z, this.TargX, this.TargZ) - H.PI05;
						H.AngularFlow_RAD(ref c, d, 29, 30);
						// Roll here uses the positive clamped height, the opposite sign from
						// states 1 and 5.
						if (OnOrbit)
						{ this.Shutl.transform.rotation = Quaternion.Euler(0, c * Mathf.Rad2Deg, Mathf.Clamp(this.Shutl.transform.localPosition.y - 10, 0, 65)); }
						else
						{ this.Shutl.transform.rotation = Quaternion.Euler(0, c * Mathf.Rad2Deg, 0); }

						// Unlike state 5, only the 20-unit distance ends the return cruise.
						if (UnityEngine.Vector2.Distance(new Vector2(this.Shutl.transform.position.x, this.Shutl.transform.position.z), new Vector2(this.TargX, this.TargZ)) <= 20) //MinimalFadeWhereHeWas
						{
							this.State = 12;
						}
					}
					break;
				case 12: //GROW DOWN HEIGHT TO TargHeight					
					H.Fade(ref this.MoovSpeed, 0, 2.5f);

					this.Shutl.transform.position += (-this.Shutl.transform.right) * this.MoovSpeed * Time.deltaTime;
					if (this.Shutl.transform.position.y > this.TargHeight) { this.Shutl.transform.localPosition -= (Vector3.up * 2f) * Time.deltaTime; }
					if (this.Shutl.transform.position.y < this.TargHeight) { this.Shutl.transform.localPosition += (Vector3.up * 2f) * Time.deltaTime; }					

					if (this.MoovSpeed <= 3f) //ADJUST PRECISE ROTATION
					{
						float rot2 = this.Shutl.transform.rotation.eulerAngles.y * Mathf.Deg2Rad;
						// Near the end of deceleration the yaw turns toward this transform's yaw
						// instead of a landing axis.
						float bldRot = base.transform.rotation.eulerAngles.y * Mathf.Deg2Rad;
						H.AngularFlow_RAD(ref rot2, bldRot, 29, 30);

						if (OnOrbit)
						{ this.Shutl.transform.rotation = Quaternion.Euler(0, rot2 * Mathf.Rad2Deg, Mathf.Clamp(this.Shutl.transform.localPosition.y - 10, 0, 65)); }
						else
						{ this.Shutl.transform.rotation = Quaternion.Euler(0, rot2 * Mathf.Rad2Deg, 0); }

					}					
					
					// As in state 6, the final sequence needs MoovSpeed to be exactly 0.
					if (this.MoovSpeed == 0f) //SET ANIMATION
					{
						this.ShuttleFlyAnim["ShuttleFly"].speed = -UnityEngine.Random.Range(0.85f, 1f);
						this.ShuttleFlyAnim["ShuttleFly"].time = this.ShuttleFlyAnim["ShuttleFly"].length;
						this.ShuttleFlyAnim.Play();
						this.State = 13;
					}
					break;
				case 13: //FADE ENGINE
					float eng4 = this.EngineSound.volume;
					H.Fade(ref eng4, 0.05f, 0.2f);
					this.EngineSound.volume = eng4;
					if (this.Shutl.transform.position.y > this.TargHeight) { this.Shutl.transform.localPosition -= (Vector3.up * 2f) * Time.deltaTime; }
					if (this.Shutl.transform.position.y < this.TargHeight) { this.Shutl.transform.localPosition += (Vector3.up * 2f) * Time.deltaTime; }
					// This transform's x and z go through H.Flow toward TargX and TargZ, which
					// state 10 copied from this same transform, while y is kept as it is.
					float x = base.transform.position.x;
					float y = base.transform.position.y;
					float z = base.transform.position.z;
					H.Flow(ref x, this.TargX, 7, 8);
					H.Flow(ref z, this.TargZ, 7, 8);
					base.transform.position = new Vector3(x, y, z);
					float c1 = this.Shutl.transform.rotation.eulerAngles.y * Mathf.Deg2Rad;
					float d1 = base.transform.rotation.eulerAngles.y * Mathf.Deg2Rad;
					H.AngularFlow_RAD(ref c1, d1, 29, 30);
					if (OnOrbit)
					{ this.Shutl.transform.rotation = Quaternion.Euler(0, c1 * Mathf.Rad2Deg, Mathf.Clamp(this.Shutl.transform.localPosition.y - 10, 0, 65)); }
					else
					{ this.Shutl.transform.rotation = Quaternion.Euler(0, c1 * Mathf.Rad2Deg, 0); }

					// The cycle restarts at state 0, which reopens the doors, and OnOrbit is
					// cleared for the next trip.
					if (this.ShuttleFlyAnim["ShuttleFly"].time <= 0f)
					{
						this.State = 0;
						this.OnOrbit = false;
					}
					break;
			}

			//VISIBILITY CONTROL
			if (this.Shutl.transform.position.x > 819f && !this.LayerMegap)
            {
				Vector3 pos = this.Shutl.transform.localPosition;
				// On the way out, local y is set to 20 and TargHeight is reset to the building's y
				// on terra 11, otherwise to the remembered storage height.
				pos.y = 20;
				this.Shutl.transform.localPosition = pos;

				if (this.MyBld.MyTerra.ID == 11)
                {
					TargHeight = this.MyBld.transform.position.y;
				}
				else
                {
					TargHeight = TargHeightRemember;
				}
				

				this.LayerMegap = true;
				USER_UI.singletone.SetChildsLayer(this.Shutl.transform, 20);

			}
			else if (this.Shutl.transform.position.x <= 819f && this.LayerMegap)
            {
				// On the way back, world y (not local) is set to 20 and layer 0 is restored.
				Vector3 pos = this.Shutl.transform.position;
				pos.y = 20;
				this.Shutl.transform.position = pos;


				this.LayerMegap = false;
				USER_UI.singletone.SetChildsLayer(this.Shutl.transform, 0);

			}

		}
	}

	/// <summary>
	/// This is the current step, 0 to 13, of the cycle in Update.
	/// </summary>
	public int State;
	/// <summary>
	/// Forward speed along Shutl's -right axis in units per second, scaled by Time.deltaTime each
	/// frame.
	/// </summary>
	public float MoovSpeed;

	/// <summary>
	/// True while Shutl is on layer 20.
	/// </summary>
	private bool LayerMegap;

	public AudioSource EngineSound;
	/// <summary>
	/// This child is the part that actually flies and is moved and rotated, while this component's
	/// transform serves as its home point.
	/// </summary>
	public GameObject Shutl;
	public Animation ShuttleDoors;
	public Animation ShuttleFlyAnim;

	/// <summary>
	/// Seconds accumulated toward the 0.5 s trade tick in states 8 and 9.
	/// </summary>
	private float FillTimer;
	private BLD MyBld;

	/// <summary>
	/// Current flight target in world x and z.
	/// </summary>
	public float TargX;
	public float TargZ;
	/// <summary>
	/// World y that Shutl settles to during the descent states.
	/// </summary>
	public float TargHeight;
	/// <summary>
	/// Storage-based height saved in state 4 so the layer check can restore it.
	/// </summary>
	public float TargHeightRemember;

    public float MegapPeak = 130;

    /// <summary>
    /// Set for orbit trips: it enables the height-based roll and picks the return height on terra
    /// 11.
    /// </summary>
    private bool OnOrbit;

}
