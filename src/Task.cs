/*
 * Holds inspector-set data for one task: texts, coin and honor rewards, required build counts,
 * gain, production and portal-sale targets, waiting days, and override and cinematic ids. Start
 * and Update are empty, so the component has no behavior of its own.
 */
using UnityEngine;
using UnityEngine.Events;

public class Task : MonoBehaviour
{
	private void Start()
	{
	}

	private void Update()
	{
	}

	public bool ADAPT_TASK_TO_MAXPOPULATION;

	public string TITLE;

	public string PROGNOSE_TEXT;

	public string TASK_TEXT;

	public string TASK_TEXT2;

	public string TASK_TEXT3;

	/// <summary>
	/// Stored apart from REVARD_COINS_Adapted; nothing in this class derives one from the other.
	/// </summary>
	public int REVARD_COINS;

	public int REVARD_COINS_Adapted;

	public bool REVARD_HONOR;

	public bool REVARD_ADAPT;

	/// <summary>
	/// Each count below starts at 0 unless it is set in the inspector.
	/// </summary>
	public int BuildStorageCnt;

	public int BuildAccumCnt;

	public int BuildMateriaCnt;

	public int BuildTownSquareCnt;

	public int BuildAnyJusticeCnt;

	public int BuildAnyMedicCnt;

	public int BuildSaladCnt;

	public int Build3DprintCnt;

	public int BuildAnyFieldCnt;

	public int BuildAirportCnt;

	public int BuildWaterCnt;

	public int BuildTradePortalCnt;

	public int BuildOfficeCnt;

	public int BuildUniverCnt;

	public int BuildFirePost;

	public int BuildBridge;

	public int BuildReciver;

	public int BuildPeopelPlace;

	public int DisableAeroport;

	public int EnableAeroport;

	public int GainPopulation;

	public int GainPopulationBoth;

	public int GainEstetic;

	public int GainAnyPrestigeLevel;

	public int GainEnergyPercent;

	public int GainGeorozvidka;

	public int ProduceWaterCnt;

	public int ProduceFoodCnt;

	public int ProduceMateriaCnt;

	public int ProduceEnginesCnt;

	public int ProduceGatgetCnt;

	public int ProduceMeblliCnt;

	public int ProduceAccumCnt;

	public int ProduceDronesCnt;

	public int ProduceAsRecycle;

	public int GainOfficeCOINS;

	public int GainTrainCOINS;

	public int GainTurismCOINS;

	public int GainPortalCOINS;

	public int SalePortalENGINE;

	public int SalePortalACCUM;

	public int SalePortalFOOD;

	public int SalePortalWATER;

	public int SalePortalURAN;

	public int SalePortalGADGET;

	public int SalePortalMATTER;

	public int SalePortalSALAD;

	public int SalePortalAPPLE;

	public int SalePortalGRAPE;

	/// <summary>
	/// No unit is applied or checked within this class.
	/// </summary>
	public int TimeToDone;

	public bool ORBITAL_ORDER;

	public bool WAIT_DAY_START;

	public int WAIT_DAYS;

	public int SPEC_OWERRIDE_DAYS;

	/// <summary>
	/// Defaults to -1, not 0 like the other ints, and so does CINEMATIC_ID.
	/// </summary>
	public int SPEC_OWERRIDE_ID = -1;

	public int CINEMATIC_ID = -1;
}
