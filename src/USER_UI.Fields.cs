/*
 * Holds the Inspector-assigned references and the runtime state of the USER_UI MonoBehaviour: UI
 * widgets (Text, Image, Slider, Toggle, Button, InputField), prefabs, cameras, lights, audio
 * sources, materials, meshes and layer masks. Public fields, and private ones marked
 * [SerializeField], are saved by Unity with the scene or prefab, so their values come from there.
 * The other private fields are not serialized and start from their initializers or C# defaults
 * every time the component is created. The static singletone field is shared by all instances and
 * is not saved. The only behaviour here is ClearMOD_Data, which walks the first 28 slots of
 * AssetBunldMOD and unloads each bundle present, together with every asset loaded from it.
 */
using UnityEngine;
using UnityEngine.UI;
using EntroPi;

public partial class USER_UI : MonoBehaviour {
	/// <summary>
	/// Prefab and object references like this one are assigned in the Inspector; any that is left
	/// unassigned stays null at runtime, and touching it then throws.
	/// </summary>
	public GameObject HighlighterPREFAB;
	public GameObject HighlighterPREFAB_DownLevel ;


	public GameObject Spec_MODULAR_REPLACE ;

	public GameObject WaterFallMegapolis;
	public GameObject NotOrb;
	public GameObject AttackArrowPref;
	/// <summary>
	/// ClearMOD_Data reads indices 0 through 27 of this array, so it needs at least 28 slots or
	/// that method throws IndexOutOfRangeException; empty slots are allowed and are skipped.
	/// </summary>
	public AssetBundle[] AssetBunldMOD;
	public Button UnivCategIngenBureau;
	public GameObject[] MODE_LOADED;
	public GameObject[] ModeBuildsList;
	public GameObject MODS_BTN;
	public GameObject MODS_MENU;

	public Toggle OwerrideLight;
	public Toggle NightLight;
	public Slider[] LightCustom;

	public GameObject[] PeopPregen;
	public GameObject[] PeopPregenSit;

	public GameObject[] PeopPregenLOD;
	public GameObject[] PeopPregenSitLOD;

	/// <summary>
	/// [SerializeField] lets Unity save this private field and show it in the Inspector while other
	/// classes still can't reach it; TouristHint and SelectCliffForGen work the same way.
	/// </summary>
	[SerializeField] private ReflectionProbe MegapRefl ;

	public GameObject[] UnderAttCliff;
	public GameObject[] BlockingRings;
	/// <summary>
	/// Public and serialized, so its starting value is whatever the scene or prefab stores; a
	/// freshly added component gets false.
	/// </summary>
	public bool BRState;
	/// <summary>
	/// Private with no [SerializeField], so Unity never saves this counter or FireworkTimer, and
	/// every instance begins at their initializers, 0 and 2, whatever the scene holds.
	/// </summary>
	int FireworksCnt = 0;
	float FireworkTimer = 2;
	public GameObject[] Fireworks;

	public Button[] LockInSimulation; //buttons
	public Button[] LockInMegapolis; //buttons

	public GameObject[] LockInMegapolisAsHide; //GameObject must be hiden
	public GameObject[] LockInMegapolisAsShow; //GameObject must be shown

	public Transform PopPos;
	public GameObject CrioBlock;
	public GameObject[] CrioCELLS;
	public GameObject PriceMessageAddon;
	public Transform GridEtalonOriginal;
	public Transform GridEtalonOriginal2;
	public LostSignal Signal;
	public SpecTaskManage SpecTaskLink;
	public GameObject LocaRegenBTN;

	public LayerMask CamDefault;
	public LayerMask CamOrbital;
	public LayerMask CamMegapol;


	public Transform[] BtnSelectShuttleTarg;
	public Transform ShuttleTargHL;
	public Material[] AdMat;


	//MODE
	public GameObject ModeWindow;
	public Toggle[] ModeParams;



	public GameObject TD_BottomBar;
	public Text TD_WaveNumOut;
	public Text TD_WaveTimer;
	public Image TD_FillTimer;


