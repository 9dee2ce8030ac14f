using System;
using UnityEngine;

public class BLD : MonoBehaviour
{
	private void Start()
	{
		// a building made by Instantiate joins the nearest colony
		if (this.MyTerra == null)
		{
			if (USER_UI.SIMULATION)
			{
				this.MyTerra = USER_UI.singletone.AllTERRA[12];
			}
			else
			{
				float minDist = 100000f;
				foreach (TERRA terra in USER_UI.singletone.AllTERRA)
				{
					if (USER_UI.singletone.NewCliff[terra.ID].activeSelf)
					{
						float dist = (base.transform.position - terra.transform.position).sqrMagnitude;
						if (minDist > dist)
						{
							minDist = dist;
							this.MyTerra = terra;
						}
					}
				}
			}
		}
		base.gameObject.tag = this.MyTerra.gameObject.tag;
		this.MyTerra.RequestBldReset = 3;
		USER_UI.TerraCheck = 50f;
		// an airport's zeppelin and a bus station's transport serve this colony
		TRANSP_ZEP zeppelin = base.GetComponentInChildren<TRANSP_ZEP>();
		if (zeppelin != null && zeppelin.MyTerra == null)
		{
			zeppelin.MyTerra = this.MyTerra;
			zeppelin.AtHome = true;
		}
		TRANSP_SOC transport = base.GetComponentInChildren<TRANSP_SOC>();
		if (transport != null && transport.MyTerra == null)
		{
			transport.MyTerra = this.MyTerra;
		}
		// a wind rotor turns with its colony's wind
		H_RotationWind rotor = base.GetComponentInChildren<H_RotationWind>();
		if (rotor != null)
		{
			rotor._Ter = this.MyTerra;
		}
		// a defence building's shot
		this.Gun = base.GetComponentInChildren<bullet>();
		if (this.Storage)
		{
			this.MyTerra.StorageCount++;
			Campain.BuildStorageCnt++;
		}
		if (this.BuildID == 40)
		{
			this.MyTerra.PortalCount++;
		}
		if (this.BuildID == 153)
		{
			this.MyTerra.ShuttleCount++;
		}
		this.Counted = true;
		// the orbital station's core
		if (this.BuildID == 254)
		{
			USER_UI.OrbCoreLink = this;
			USER_UI.OrbCoreLinkAsBool = true;
		}
		// a bridge end pairs with the nearest unpaired end on another colony; both take the settings (BridgeCouple 1 or 2)
		// that neither colony's other bridge uses
		if (this.BuildID == 24 && !this.HaveBridgeThereBOOL)
		{
			float near = float.MaxValue;
			BLD[] all = UnityEngine.Object.FindObjectsOfType<BLD>();
			foreach (BLD b in all)
			{
				if (b.BuildID == 24 && b.MyTerra != null && b.MyTerra != this.MyTerra && !b.HaveBridgeThereBOOL && (b.transform.position - base.transform.position).sqrMagnitude < near)
				{
					near = (b.transform.position - base.transform.position).sqrMagnitude;
					this.HaveBridgeThere = b;
				}
			}
			if (this.HaveBridgeThere != null)
			{
				this.HaveBridgeThere.HaveBridgeThere = this;
				this.HaveBridgeThereBOOL = this.HaveBridgeThere.HaveBridgeThereBOOL = true;
				// a loaded bridge keeps the settings it had
				int couple = this.BridgeCouple;
				if (couple == 0)
				{
					couple = 1;
					foreach (BLD b in all)
					{
						if (b.BuildID == 24 && b.BridgeCouple == 1 && b != this && b != this.HaveBridgeThere && (b.MyTerra == this.MyTerra || b.MyTerra == this.HaveBridgeThere.MyTerra))
						{
							couple = 2;
						}
					}
				}
				this.BridgeCouple = this.HaveBridgeThere.BridgeCouple = couple;
			}
		}
	}

	private void Update()
	{
		// the bridge train: a stop a day phase, this end by night and morning, the far end by day and evening; it waits
		// while a load is on its way to either end
		if (this.HaveBridgeThereBOOL && !this.LoadOnItsWay() && !this.HaveBridgeThere.LoadOnItsWay())
		{
			int stop = USER_UI.singletone.lightID;
			this.SetBridgeStop(stop);
			this.HaveBridgeThere.SetBridgeStop(stop);
		}
		if (this.BuildIt != -1)
		{
			this.SiteUpdate();
		}
		else
		{
			float seconds = this.Seconds;
			this.Produce();
			// it works while it has a work factor and its cycle isn't waiting for goods, room or money
			this.SwitchLightsAndWork(this.EfectSummar > 0f && (this.Prod_REQ_Seconds <= 0 || seconds < this.Prod_REQ_Seconds || this.Seconds < this.Prod_REQ_Seconds));
		}
		// while raiders fly, a finished, awake defence building fires its idle shot
		if (this.Gun != null && USER_UI.EnemySignal > 0f && !this.Gun.myself.enabled && this.BuildIt == -1 && !this.Sleep)
		{
			this.FireAtRaider();
		}
	}

