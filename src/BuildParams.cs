/*
 * Holds a building type's settings as public fields with no logic of its own, so every value comes
 * from the Unity inspector or from other scripts that read or write them. The fields cover display
 * text and UI flags, production and environment flags, a footprint size, sound, light and effect
 * objects, construction prices per resource, service points and percentages, per-cycle production
 * figures, and capacities for humans, tourists, visitors and energy.
 */
using UnityEngine;

public class BuildParams : MonoBehaviour {
	
	public string BuildName;
	public string BuildDescription;
	public bool ProdAutoDeliverSTRG;
	public bool ReqAutoDeliverSTRG;
	public bool IsHotel;
	public bool IsTouristPlace;
	public bool SlowWorkInNight;
	public bool ImmuneEarthQuake;
	public bool ImmuneToMarauders;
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
	public BuildSize BldSize;
	public enum BuildSize {triangle,Sidewall, G_1x05, G_2x05, G_1x1, G_2x1, G_2x2, G_3x2, G_6x2, Gates}
	public Sprite MyBldIcon;
	public AudioSource MyWorkSound;
	public bool Agrar;
	public bool AllowSleep;
	public GameObject[] NightLight;
	public GameObject[] AlwaysLight;
	public GameObject[] FireBurning;
	public GameObject ZZZicon;
	public ParticleSystem[] WorkEmmision;
	/// <summary>
	/// Deletion and priority are allowed by default; every other bool here starts false unless set
	/// in the inspector.
	/// </summary>
	public bool AllowDelete = true;
	public bool AllowPrior = true;
	
	public int BuildPrice_ICmoney;
	public int BuildPrice_Metal;
	public int BuildPrice_Water;
	public int BuildPrice_Food;
	public int BuildPrice_Grapes;
	public int BuildPrice_Salad;
	public int BuildPrice_Fruit;
	public int BuildPrice_Battery;
	public int BuildPrice_Engine;
	
	public int MedicinePoint;
	public int JusticePoint;
	public int EntertainmentPoint;
	public int BeautyPoint;
	public int EcologyPoint;
	public int EducationPoint;
	public int SafetyPoints;
	
	public int EducationPercent;
	public int FoodPercent;
	public int JustPercent;
	public int MedPercent;
	public float SocTransp;
	public int Prod_REQ_Seconds;
	public int Prod_REQ_ICmoney;
	public int Prod_INC_ICmoney;
	/// <summary>
	/// No sizes are given here for these three goods arrays; their lengths come from the inspector
	/// or other code.
	/// </summary>
	public int[] Tov_REQ;
	public int[] Tov_PROD;
	public int[] Tov_MAX;
	
	public int Humans;
	public int TouristsPlace;
	public int VisitorsNeeded;
	public int Energy;
	
	public bool WorkAsSolarPanel;
	public bool WorkAsWindGener;
	
	public bool IsStorage;
	/// <summary>
	/// Defaults to -4, the only non-bool field in this class with a preset value.
	/// </summary>
	public float UnderGroundWhileBuild = -4; 
	public Transform ParkingPlace;
}