	public GameObject[] Admin_OnFlag;
	public Text[] Admin_detSocTitle;
	public Text[] Admin_detSocValue;

	public GameObject BridgePref;
	public GameObject BridgePrefLong;

	float FlashTimer = 0;
	public AudioClip[] FlashSound;

	public Material[] FieldAnim;
	public GameObject FlashHitPref;
	public Transform DofPoint;
	public Text DateOut;

	public Transform SpecOblom ;
	public Transform SpecFleet ;
	public Transform SpecSkat ;


	public GameObject HonorPoints;
	public Text HonorOut;
	public Sprite MedalIcon;
	public GameObject UnderCliffCategoryOpened;
	public GameObject DefenceOnWallLock;
	public GameObject ModularLock;
	public GameObject DroneStationLock;
	public GameObject FekalijLock;
	public GameObject PlatfLOCK;
	public GameObject SuperbankLock;
	public GameObject UranFilterLock;

	public GameObject BeaconLock;
	public GameObject BeaconLock15;

	public GameObject HonorLockSide;
	public GameObject HonorLockDown;
	public GameObject HonorLockAntene;
	public GameObject HonorLockTourism;
	public GameObject LockTourismLimit;
	public GameObject OrbitalButtonCaller;
	public GameObject MegapolisButtonCaller;
	public GameObject HonorLockOrbite;
	public GameObject HonorLockMegapolis;
	public GameObject HonorShowPlusOne;
	public GameObject LocOrderSupport;
	public GameObject LocOrderAntene;
	public GameObject LocBldAntene;
	public GameObject LockUnderGroundStorage;
	public GameObject LockDelieryHub;
	public GameObject LockUnderCliff;
	public GameObject Lock20ArchitBureau;
	public GameObject HonorLock25BureauUniver;
	public Text LockTourismLimitCnt;

	public GameObject HonorMessage ;
	public GameObject HonorMessageNext ;
	public GameObject HonorMessagePrev ;
	public Image ImageForHonMsg;
	public Text TextForHonMsg;
	public Sprite[] ImagehonorList;
	public GameObject EnterExitVehicle;

	/// <summary>
	/// Both private and unserialized, so wascursor and cursor start at 0 on each run.
	/// </summary>
	int wascursor = 0;
	int cursor = 0;
	public Texture2D[] Cursors;


	public Image TaxIsLessZero;
	public Image TaxIsMoreZero;
	public Image TaxBlinkOnClock;

	public Mesh[] UranGroup;
	public Mesh[] FoodGroup;
	public Mesh[] AccumGroup;
	public Mesh[] MetalGroup;
	public Mesh[] WaterGroup;
	public Mesh[] EngineGroup;
	public Mesh[] FishGroup;
	public Mesh[] MebliGroup;
	public Mesh[] TechGroup;
	public Mesh[] GadgetGroup;
	public Mesh[] SaladGroup;
	public Mesh[] FruitsGroup;
	public Mesh[] WineGroup;
	public Mesh[] GrapesGroup;

	public AudioSource EarthQuakeSnd;
	public AudioSource RainSnd;
	public AudioSource AmbientWind;
	public AudioSource AmbientSpace;

	public GameObject LOCK_STORAGE;
	public GameObject LOCK_BANK;
	public GameObject LOCK_ADMIN;
	public GameObject LOCK_ADMIN_ORBITE;
	public GameObject LOCK_TRADE_PORTAL;
	public GameObject LOCK_TRADE_SHUTTLE;
	public GameObject LOCK_UNIVER;
	public GameObject UNIV_NO_RESEARCH;

	public Sprite[] PrestigeGradation;
	public Text Clock;

	//Tutoring
	public GameObject FirstTimeTutorBlink;
	public GameObject TutorialWindow;
	//FOR TUTORIAL BUILD PANEL
	public GameObject BldHint;
	public Text BldHintName;