	// the nearest raider (99..102) of the colony within ShotRange
	private void FireAtRaider()
	{
		BLD target = null;
		float nearest = BLD.ShotRange * BLD.ShotRange;
		foreach (BLD b in this.MyTerra.AllBlds)
		{
			if (b != null && b.BuildID >= 99 && b.BuildID <= 102 && b.HP > 0)
			{
				float dist = (b.transform.position - base.transform.position).sqrMagnitude;
				if (dist < nearest)
				{
					nearest = dist;
					target = b;
				}
			}
		}
		if (target != null)
		{
			this.Gun.ShootMe(this, target, this.Gun.transform.position);
		}
	}

	// a defence building's reach
	private const float ShotRange = 140f;

	private bullet Gun;

	public void BuildDestroy(bool a, bool b = false, bool c = false, bool d = false)
	{
		this.Leave();
		UnityEngine.Object.Destroy(base.gameObject);
	}

	// a building destroyed without BuildDestroy leaves its colony too
	private void OnDestroy()
	{
		if (this.MyTerra != null && base.gameObject.tag == this.MyTerra.gameObject.tag)
		{
			this.Leave();
		}
	}

	// the building leaves its colony's counts and building list (an untagged or uncounted one is in neither)
	private void Leave()
	{
		if (this.Counted && base.gameObject.tag == this.MyTerra.gameObject.tag)
		{
			if (this.Storage)
			{
				this.MyTerra.StorageCount--;
			}
			if (this.BuildID == 40)
			{
				this.MyTerra.PortalCount--;
			}
			if (this.BuildID == 153)
			{
				this.MyTerra.ShuttleCount--;
			}
		}
		// the orbit loses its core; the bridge's other end stops trading
		if (USER_UI.OrbCoreLink == this)
		{
			USER_UI.OrbCoreLink = null;
			USER_UI.OrbCoreLinkAsBool = false;
		}
		if (this.HaveBridgeThereBOOL)
		{
			this.HaveBridgeThere.HaveBridgeThereBOOL = this.HaveBridgeThere.Side_A_wait = this.HaveBridgeThere.Side_B_wait = false;
		}
		base.gameObject.tag = "Untagged";
		USER_UI.TerraCheck = 50f;
		// a rebuild not yet past its first phase already misses it
		if (this.MyTerra.RequestBldReset < 2)
		{
			this.MyTerra.RequestBldReset = 3;
		}
	}

	// Start has counted the building in its colony
	private bool Counted;

	// a construction site: with all its goods in and the price paid, the building takes its place and priority
	private void SiteUpdate()
	{
		for (int t = 0; t < this.Tov_REQ.Length; t++)
		{
			if (this.Tov[t] < this.Tov_REQ[t])
			{
				return;
			}
		}
		if (this.MyTerra.ICmoney < this.Prod_REQ_ICmoney)
		{
			return;
		}
		this.MyTerra.ICmoney -= this.Prod_REQ_ICmoney;
		this.MyTerra.Stats_RESERVED1[0] += this.Prod_REQ_ICmoney;
		BLD building = UnityEngine.Object.Instantiate<GameObject>(USER_UI.singletone.BuildPrefabs[this.BuildIt], base.transform.position, base.transform.rotation).GetComponent<BLD>();
		building.Prior = this.Prior;
		this.BuildDestroy(false);
	}

	// 1 times each colony factor a Prod_Affect flag names; 0 while it sleeps
	private float WorkFactor()
	{
		if (this.Sleep)
		{
			return 0f;
		}
		TERRA t = this.MyTerra;
		float f = 1f;
		if (this.Prod_AffectEnergy) f *= t.EnergyAffect;
		if (this.Prod_AffectPopultion) f *= t.PopulationAffect;
		if (this.Prod_AffectTourists) f *= t.GlobalTouristsPlace > 0 ? Mathf.Clamp01((float)t.PopulationTourists / t.GlobalTouristsPlace) : 0f;
		if (this.Prod_AffectVisitors) f *= t.VisitorsAffect;
		// energy beyond the need speeds it up
		if (this.Prod_AffectOverEnergy) f *= (t.EnergyProduce + 1f) / (t.EnergyRequire + 1f);
		if (this.Prod_AffectEnergyGround) f *= TERRA.EnergyAffectDown;
		if (this.Prod_AffectWind) f *= t.WindPower + TERRA.WindADD;
		if (this.Prod_AffectWater) f *= t.Water;
		// the sun as the solar panels take it: by day, always on the orbit
		if (this.Prod_AffectSun) f *= (t.Sunny + TERRA.SolarADD) * (t.ID == 10 ? 1f : USER_UI.DayNightSunFactor);
		if (this.Prod_AffectGround) f *= t.Ground;
		if (this.Prod_AffectUran) f *= t.Uran + TERRA.UranADD;
		if (this.Prod_AffectMatter) f *= t.Metal + TERRA.MetalADD;
		return Mathf.Max(0f, f);
	}

