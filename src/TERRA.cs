/*
 * Each TERRA instance holds one set of buildings, goods stocks, population, energy and money, and
 * advances them frame by frame. ResetBldArrayPhase1 gathers GameObjects by tag. ResetBldArray
 * turns them into the AllBlds, AllStrg, AllShld and AllDeflect lists and then calls FormateTable,
 * which builds the parallel DRN_Req, DRN_From and DRN_Tov table of requester, source and good
 * index. Update drives everything: a RequestBldReset countdown runs the two reset phases on
 * separate frames, and every half second of unscaled time StatsRefresh recomputes totals, prices,
 * Prestige ratios, health, growth power and tax. Between refreshes, Update's consumption timers
 * remove single units from random storage buildings, an accumulator covers energy shortfalls, and
 * tax is paid once per in-game hour from 8 to 19. Static fields are shared by all instances;
 * StatsRefresh fills the GlobDown values only on the instance that is USER_UI's CurrentTerra.
 */
using UnityEngine;

public class TERRA : MonoBehaviour
{
	/// <summary>
	/// Runs the same pair test twice. When recalcsize is true, the first pass only counts matching
	/// (requester i, source j, good k) triples so the three DRN arrays get exactly that length; the
	/// second pass then writes them. When recalcsize is false, the existing arrays are reused and
	/// must already have room for every triple that matches now.
	/// </summary>
	public void FormateTable(bool recalcsize = true)
	{
		if (recalcsize)
		{
			int count = 0;
			for (int i = 0; i < this.AllBlds.Length; i++)
			{
				// A requester must occupy a filled slot and take part in delivery; unlike the
				// source, it may still be under construction.
				if (this.AllBldsBOOL[i] && this.AllBlds[i].TakePartInDelivery)
				{
					for (int j = 0; j < this.AllBlds.Length; j++)
					{
						// A source must be a different building in a filled slot, finished (not
						// ImUndeConstruct), and taking part in delivery.
						if (i != j && this.AllBldsBOOL[j] && !this.AllBlds[j].ImUndeConstruct && this.AllBlds[j].TakePartInDelivery)
						{
							// A storage requester pairs only with non-storage sources, except
							// BuildID 216, 217 and 218, which may also pull from storages. Two
							// buildings with the same BuildID pair only if at least one of them
							// has BuildIt other than -1. Example: two storages give no pair unless
							// the requester is 216 to 218.
							if ((!this.AllBlds[i].Storage || this.AllBlds[i].BuildID == 216 || this.AllBlds[i].BuildID == 217 || this.AllBlds[i].BuildID == 218 || !this.AllBlds[j].Storage) && (this.AllBlds[i].BuildID != this.AllBlds[j].BuildID || this.AllBlds[j].BuildIt != -1 || this.AllBlds[i].BuildIt != -1))
							{
								// k follows the requester's Tov_REQVIRT length, and the source's
								// TovMax and Tov_REQVIRT are read with the same k, so those arrays
								// must be at least as long.
								for (int k = 0; k < this.AllBlds[i].Tov_REQVIRT.Length; k++)
								{
									// Good k counts when the requester wants it and the source can
									// hold it (TovMax above 0). The source must either not want k
									// itself, or want it while being BuildID 24, 153 or 40 or a
									// storage, and not 216 to 218. A pair of two BuildID 153
									// buildings is excluded for good 4 only.
									if ((this.AllBlds[i].BuildID != 153 || this.AllBlds[j].BuildID != 153 || k != 4) && (this.AllBlds[i].Tov_REQVIRT[k] && this.AllBlds[j].TovMax[k] > 0 && (!this.AllBlds[j].Tov_REQVIRT[k] || (this.AllBlds[j].Tov_REQVIRT[k] && this.AllBlds[j].BuildID != 216 && this.AllBlds[j].BuildID != 217 && this.AllBlds[j].BuildID != 218 && (this.AllBlds[j].BuildID == 24 || this.AllBlds[j].BuildID == 153 || this.AllBlds[j].BuildID == 40 || this.AllBlds[j].Storage)))))
									{
										count++;
									}
								}
							}
						}
					}
				}
			}
			// All three arrays share one length, so an index in one refers to the same entry in
			// the others. A count of zero gives empty arrays.
			this.DRN_Req = new BLD[count];
			this.DRN_From = new BLD[count];
			this.DRN_Tov = new int[count];
		}
		// One running index spans all priority loops. A building whose Prior lies outside 0 to 3
		// is counted in the first pass but never written here, so its slots stay null in DRN_Req
		// and DRN_From and 0 in DRN_Tov.
		int index = 0;
		// Requesters are visited from Prior 3 down to 0, and for each requester the sources are
		// visited from Prior 3 down to 0, so higher-priority pairs get lower table indices.
		for (int reqPrior = 3; reqPrior >= 0; reqPrior--)
		{
			for (int i = 0; i < this.AllBlds.Length; i++)
			{
				if (this.AllBldsBOOL[i] && this.AllBlds[i].TakePartInDelivery && this.AllBlds[i].Prior == reqPrior)
				{
					for (int fromPrior = 3; fromPrior >= 0; fromPrior--)
					{
						for (int j = 0; j < this.AllBlds.Length; j++)
						{
							if (j != i && this.AllBldsBOOL[j] && this.AllBlds[j].Prior == fromPrior && !this.AllBlds[j].ImUndeConstruct && this.AllBlds[j].TakePartInDelivery)
							{
								if ((!this.AllBlds[i].Storage || this.AllBlds[i].BuildID == 216 || this.AllBlds[i].BuildID == 217 || this.AllBlds[i].BuildID == 218 || !this.AllBlds[j].Storage) && (this.AllBlds[i].BuildID != this.AllBlds[j].BuildID || this.AllBlds[j].BuildIt != -1 || this.AllBlds[i].BuildIt != -1))
								{
									for (int k = 0; k < this.AllBlds[i].Tov_REQVIRT.Length; k++)
									{
										if ((this.AllBlds[i].BuildID != 153 || this.AllBlds[j].BuildID != 153 || k != 4) && (this.AllBlds[i].Tov_REQVIRT[k] && this.AllBlds[j].TovMax[k] > 0 && (!this.AllBlds[j].Tov_REQVIRT[k] || (this.AllBlds[j].Tov_REQVIRT[k] && this.AllBlds[j].BuildID != 216 && this.AllBlds[j].BuildID != 217 && this.AllBlds[j].BuildID != 218 && (this.AllBlds[j].BuildID == 24 || this.AllBlds[j].BuildID == 153 || this.AllBlds[j].BuildID == 40 || this.AllBlds[j].Storage)))))
										{
											this.DRN_Req[index] = this.AllBlds[i];
											this.DRN_From[index] = this.AllBlds[j];
											this.DRN_Tov[index] = k;
											index++;
										}
									}
								}
							}
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// For each of the 15 goods, sets Tov_REQ on every BuildID 40 building, splitting one total
	/// across PortalCount shares. Each share is amount / PortalCount and the first such building
	/// takes the remainder; for example, amount 10 with PortalCount 3 gives shares of 3 and a first
	/// share of 10 - 3*2 = 4. The split only adds up to the total when PortalCount equals the
	/// number of BuildID 40 buildings, and it must be nonzero for the divisions.
	/// </summary>
	public void SetupTradingRequest_portal()
	{
		for (int i = 0; i < 15; i++)
		{
			// Stock minus the BuyLess threshold, which is negative when stock is below it.
			// Example: threshold 50, stock 30 gives -20, so a negative Tov_REQ is the buy side.
			int amount = -(this.Portal_BuyLess[i] - this.TovCntSuperAlllVirt[i]);
			int buyShare = amount / this.PortalCount;
			int buyFirst = amount - buyShare * (this.PortalCount - 1);
			// Stock minus the SellMore threshold, which is positive when stock is above it, so
			// sell requests are positive.
			amount = -(this.Portal_SellMore[i] - this.TovCntSuperAlllVirt[i]);
			int sellShare = amount / this.PortalCount;
			int sellFirst = amount - sellShare * (this.PortalCount - 1);
			amount = this.Portal_OnceSell[i];
			int onceSellShare = amount / this.PortalCount;
			int onceSellFirst = amount - onceSellShare * (this.PortalCount - 1);
			// Negated so that a once-only buy is negative, matching the sign convention of the
			// threshold buy above.
			amount = -this.Portal_OnceBuy[i];
			int onceBuyShare = amount / this.PortalCount;
			int onceBuyFirst = amount - onceBuyShare * (this.PortalCount - 1);
			int portalIndex = 0;
			for (int j = 0; j < this.AllBlds.Length; j++)
			{
				if (this.AllBldsBOOL[j])
				{
					BLD bld = this.AllBlds[j];
					if (bld.BuildID == 40)
					{
						// Whether this is the first BuildID 40 building seen in AllBlds order;
						// that building receives the remainder.
						bool isFirst = portalIndex == 0;
						portalIndex++;
						// Cleared first, then each later rule overwrites the earlier ones.
						// Precedence from strongest is therefore once-buy, once-sell, sell-more,
						// buy-less.
						bld.Tov_REQ[i] = 0;
						if (this.TovCntSuperAlllVirt[i] < this.Portal_BuyLess[i])
						{
							if (isFirst)
							{
								bld.Tov_REQ[i] = buyFirst;
							}
							else
							{
								bld.Tov_REQ[i] = buyShare;
							}
						}
						if (this.TovCntSuperAlllVirt[i] > this.Portal_SellMore[i])
						{
							if (isFirst)
							{
								bld.Tov_REQ[i] = sellFirst;
							}
							else
							{
								bld.Tov_REQ[i] = sellShare;
							}
						}
						if (this.Portal_OnceSell[i] != 0)
						{
							if (isFirst)
							{
								bld.Tov_REQ[i] = onceSellFirst;
							}
							else
							{
								bld.Tov_REQ[i] = onceSellShare;
							}
						}
						if (this.Portal_OnceBuy[i] != 0)
						{
							if (isFirst)
							{
								bld.Tov_REQ[i] = onceBuyFirst;
							}
							else
							{
								bld.Tov_REQ[i] = onceBuyShare;
							}
						}
						// The request is clamped to plus or minus TovMax for this good. Example:
						// TovMax 20 turns a request of -35 into -20.
						if (bld.Tov_REQ[i] > bld.TovMax[i])
						{
							bld.Tov_REQ[i] = bld.TovMax[i];
						}
						if (bld.Tov_REQ[i] < -bld.TovMax[i])
						{
							bld.Tov_REQ[i] = -bld.TovMax[i];
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// When Credit is nonzero, repays 0.3% of it, rounded and at least 1, while charging ICmoney
	/// twice that amount and crediting the doubled amount to the creditor. Example: Credit 1000
	/// gives payment 3, so ICmoney drops by 6, Credit by 3, and the creditor gains 6. A negative
	/// Credit also pays 1, because its rounded share is below 1.
	/// </summary>
	public void CreditMechanic()
	{
		if (this.Credit != 0)
		{
			int payment = Mathf.RoundToInt((float)this.Credit * 0.003f);
			if (payment < 1)
			{
				payment = 1;
			}
			this.ICmoney -= payment * 2;
			this.Credit -= payment;
			// CreditorTerra indexes AllTERRA directly; its default is -1, so it must be a valid
			// index whenever Credit is nonzero.
			USER_UI.singletone.AllTERRA[this.CreditorTerra].ICmoney += payment * 2;
			// Every TerraFuncLink slot whose ID matches the payer shows a decrease popup, and
			// every slot matching the creditor shows an increase, with the same index used into
			// DecCredit and IncCredit.
			for (int i = 0; i < USER_UI.singletone.TerraFuncLink.Length; i++)
			{
				if (USER_UI.singletone.TerraFuncLink[i] != null)
				{
					if (USER_UI.singletone.TerraFuncLink[i].ID == this.ID)
					{
						USER_UI.singletone.DecCredit[i].CallMe("-" + (payment * 2).ToString() + "¢");
					}
					if (USER_UI.singletone.TerraFuncLink[i].ID == USER_UI.singletone.AllTERRA[this.CreditorTerra].ID)
					{
						USER_UI.singletone.IncCredit[i].CallMe("+" + (payment * 2).ToString() + "¢");
					}
				}
			}
			// Stats slot 17 accumulates amounts paid here, and the creditor's slot 18 accumulates
			// amounts received.
			this.Stats_RESERVED1[17] += payment * 2;
			USER_UI.singletone.AllTERRA[this.CreditorTerra].Stats_RESERVED1[18] += payment * 2;
		}
	}

	/// <summary>
	/// Applies a money loss scaled down by Prestige[5]: the base is 0.6 per worker plus 0.3 per
	/// unemployed, times (1 - Prestige[5]) clamped to 0 to 1. Example: 100 workers, 20 unemployed
	/// and Prestige[5] 0.5 give (60 + 6) * 0.5 = 33.
	/// </summary>
	public void StealMechanic()
	{
		int stolen = Mathf.RoundToInt(((float)this.PopulationWORKS * 0.6f + (float)this.PopulationBEZROB * 0.3f) * Mathf.Clamp01(1f - this.Prestige[5]));
		// Adds a tier of the balance itself: 12.5% above 50000 and 5% above 10000. Example: 20000
		// with Prestige[5] 0.5 adds 20000 * 0.05 * 0.5 = 500.
		if (this.ICmoney > 50000)
		{
			stolen += Mathf.RoundToInt((float)this.ICmoney * 0.125f * Mathf.Clamp01(1f - this.Prestige[5]));
		}
		else if (this.ICmoney > 10000)
		{
			stolen += Mathf.RoundToInt((float)this.ICmoney * 0.05f * Mathf.Clamp01(1f - this.Prestige[5]));
		}
		// ID 10 loses a fifteenth of the computed amount, using integer division.
		if (this.ID == 10)
		{
			stolen /= 15;
		}
		// Nothing is taken when the amount is below 2 or more than the balance, so a single call
		// never drives ICmoney negative.
		if (stolen >= 2 && this.ICmoney >= stolen)
		{
			this.ICmoney -= stolen;
			for (int i = 0; i < USER_UI.singletone.TerraFuncLink.Length; i++)
			{
				if (USER_UI.singletone.TerraFuncLink[i] != null && USER_UI.singletone.TerraFuncLink[i].ID == this.ID)
				{
					USER_UI.singletone.DecSteal[i].CallMe(H_Localization.GetTextLang("Decrease9", "") + ": -" + stolen.ToString() + "¢");
				}
			}
			this.Stats_RESERVED1[25] += stolen;
		}
	}

	/// <summary>
	/// Stats_Reserved2[0] is an accumulator that gains PopulationCount / 7 per call; the integer
	/// division happens before the float cast, so RoundToInt changes nothing. Each time it exceeds
	/// 2000, 2000 is removed and 4 people are born, or 7 with LActive[14]. Example: a population of
	/// 700 adds 100 per call and crosses the threshold on the 21st call.
	/// </summary>
	public void BirthMechanic()
	{
		this.Stats_Reserved2[0] += Mathf.RoundToInt((float)(this.PopulationCount / 7));
		// Only one 2000 chunk is handled per call, so any excess carries over to later calls.
		if (this.Stats_Reserved2[0] > 2000)
		{
			this.Stats_Reserved2[0] -= 2000;
			if (this.LActive[14])
			{
				this.Stats_Reserved2[1] += 7;
				this.PopulationCount += 7;
				this.PopulationCountVirt += 7;
			}
			else
			{
				this.Stats_Reserved2[1] += 4;
				this.PopulationCount += 4;
				this.PopulationCountVirt += 4;
			}
			// Half the time one person is also removed and counted in Stats_Reserved2[2], so the
			// net gain per threshold is 3 to 4, or 6 to 7.
			if (UnityEngine.Random.value > 0.5f && this.PopulationCount > 0 && this.PopulationCountVirt > 0)
			{
				this.Stats_Reserved2[2]++;
				this.PopulationCount--;
				this.PopulationCountVirt--;
			}
		}
	}

	/// <summary>
	/// Shifts the three history arrays one step toward index 0, dropping the oldest entry. The last
	/// slot keeps its value until StatsRefresh overwrites it with the current figures. The loop
	/// bound comes from Stats_Finances, so the other two arrays must be at least as long.
	/// </summary>
	public void GeatherStats()
	{
		for (int i = 0; i < this.Stats_Finances.Length - 1; i++)
		{
			this.Stats_Finances[i] = this.Stats_Finances[i + 1];
			this.Stats_Population[i] = this.Stats_Population[i + 1];
			this.Stats_Prestige[i] = this.Stats_Prestige[i + 1];
		}
	}

	public void ResetBldArrayPhase1()
	{
		// Captures every GameObject sharing this object's tag. ResetBldArray reads this array from
		// this instance and from TerraFuncLink[0] to [2], so their phase 1 must run first.
		this.GOBldOnTerra = GameObject.FindGameObjectsWithTag(base.gameObject.tag);
	}

	/// <summary>
	/// Rebuilds the building lists from GOBldOnTerra. For IDs other than 10, 11 and 12, own
	/// buildings that are not down come first, followed by every ImDownBuilding found in
	/// TerraFuncLink[0] to [2], including this instance's own down buildings. The first pass skips
	/// own down buildings so that the append pass adds each one exactly once. Ends by resizing and
	/// refilling the delivery table.
	/// </summary>
	public void ResetBldArray()
	{
		int downCount = 0;
		int ownDownCount = 0;
		// Counts down buildings across the three linked instances and how many of them belong to
		// this instance, so the array size can include only the foreign ones on top of this
		// instance's own tagged objects.
		if (this.ID != 10 && this.ID != 11 && this.ID != 12)
		{
			for (int i = 0; i < 3; i++)
			{
				TERRA terra = USER_UI.singletone.TerraFuncLink[i];
				for (int j = 0; j < terra.GOBldOnTerra.Length; j++)
				{
					if (terra.GOBldOnTerra[j] != null && terra.GOBldOnTerra[j].GetComponent<BLD>() != null && terra.GOBldOnTerra[j].GetComponent<BLD>().ImDownBuilding)
					{
						if (terra.ID == this.ID)
						{
							ownDownCount++;
						}
						downCount++;
					}
				}
			}
		}
		// Size is the tagged-object count minus one, plus the foreign down buildings. Example: 21
		// tagged objects, 2 own down and 3 down elsewhere give 20 + 5 - 2 = 23 slots, which is 18
		// own working buildings plus all 5 down ones. A negative result is floored to 0.
		int size = this.GOBldOnTerra.Length - 1 + downCount - ownDownCount;
		if (size < 0)
		{
			size = 0;
		}
		this.AllBlds = new BLD[size];
		this.AllBldsBOOL = new bool[size];
		// Clears the storage, shield and deflector lists so that entries from the previous layout
		// do not survive; the storage loop expects AllStrg and AllStrgBOOL to hold at least 40
		// entries.
		for (int k = 0; k < 40; k++)
		{
			this.AllStrg[k] = null;
			this.AllStrgBOOL[k] = false;
		}
		for (int l = 0; l < this.AllShld.Length; l++)
		{
			this.AllShld[l] = null;
			this.AllShldBOOL[l] = false;
		}
		for (int m = 0; m < this.AllDeflect.Length; m++)
		{
			this.AllDeflect[m] = null;
			this.AllDeflectBOOL[m] = false;
		}
		int bldIndex = 0;
		int strgIndex = 0;
		int shldIndex = 0;
		int deflectIndex = 0;
		// For IDs other than 11 and 12, down buildings are skipped, BuildID 216 to 218 count as
		// storage, and BuildID 261 goes into AllDeflect. For IDs 11 and 12, every BLD is taken,
		// storage is decided only by the Storage flag, and no deflectors are collected.
		if (this.ID != 11 && this.ID != 12)
		{
			for (int n = 0; n < this.GOBldOnTerra.Length; n++)
			{
				if (this.GOBldOnTerra[n].GetComponent<BLD>() != null && !this.GOBldOnTerra[n].GetComponent<BLD>().ImDownBuilding)
				{
					this.AllBlds[bldIndex] = this.GOBldOnTerra[n].GetComponent<BLD>();
					this.AllBldsBOOL[bldIndex] = true;
					// Each secondary list stops filling once its index reaches the array length,
					// and extra matching buildings are left out of it while staying in AllBlds.
					if (strgIndex < this.AllStrg.Length && (this.AllBlds[bldIndex].Storage || this.AllBlds[bldIndex].BuildID == 216 || this.AllBlds[bldIndex].BuildID == 217 || this.AllBlds[bldIndex].BuildID == 218))
					{
						this.AllStrg[strgIndex] = this.AllBlds[bldIndex];
						this.AllStrgBOOL[strgIndex] = true;
						strgIndex++;
					}
					if (shldIndex < this.AllShld.Length && this.AllBlds[bldIndex].BuildID == 213)
					{
						this.AllShld[shldIndex] = this.AllBlds[bldIndex];
						this.AllShldBOOL[shldIndex] = true;
						shldIndex++;
					}
					if (deflectIndex < this.AllDeflect.Length && this.AllBlds[bldIndex].BuildID == 261)
					{
						this.AllDeflect[deflectIndex] = this.AllBlds[bldIndex];
						this.AllDeflectBOOL[deflectIndex] = true;
						deflectIndex++;
					}
					bldIndex++;
				}
			}
		}
		else
		{
			for (int p = 0; p < this.GOBldOnTerra.Length; p++)
			{
				if (this.GOBldOnTerra[p].GetComponent<BLD>() != null)
				{
					this.AllBlds[bldIndex] = this.GOBldOnTerra[p].GetComponent<BLD>();
					this.AllBldsBOOL[bldIndex] = true;
					if (strgIndex < 40 && this.AllBlds[bldIndex].Storage)
					{
						this.AllStrg[strgIndex] = this.AllBlds[bldIndex];
						this.AllStrgBOOL[strgIndex] = true;
						strgIndex++;
					}
					if (shldIndex < 30 && this.AllBlds[bldIndex].BuildID == 213)
					{
						this.AllShld[shldIndex] = this.AllBlds[bldIndex];
						this.AllShldBOOL[shldIndex] = true;
						shldIndex++;
					}
					bldIndex++;
				}
			}
		}
		// The append pass must mirror the counting pass above for the same IDs, or bldIndex would
		// not match the size computed earlier.
		if (this.ID != 10 && this.ID != 11 && this.ID != 12)
		{
			for (int q = 0; q < 3; q++)
			{
				TERRA terra2 = USER_UI.singletone.TerraFuncLink[q];
				for (int r = 0; r < terra2.GOBldOnTerra.Length; r++)
				{
					if (terra2.GOBldOnTerra[r] != null && terra2.GOBldOnTerra[r].GetComponent<BLD>() != null && terra2.GOBldOnTerra[r].GetComponent<BLD>().ImDownBuilding)
					{
						this.AllBlds[bldIndex] = terra2.GOBldOnTerra[r].GetComponent<BLD>();
						this.AllBldsBOOL[bldIndex] = true;
						bldIndex++;
					}
				}
			}
		}
		// With the lists now final, the delivery table is rebuilt with a fresh count.
		this.FormateTable(true);
	}

	private void Start()
	{
		// Night-light handling in Update is skipped entirely when NightLight1 is unset.
		this.haveNightLight = (this.NightLight1 != null);
		base.gameObject.GetComponent<MeshRenderer>().enabled = false;
		// The first child must carry an AudioSource, because StatsRefresh sets its volume for
		// every ID except 10.
		this.MyCitySound = base.transform.GetChild(0).GetComponent<AudioSource>();
	}

	/// <summary>
	/// Recomputes all derived figures in one pass: it clears totals, accumulates them over AllBlds,
	/// derives prices and Prestige ratios (clamped to 0 to 1), then computes the health multiplier,
	/// growth power and tax, stores the newest history values, and refreshes the UI.
	/// PopulationAffect uses HealthAffectMultiplyer and PopulationWORKS from the previous refresh,
	/// because both are recomputed only near the end.
	/// </summary>
	public void StatsRefresh()
	{
		// Resets the half-second timer that Update checks.
		this.statsRefresh = 0f;
		// The static GlobDown values and Connect are computed only on the current instance. Every
		// other instance reads whatever the current one last set, including Ecol at its starting
		// value.
		if (USER_UI.singletone.CurrentTerra != null && this.ID == USER_UI.singletone.CurrentTerra.ID)
		{
			TERRA.GlobDownEnergy = 0;
			TERRA.GlobDownEcology = 100;
			TERRA.EnergyAffectDown = 0f;
			TERRA.EnergyRequireDown = 0;
			TERRA.Connect = 0;
			// In simulation the sums come from TerraFuncLink[2]'s buildings; otherwise they come
			// from TerraFuncLink[0]'s. Sleeping and null entries are skipped.
			if (USER_UI.SIMULATION)
			{
				if (USER_UI.singletone.TerraFuncLink[2].AllBlds != null && USER_UI.singletone.TerraFuncLink[2].AllBlds.Length > 0)
				{
					foreach (BLD bld in USER_UI.singletone.TerraFuncLink[2].AllBlds)
					{
						if (bld != null && !bld.Sleep)
						{
							TERRA.GlobDownEcology += bld.GlobDownEcology;
							TERRA.Connect += bld.ConnectionPoint;
							// A positive GlobDownEnergy counts as supply and a negative one as
							// demand, so the two totals stay non-negative.
							if (bld.GlobDownEnergy > 0)
							{
								TERRA.GlobDownEnergy += bld.GlobDownEnergy;
							}
							else if (bld.GlobDownEnergy < 0)
							{
								TERRA.EnergyRequireDown += -bld.GlobDownEnergy;
							}
						}
					}
				}
			}
			else if (USER_UI.singletone.TerraFuncLink[0].AllBlds != null && USER_UI.singletone.TerraFuncLink[0].AllBlds.Length > 0)
			{
				foreach (BLD bld2 in USER_UI.singletone.TerraFuncLink[0].AllBlds)
				{
					if (bld2 != null && !bld2.Sleep)
					{
						TERRA.GlobDownEcology += bld2.GlobDownEcology;
						TERRA.Connect += bld2.ConnectionPoint;
						if (bld2.GlobDownEnergy > 0)
						{
							TERRA.GlobDownEnergy += bld2.GlobDownEnergy;
						}
						else if (bld2.GlobDownEnergy < 0)
						{
							TERRA.EnergyRequireDown += -bld2.GlobDownEnergy;
						}
					}
				}
			}
			if (TERRA.EnergyRequireDown > 0)
			{
				// The supply-to-demand ratio is clamped to 0 to 1; for example, 30 supply against
				// 40 demand gives 0.75. With no demand it is 0.
				TERRA.EnergyAffectDown = Mathf.Clamp01((float)TERRA.GlobDownEnergy / (float)TERRA.EnergyRequireDown);
			}
			else
			{
				TERRA.EnergyAffectDown = 0f;
			}
		}
		this.AtLeastOneRefresh = true;
		if (this.ID != 10)
		{
			// Volume rises by 1/400 per person; 200 people give 0.5, and it is capped at 0.74,
			// reached at 296 people.
			this.MyCitySound.volume = Mathf.Clamp((float)this.PopulationCount / 400f, 0f, 0.74f);
		}
		// Town light intensity is 0.11 per 400 people, later multiplied in Update by distance and
		// darkness to give the night-light alpha.
		this.AlhaTownCalc = 0.11f * (float)this.PopulationCount / 400f;
		for (int j = 0; j < this.TovCntAll.Length; j++)
		{
			this.TovCntAll[j] = 0;
		}
		for (int k = 0; k < this.TovCntIndelivered.Length; k++)
		{
			this.TovCntIndelivered[k] = 0;
		}
		for (int l = 0; l < this.TovCntSuperAlllVirt.Length; l++)
		{
			this.TovCntSuperAlllVirt[l] = 0;
		}
		// Three emission thresholds on WindPower; a non-empty WindFX must hold at least three
		// systems.
		if (this.WindFX.Length != 0)
		{
			this.WindFX[0].enableEmission = (this.WindPower >= 0.2f);
			this.WindFX[1].enableEmission = (this.WindPower >= 0.5f);
			this.WindFX[2].enableEmission = (this.WindPower >= 0.8f);
		}
		this.PopulationWorkersREQ = 0;
		this.PopulationPlaceMax = 0;
		this.PopulationPlaceECO = 0;
		this.EnergyRequire = 0f;
		// Ecology starts from the shared GlobDownEcology, but ID 10 is fixed at 100 and ID 11 at 5
		// before buildings add their points.
		this.Ecol = TERRA.GlobDownEcology;
		if (this.ID == 10)
		{
			this.Ecol = 100;
		}
		if (this.ID == 11)
		{
			this.Ecol = 5;
		}
		// Baselines for each category are restored here, because everything below adds onto them.
		this.Med = 4;
		this.Psyho = 0;
		this.Entert = 0;
		this.Just = 8;
		this.Safe = 0;
		this.SafeNeed = -5;
		this.Educ = 0;
		this.EducADD = 0;
		this.ReqSattelitePoints = 0;
		this.Beaut = 0;
		this.Fish = this.StartFish;
		this.SocialTransportAddon = 0f;
		this.FoodADD = 0f;
		// Each research tier stacks, so all three give 0.05 + 0.08 + 0.12 = 0.25; the judge and
		// medicine bonuses below follow the same pattern.
		if (USER_UI.singletone.UnivDone[13])
		{
			this.FoodADD += 0.05f;
		}
		if (USER_UI.singletone.UnivDone[14])
		{
			this.FoodADD += 0.08f;
		}
		if (USER_UI.singletone.UnivDone[15])
		{
			this.FoodADD += 0.12f;
		}
		this.JudjeADD = 0f;
		if (USER_UI.singletone.UnivDone[2])
		{
			this.JudjeADD += 0.05f;
		}
		if (USER_UI.singletone.UnivDone[3])
		{
			this.JudjeADD += 0.08f;
		}
		if (USER_UI.singletone.UnivDone[4])
		{
			this.JudjeADD += 0.12f;
		}
		this.MedicADD = 0f;
		if (USER_UI.singletone.UnivDone[7])
		{
			this.MedicADD += 0.05f;
		}
		if (USER_UI.singletone.UnivDone[8])
		{
			this.MedicADD += 0.08f;
		}
		if (USER_UI.singletone.UnivDone[9])
		{
			this.MedicADD += 0.12f;
		}
		if (this.LActive[3])
		{
			this.Beaut -= 200;
		}
		if (this.LActive[4])
		{
			this.Beaut -= 200;
		}
		if (this.AllBlds != null)
		{
			for (int m = 0; m < this.AllBlds.Length; m++)
			{
				// Stock totals count only storage-like buildings. For BuildID 216 to 218, good 0
				// is left out, while every other good is summed.
				if (this.AllBldsBOOL[m] && (this.AllBlds[m].Storage || this.AllBlds[m].BuildID == 216 || this.AllBlds[m].BuildID == 217 || this.AllBlds[m].BuildID == 218))
				{
					for (int n = 0; n < this.TovCntAll.Length; n++)
					{
						if (n != 0 || (n == 0 && this.AllBlds[m].BuildID != 216 && this.AllBlds[m].BuildID != 217 && this.AllBlds[m].BuildID != 218))
						{
							this.TovCntAll[n] += this.AllBlds[m].Tov[n];
							this.TovCntSuperAlllVirt[n] += this.AllBlds[m].TovVIRT[n];
						}
					}
				}
			}
		}
		if (this.AllBlds != null)
		{
			foreach (BLD bld3 in this.AllBlds)
			{
				if (bld3 != null)
				{
					this.Beaut += bld3.BeautyPoint;
					// Beauty is counted for every building; all other contributions require the
					// building to be awake and have Tov[19] at or below 0.
					if (!bld3.Sleep && bld3.Tov[19] <= 0)
					{
						// A negative Humans value is worker demand, so subtracting it raises
						// PopulationWorkersREQ. Example: Humans -10 on a listed BuildID with
						// LActive[13] becomes -14 and adds 14.
						if (bld3.Humans < 0)
						{
							int workers = bld3.Humans;
							if (this.LActive[13] && (bld3.BuildID == 1 || (bld3.BuildID >= 63 && bld3.BuildID <= 68) || bld3.BuildID == 9 || bld3.BuildID == 27 || bld3.BuildID == 162 || bld3.BuildID == 148))
							{
								workers = Mathf.RoundToInt((float)workers * 1.4f);
							}
							this.PopulationWorkersREQ -= workers;
						}
						else
						{
							// A non-negative Humans value adds housing places; BuildID 189 places
							// are also tallied in PopulationPlaceECO, which feeds EcoMultiplyer.
							this.PopulationPlaceMax += bld3.Humans;
							if (bld3.BuildID == 189)
							{
								this.PopulationPlaceECO += bld3.Humans;
							}
						}
						if (USER_UI.singletone.UnivDone[52])
						{
							this.Fish += (float)bld3.Cliff_mod_Fish * 0.005f;
						}
						else
						{
							this.Fish += (float)bld3.Cliff_mod_Fish * 0.01f;
						}
						// A negative Energy value is consumption. For NotWorkInNight buildings,
						// hours before 8 or after 20 scale it by 0.15, or by 0.5 with LActive[2];
						// for example, -20 becomes -3 at night.
						if (bld3.Energy < 0)
						{
							float energy = (float)bld3.Energy;
							if (bld3.NotWorkInNight)
							{
								if (USER_UI.HourOut < 8 || USER_UI.HourOut > 20)
								{
									if (this.LActive[2])
									{
										energy *= 0.5f;
									}
									else
									{
										energy *= 0.15f;
									}
								}
							}
							if (this.LActive[13] && (bld3.BuildID == 1 || (bld3.BuildID >= 63 && bld3.BuildID <= 68) || bld3.BuildID == 9 || bld3.BuildID == 27 || bld3.BuildID == 162 || bld3.BuildID == 148))
							{
								energy *= 1.4f;
							}
							// Law factors combine additively, so LActive[8] and [3] together give
							// 1 - 0.07 + 0.03 = 0.96.
							float energyFactor = 1f;
							if (this.LActive[8])
							{
								energyFactor -= 0.07f;
							}
							if (this.LActive[3])
							{
								energyFactor += 0.03f;
							}
							if (this.LActive[4])
							{
								energyFactor += 0.03f;
							}
							energy *= energyFactor;
							// A 1.3 surcharge, rounded, applies under OWERRIDEID 7 for IDs other
							// than 10, and for ID 11 unless OWERRIDEID is 2 or 5 or a local dome
							// exists. Because energy is negative, subtracting it raises demand;
							// for example, -10 becomes +13.
							if ((USER_UI.singletone.OWERRIDEID == 7 && this.ID != 10) || this.ID == 11)
							{
								if (this.ID == 11)
								{
									if (USER_UI.singletone.OWERRIDEID == 2 || USER_UI.singletone.OWERRIDEID == 5 || this.DomeCountLocal > 0)
									{
										this.EnergyRequire -= energy;
									}
									else
									{
										this.EnergyRequire -= (float)Mathf.RoundToInt(energy * 1.3f);
									}
								}
								else
								{
									this.EnergyRequire -= (float)Mathf.RoundToInt(energy * 1.3f);
								}
							}
							else
							{
								this.EnergyRequire -= energy;
							}
						}
						this.Med += bld3.MedicinePoint;
						this.Entert += bld3.EntertainmentPoint;
						this.Just += bld3.JusticePoint;
						this.Safe += bld3.SafetyPoints;
						// Each awake building with FireBurning entries that is not BuildID 4 or
						// 30, not down, and not housing adds 1 to SafeNeed; listed BuildIDs add 2
						// under LActive[13]. SafeNeed starts at -5, so the first five such
						// buildings are absorbed.
						if (bld3.FireBurning.Length != 0 && bld3.BuildID != 4 && bld3.BuildID != 30 && !bld3.ImDownBuilding && bld3.Humans <= 0)
						{
							if (this.LActive[13] && (bld3.BuildID == 1 || (bld3.BuildID >= 63 && bld3.BuildID <= 68) || bld3.BuildID == 9 || bld3.BuildID == 27 || bld3.BuildID == 162 || bld3.BuildID == 148))
							{
								this.SafeNeed++;
							}
							this.SafeNeed++;
						}
						this.Educ += bld3.EducationPoint;
						this.EducADD += bld3.EducationPercent;
						this.ReqSattelitePoints += bld3.satReq;
						this.Ecol += bld3.EcologyPoint;
						this.Psyho += bld3.PsyhoPoint;
						this.SocialTransportAddon += bld3.SocTransp;
					}
				}
			}
		}
		// A single bus stop costs 7 points of the social-transport bonus; zero stops or more than
		// one do not.
		if (this.BusStopCnt == 1)
		{
			this.SocialTransportAddon -= 7f;
		}
		// EcoMultiplyer is the share of housing outside BuildID 189; for example, 100 places with
		// 25 of them eco give 0.75. With no housing it stays 1. It scales some consumption timers
		// in Update and the food ratios below.
		this.EcoMultiplyer = 1f;
		if (this.PopulationPlaceMax > 0)
		{
			this.EcoMultiplyer = (float)(this.PopulationPlaceMax - this.PopulationPlaceECO) / (float)this.PopulationPlaceMax;
		}
		if (this.AllBlds != null)
		{
			foreach (BLD bld4 in this.AllBlds)
			{
				// Surplus stock held outside storage is counted for buildings other than 40, 24
				// and 153, but only for goods they do not request. Because Tov_REQ is 0 there, the
				// clamp simply limits each building's stock to the range 0 to 1000.
				if (bld4 != null && !bld4.Storage && bld4.BuildID != 40 && bld4.BuildID != 24 && bld4.BuildID != 153)
				{
					for (int tov = 0; tov < this.TovCntAll.Length; tov++)
					{
						if (bld4.Tov_REQ[tov] == 0 && !bld4.ImDownBuilding)
						{
							this.TovCntIndelivered[tov] += Mathf.Clamp(bld4.Tov[tov] - bld4.Tov_REQ[tov], 0, 1000);
							this.TovCntSuperAlllVirt[tov] += Mathf.Clamp(bld4.TovVIRT[tov] - bld4.Tov_REQ[tov], 0, 1000);
						}
					}
				}
			}
		}
		// Each price is a base minus the rounded total stock times a rate, clamped to a band.
		// Example: good 1 with 50 units gives 12 - round(4) = 8. For ID 10, the factor 0.35 makes
		// prices fall more slowly as stock grows.
		float priceFactor = 1f;
		if (this.ID == 10)
		{
			priceFactor = 0.35f;
		}
		this.TovPrice[10] = Mathf.Clamp(5 - Mathf.RoundToInt((float)(this.TovCntIndelivered[10] + this.TovCntAll[10]) * 0.04f * priceFactor), 1, 4);
		this.TovPrice[1] = Mathf.Clamp(12 - Mathf.RoundToInt((float)(this.TovCntIndelivered[1] + this.TovCntAll[1]) * 0.08f * priceFactor), 5, 11);
		this.TovPrice[2] = Mathf.Clamp(12 - Mathf.RoundToInt((float)(this.TovCntIndelivered[2] + this.TovCntAll[2]) * 0.08f * priceFactor), 5, 11);
		this.TovPrice[0] = Mathf.Clamp(12 - Mathf.RoundToInt((float)(this.TovCntIndelivered[0] + this.TovCntAll[0]) * 0.08f * priceFactor), 5, 11);
		this.TovPrice[3] = Mathf.Clamp(17 - Mathf.RoundToInt((float)(this.TovCntIndelivered[3] + this.TovCntAll[3]) * 0.12f * priceFactor), 3, 16);
		this.TovPrice[11] = Mathf.Clamp(17 - Mathf.RoundToInt((float)(this.TovCntIndelivered[11] + this.TovCntAll[11]) * 0.12f * priceFactor), 3, 16);
		this.TovPrice[12] = Mathf.Clamp(17 - Mathf.RoundToInt((float)(this.TovCntIndelivered[12] + this.TovCntAll[12]) * 0.12f * priceFactor), 3, 16);
		this.TovPrice[13] = Mathf.Clamp(17 - Mathf.RoundToInt((float)(this.TovCntIndelivered[13] + this.TovCntAll[13]) * 0.12f * priceFactor), 3, 16);
		this.TovPrice[9] = Mathf.Clamp(21 - Mathf.RoundToInt((float)(this.TovCntIndelivered[9] + this.TovCntAll[9]) * 0.17f * priceFactor), 4, 21);
		this.TovPrice[5] = Mathf.Clamp(21 - Mathf.RoundToInt((float)(this.TovCntIndelivered[5] + this.TovCntAll[5]) * 0.17f * priceFactor), 4, 21);
		this.TovPrice[8] = Mathf.Clamp(21 - Mathf.RoundToInt((float)(this.TovCntIndelivered[8] + this.TovCntAll[8]) * 0.17f * priceFactor), 4, 21);
		this.TovPrice[4] = Mathf.Clamp(27 - Mathf.RoundToInt((float)(this.TovCntIndelivered[4] + this.TovCntAll[4]) * 0.2f * priceFactor), 4, 26);
		this.TovPrice[6] = Mathf.Clamp(27 - Mathf.RoundToInt((float)(this.TovCntIndelivered[6] + this.TovCntAll[6]) * 0.2f * priceFactor), 4, 26);
		this.TovPrice[7] = Mathf.Clamp(27 - Mathf.RoundToInt((float)(this.TovCntIndelivered[7] + this.TovCntAll[7]) * 0.2f * priceFactor), 4, 26);
		this.TovPrice[14] = Mathf.Clamp(32 - Mathf.RoundToInt((float)(this.TovCntIndelivered[14] + this.TovCntAll[14]) * 0.2f * priceFactor), 5, 31);
		// For ID 10, fixed prices replace the computed ones whenever OrbCoreLinkAsBool is false or
		// the game is in simulation.
		if (this.ID == 10 && (!USER_UI.OrbCoreLinkAsBool || USER_UI.SIMULATION))
		{
			this.TovPrice[10] = 1;
			this.TovPrice[1] = 8;
			this.TovPrice[2] = 7;
			this.TovPrice[0] = 7;
			this.TovPrice[3] = 5;
			this.TovPrice[11] = 4;
			this.TovPrice[12] = 3;
			this.TovPrice[13] = 4;
			this.TovPrice[9] = 5;
			this.TovPrice[5] = 6;
			this.TovPrice[8] = 5;
			this.TovPrice[4] = 6;
			this.TovPrice[6] = 4;
			this.TovPrice[7] = 5;
			this.TovPrice[14] = 7;
		}
		// The quest overrides come after the fixed prices, so their zeros take precedence.
		if (SpecTaskManage.CurrSQwest == 3 && this.ID == 10)
		{
			this.TovPrice[1] = 0;
			this.TovPrice[2] = 0;
			this.TovPrice[0] = 0;
		}
		if (SpecTaskManage.CurrSQwest == 5 && this.ID == 10)
		{
			this.TovPrice[6] = 0;
			this.TovPrice[5] = 0;
			this.TovPrice[0] = 0;
		}
		// Workforce coverage is workers divided by demand, clamped to 1; for example, 80 of 100
		// gives 0.8. With no demand it is 0. PopulationWORKS still holds the previous refresh's
		// value here.
		if (this.PopulationWorkersREQ == 0)
		{
			this.PopulationAffectNoMedAff = 0f;
		}
		else
		{
			this.PopulationAffectNoMedAff = Mathf.Clamp01(1f / (float)this.PopulationWorkersREQ * (float)this.PopulationWORKS);
		}
		if (this.GlobalVisitorsPlace != 0)
		{
			this.VisitorsAffect = Mathf.Clamp01(1f / (float)this.GlobalVisitorsPlace * (float)this.PopulationTourists);
		}
		else
		{
			this.VisitorsAffect = 0f;
		}
		this.PopulationAffect = this.PopulationAffectNoMedAff * this.HealthAffectMultiplyer;
		// Adding 1 to both sides avoids division by zero and gives 1 when both values are zero;
		// for example, 50 produced against 100 required gives 51/101, about 0.505. EnergyProduce
		// is set in Update.
		this.EnergyAffect = Mathf.Clamp01(1f / (this.EnergyRequire + 1f) * (this.EnergyProduce + 1f));
		this.FinalGeather = Mathf.Clamp01(this.PopulationAffect * this.EnergyAffect);
		if (this.FekalijCount > 0)
		{
			// Each unit of FekalijCount adds 5% food bonus, scaled by FinalGeather.
			this.FoodADD += 0.05f * (float)this.FekalijCount * this.FinalGeather;
		}
		if (TERRA.BeitCountGlobal > 0)
		{
			this.FoodADD += 0.05f;
			this.JudjeADD += 0.05f;
			this.MedicADD += 0.05f;
		}
		if (TERRA.CapitolCntGlobal > 0)
		{
			this.JudjeADD += (float)TERRA.CapitolCntGlobal * 0.07f;
		}
		this.LocalEnterADD = 0f;
		this.AllIndustryADD = 0f;
		this.AllEnergyADD = 0f;
		// Only one research branch, 60 to 63, applies, and each adds 1% per GlobUniver to its
		// bonuses.
		if (USER_UI.singletone.UniverResearch == 60)
		{
			this.JudjeADD += (float)USER_UI.GlobUniver * 0.01f;
			this.MedicADD += (float)USER_UI.GlobUniver * 0.01f;
			this.LocalEnterADD += (float)USER_UI.GlobUniver * 0.01f;
		}
		else if (USER_UI.singletone.UniverResearch == 61)
		{
			this.AllEnergyADD += (float)USER_UI.GlobUniver * 0.01f;
		}
		else if (USER_UI.singletone.UniverResearch == 62)
		{
			this.FoodADD += (float)USER_UI.GlobUniver * 0.01f;
		}
		else if (USER_UI.singletone.UniverResearch == 63)
		{
			this.AllIndustryADD += (float)USER_UI.GlobUniver * 0.01f;
		}
		// Safety is scaled between 95% and 100% by PopulationAffect.
		this.Safe = Mathf.RoundToInt((float)this.Safe * (this.PopulationAffect * 0.05f + 0.95f));
		// Medicine uses coverage without the health multiplier, so low health does not reduce
		// medicine itself.
		this.Med = Mathf.RoundToInt((float)this.Med * (1f + this.MedicADD) * this.PopulationAffectNoMedAff * this.EnergyAffect);
		this.Entert = Mathf.RoundToInt((float)this.Entert * (1f + TERRA.EnterADD + this.LocalEnterADD) * this.FinalGeather);
		this.Just = Mathf.RoundToInt((float)this.Just * (1f + this.JudjeADD) * this.FinalGeather);
		// EducADD is a percentage scaled by FinalGeather; for example, Educ 100, EducADD 20 and
		// FinalGeather 0.5 give 100 * 1.1 * 0.5 = 55.
		this.Educ = Mathf.RoundToInt((float)this.Educ * (1f + (float)this.EducADD * this.FinalGeather * 0.01f) * this.FinalGeather);
		if (this.PopulationCount < 0)
		{
			this.PopulationCount = 0;
		}
		// EcoMultiplyer is 0 only when housing exists and all of it is BuildID 189; in that case
		// these four ratios are set to 1.
		if (this.EcoMultiplyer == 0f)
		{
			this.Prestige[0] = 1f;
			this.Prestige[1] = 1f;
			this.Prestige[17] = 1f;
			this.Prestige[19] = 1f;
		}
		else
		{
			// Stock times a weight, divided by the eco-weighted population plus 1. Example: 400
			// people at 0.75 gives 301; 6 units * 25 = 150, and 150/301 is about 0.5.
			this.Prestige[0] = Mathf.Clamp01(1f / (float)(Mathf.RoundToInt((float)this.PopulationCount * this.EcoMultiplyer) + 1) * (float)(this.TovCntAll[1] * 25));
			this.Prestige[1] = Mathf.Clamp01(1f / (float)(Mathf.RoundToInt((float)this.PopulationCount * this.EcoMultiplyer) + 1) * (float)(this.TovCntAll[2] * 18));
			// These two are not clamped here; the loop further down clamps every Prestige entry.
			this.Prestige[17] = 1f / (float)(Mathf.RoundToInt((float)this.PopulationCount * this.EcoMultiplyer) + 1) * (float)(this.TovCntAll[12] * 20);
			this.Prestige[19] = 1f / (float)(Mathf.RoundToInt((float)this.PopulationCount * this.EcoMultiplyer) + 1) * (float)(this.TovCntAll[11] * 20);
		}
		this.Prestige[7] = Mathf.Clamp01((float)this.Ecol / 100f);
		this.Prestige[2] = this.EnergyAffect;
		// A negative need counts as 0, so Prestige[15] becomes Safe + 1 and clamps to 1.
		int safeNeed = this.SafeNeed;
		if (safeNeed < 0)
		{
			safeNeed = 0;
		}
		this.Prestige[15] = 1f / ((float)safeNeed + 1f) * ((float)this.Safe + 1f);
		// Per-capita ratios: for example, 10 * (Med + 1) / (pop + 1) reaches 1 with 399 people and
		// Med 39.
		this.Prestige[3] = 10f / ((float)this.PopulationCount + 1f) * ((float)this.Med + 1f);
		this.Prestige[4] = 5f / ((float)this.PopulationCount + 1f) * ((float)this.Entert + 1f);
		this.Prestige[5] = 10f / ((float)this.PopulationCount + 1f) * ((float)this.Just + 1f);
		this.Prestige[6] = 10f / ((float)this.PopulationCount + 1f) * ((float)this.Educ + 1f);
		if (this.PopulationCount == 0)
		{
			this.Prestige[6] = 0f;
		}
		this.Prestige[8] = 1f / ((float)this.PopulationCount + 1f) * ((float)this.Beaut + 1f);
		this.Prestige[9] = 1f / ((float)this.PopulationCount + 1f) * (float)(this.TovCntAll[3] * 20);
		this.Prestige[18] = 1f / ((float)this.PopulationCount + 1f) * (float)(this.TovCntAll[13] * 20);
		this.Prestige[16] = 1f / ((float)this.PopulationCount + 1f) * (float)(this.TovCntAll[14] * 70);
		// LActive[0] and [1] replace Prestige[9] and [19] with the medicine ratio.
		if (this.LActive[0])
		{
			this.Prestige[9] = this.Prestige[3];
		}
		if (this.LActive[1])
		{
			this.Prestige[19] = this.Prestige[3];
		}
		// Transport ratio per 25 people. ID 10 replaces it with a Psyho ratio, which is harsher
		// when PointsOfAuthority is 23; there, falling below 1 resets the Stats_Reserved2[9]
		// counter that Update raises at hour 0.
		this.Prestige[10] = 1f / ((float)this.PopulationCount / 25f + 1f) * ((float)this.SocialTransport + (float)Mathf.RoundToInt(this.SocialTransportAddon));
		if (this.ID == 10)
		{
			if (USER_UI.PointsOfAuthority == 23)
			{
				this.Prestige[10] = 10f / ((float)this.PopulationCount * 1.95f + 1f) * ((float)this.Psyho + 1f);
				if (this.Prestige[10] < 1f)
				{
					this.Stats_Reserved2[9] = 0;
				}
			}
			else
			{
				this.Prestige[10] = 10f / ((float)this.PopulationCount + 1f) * ((float)this.Psyho + 1f);
			}
		}
		this.Prestige[11] = 1f / ((float)this.PopulationCount + 1f) * (float)(this.TovCntAll[8] * 50);
		this.Prestige[12] = 1f / ((float)this.PopulationCount + 1f) * (float)(this.TovCntAll[7] * 60);
		this.Prestige[13] = 1f / ((float)this.PopulationCount + 1f) * (float)(this.TovCntAll[9] * 40);
		// Tourism pool: ID 11 uses its own population / 7; other IDs sum population / 10 over
		// AllTERRA excluding IDs 10 and 11, then subtract their own share. Example: 500, 300 and
		// 200 give 100, minus 50 for a 500-person instance, which leaves 50.
		this.PopulationCountTotalTourism = 0;
		if (this.ID == 11)
		{
			this.PopulationCountTotalTourism += this.PopulationCount / 7;
		}
		else
		{
			foreach (TERRA terra in USER_UI.singletone.AllTERRA)
			{
				if (terra.ID != 10 && terra.ID != 11)
				{
					this.PopulationCountTotalTourism += terra.PopulationCount / 10;
				}
			}
			this.PopulationCountTotalTourism -= this.PopulationCount / 10;
		}
		if (this.PopulationCountTotalTourism < 0)
		{
			this.PopulationCountTotalTourism = 0;
		}
		// Tourist places per pool member plus 1. For ID 10 this is replaced by Connect scaled by
		// EnergyAffectDown over ReqSattelitePoints; for example, 40 * 0.75 = 30 against 60 gives
		// 0.5.
		this.Prestige[14] = 1f / ((float)this.PopulationCountTotalTourism + 1f) * (float)this.GlobalTouristsPlace;
		if (this.ID == 10)
		{
			if (this.ReqSattelitePoints == 0)
			{
				this.Prestige[14] = 0f;
			}
			else
			{
				this.Prestige[14] = 1f / (float)this.ReqSattelitePoints * (float)Mathf.RoundToInt((float)TERRA.Connect * TERRA.EnergyAffectDown);
			}
		}
		// Every Prestige value is clamped to 0 to 1 here, before health and growth use them.
		for (int p = 0; p < this.Prestige.Length; p++)
		{
			if (this.Prestige[p] > 1f)
			{
				this.Prestige[p] = 1f;
			}
			if (this.Prestige[p] < 0f)
			{
				this.Prestige[p] = 0f;
			}
		}
		this.HealthWeatherAffect = 1f;
		if (this.ID != 10)
		{
			if (USER_UI.singletone.OWERRIDEID == 7)
			{
				this.HealthWeatherAffect = 0f;
			}
			if (USER_UI.singletone.OWERRIDEID == 1)
			{
				this.HealthWeatherAffect = 0.65f;
			}
			if (USER_UI.singletone.OWERRIDEID == 3)
			{
				this.HealthWeatherAffect = 0.5f;
			}
			if (this.ID == 11)
			{
				if (USER_UI.singletone.OWERRIDEID == 2 || USER_UI.singletone.OWERRIDEID == 5 || this.DomeCountLocal > 0)
				{
					this.HealthWeatherAffect = 1f;
				}
				else
				{
					this.HealthWeatherAffect = 0.65f;
				}
			}
		}
		else
		{
			this.HealthWeatherAffect = this.Prestige[10];
		}
		// Averages seven terms with the four food extras at half weight, so all-ones gives 7/7 =
		// 1. The curve (2h² + 3h) / 5 keeps 1 at 1 and maps 0.5 to 0.4.
		this.HealthAffect = this.Prestige[1] + this.Prestige[0] + this.Prestige[7] + (this.Prestige[9] + this.Prestige[17] + this.Prestige[18] + this.Prestige[19]) * 0.5f + this.Prestige[3] + this.HealthWeatherAffect;
		this.HealthAffect /= 7f;
		float health = this.HealthAffect;
		float healthSquared = this.HealthAffect * this.HealthAffect;
		this.HealthAffect = (healthSquared * 2f + health * 3f) * 0.2f;
		// Maps health to steps: above 0.95 gives 1, then 0.95, 0.8, 0.6, and 0.4 for 0.4 or below.
		// Example: 0.7 gives 0.8.
		this.HealthAffectMultiplyer = 1f;
		if (this.HealthAffect > 0.8f && this.HealthAffect <= 0.95f)
		{
			this.HealthAffectMultiplyer = 0.95f;
		}
		if (this.HealthAffect > 0.6f && this.HealthAffect <= 0.8f)
		{
			this.HealthAffectMultiplyer = 0.8f;
		}
		if (this.HealthAffect > 0.4f && this.HealthAffect <= 0.6f)
		{
			this.HealthAffectMultiplyer = 0.6f;
		}
		if (this.HealthAffect <= 0.4f)
		{
			this.HealthAffectMultiplyer = 0.4f;
		}
		// The product of four essentials plus 0.1 of each, capped at 1. All at 1 gives 1.4, capped
		// to 1; all at 0.5 gives 0.0625 + 0.2 = 0.2625.
		float basicNeeds = this.Prestige[0] * this.Prestige[1] * this.Prestige[7] * this.Prestige[2];
		basicNeeds += this.Prestige[0] * 0.1f;
		basicNeeds += this.Prestige[1] * 0.1f;
		basicNeeds += this.Prestige[7] * 0.1f;
		basicNeeds += this.Prestige[2] * 0.1f;
		if (basicNeeds > 1f)
		{
			basicNeeds = 1f;
		}
		// Growth is 5 plus the weighted Prestige sum, multiplied by (basicNeeds - 0.5) * 5, so it
		// turns negative below 0.5. Example: a sum of 10 with basicNeeds 1 gives 25; with 0.2625
		// it gives about -11.9.
		this.PopulationIncreasePow = 5f;
		this.PopulationIncreasePow += this.Prestige[3];
		this.PopulationIncreasePow += (this.Prestige[4] + this.Prestige[16]) * 0.5f;
		this.PopulationIncreasePow += this.Prestige[5];
		this.PopulationIncreasePow += this.Prestige[6];
		this.PopulationIncreasePow += this.Prestige[8];
		this.PopulationIncreasePow += (this.Prestige[9] + this.Prestige[17] + this.Prestige[18] + this.Prestige[19]) * 0.5f;
		this.PopulationIncreasePow += this.Prestige[10];
		this.PopulationIncreasePow += this.Prestige[11];
		this.PopulationIncreasePow += this.Prestige[12];
		this.PopulationIncreasePow += this.Prestige[13];
		this.PopulationIncreasePow += this.Prestige[14];
		this.PopulationIncreasePow *= (basicNeeds - 0.5f) * 5f;
		// Law penalties are applied after the multiplication, so they are not scaled by
		// basicNeeds.
		if (this.LActive[0])
		{
			this.PopulationIncreasePow -= 2f;
		}
		if (this.LActive[1])
		{
			this.PopulationIncreasePow -= 2f;
		}
		if (this.LActive[2])
		{
			this.PopulationIncreasePow -= 2f;
		}
		if (this.LActive[5])
		{
			this.PopulationIncreasePow -= 2f;
		}
		if (this.LActive[13])
		{
			this.PopulationIncreasePow -= 3f;
		}
		// Workers are the population plus migrants, capped at demand; the excess is counted as
		// unemployed, never below 0.
		this.PopulationWORKS = this.PopulationCount + this.PopulationMIGRANT;
		if (this.PopulationWORKS > this.PopulationWorkersREQ)
		{
			this.PopulationWORKS = this.PopulationWorkersREQ;
		}
		this.PopulationBEZROB = this.PopulationCount + this.PopulationMIGRANT - this.PopulationWorkersREQ;
		if (this.PopulationBEZROB < 0)
		{
			this.PopulationBEZROB = 0;
		}
		// Tax is growth * 0.002 per non-migrant worker, floored at 0 before the law adjustments,
		// which can still push it negative. Example: 25 * 0.002 * 200 = 10.
		this.TaxValue = Mathf.RoundToInt(this.PopulationIncreasePow * 0.002f * (float)(this.PopulationWORKS - this.PopulationMIGRANT));
		if (this.TaxValue < 0)
		{
			this.TaxValue = 0;
		}
		if (this.LActive[5])
		{
			this.TaxValue += Mathf.RoundToInt((float)this.TaxValue * 0.2f);
		}
		if (this.LActive[0])
		{
			this.TaxValue -= Mathf.RoundToInt(0.01f * (float)this.PopulationCount);
		}
		if (this.LActive[1])
		{
			this.TaxValue -= Mathf.RoundToInt(0.01f * (float)this.PopulationCount);
		}
		if (this.LActive[2])
		{
			this.TaxValue -= Mathf.RoundToInt(0.05f * (float)this.PopulationCount);
		}
		if (this.LActive[8])
		{
			this.TaxValue -= Mathf.RoundToInt(0.03f * (float)this.PopulationCount);
		}
		if (this.LActive[9])
		{
			this.TaxValue -= Mathf.RoundToInt(0.04f * (float)this.PopulationCount);
		}
		if (this.LActive[10])
		{
			this.TaxValue -= Mathf.RoundToInt(0.02f * (float)this.PopulationCount);
		}
		if (this.LActive[12])
		{
			this.TaxValue -= 7;
		}
		if (this.LActive[13])
		{
			this.TaxValue -= Mathf.RoundToInt(0.02f * (float)this.PopulationCount);
		}
		if (this.LActive[14])
		{
			this.TaxValue -= Mathf.RoundToInt(0.05f * (float)this.PopulationCount);
		}
		// Writes the newest history slot; GeatherStats later shifts it toward the front.
		this.Stats_Finances[this.Stats_Finances.Length - 1] = this.ICmoney;
		this.Stats_Population[this.Stats_Population.Length - 1] = this.PopulationCount;
		this.Stats_Prestige[this.Stats_Prestige.Length - 1] = this.PopulationIncreasePow;
		USER_UI.singletone.RefreshInfo();
	}

    /// <summary>
    /// Runs only while H.Main_Gameplay is set.
    /// </summary>
    private void Update()
    {
        if (!H.Main_Gameplay) return;

        // Unscaled time keeps the refresh running at game-speed changes, while the consumption
        // timers below use scaled deltaTime.
        statsRefresh += UnityEngine.Time.unscaledDeltaTime;
        if (statsRefresh > 0.5f)
        {
            StatsRefresh();
            // LimDOSTOPRIM is reset on each refresh: 5, or 20 for ID 11; 9 and 32 with
            // UnivDone[68]; ID 12 always ends at 100.
            LimDOSTOPRIM = 5;
            if (ID == 11)
            {
                LimDOSTOPRIM = 20;
            }
            if (USER_UI.singletone.UnivDone[68])
            {
                LimDOSTOPRIM = 9;
                if (ID == 11)
                {
                    LimDOSTOPRIM = 32;
                }
            }
            if (ID == 12)
            {
                LimDOSTOPRIM = 100;
            }
        }
        // Drone limits are rewritten only when LimDroneSimpl differs from the target for the
        // current UnivDone[35] state, so values change once per research toggle rather than every
        // frame.
        if (this.ID == 12)
        {
            if (this.LimDroneSimpl != 50 && USER_UI.singletone.UnivDone[35])
            {
                this.LimDroneSimpl = 50;
                this.LimDroneAgrar = 42;
                this.LimDroneGruz = 35;
            }
            else if (this.LimDroneSimpl != 44 && !USER_UI.singletone.UnivDone[35])
            {
                this.LimDroneSimpl = 44;
                this.LimDroneAgrar = 35;
                this.LimDroneGruz = 28;
            }
        }
        else if (this.ID == 11)
        {
            if (this.LimDroneSimpl != 35 && USER_UI.singletone.UnivDone[35])
            {
                this.LimDroneSimpl = 35;
                this.LimDroneAgrar = 33;
                this.LimDroneGruz = 23;
            }
            else if (this.LimDroneSimpl != 27 && !USER_UI.singletone.UnivDone[35])
            {
                this.LimDroneSimpl = 27;
                this.LimDroneAgrar = 25;
                this.LimDroneGruz = 19;
            }
        }
        else if (this.LimDroneSimpl != 14 && USER_UI.singletone.UnivDone[35])
        {
            this.LimDroneSimpl = 14;
            this.LimDroneAgrar = 12;
            this.LimDroneGruz = 8;
        }
        else if (this.LimDroneSimpl != 10 && !USER_UI.singletone.UnivDone[35])
        {
            this.LimDroneSimpl = 10;
            this.LimDroneAgrar = 8;
            this.LimDroneGruz = 5;
        }
        // Countdown: a value of 2 runs phase 1 on the next frame and the rebuild on the frame
        // after, giving other instances set at the same time a frame to collect their own objects.
        // A value of 1 skips phase 1 and rebuilds from the existing GOBldOnTerra.
        if (this.RequestBldReset > 0)
        {
            this.RequestBldReset--;
            if (this.RequestBldReset == 1)
            {
                this.ResetBldArrayPhase1();
            }
            if (this.RequestBldReset == 0)
            {
                this.ResetBldArray();
                USER_UI.singletone.RefreshInfo();
            }
        }
        // Timers grow by population * rate per second. Example: 200 people at a rate of 0.01 add 2
        // per second, so food is taken about every 5 seconds. BeitCountGlobal lowers the food rate
        // by 7%.
        if (TERRA.BeitCountGlobal > 0)
        {
            ConsumptionTimerFood += (float)this.PopulationCount * this.ConsRate_Food * 0.93f * UnityEngine.Time.deltaTime * this.EcoMultiplyer;
        }
        else
        {
            ConsumptionTimerFood += (float)this.PopulationCount * this.ConsRate_Food * UnityEngine.Time.deltaTime * this.EcoMultiplyer;
        }
        if (this.ID == 11)
        {
            if (this.DomeCountLocal > 0)
            {
                // ID 11 with a dome loses 0.1 of its starting sun and wind; otherwise it uses the
                // starting values.
                this.Sunny = this.StartSunny - 0.1f;
                this.WindPower = this.StartWindPower - 0.1f;
            }
            else
            {
                this.Sunny = this.StartSunny;
                this.WindPower = this.StartWindPower;
            }
        }
        // Each water reduction takes off 0.2, so both together give 0.6.
        float waterFactor = 1f;
        if (this.ID == 10 && USER_UI.singletone.UnivDone[65])
        {
            waterFactor -= 0.2f;
        }
        if (this.LActive[10])
        {
            waterFactor -= 0.2f;
        }
        ConsumptionTimerWater += (float)this.PopulationCount * this.ConsRate_Water * waterFactor * UnityEngine.Time.deltaTime * this.EcoMultiplyer;
        ConsumptionTimerFood2 += (float)this.PopulationCount * this.ConsRate_Food2 * UnityEngine.Time.deltaTime;
        ConsumptionTimerFood2_ECO += (float)this.PopulationCount * this.ConsRate_Food2 * UnityEngine.Time.deltaTime * this.EcoMultiplyer;
        ConsumptionTimerFood2_BAD += (float)this.PopulationCount * this.ConsRate_Food2_bad * UnityEngine.Time.deltaTime;
        ConsumptionTimerFood2_BAD_ECO += (float)this.PopulationCount * this.ConsRate_Food2_bad * UnityEngine.Time.deltaTime * this.EcoMultiplyer;
        ConsumptionTimerMebel += (float)this.PopulationCount * this.ConsRate_Meb * UnityEngine.Time.deltaTime;
        if (this.LActive[9])
        {
            ConsumptionTimerTechnique += (float)this.PopulationCount * this.ConsRate_Tec * 0.75f * UnityEngine.Time.deltaTime;
            ConsumptionTimerGadget += (float)this.PopulationCount * this.ConsRate_Gad * 0.75f * UnityEngine.Time.deltaTime;
        }
        else
        {
            ConsumptionTimerTechnique += (float)this.PopulationCount * this.ConsRate_Tec * UnityEngine.Time.deltaTime;
            ConsumptionTimerGadget += (float)this.PopulationCount * this.ConsRate_Gad * UnityEngine.Time.deltaTime;
        }
        ConsumptionTimerWine += (float)this.PopulationCount * this.ConsRate_Wine * UnityEngine.Time.deltaTime;
        // The timer resets to 0, so any overshoot is lost. Up to 3 * AllStrg.Length random slots
        // are tried, and one unit is taken from the first that holds both real and virtual stock;
        // if every try misses, that unit is skipped. The other single-good timers below follow the
        // same pattern.
        if (ConsumptionTimerFood > 10f)
        {
            ConsumptionTimerFood = 0f;
            for (int i = 0; i < this.AllStrg.Length * 3; i++)
            {
                int idx = UnityEngine.Random.Range(0, this.AllStrg.Length);
                if ((this.AllStrgBOOL[idx] && this.AllStrg[idx] != null) && (this.AllStrg[idx].Tov[2] > 0 && this.AllStrg[idx].TovVIRT[2] > 0))
                {
                    this.Stats_TovConsumeHumans[2]++;
                    this.AllStrg[idx].Tov[2]--;
                    this.AllStrg[idx].TovVIRT[2]--;
                    this.AllStrg[idx].RefreshStorageVis();
                    break;
                }
            }
        }
        if (this.ConsumptionTimerWater > 10f)
        {
            this.ConsumptionTimerWater = 0f;
            for (int j = 0; j < this.AllStrg.Length * 3; j++)
            {
                int idx = UnityEngine.Random.Range(0, this.AllStrg.Length);
                if ((this.AllStrgBOOL[idx] && this.AllStrg[idx] != null) && (this.AllStrg[idx].Tov[1] > 0 && this.AllStrg[idx].TovVIRT[1] > 0))
                {
                    this.Stats_TovConsumeHumans[1]++;
                    this.AllStrg[idx].Tov[1]--;
                    this.AllStrg[idx].TovVIRT[1]--;
                    this.AllStrg[idx].RefreshStorageVis();
                    break;
                }
            }
        }
        // These two timers fire every 30 seconds but consume only when LActive[0] or [1] is set;
        // otherwise they just reset.
        if (this.ConsumptionTimerFood2_BAD > 30f)
        {
            this.ConsumptionTimerFood2_BAD = 0f;
            if (this.LActive[0])
            {
                for (int k = 0; k < this.AllStrg.Length * 3; k++)
                {
                    int idx = UnityEngine.Random.Range(0, this.AllStrg.Length);
                    if ((this.AllStrgBOOL[idx] && this.AllStrg[idx] != null) && (this.AllStrg[idx].Tov[3] > 0 && this.AllStrg[idx].TovVIRT[3] > 0))
                    {
                        this.Stats_TovConsumeHumans[3]++;
                        this.AllStrg[idx].Tov[3]--;
                        this.AllStrg[idx].TovVIRT[3]--;
                        this.AllStrg[idx].RefreshStorageVis();
                        break;
                    }
                }
            }
        }
        if (this.ConsumptionTimerFood2_BAD_ECO > 30f)
        {
            this.ConsumptionTimerFood2_BAD_ECO = 0f;
            if (this.LActive[1])
            {
                for (int l = 0; l < this.AllStrg.Length * 3; l++)
                {
                    int idx = UnityEngine.Random.Range(0, this.AllStrg.Length);
                    if ((this.AllStrgBOOL[idx] && this.AllStrg[idx] != null) && (this.AllStrg[idx].Tov[11] > 0 && this.AllStrg[idx].TovVIRT[11] > 0))
                    {
                        this.Stats_TovConsumeHumans[11]++;
                        this.AllStrg[idx].Tov[11]--;
                        this.AllStrg[idx].TovVIRT[11]--;
                        this.AllStrg[idx].RefreshStorageVis();
                        break;
                    }
                }
            }
        }
        // Takes one of good 3 and one of good 13, possibly from different slots, and stops once
        // both are taken. LActive[0] marks good 3 as already done, so only good 13 is taken.
        if (this.ConsumptionTimerFood2 > 10f)
        {
            this.ConsumptionTimerFood2 = 0f;
            bool skipWine = false;
            bool skipFruits = false;
            if (this.LActive[0])
            {
                skipWine = true;
            }
            for (int m = 0; m < this.AllStrg.Length * 3; m++)
            {
                int idx = UnityEngine.Random.Range(0, this.AllStrg.Length);
                if (this.AllStrgBOOL[idx] && this.AllStrg[idx] != null)
                {
                    if (!skipWine && (this.AllStrg[idx].Tov[3] > 0 && this.AllStrg[idx].TovVIRT[3] > 0))
                    {
                        this.Stats_TovConsumeHumans[3]++;
                        this.AllStrg[idx].Tov[3]--;
                        this.AllStrg[idx].TovVIRT[3]--;
                        skipWine = true;
                    }
                    if (!skipFruits && (this.AllStrg[idx].Tov[13] > 0 && this.AllStrg[idx].TovVIRT[13] > 0))
                    {
                        this.Stats_TovConsumeHumans[13]++;
                        this.AllStrg[idx].Tov[13]--;
                        this.AllStrg[idx].TovVIRT[13]--;
                        skipFruits = true;
                    }
                    if (skipWine | skipFruits)
                    {
                        this.AllStrg[idx].RefreshStorageVis();
                    }
                    if (skipWine & skipFruits)
                    {
                        break;
                    }
                }
            }
        }
        // Same pairing for goods 11 and 12; with LActive[1], good 11 is marked done in advance.
        if (this.ConsumptionTimerFood2_ECO > 10f)
        {
            this.ConsumptionTimerFood2_ECO = 0f;
            bool skipFruits2 = false;
            bool skipSalad = false;
            if (this.LActive[1])
            {
                skipSalad = true;
            }
            for (int n = 0; n < this.AllStrg.Length * 3; n++)
            {
                int idx = UnityEngine.Random.Range(0, this.AllStrg.Length);
                if (this.AllStrgBOOL[idx] && this.AllStrg[idx] != null)
                {
                    if (!skipSalad && (this.AllStrg[idx].Tov[11] > 0 && this.AllStrg[idx].TovVIRT[11] > 0))
                    {
                        this.Stats_TovConsumeHumans[11]++;
                        this.AllStrg[idx].Tov[11]--;
                        this.AllStrg[idx].TovVIRT[11]--;
                        skipSalad = true;
                    }
                    if (!skipFruits2 && (this.AllStrg[idx].Tov[12] > 0 && this.AllStrg[idx].TovVIRT[12] > 0))
                    {
                        this.Stats_TovConsumeHumans[12]++;
                        this.AllStrg[idx].Tov[12]--;
                        this.AllStrg[idx].TovVIRT[12]--;
                        skipFruits2 = true;
                    }
                    if (skipSalad | skipFruits2)
                    {
                        this.AllStrg[idx].RefreshStorageVis();
                    }
                    if (skipSalad & skipFruits2)
                    {
                        break;
                    }
                }
            }
        }
        if (this.ConsumptionTimerMebel > 10f)
        {
            this.ConsumptionTimerMebel = 0f;
            for (int i = 0; i < this.AllStrg.Length * 3; i++)
            {
                int idx = UnityEngine.Random.Range(0, this.AllStrg.Length);
                if ((this.AllStrgBOOL[idx] && this.AllStrg[idx] != null) && (this.AllStrg[idx].Tov[8] > 0 && this.AllStrg[idx].TovVIRT[8] > 0))
                {
                    this.Stats_TovConsumeHumans[8]++;
                    this.AllStrg[idx].Tov[8]--;
                    this.AllStrg[idx].TovVIRT[8]--;
                    this.AllStrg[idx].RefreshStorageVis();
                    break;
                }
            }
        }
        if (this.ConsumptionTimerTechnique > 10f)
        {
            this.ConsumptionTimerTechnique = 0f;
            for (int i = 0; i < this.AllStrg.Length * 3; i++)
            {
                int idx = UnityEngine.Random.Range(0, this.AllStrg.Length);
                if ((this.AllStrgBOOL[idx] && this.AllStrg[idx] != null) && (this.AllStrg[idx].Tov[7] > 0 && this.AllStrg[idx].TovVIRT[7] > 0))
                {
                    this.Stats_TovConsumeHumans[7]++;
                    this.AllStrg[idx].Tov[7]--;
                    this.AllStrg[idx].TovVIRT[7]--;
                    this.AllStrg[idx].RefreshStorageVis();
                    break;
                }
            }
        }
        if (this.ConsumptionTimerGadget > 10f)
        {
            this.ConsumptionTimerGadget = 0f;
            for (int i = 0; i < this.AllStrg.Length * 3; i++)
            {
                int idx = UnityEngine.Random.Range(0, this.AllStrg.Length);
                if ((this.AllStrgBOOL[idx] && this.AllStrg[idx] != null) && (this.AllStrg[idx].Tov[9] > 0 && this.AllStrg[idx].TovVIRT[9] > 0))
                {
                    this.Stats_TovConsumeHumans[9]++;
                    this.AllStrg[idx].Tov[9]--;
                    this.AllStrg[idx].TovVIRT[9]--;
                    this.AllStrg[idx].RefreshStorageVis();
                    break;
                }
            }
        }
        if (this.ConsumptionTimerWine > 10f)
        {
            this.ConsumptionTimerWine = 0f;
            for (int i = 0; i < this.AllStrg.Length * 3; i++)
            {
                int idx = UnityEngine.Random.Range(0, this.AllStrg.Length);
                if ((this.AllStrgBOOL[idx] && this.AllStrg[idx] != null) && (this.AllStrg[idx].Tov[14] > 0 && this.AllStrg[idx].TovVIRT[14] > 0))
                {
                    this.Stats_TovConsumeHumans[14]++;
                    this.AllStrg[idx].Tov[14]--;
                    this.AllStrg[idx].TovVIRT[14]--;
                    this.AllStrg[idx].RefreshStorageVis();
                    break;
                }
            }
        }
        // ID 10 ignores the day-night factor.
        float sunFactor = USER_UI.DayNightSunFactor;
        if (this.ID == 10)
        {
            sunFactor = 1f;
        }
        // Total supply: wind and sun are scaled by their power plus bonuses, and the sun ring
        // keeps 40% at zero sunlight.
        this.EnergyProduce = this.EnergyProduce_Dam + this.EnergyProduce_Beacon + this.EnergyProduce_Accum + this.EnergyProduce_Capsule + this.EnergyProduce_Atom + this.EnergyProduce_Wind * (this.WindPower + TERRA.WindADD + this.AllEnergyADD) + this.EnergyProduce_Sun * (this.Sunny + TERRA.SolarADD + this.AllEnergyADD) * sunFactor + this.EnergyProduce_SunRing * (sunFactor * 0.6f + 0.4f);
        // Accumulator use grows by Accum * 0.000392 per second; 50 lasts about 51 seconds. Once it
        // passes 1, the accumulator empties. Otherwise, if supply no longer equals demand, the
        // accumulator is resized to cover exactly the current shortfall, or dropped when the other
        // sources suffice.
        if (this.EnergyProduce_Accum > 0f)
        {
            this.EnergyProduce_Accum_usage += this.EnergyProduce_Accum * 0.000392f * UnityEngine.Time.deltaTime;
            if (this.EnergyProduce_Accum_usage > 1f)
            {
                this.EnergyProduce_Accum_usage = 0f;
                this.EnergyProduce_Accum = 0f;
                this.EnergyProduce = this.EnergyProduce_Dam + this.EnergyProduce_Beacon + this.EnergyProduce_Accum + this.EnergyProduce_Capsule + this.EnergyProduce_Atom + this.EnergyProduce_Wind * (this.WindPower + TERRA.WindADD + this.AllEnergyADD) + this.EnergyProduce_Sun * (this.Sunny + TERRA.SolarADD + this.AllEnergyADD) * sunFactor + this.EnergyProduce_SunRing * (sunFactor * 0.6f + 0.4f);
            }
            else if (this.EnergyProduce != this.EnergyRequire)
            {
                this.EnergyProduce_Accum = 0f;
                this.EnergyProduce = this.EnergyProduce_Dam + this.EnergyProduce_Beacon + this.EnergyProduce_Accum + this.EnergyProduce_Capsule + this.EnergyProduce_Atom + this.EnergyProduce_Wind * (this.WindPower + TERRA.WindADD + this.AllEnergyADD) + this.EnergyProduce_Sun * (this.Sunny + TERRA.SolarADD + this.AllEnergyADD) * sunFactor + this.EnergyProduce_SunRing * (sunFactor * 0.6f + 0.4f);
                if (this.EnergyProduce >= this.EnergyRequire)
                {
                    this.EnergyProduce_Accum_usage = 0f;
                    this.EnergyProduce_Accum = 0f;
                }
                else
                {
                    this.EnergyProduce_Accum = this.EnergyRequire - this.EnergyProduce;
                }
                this.EnergyProduce = this.EnergyProduce_Dam + this.EnergyProduce_Beacon + this.EnergyProduce_Accum + this.EnergyProduce_Capsule + this.EnergyProduce_Atom + this.EnergyProduce_Wind * (this.WindPower + TERRA.WindADD + this.AllEnergyADD) + this.EnergyProduce_Sun * (this.Sunny + TERRA.SolarADD + this.AllEnergyADD) * sunFactor + this.EnergyProduce_SunRing * (sunFactor * 0.6f + 0.4f);
            }
        }
        // When short of energy with no accumulator running, one unit of good 5 is taken from the
        // first storage holding it, and the accumulator is started at the shortfall with its usage
        // reset.
        if (this.EnergyProduce < this.EnergyRequire && this.EnergyProduce_Accum == 0f)
        {
            foreach (BLD storageBld in this.AllBlds)
            {
                if (storageBld != null && storageBld.Storage && (storageBld.Tov[5] > 0 && storageBld.TovVIRT[5] > 0))
                {
                    this.EnergyProduce_Accum_usage = 0f;
                    this.EnergyProduce_Accum = this.EnergyRequire - this.EnergyProduce;
                    this.EnergyProduce = this.EnergyProduce_Dam + this.EnergyProduce_Beacon + this.EnergyProduce_Accum + this.EnergyProduce_Capsule + this.EnergyProduce_Atom + this.EnergyProduce_Wind * (this.WindPower + TERRA.WindADD + this.AllEnergyADD) + this.EnergyProduce_Sun * (this.Sunny + TERRA.SolarADD + this.AllEnergyADD) * sunFactor + this.EnergyProduce_SunRing * (sunFactor * 0.6f + 0.4f);
                    storageBld.Tov[5]--;
                    storageBld.TovVIRT[5]--;
                    this.Stats_TovConsumeHumans[5]++;
                    storageBld.RefreshStorageVis();
                    break;
                }
            }
        }
        if (this.haveNightLight)
        {
            // The factor is 0 within about 89 units of the camera and reaches 1 at about 167 units
            // (squared distance 8000 and 28000). Darkness rises as reflectionIntensity falls; ID
            // 10 uses a fixed 0.5.
            float distanceFactor = Mathf.Clamp01((base.transform.position - H_camera.CurCamera.transform.position).sqrMagnitude * 0.00005f - 0.4f);
            float darkness = Mathf.Clamp01(1f - RenderSettings.reflectionIntensity + 0.02f);
            if (this.ID == 10)
            {
                darkness = 0.5f;
            }
            if (USER_UI.singletone.IsometricON.activeSelf)
            {
                distanceFactor *= 0.3f;
            }
            float alpha = this.AlhaTownCalc * distanceFactor * darkness;
            // The light object is toggled only on a change of state, so SetActive is not called
            // every frame.
            if (alpha > 0f && !this.NightLight1.gameObject.activeSelf)
            {
                this.NightLight1.gameObject.SetActive(true);
            }
            else if (alpha <= 0f && this.NightLight1.gameObject.activeSelf)
            {
                this.NightLight1.gameObject.SetActive(false);
            }
            if (this.ID != 10)
            {
                // Both sprites share one color at 90% of the alpha; ID 10 sets only NightLight1,
                // at full alpha.
                this.NightLight2.color = (this.NightLight1.color = new Color(0.42f, 0.75f, 0.976f, alpha * 0.9f));
            }
            else
            {
                this.NightLight1.color = new Color(0.42f, 0.75f, 0.976f, alpha);
            }
        }
        if (this.ID != 10)
        {
            // Growth adds pow / 120 per second; crossing plus or minus 1 moves PopulationWISH by
            // one step within plus or minus 15. Example: a pow of 24 gives one step every 5
            // seconds.
            this.PopulationIncrease += this.PopulationIncreasePow / 120f * UnityEngine.Time.deltaTime;
            if (this.PopulationIncrease > 1f)
            {
                this.PopulationIncrease = 0f;
                if (this.PopulationWISH < 15)
                {
                    this.PopulationWISH++;
                }
            }
            if (this.PopulationIncrease < -1f)
            {
                this.PopulationIncrease = 0f;
                if (this.PopulationWISH > -15)
                {
                    this.PopulationWISH--;
                }
            }
            if (this.PopulationWISH > 15)
            {
                this.PopulationWISH = 15;
            }
            if (this.PopulationWISH < -15)
            {
                this.PopulationWISH = -15;
            }
            // A negative wish cannot exceed the current population, so it never asks to remove
            // more people than exist.
            if (this.PopulationWISH < 0 && this.PopulationCount < Mathf.Abs(this.PopulationWISH))
            {
                this.PopulationWISH = -this.PopulationCount;
            }
        }
        if (USER_UI.HourPass && USER_UI.HourOut == 0)
        {
            if (USER_UI.PointsOfAuthority == 23 && this.Prestige[10] >= 1f)
            {
                this.Stats_Reserved2[9]++;
            }
        }
        // Every third hour a person may die with chance (1 - multiplier) * 12 percent; for
        // example, a multiplier of 0.4 gives 7.2%. At least one person must remain in both counts.
        if (USER_UI.HourPass && USER_UI.HourOut % 3 == 0 && UnityEngine.Random.Range(0f, 100f) > 100f - (1f - this.HealthAffectMultiplyer) * 12f && this.PopulationCount >= 1 && this.PopulationCountVirt >= 1)
        {
            this.Stats_RESERVED1[22]++;
            this.PopulationCount--;
            this.PopulationCountVirt--;
        }
        // With LActive[7], BuildID 10 and 80 buildings are put to sleep at hour 13 and woken at 18
        // through BuildSleepToggle.
        if (this.LActive[7] && USER_UI.HourPass)
        {
            if (USER_UI.HourOut == 13)
            {
                for (int i = 0; i < this.AllBlds.Length; i++)
                {
                    if (this.AllBldsBOOL[i] && (this.AllBlds[i].BuildID == 10 || this.AllBlds[i].BuildID == 80) && !this.AllBlds[i].Sleep)
                    {
                        USER_UI.singletone.BuildSleepToggle(this.AllBlds[i]);
                    }
                }
            }
            if (USER_UI.HourOut == 18)
            {
                for (int i = 0; i < this.AllBlds.Length; i++)
                {
                    if (this.AllBldsBOOL[i] && (this.AllBlds[i].BuildID == 10 || this.AllBlds[i].BuildID == 80) && this.AllBlds[i].Sleep)
                    {
                        USER_UI.singletone.BuildSleepToggle(this.AllBlds[i]);
                    }
                }
            }
        }
        // Tax is paid once per hour from 8 through 19, twelve times a day. Positive tax is tallied
        // as income in slot 10 and negative tax as expense in slot 3.
        if (USER_UI.HourPass && USER_UI.HourOut >= 8 && USER_UI.HourOut <= 19)
        {
            this.ICmoney += this.TaxValue;
            if (this.TaxValue > 0)
            {
                this.Stats_RESERVED1[10] += this.TaxValue;
            }
            else
            {
                this.Stats_RESERVED1[3] -= this.TaxValue;
            }
            // Unemployed cost one coin per 3 people, or per 15 for ID 10, using integer division.
            int unemployedDivider = 3;
            if (this.ID == 10)
            {
                unemployedDivider = 15;
            }
            // The income and deficit indicators light only for the instance currently shown.
            if (USER_UI.singletone.CurrentTerra != null && USER_UI.singletone.CurrentTerra.ID == this.ID && this.TaxValue - this.PopulationBEZROB / unemployedDivider > 0)
            {
                USER_UI.DecreasingPaymentFade = 1.1f;
                USER_UI.singletone.TaxIsMoreZero.gameObject.SetActive(true);
                USER_UI.singletone.TaxIsMoreZero.color = new Color(0f, 0.79f, 1f, 0.44f);
            }
            if (this.PopulationBEZROB / unemployedDivider >= 0)
            {
                this.ICmoney -= this.PopulationBEZROB / unemployedDivider;
                if (USER_UI.singletone.CurrentTerra != null && USER_UI.singletone.CurrentTerra.ID == this.ID && this.TaxValue - this.PopulationBEZROB / unemployedDivider < 0)
                {
                    USER_UI.DecreasingPaymentFade = 1.2f;
                    USER_UI.singletone.TaxIsLessZero.gameObject.SetActive(true);
                    USER_UI.singletone.TaxIsLessZero.color = Color.red;
                }
                this.Stats_RESERVED1[3] += this.PopulationBEZROB / unemployedDivider;
            }
            USER_UI.TaxTimerFade = 1.1f;
            USER_UI.singletone.TaxBlinkOnClock.gameObject.SetActive(true);
            USER_UI.singletone.TaxBlinkOnClock.color = new Color(0.7f, 0.937f, 1f, 0.294f);
        }
    }

	public static TERRA LOAD_TERRA = null;

	public static float WaterADD = 0f;

	public static float EnterADD = 0f;

	public static float FishADD = 0f;

	public static float SolarADD = 0f;

	public static float WindADD = 0f;

	public static float MetalADD = 0f;

	public static float UranADD = 0f;

	/// <summary>
	/// Filled by StatsRefresh on the current instance and read by every instance.
	/// </summary>
	public static int GlobDownEnergy = 0;

	/// <summary>
	/// Starting ecology that every instance's Ecol begins from in StatsRefresh, except IDs 10 and
	/// 11.
	/// </summary>
	public static int GlobDownEcology = 100;

	/// <summary>
	/// Supply-to-demand ratio from 0 to 1, used with Connect in ID 10's Prestige[14].
	/// </summary>
	public static float EnergyAffectDown = 1f;

	public static int EnergyRequireDown = 0;

	public static int AccumStationsDOWNCount = 0;

	/// <summary>
	/// Read in StatsRefresh for food, judge and medicine bonuses and in Update for the food
	/// consumption rate.
	/// </summary>
	public static int BeitCountGlobal = 0;

	public static int CapitolCntGlobal = 0;

	public static int UniverCountGlobal = 0;

	public static int ResearchCentrCountGlobal = 0;

	public static int IngenBureauCountGlobal = 0;

	public static int ParliamentCentrCountGlobal = 0;

	public static int AirportCountGlobal = 0;

	public static int FirePostCountGlobal = 0;

	public static int BridgeTwoSideCountGlobal = 0;

	public static int AccumCountGlobal = 0;

	public static int OfficeCountGlobal = 0;

	public static int TownSquareGlobal = 0;

	public static int MedicineGlobal = 0;

	public static int JusticeGlobal = 0;

	public static int SaladGlobal = 0;

	public static int PortalCountGlobal = 0;

	public static int MateriaCountGlobal = 0;

	public static int WaterCountGlobal = 0;

	public static int PoleCountGlobal = 0;

	public static int Print3DCountGlobal = 0;

	public static int HousesPlaceGlobal = 0;

	public static int ReciverCountGlobal = 0;

	public static int OrbiteCoreGlobal = 0;

	public static int FortifGlobal = 0;

	public static int EcowallGlobal = 0;

	public static int BeaconGlobal = 0;

	public static int WaterlineGlobal = 0;

	public static int SatteliteGlobal = 0;

	public static int SolarRingGlobal = 0;

	public static int SolarScanerGlobal = 0;

	public static int DamGlobal = 0;

	public static int DomeGlobal = 0;

	public static int HeartHopeGlobal = 0;

	public static int OrbitalGrade = 0;

	public static int UniverCountBuilded = 0;

	/// <summary>
	/// Sum of ConnectionPoint values, set alongside the GlobDown values.
	/// </summary>
	public static int Connect = 0;

	[HideInInspector]
	public bool haveCamCoord;

	[HideInInspector]
	public float haveCamCoordX;

	[HideInInspector]
	public float haveCamCoordZ;

	public int LimDroneSimpl = 10;

	public int LimDroneAgrar = 8;

	public int LimDroneGruz = 5;

	public int LimZappel = 5;

	/// <summary>
	/// Reassigned on every half-second refresh in Update.
	/// </summary>
	public int LimDOSTOPRIM = 5;

	public string CustomName = "-";

	/// <summary>
	/// DRN_Req, DRN_From and DRN_Tov are parallel: entry n means requester DRN_Req[n] can receive
	/// good DRN_Tov[n] from DRN_From[n].
	/// </summary>
	public BLD[] DRN_Req;

	public BLD[] DRN_From;

	public int[] DRN_Tov;

	public float ConsRate_Food;

	public float ConsRate_Water;

	public float ConsRate_Food2;

	public float ConsRate_Food2_bad;

	public float ConsRate_Meb;

	public float ConsRate_Tec;

	public float ConsRate_Gad;

	public float ConsRate_Wine;

	public Transform WaterLevel;

	/// <summary>
	/// Frame countdown for the two-phase building rebuild run in Update.
	/// </summary>
	public int RequestBldReset;

	/// <summary>
	/// Flags indexed by number throughout this class; entries 13 and 14 are also read.
	/// </summary>
	public bool[] LActive = new bool[12];

	public int[] LSignDateY = new int[12];

	public int[] LSignDateM = new int[12];

	public int[] LSignDateD = new int[12];

	public int BridgeCoupleID;

	/// <summary>
	/// Index into AllTERRA receiving credit repayments; it must be valid while Credit is nonzero.
	/// </summary>
	public int CreditorTerra = -1;

	public ParticleSystem[] WindFX;

	/// <summary>
	/// History arrays, oldest first; the last slot is written by StatsRefresh.
	/// </summary>
	public int[] Stats_Finances = new int[30];

	public int[] Stats_Population = new int[30];

	public float[] Stats_Prestige = new float[30];

	public int ID;

	public bool AtLeastOneRefresh;

	public int Credit;

	public AudioSource MyCitySound;

	private bool haveNightLight;

	public SpriteRenderer NightLight1;

	public SpriteRenderer NightLight2;

	private float AlhaTownCalc;

	public int SocialTransport;

	public float SocialTransportAddon;

	public int DronesCnt;

	public int AgrarCnt;

	public int BigCargoCnt;

	public int ZeppelinTransport;

	public int ICmoneyStart;

	public int TaxValue;

	public int[] Portal_SellMore = new int[15];

	public int[] Portal_BuyLess = new int[15];

	public int[] Portal_OnceSell = new int[15];

	public int[] Portal_OnceBuy = new int[15];

	public int[] Bridge1_SellMore = new int[15];

	public int[] Bridge1_BuyLess = new int[15];

	public int[] Bridge1_OnceSell = new int[15];

	public int[] Bridge1_OnceBuy = new int[15];

	public int[] Bridge2_SellMore = new int[15];

	public int[] Bridge2_BuyLess = new int[15];

	public int[] Bridge2_OnceSell = new int[15];

	public int[] Bridge2_OnceBuy = new int[15];

	public int[] Space_SellMore = new int[15];

	public int[] Space_BuyLess = new int[15];

	public int[] Space_OnceSell = new int[15];

	public int[] Space_OnceBuy = new int[15];

	public int[] Ice_SellMore = new int[15];

	public int[] Ice_BuyLess = new int[15];

	public int[] Ice_OnceSell = new int[15];

	public int[] Ice_OnceBuy = new int[15];

	public int[] Stats_TovProduced = new int[30];

	public int[] Stats_TovBuys = new int[30];

	public int[] Stats_TovConsumeProd = new int[30];

	public int[] Stats_TovConsumeHumans = new int[30];

	public int[] Stats_TovSales = new int[30];

	public int[] Stats_TovOnBuilding = new int[30];

	public int[] Stats_Reserved2 = new int[30];

	public int[] Stats_Reserved3 = new int[30];

	public int[] Stats_RESERVED1 = new int[100];

	/// <summary>
	/// Tagged objects captured by ResetBldArrayPhase1 and read by ResetBldArray on this and linked
	/// instances.
	/// </summary>
	public GameObject[] GOBldOnTerra;

	/// <summary>
	/// Slots in AllBlds and AllBldsBOOL line up; a false flag means an empty slot that loops skip.
	/// </summary>
	public BLD[] AllBlds;

	public bool[] AllBldsBOOL;

	public float MedicADD;

	public float JudjeADD;

	public float LocalEnterADD;

	public float FoodADD;

	public float AllEnergyADD;

	public float AllIndustryADD;

	public int ICmoney = 7000;

	public float Water;

	public float Metal;

	public float Uran;

	public float WindPower;

	public float Fish;

	public float Ground;

	public float Sunny;

	public float StartFish;

	public float StartWater;

	public float StartWindPower;

	public float StartGround;

	public float StartSunny;

	/// <summary>
	/// Ratio table clamped to 0 to 1 after each refresh and read by StealMechanic, health and
	/// growth.
	/// </summary>
	public float[] Prestige = new float[20];

	public float EnergyProduce;

	public float EnergyProduce_Wind;

	public float EnergyProduce_Sun;

	public float EnergyProduce_SunRing;

	public float EnergyProduce_Atom;

	public float EnergyProduce_Capsule;

	public float EnergyProduce_Dam;

	public float EnergyProduce_Beacon;

	/// <summary>
	/// Energy currently supplied by the accumulator, reset to 0 when its usage passes 1.
	/// </summary>
	public float EnergyProduce_Accum;

	public float EnergyProduce_Accum_usage;

	public float HealthAffect = 1f;

	public float HealthWeatherAffect = 1f;

	public float HealthAffectMultiplyer = 1f;

	public float PopulationIncrease;

	public float PopulationIncreasePow;

	public int PopulationPlaceMax;

	public int PopulationPlaceECO;

	public int PopulationCount;

	public int PopulationCountTotalTourism;

	public int PopulationIll;

	public int PopulationTourists;

	public int PopulationTouristsVirt;

	public int GlobalTouristsPlace;

	public int GlobalVisitorsPlace;

	public int PopulationOnWeekend;

	public int FekalijCount;

	public int PopulationCountVirt;

	/// <summary>
	/// Target population change, kept between -15 and 15.
	/// </summary>
	public int PopulationWISH;

	public int PopulationWorkersREQ;

	public int PopulationWORKS;

	public int PopulationBEZROB;

	public int PopulationMIGRANT;

	public int AccumStationsCount;

	public float EnergyRequire;

	public int ReciverCountLocal;

	public int StorageCount;

	public int MetalCount;

	public int DomeCountLocal;

	public int DamCountLocal;

	public int MetalCountGrade1;

	public int MetalCountGrade2;

	public int MetalCountGrade3;

	public int MetalCountOrbital;

	public int StorageAllMaxPlace;

	public int StorageAllMaxPlaceAndFood;

	public int BankCount;

	public int AdminCount;

	public int AIdatacentrCount;

	public int DostoprimCount;

	public int WaterCount1;

	public int WaterCount2;

	public int WaterCount3;

	public int OceanCnt;

	public int PoleCountOpen;

	public int PoleCountOpenBig;

	public int PoleCountClosed;

	public int PoleCountClosedBig;

	public int PoleCountClosedVert;

	public int PoleCountClosedUnderwater;

	public int PoleCountOrbital;

	public int SaladCountOrbital;

	public int MarketCount;

	public int BusStopCnt;

	public int Print3DCount;

	public int Print3DCountOrbital;

	public int PrintSPEC_T;

	public int PrintSPEC_F;

	public int PrintSPEC_G;

	public int FishCount1;

	public int GrapesCount1;

	public int SaladCount1;

	public int FruitsCount1;

	public int WineCount1;

	public int RecycledCount;

	public int DroneStationCnt;

	public int MegafabricCount;

	public int UranCount;

	public int UranUnderWaterCount;

	public int UranCountGrade1;

	public int UranCountGrade2;

	public int UranCountGrade3;

	public int UranCountFilter;

	public int AtomkaCount;

	public int AtomkaCountOrbital;

	public int PortalCount;

	public int ShuttleCount;

	public int BridgeCountG1;

	public int BridgeCountG2;

	public float ConsumptionTimerFood;

	public float ConsumptionTimerWater;

	public float ConsumptionTimerFood2;

	public float ConsumptionTimerFood2_ECO;

	public float ConsumptionTimerFood2_BAD;

	public float ConsumptionTimerFood2_BAD_ECO;

	public float ConsumptionTimerWine;

	public float ConsumptionTimerMebel;

	public float ConsumptionTimerTechnique;

	public float ConsumptionTimerGadget;

	/// <summary>
	/// Storage list sampled at random by the consumption timers; AllStrgBOOL marks filled slots.
	/// </summary>
	public BLD[] AllStrg = new BLD[10];

	public bool[] AllStrgBOOL = new bool[10];

	public BLD[] AllShld = new BLD[30];

	public bool[] AllShldBOOL = new bool[30];

	public BLD[] AllDeflect = new BLD[30];

	public bool[] AllDeflectBOOL = new bool[30];

	/// <summary>
	/// Per-good totals from 20 entries, cleared and rebuilt on each refresh.
	/// </summary>
	public int[] TovCntAll = new int[20];

	public int[] TovCntIndelivered = new int[20];

	public int[] TovCntSuperAlllVirt = new int[20];

	public int[] TovPrice = new int[20];

	public float EcoMultiplyer = 1f;

	/// <summary>
	/// Starts above 0.5, so the first Update refreshes immediately.
	/// </summary>
	public float statsRefresh = 1f;

	public int Ecol = 100;

	public int Med = 4;

	public int Psyho;

	public int Entert;

	public int Just = 8;

	public int Safe;

	/// <summary>
	/// Starts at -5, so the first five fire-risk buildings add no safety need.
	/// </summary>
	public int SafeNeed = -5;

	public int Educ;

	public int EducADD;

	public int Psyho_needinfo;

	public int ReqSattelitePoints;

	public int Beaut;

	public float PopulationAffect = 1f;

	public float VisitorsAffect = 1f;

	public float PopulationAffectNoMedAff = 1f;

	public float EnergyAffect = 1f;

	public float FinalGeather = 1f;
}