	public GameObject[] PrestigeAlerts;
	public AudioClip[] SpeechWoman;
	public int[] SpeecHwomanQueue;

	/// <summary>
	/// With no initializer, this private float starts at 0f, the C# default for a field.
	/// </summary>
	float QueuedSpeech;

	public AudioClip[] OtherSound;
	public Sprite DegradeIcon;

	public ParticleSystem[] WaetherFX;
	/// <summary>
	/// These are public and serialized, so values saved on the component in the scene or prefab
	/// replace the initializers (0, 0, 1f, 1f); the initializers only apply when the component is
	/// first added or reset.
	/// </summary>
	public int OWERRIDEID = 0;
	public int TARGET_OWERRIDE=0;

	public float OWER_FADE=1f;
	public float OWER_FADEwas=1f;
	public GameObject CinamaticUI;
	public Cinema EnablerCinemLink;

	public Sprite ResearchIcon;
	public Sprite FireIcon;

	public Transform TargetDof;

	public CloudShadows  ClShad;
	/// <summary>
	/// Both private and unserialized; CurrShadLevel and TargShadLevel begin at 0 on every run, so
	/// they match until something changes one of them.
	/// </summary>
	float CurrShadLevel =0;
	float TargShadLevel =0;

	public Material Stars;

	public SpriteRenderer[] SunFlares;
	public Color[] StartColorSun;


	public GameObject ExplosionPref1;
	public GameObject ExplosionPref2;
	public GameObject ExplosionPref3;
	public GameObject ExplosionPrefHUGE;

	public GameObject[] NewCliff;
	/// <summary>
	/// Unserialized Vector3 struct, so it starts as Vector3.zero; CliffsCount and FirstInitedCliff
	/// likewise start at 0.
	/// </summary>
	Vector3  NextConnectHere;
	int CliffsCount =0;
	[SerializeField] private Toggle[] SelectCliffForGen;
	int FirstInitedCliff = 0;



	public TERRA[] AllTERRA;

	public Light CameraLight;
	public GameObject AudioListner;
	public GameObject PrefBuyFade;
	public GameObject PrefSellFade;


	//terra list functional
	public Text TerraListFuncTitle;
	public GameObject TerraListFuncWindow;
	public Text[] TerraNamesAdminList;
	public GameObject Spec_NorteDame;
	public Button Spec_NorteDameTOGL;
	public GameObject Spec_Dome;
	public Button Spec_DomeTOGL;
	public GameObject Spec_DronesStation;
	public Button Spec_DronesStationTOGL;
	public GameObject Spec_GradeAny;
	public GameObject Spec_GradeGardenSmall;
	public GameObject Spec_GradeCottegeSmall;
	public GameObject Spec_GradeRoman;
	public GameObject Spec_GradeEurope;
	public Button[] Spec_GardenChange;
	public Button[] Spec_CottageChange;
	public Button[] Spec_RomanChange;
	public Button[] Spec_EuropChange;
	public int[] Spec_GradeID;
	public Image[] Spec_GradeBtns;


	public GameObject Spec_Ruin;
	public Text RebuildAllPrice;//rebuild all price text

	public GameObject Spec_Medicine;
	public Text Spec_MedBorn;
	public Text Spec_MedDeaths;
	public GameObject[] Spec_CriticalMed;
	public Image[] Spec_MedValues;


	public GameObject POP_HintOfMmed ;
	public Text POP_medDetail;
	public Image[] POP_MedValuesOnHint;
	public GameObject[] POP_CriticalMed;


	public Text[] SpecGradePriceAndChanges; 
	public Text[] SpecGradePriceAndChangesVAL; 
	public Text[] SpecGradePrice; 

	public GameObject Spec_Admin;
	public Image[] Spec_AdminStatFIN;
	public Image[] Spec_AdminStatPOP;
	public Image[] Spec_AdminStatPRE;
	public Button[] Spec_CreditIt;
	public Image[] Spec_AdminLimitGained;
	public float[] AdminFade;