	// the production cycle: at Prod_REQ_Seconds of work, inputs and cost in, goods and income out; it waits until it can
	private void Produce()
	{
		this.EfectSummar = this.WorkFactor();
		if (this.Prod_REQ_Seconds <= 0)
		{
			return;
		}
		if (this.Seconds < this.Prod_REQ_Seconds)
		{
			this.Seconds += Time.deltaTime * this.EfectSummar;
			return;
		}
		for (int t = 0; t < this.Tov.Length; t++)
		{
			if ((this.Tov_REQ[t] > 0 && this.Tov[t] < this.Tov_REQ[t]) || (this.Tov_PROD[t] > 0 && this.Tov[t] + this.Tov_PROD[t] > this.TovMax[t]))
			{
				return;
			}
		}
		if (this.MyTerra.ICmoney < this.Prod_REQ_ICmoney)
		{
			return;
		}
		for (int t = 0; t < this.Tov.Length; t++)
		{
			if (this.Tov_REQ[t] > 0)
			{
				this.Tov[t] -= this.Tov_REQ[t];
				this.TovVIRT[t] -= this.Tov_REQ[t];
				this.MyTerra.Stats_TovConsumeProd[t] += this.Tov_REQ[t];
			}
			if (this.Tov_PROD[t] > 0)
			{
				this.Tov[t] += this.Tov_PROD[t];
				this.TovVIRT[t] += this.Tov_PROD[t];
				this.MyTerra.Stats_TovProduced[t] += this.Tov_PROD[t];
			}
		}
		this.MyTerra.ICmoney += this.Prod_INC_ICmoney - this.Prod_REQ_ICmoney;
		this.Seconds = 0f;
	}

	// night lights while the sun is down; effects, animation and sound while it works
	private void SwitchLightsAndWork(bool works)
	{
		bool night = USER_UI.DayNightSunFactor <= 0f;
		for (int i = 0; i < this.NightLight.Length; i++)
		{
			if (this.NightLight[i].activeSelf != night)
			{
				this.NightLight[i].SetActive(night);
			}
		}
		for (int i = 0; i < this.WorkEmmision.Length; i++)
		{
			this.WorkEmmision[i].enableEmission = works;
		}
		if (this.Prod_REQ_Animation != null && this.Prod_REQ_Animation.isPlaying != works)
		{
			if (works)
			{
				this.Prod_REQ_Animation.Play();
			}
			else
			{
				this.Prod_REQ_Animation.Stop();
			}
		}
		if (this.MyWorkSound != null && this.MyWorkSound.isPlaying != works)
		{
			if (works)
			{
				this.MyWorkSound.Play();
			}
			else
			{
				this.MyWorkSound.Stop();
			}
		}
	}

	public void RefreshStorageVis()
	{
		// one model a unit: V_DET_1..9 for goods 20..28, V_ACCUM for good 29
		GameObject[][] models = new GameObject[][] { this.V_DET_1, this.V_DET_2, this.V_DET_3, this.V_DET_4, this.V_DET_5, this.V_DET_6, this.V_DET_7, this.V_DET_8, this.V_DET_9, this.V_ACCUM };
		for (int t = 0; t < models.Length; t++)
		{
			for (int i = 0; i < models[t].Length; i++)
			{
				models[t][i].SetActive(i < this.Tov[20 + t]);
			}
		}
	}

	// a reserved load (TovVIRT differs from Tov) is still on its way
	private bool LoadOnItsWay()
	{
		for (int i = 0; i < this.Tov.Length; i++)
		{
			if (this.TovVIRT[i] != this.Tov[i])
			{
				return true;
			}
		}
		return false;
	}

	private void SetBridgeStop(int stop)
	{
		this.Side_A_wait = stop < 2;
		this.Side_B_wait = stop >= 2;
		this.RozgruzFirst = stop % 2 == 0;
	}

	// no per-building trade stats
	public void IncTradeStats_BUY(int price)
	{
	}