	/// <summary>
	/// A separate array from AllTERRA with its own length and contents set in the Inspector, so
	/// neither can be assumed to mirror the other.
	/// </summary>
	public TERRA[] TerraFuncLink;
	public InputField[] TerraCustomName;
	public Text[] Spec_CreditValue;


	public Text InfoValuesOutput;

	public Text[] TerrasName;

	public FadeTextUI[] IncCredit;
	public FadeTextUI[] DecCredit;

	public FadeTextUI[] DecSteal;

	public Text[] TerrasMoney;
	public Image[] TerrasPrestige;
	public GameObject[] TerrasSelected;
	public Transform ReourceBar;
	public Text[] ReourceBarText;

	public GameObject MAIN_ADMIN;
	public GameObject[] MAIN_ADMIN_LAW_ACTIVE;
	public GameObject ADMIN_LockParlam;

	public Text Main_Storage_DaysStats;

	public GameObject MAIN_STORAGE;
	public GameObject Spec_Storage;
	public GameObject Spec_StorageII;
	public GameObject Spec_StorageIII;
	public Text[] Spec_StorageTovStats;
	public GameObject UStorage;
	public GameObject UProduce;
	public Image[] Spec_LastTransactions;
	public Image[] Spec_LastTransactionsGreen;

	public GameObject MAIN_BANK;
	public Text Main_Bank_DaysStats;
	public Text Spec_bankMidDynamic;
	public GameObject Spec_Bank;


	public Image[] Spec_RadialDec;
	public Image[] Spec_RadialInc;
	public Transform[] Spec_RadialDecLine;
	public Transform[] Spec_RadialIncLine;
	public Text Spec_TextDec;
	public Text Spec_TextInc;
	public Transform Spec_LineHlight;
	public Image Spec_RadialHlight;
	public Text Spec_RadialHlightText;

	public GameObject Spec_Bridge;
	public GameObject Spec_Bridge_LockWater;
	public GameObject Spec_Bridge_LockAccum;


	public Text WorkerMoveCnt;

	public GameObject Spec_Portal;
	public GameObject Spec_Shuttle;

	public GameObject Spec_MAXtrade;
	public Text Spec_MAXtradeText;
	public GameObject Spec_MODULAR;
	public Text[] SpecModularParam;
	public GameObject Spec_MODULAR_MAX;


	public GameObject Spec_TradeNew;
	public GameObject Spec_TradeNewLock;
	public Text[] Spec_TradeCargoPrice;
	public Text[] Spec_TradeCargoPrice2;
	public InputField[] SellMore;
	public InputField[] BuyLess;
	public InputField[] OnceSell;
	public InputField[] OnceBuy;
	public Image[] DemandHere;
	public Image[] DemandThere;

	public GameObject Spec_DownAny;
	public Image Spec_DownEnergyRequired;
	public Slider Spec_DownEnergyProduce;
	public Text Spec_DownEnergyRequiredTextVal;
	public Text Spec_DownEnergyProduce_Val;
	public Text Spec_DOWNEFFICIENCY;


	/// <summary>
	/// Same as BRState: serialized, with false as the default on a newly added component.
	/// </summary>
	public bool ClampBridgeVals;



	public Text Spec_last_trans_buy;
	public Text Spec_last_trans_sell;

	public GameObject BtnBldDestroy;
	public GameObject BtnBldSleepOrResume;
	public GameObject Prior;
	public Text PriorVal;

	public GameObject ZZZpref;


	public GameObject Spec_Airport;
	public Text[] Spec_AirportText;
	public GameObject Spec_Fabric;
	public Text[] Spec_FabricText;

	public float Hour;
	/// <summary>
	/// Serialized, so the scene or prefab value overrides this 0 initializer.
	/// </summary>
	public int lightID = 0;
	public Light SunLight;

	/// <summary>
	/// Three Material fields declared in one statement; each is assigned on its own in the
	/// Inspector.
	/// </summary>
	public Material OfficeLight, WaterMegapolis, CloudsLight;

	/// <summary>
	/// GammaFog, GammaLight and GammaShadow share the Color[] type through one declaration, but
	/// each array gets its own length in the Inspector; nothing here keeps their sizes equal, or
	/// equal to GammaReflectIntens and the two emission arrays.
	/// </summary>
	public Color[] GammaFog, GammaLight, GammaShadow;
	public float[] GammaReflectIntens;
	public Color[] GammaOfficeEmmision, GammaCloudsEmmision;

	public GameObject[] AviationPrefab;
	public GameObject AviationPrefabRandom1;

	public GameObject[] Univer_LockT3;
	public Button Univer_invest;
	public Text ResearchPercents;

	public GameObject Spec_Univer;

	public GameObject MAIN_UNIVER;
	public Text[] CategoryReserchDoneOut;
	public Transform[] CategoryGroups;
	public GameObject CategoryGroupSelect;

	public bool[] UnivDone;
	public bool[] UnivT3;


	public GameObject[] UnivIcons;
	public bool[] UniveStartEnable;
	public GameObject UnivSelected;
	public Image UniverBigIcon;
	public Text UniverDescribeCurrent;
	public Text UniverCountOutput;
	public Sprite NoResearcheImage;
	public Image ResearchPanelProc;
	public Image ResearchInCategory;
	/// <summary>
	/// Four separate Text references declared in one statement, each assigned on its own.
	/// </summary>
	public Text Add_medic,
				Add_educ,
				Add_judje,
				Add_enter;

	public GameObject Boost_researchPla ;
	public Text Boost_research1;

	public GameObject Spec_3Dprint ;
	public GameObject Spec_3DprintAddon ;

	public Text[] PrintSpec;
	public Image[] PrintSpec_FILLER;
	public Image Spec_3DprintNoPoints;
	/// <summary>
	/// Private float with no initializer, so it starts at 0f on each run.
	/// </summary>
	float NotEnoughtFadeOut;
	public Text Spec_3Dprint_unused;
	public Text SpeedUpStatus;


	public Sprite[] TovIcon;
	public Sprite[] AviationIcon;
	public Sprite ICmoneyIcon;
	public Sprite CleaningIcon;
	public Sprite PopulationIcon;
	public Sprite EnergyIcon;

	public GameObject LockDroneBig;
	public GameObject LockDroneAgrar;
	public GameObject LockDroneSOC;
	public GameObject LockDroneLIM;
	public GameObject LockDroneBIGLIM;
	public GameObject LockDroneAGRLIM;
	public GameObject LockDroneZAPPEL;

	public GameObject SpeedON;
	public GameObject LightingON;
	public GameObject TuristON;
	public GameObject IsometricON;
	public GameObject PauseON;

	public GameObject EventButton;
	public GameObject EventButtonNew;

	public Camera ISOMETRIC;
	public Camera NORMAL;
	public Camera TURIST;
	public Camera CINEMATIC;

	[SerializeField] private GameObject TouristHint;

	/// <summary>
	/// Same as BRState: serialized, false by default on a newly added component.
	/// </summary>
	public bool StartInIceCitadelDown;
	/// <summary>
	/// Static, so one value is shared by every USER_UI and Unity does not serialize it; it holds
	/// null until code assigns it, and it is not cleared when a scene reloads.
	/// </summary>
	public static USER_UI singletone;
	public GameObject BuildProperties;
	public GameObject Rot90;
	public GameObject Rot_90;
	public GameObject Rot180;
	public Text BuildDescr;
	public Text BuildDescrHINT;
	public Text BuildDescrParam;
	public Text BuildDescrParamInt;

	public Image[] Storage;
	public bool[] Storage_VIS;
	public Text[] StorageCnt;
	public GameObject ProduceFromArrow;
	public GameObject ProduceToArrow;
	public Transform GroupProduce;