	public void IncTradeStats_SELL(int price)
	{
	}

	public void FillTradeStats_BUY(int value)
	{
	}

	public void FillTradeStats_SELL(int value)
	{
	}

	public bool ProdAutoDeliverSTRG;

	public bool ReqAutoDeliverSTRG;

	public bool IsHotel;

	public bool IsDostoprim;

	public bool NotWorkInNight;

	public bool ImmuneEarthQuake;

	public bool UI_showStorage;

	public bool UI_showProduction;

	public bool UI_HaveArrowFrom;

	public bool UI_HaveArrowTo;

	public bool Prod_AffectEnergy;

	public bool Prod_AffectPopultion;

	public bool Prod_AffectTourists;

	public bool Prod_AffectVisitors;

	public bool Prod_AffectOverEnergy;

	public bool Prod_AffectEnergyGround;

	public bool Prod_AffectWind;

	public bool Prod_AffectWater;

	public bool Prod_AffectSun;

	public bool Prod_AffectGround;

	public bool Prod_AffectUran;

	public bool Prod_AffectMatter;

	public int BldSizeID;

	public bool ImSideBuilding;

	public bool CanRot90;

	public bool CanRot180;

	public GameObject Grid;

	public Sprite MyBldIcon;

	public bool Agrar;

	public bool AgrarTrue;

	public bool AllowSleep;

	public GameObject[] NightLight;

	public GameObject[] AlwaysLight;

	public GameObject[] FireBurning;

	public GameObject MyZZZAsAllowSleep;

	public ParticleSystem[] WorkEmmision;

	public AudioSource MyWorkSound;

	public bool AllowDelete = true;

	public bool AllowPrior = true;

	public int BuildPrice_ICmoney;

	public int BuildPrice_Metal;

	public int BuildPrice_Water;

	public int BuildPrice_Zerno;

	public int BuildPrice_ZernoGrapes;

	public int BuildPrice_ZernoSalad;

	public int BuildPrice_ZernoFruit;

	public int BuildPrice_Accum;

	public int BuildPrice_Engine;

	public int MedicinePoint;

	public int JusticePoint;

	public int EntertainmentPoint;

	public int BeautyPoint;

	public int EcologyPoint;

	public int EducationPoint;

	public int SafetyPoints;

	public int PsyhoPoint;

	public int EducationPercent;

	public int FoodPercentGLO;

	public int JustPercentGLO;

	public int MedPercentGLO;

	public float SocTransp;

	public int Prod_REQ_Seconds;

	public int Prod_REQ_ICmoney;

	public int Prod_INC_ICmoney;

	public int[] Tov_REQ = new int[30];

	public bool[] Tov_REQVIRT = new bool[30];

	public int[] Tov_PROD = new int[30];

	public int[] TovMax = new int[30];

	public int[] Tov = new int[30];

	public int[] TovVIRT = new int[30];

	public int Humans;

	public int TouristsPlace;

	public int VisitorsNeeded;

	public int Energy;

	public bool WorkAsSolarPanel;

	public bool WorkAsWindGener;

	public bool Storage;

	public float UnderGroundWhileBuild = -4f;

	public Transform ParkingPlace;

	public int BuildID;

	public int BuildIt = -1;

	public int BuildWas = -1;

	public TERRA MyTerra;

	public int Prior;

	public bool Sleep;

	public float Seconds;

	public int HP = 100;

	public bool isRuin;

	public bool ImUndeConstruct;

	public bool ImDownBuilding;

	public bool TakePartInDelivery;

	public bool BargeCanInteract;

	public bool RozgruzFirst;

	public bool Side_A_wait;

	public bool Side_B_wait;

	public int BridgeCouple;

	public BLD HaveBridgeThere;

	public bool HaveBridgeThereBOOL;

	public int GlobDownEnergy;

	public int GlobDownEcology;

	public int ConnectionPoint;

	public int Cliff_mod_Fish;

	public int satReq;

	public float EfectSummar;

	public GameObject HLholder;

	public GameObject[] V_DET_1;

	public GameObject[] V_DET_2;

	public GameObject[] V_DET_3;

	public GameObject[] V_DET_4;

	public GameObject[] V_DET_5;

	public GameObject[] V_DET_6;

	public GameObject[] V_DET_7;

	public GameObject[] V_DET_8;

	public GameObject[] V_DET_9;

	public GameObject[] V_ACCUM;

	public Animation Prod_REQ_Animation;

	public Animation AnimationDecor;

	public Animation AnimationDecor2;

	public Collider[] SpecialColliders;

	public GameObject[] FireDrones;

	public GameObject MyElevator;
}