	public Image[] ProduceIcon;
	public Image ProduceTimer;
	public Text[] ProduceCount;
	public Text ProduceTimerTextTimer;
	public Text ProduceTimerText;
	public Text ProduceEffectivity;
	public Text ProduceEffectivityVal;
	public GameObject[] Grid;
	public Image EnergyRequired;
	public Slider EnergyProduce_SolRing;
	public Slider EnergyProduce_Dam;
	public Slider EnergyProduce_Beacon;
	public Slider EnergyProduce_Wind;
	public Slider EnergyProduce_Sun;
	public Slider EnergyProduce_Atom;
	public Slider EnergyProduce_Capsule;
	public Slider EnergyProduce_Accum;
	public GameObject AccumConsume;
	public GameObject AccumChargePow;
	public Text AccumCntStrg;

	public Text EnergyRequiredTextVal;
	public Text EnergyProduce_WindVal;
	public Text EnergyProduce_SunVal;
	public Text EnergyProduce_SunRingVal;
	public Text EnergyProduce_BeacVal;
	public Text EnergyProduce_DamVal;
	public Text EnergyProduce_AtomVal;
	public Text EnergyProduce_CapsVal;
	public Text EnergyProduce_AccumVal;
	public Text EnergyPercentage;
	public Image EnergyAccumUsage;
	public Text EnergyAccumPower;

	public Text TaxOut;
	public GameObject TaxMoon;
	public GameObject CreditBtnGive;
	public GameObject CreditBgGive;
	public GameObject CreditBtn;
	public GameObject CreditBg;

	public Image ConsumptionTimerFood;
	public Image ConsumptionTimerWater;
	public Image ConsumptionTimerFood2;
	public Image ConsumptionTimerMebel;
	public Image ConsumptionTimerWine;
	public Image ConsumptionTimerTechnique;
	public Image ConsumptionTimerGadget;

	public Text Popul_PlaceFree;
	public Text Popul_CountTxt;
	public Text Popul_Workers;
	public Text Popul_Unemploy;
	public Text Popul_MigrantsInc;
	public Text Popul_MigrantsDec;
	public Text Popul_INCtxt;
	public Text Popul_DECtxt;
	public GameObject Popul_INC;
	public GameObject Popul_DEC;

	public GameObject Popul_URAN;
	public GameObject Popul_NOPLACE;
	public GameObject Popul_WEATHER;
	public GameObject Energy_COLD;

	public Image Popul_Required;
	public Slider Popul_MaxPlace;
	public Slider Popul_Count;
	public Slider Popul_MigrantInc;
	public Slider Popul_MigrantDec;
	public GameObject MigrantHintShower;

	public GameObject PopulIconSimple;
	public GameObject PopulMaxIconSimple;

	public GameObject PopulIconAdvanced;
	public Text Popul_CountTxtAdvanced;
	public Text Popul_CountTxtAdvancedMax;
	public Text Popul_Effectivity;

	public GameObject TransportIcon;
	public GameObject TransportIconReplace;
	public GameObject TourismIcon;
	public GameObject TourismIconReplace;
	public Image[] Prestige;
	public Image PrestigeTourismFill;
	public Text[] PrestigeAsNumeric;
	public Text[] PrestigeInHints;
	public Text SummarPrestige;
	public Image PrestigeIcon;


	public GameObject BuildList;
	public GameObject[] BuildListHIDE_ORB;
	public GameObject[] BuildListSHOW_ORB;

	public GameObject[] BuildUnderConstructPrefab;
	public GameObject[] BuildPrefabs;
	public GameObject[] OblomokPrefab;
	public GameObject FIRST_STORAGE;
	public Image Preview;
	public Text Description;
	public Text DescriptionParam;
	public Text DescriptionParamInt;
	public Text[] DescriptionPrice;
	public Sprite NoBldPrew;

	public GameObject ConfirmBtn;
	public GameObject BldPriceBlock;
	public Transform GhostOfPrebuild;
	public Transform BuildNewBtn;
	public GameObject BuildPanel;
	public float KeyReact;
	public Text BuildPanelKeyQ;
	public Text BuildPanelKeyR;


	public BLD BuildHere;
	int TimerLockPKM = 0;//ограничитель по кол-ву кадров для нажатия кнопки ПКМ
	BLD UnderC;
	/// <summary>
	/// Private and unserialized, so it starts at 0 whenever the component is created.
	/// </summary>
	int FramesOfGhost;

	public float BuildRot;
	public int BuildRotINT;

	/// <summary>
	/// Private pair, unserialized, both starting false each time the component is created.
	/// </summary>
	bool OnWallWind = false;
	bool OnWallWindWas = false;

	public Vector3 RaycastCursor; //здесь будет храниться ТОЧКА курсора
	public Vector3 RaycastCursorLight; //здесь будет храниться ТОЧКА курсора
	public Vector3 RaycastCursorDown; //здесь будет храниться ТОЧКА курсора
	public Vector3 RaycastCursorUnderWater; //здесь будет храниться ТОЧКА курсора
	public Vector3 RaycastCursorSide;
	public Vector3 RaycastCursorSideNormal;

	/// <summary>
	/// Unserialized; HeightAlignSidewall starts at 0f and HeightAligned at false.
	/// </summary>
	float HeightAlignSidewall;
	bool HeightAligned;
	public GameObject BuildIcon;
	public GameObject InfoIcon;

	/// <summary>
	/// Each LayerMask holds a bitmask of layers chosen in the Inspector and converts implicitly to
	/// int, the form the Physics raycast overloads take as their layerMask argument; a mask left at
	/// Nothing matches no layer.
	/// </summary>
	public LayerMask RaycastBLDandTERRA;
	public LayerMask RaycastBLDandTERRAandWater;
	public LayerMask RaycastTERRAandWater;
	public LayerMask RaycastBLDandTERRAandBorder;
	public LayerMask RaycastBLDandSIDEandPOMEHASIDE;
	public LayerMask RaycastWATERonly;
	public LayerMask RaycastBLDonly;
	public LayerMask RaycastTERRAonly;
	public LayerMask RaycastDOF;
	public LayerMask RaycastDOF_Megapolis;
	public LayerMask RaycastFORbuildIcon;
	public LayerMask RaycastFORbuildIconNoBLD;

	public Transform GridOfPrebuild;
	#region BuildPRefabs
	public GameObject PrebuildSize1;
	public Transform[] TraceStack;
	public GameObject PrebuildSize2;
	public GameObject PrebuildSize2bridge;
	public GameObject PrebuildSize2metro;
	public GameObject PrebuildSize3;
	public GameObject PrebuildSize4;
	public GameObject PrebuildSize6;
	public GameObject PrebuildSize13;
	public GameObject PrebuildSize18;
	public GameObject PrebuildSize10;
	public GameObject PrebuildSize11;
	public GameObject PrebuildSize12;
	public GameObject PrebuildSize100;
	public GameObject PrebuildSize80;
	public GameObject PrebuildSize90;
	public GameObject PrebuildSize3vert;
	#endregion

	public Transform SubgridRot;
	public Material CanBuildHere;
	public Material NotBuildHere;
	/// <summary>
	/// Private flag that starts false on each run.
	/// </summary>
	bool wasAnySmall = false;

	public TERRA CurrentTerra;
	public GameObject UIcamera;

	public void ClearMOD_Data()
	{
		// The bound is a fixed 28 rather than AssetBunldMOD.Length. With a 10-slot array, slots 0
		// to 9 are unloaded and index 10 then throws IndexOutOfRangeException. A null array throws
		// NullReferenceException before anything is unloaded, and slots past 27 are never visited.
		for (int a = 0; a < 28; a++) {
			// The != test uses UnityEngine.Object's overloaded equality, so empty slots and
			// bundles already destroyed are both skipped. Passing true, rather than false, also
			// destroys every asset loaded from the bundle, so scene objects still using those
			// meshes, textures or materials lose them.
			if (AssetBunldMOD [a] != null)
				AssetBunldMOD [a].Unload (true);
		}
	}
}
