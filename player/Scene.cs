/*
 * Builds the whole playable scene in code, between EngineLoop.BeginScene and EngineLoop.EndScene.
 * It makes GameObjects through the small helpers at the bottom (Obj, Add, Many, Objs and the
 * others), attaches the game's components, fills their inspector fields and hooks UI events to
 * lambdas. The order follows the data. The menu object H, the canvas and the cameras come first,
 * then the colonies and the building prefabs, then USER_UI, which is handed references to all of
 * them, and last the campaign, the cinematics and the key handling. Wire fills, by reflection,
 * every serialised field still null with a placeholder, so the fields set before a Wire call are
 * kept. Code after a Wire call may then use the objects Wire created.
 */
using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

// The game's main scene as the Unity player loads it: objects, components, inspector values, button wiring.
public static class Scene
{
	/// <summary>
	/// Every helper makes new objects and nothing looks up existing ones, so a second call would
	/// build a second full copy of the scene. Locals such as h, ui, slots and laws are captured by
	/// the button lambdas and stay alive with those listeners.
	/// </summary>
	public static void Build()
	{
		EngineLoop.BeginScene();

		// H: menu, settings, dialogs
		GameObject hObj = Obj("H", null);
		// H sits on a root object that also parents NotifyPrefab and later gets H_light; the menu
		// itself hangs under the canvas.
		H h = hObj.AddComponent<H>();
		// The Canvas and RectTransform components are only added to this object further down,
		// after H_UI_resizer, so the menu children are parented to a plain transform first.
		Transform canvas = Obj("Canvas", null).transform;
		h.Menu = Obj("Menu", canvas);
		h.Menu_Play = Obj("Menu_Play", h.Menu.transform);
		// Resume starts hidden, and its button only hides the menu; Menu_Play gets its button once
		// the slots window exists.
		h.Menu_Resume = Obj("Menu_Resume", h.Menu.transform, false);
		h.Menu_Resume.AddComponent<Button>().onClick.AddListener(() => h.Menu.SetActive(false));
		// Add returns the Button; the next line fetches that same component back through
		// GetComponent to attach AppExit.
		h.Menu_ExitGame = Add<Button>("Menu_ExitGame", h.Menu.transform).gameObject;
		h.Menu_ExitGame.GetComponent<Button>().onClick.AddListener(h.AppExit);
		h.Menu_ExitToMenu = Obj("Menu_ExitToMenu", h.Menu.transform, false);
		h.Menu_BG_3D = Obj("Menu_BG_3D", null);
		h.PeopVirtualPoint = Obj("PeopVirtualPoint", null);
		// A slider's default range is 0 to 1, so these three starting values (0, 0.5, 0.05) lie
		// inside it and are not clamped.
		h.Settings_AddDepth = Slide("Settings_AddDepth", h.Menu.transform, 0f);
		h.Settings_CamSens = Slide("Settings_CamSens", h.Menu.transform, 0.5f);
		h.Settings_EyeDst = Slide("Settings_EyeDst", h.Menu.transform, 0.05f);
		// the UI size: 0 to 500 (the UI twice as big)
		h.Settings_UIsize = Slide("Settings_UIsize", h.Menu.transform, 1f);
		// The value 1 was set while the maximum was still 1, and raising the maximum to 500 keeps
		// it; wholeNumbers then snaps the slider to integers, and 1 is already whole.
		h.Settings_UIsize.maxValue = 500f;
		h.Settings_UIsize.wholeNumbers = true;
		// The starting toggle states: cutscenes, edge move, the X, Y and zoom inversions, cursor
		// lock, pause on task and TV 3D start off; detail render, grid in settings and narration
		// start on.
		h.Settings_Cutscenes = Tog("Settings_Cutscenes", h.Menu.transform, false);
		h.Settings_DetailRender = Tog("Settings_DetailRender", h.Menu.transform, true);
		h.Settings_EdgeMove = Tog("Settings_EdgeMove", h.Menu.transform, false);
		h.Settings_GridInSett = Tog("Settings_GridInSett", h.Menu.transform, true);
		h.Settings_InvX = Tog("Settings_InvX", h.Menu.transform, false);
		h.Settings_InvY = Tog("Settings_InvY", h.Menu.transform, false);
		h.Settings_InvZoom = Tog("Settings_InvZoom", h.Menu.transform, false);
		h.Settings_LockCursorInWindow = Tog("Settings_LockCursorInWindow", h.Menu.transform, false);
		h.Settings_Narrat = Tog("Settings_Narrat", h.Menu.transform, true);
		h.Settings_PauseOnTask = Tog("Settings_PauseOnTask", h.Menu.transform, false);
		h.Settings_TV3D = Tog("Settings_TV3D", h.Menu.transform, false);
		// Many names the ten buttons Achieve_Btn0 to Achieve_Btn9; each gets a hidden hint child
		// near the end of Build.
		h.Achieve_Btn = Many<Button>("Achieve_Btn", 10, h.Menu.transform);
		foreach (Button b in h.Achieve_Btn) b.interactable = false;
		// The notification template starts inactive under the H object, with an Icon image and a
		// Msg text as children.
		h.NotifyPrefab = Obj("NotifyPrefab", hObj.transform, false);
		Add<Image>("Icon", h.NotifyPrefab.transform);
		Add<Text>("Msg", h.NotifyPrefab.transform);
		// Alpha 0 makes the black screen fully transparent until something raises it.
		h.BlackScreenImg = Add<Image>("BlackScreen", canvas, false);
		h.BlackScreenImg.color = new Color(0f, 0f, 0f, 0f);

		// UI canvas and cameras
		H_UI_resizer resizer = canvas.gameObject.AddComponent<H_UI_resizer>();
		// The Canvas is added after the resizer component on the same object, and the
		// RectTransform is added here so that Cursor3D can read it later as MainCanvas.
		canvas.gameObject.AddComponent<Canvas>();
		canvas.gameObject.AddComponent<RectTransform>();
		// The flat UI camera is active and the 3D UI camera starts inactive.
		resizer.CameraUI = Add<Camera>("CameraUI", null);
		resizer.CameraUI_3D = Add<Camera>("CameraUI_3D", null, false);
		// the menu's camera: no pan, turn or zoom
		Cam("H_Camera_Menu", new Vector3(0f, 120f, -250f), true).LockCameraControl = true;
		// the game cameras look down 40 and 50 degrees
		H_camera normal = Cam("H_Camera_Main", new Vector3(0f, 120f, -250f), false, 40f);
		// The isometric camera stands higher and further back (y 300, z -300) than the main one
		// and looks down 10 degrees more steeply.
		H_camera isometric = Cam("H_Camera_Isometric", new Vector3(0f, 300f, -300f), false, 50f);
		// the tourist's eyes 1 m over the colonies' ground
		H_camera turist = Cam("H_Camera_Turist", new Vector3(0f, 0.5f, -50f), false);
		// The cinematic camera looks straight ahead and stays out of the control loop below; its
		// Cinema component is added further down and starts disabled.
		H_camera cinematic = Cam("H_Camera_Cinematic", new Vector3(0f, 100f, -200f), false);
		// The slider's value is ignored; any change just makes the resizer run its update at once.
		h.Settings_UIsize.onValueChanged.AddListener(v => resizer.CallFixedUpdate());
		// Only the main, isometric and tourist cameras get player controls; the menu camera is
		// locked and the cinematic one is driven by Cinema.
		foreach (H_camera c in new H_camera[] { normal, isometric, turist })
		{
			// A chained assignment: all five flags become true.
			c.Pan_By_LMB_or_Finger = c.Pan_By_Keyboard = c.Rot_By_RMB_or_TwoFingers = c.Zoom_By_Keyboard = c.Pan_Limit = true;
			// X and Z share one range of -500 to 500, a square of 1000 by 1000 that is wider than
			// the 170 m ground of any one colony.
			c.Pan_Limit_X_min_max = c.Pan_Limit_Z_min_max = new Vector2(-500f, 500f);
			c.Pan_Limit_Y_min_max = new Vector2(0f, 300f);
			// The start zoom of 150 lies inside the 20 to 400 range set next.
			c.Zoom = 150f;
			c.Zoom_min = 20f;
			c.Zoom_max = 400f;
			c.Rot_By_Keyboard = true;
			c.ZoomIn_key = KeyCode.KeypadPlus;
			c.ZoomOut_key = KeyCode.KeypadMinus;
			// the pointer's events go to the buildings' grids (layer 9)
			c.gameObject.AddComponent<PhysicsRaycaster>().eventMask = 1 << 9;
		}
		// The EventSystem is what feeds pointer events from the cameras' PhysicsRaycasters and
		// from the canvas to the grids and the buttons.
		Obj("EventSystem", null).AddComponent<EventSystem>();
		// This runs after the loop on purpose: it overwrites the tourist camera's zoom of 150 and
		// its range of 20 to 400 with 0, so that camera never zooms.
		turist.Zoom = turist.Zoom_min = turist.Zoom_max = 0f;
		// Only the tourist camera turns the pan alignment off.
		turist.Pan_As_Align_Active = false;

		// sound, platform, localization
		H_Sound_Music music = Obj("H_Sound_Music", null).AddComponent<H_Sound_Music>();
		// The music source lives on the same object as H_Sound_Music.
		music.Music = music.gameObject.AddComponent<AudioSource>();
		// Twenty silent clips named Track0 to Track19, each three seconds long.
		music.Tracks = Clips("Track", 20);
		Obj("Img2Sprite", null).AddComponent<Img2Sprite>();
		Obj("SteamTest", null).AddComponent<SteamTest>();
		H_Localization loca = Obj("H_Localization", null).AddComponent<H_Localization>();
		// A single localization file name.
		loca.LocalizationFilenames = new string[] { "Loca" };
		// The language dropdown lives in the menu, so it can be changed from there.
		loca.LangList = Add<Dropdown>("LangList", h.Menu.transform);
		// The order of the list fixes each language's dropdown index: ENG is 0, UKR is 1, and so
		// on up to POR at 15.
		foreach (string lang in new string[] { "ENG", "UKR", "RUS", "CHI", "GER", "FRA", "ITA", "JAP", "CZE", "TRA", "POL", "KOR", "SPA", "SPA2", "TUR", "POR" })
		{
			loca.LangList.options.Add(new Dropdown.OptionData(lang));
		}
		// The chosen index is dropped, and SetLangDropDown is called with no arguments.
		loca.LangList.onValueChanged.AddListener(i => loca.SetLangDropDown());

		// save slots: a slot's button starts or loads its game, its mark deletes the save
		ShowSaveGames slots = Obj("SlotsWindow", h.Menu.transform, false).AddComponent<ShowSaveGames>();
		// The window refers to its own object, which was created inactive, so the slots only
		// appear after Play is pressed.
		slots.SlotsWindow = slots.gameObject;
		// Play only opens the slot window; a game starts when a slot is clicked.
		h.Menu_Play.AddComponent<Button>().onClick.AddListener(() => slots.SlotsWindow.SetActive(true));
		// One blank sprite is shared as the icon of every empty slot.
		slots.SaveIconEmpty = Blank();
		// The four arrays are indexed by the slot number 0 to 8, and the loop fills each of them.
		slots.SaveIcons = new Image[9];
		slots.SaveDeleteBtns = new GameObject[9];
		slots.SaveBtnWhole = new GameObject[9];
		slots.SaveTime = new Text[9];
		for (int i = 0; i < 9; i++)
		{
			// A copy made for each pass. Capturing i itself would give every lambda the loop's
			// final value, 9, so each button would act on slot 9.
			int slot = i;
			Button choose = Add<Button>("Slot" + i, slots.transform);
			choose.onClick.AddListener(() => slots.CLickOnSlot(slot));
			// The slot's Save child starts hidden and holds its icon and save time.
			slots.SaveBtnWhole[i] = Obj("Save", choose.transform, false);
			slots.SaveIcons[i] = Add<Image>("SaveIcon", slots.SaveBtnWhole[i].transform);
			slots.SaveTime[i] = Add<Text>("SaveTime", slots.SaveBtnWhole[i].transform);
			// The delete marks sit beside the slot buttons under the window, not inside them, and
			// start hidden.
			slots.SaveDeleteBtns[i] = Obj("SaveDelete" + i, slots.transform, false);
			slots.SaveDeleteBtns[i].AddComponent<Button>().onClick.AddListener(() => slots.ClickDelete(slot));
		}

		// colonies
		TERRA[] terra = new TERRA[13];
		// The cliff array runs parallel to terra, indexed by colony ID, but entry 9 is replaced by
		// cliff 8 after the loop.
		GameObject[] cliff = new GameObject[13];
		for (int i = 0; i < 13; i++)
		{
			cliff[i] = Obj("Terra" + i, null);
			// Each colony object is tagged with its own name; the starting buildings copy this
			// tag, and Unity only accepts tags that are defined in the project.
			cliff[i].tag = "Terra" + i;
			// Colony 10 stands at x -1000 and colony 11 at x 1000. The others sit in a row at x =
			// i*200 - 900 and z 400: colony 0 at -900, colony 4 at -100 and colony 12 at 1500.
			// Colony 9 is moved again below.
			cliff[i].transform.position = i == 10 ? new Vector3(-1000f, 0f, 0f) : i == 11 ? new Vector3(1000f, 0f, 0f) : new Vector3(i * 200f - 900f, -0.5f, 400f);
			cliff[i].AddComponent<MeshRenderer>();
			// the colony's ground: layer 8, the megapolis's 20
			BoxCollider ground = cliff[i].AddComponent<BoxCollider>();
			// The ground box is 170 by 170 and 1 tall, and its centre at -0.5 puts its top at the
			// colony's local y 0.
			ground.size = new Vector3(170f, 1f, 170f);
			ground.center = new Vector3(0f, -0.5f, 0f);
			// Colony 11 gets layer 20, the one RaycastDOF_Megapolis selects; every other colony
			// gets layer 8, which RaycastDOF and RaycastTERRAonly include.
			cliff[i].layer = i == 11 ? 20 : 8;
			Add<AudioSource>("CitySound", cliff[i].transform);
			// The TERRA's ID matches its index in terra and in cliff.
			terra[i] = cliff[i].AddComponent<TERRA>();
			terra[i].ID = i;
			// Fifteen entries, the same count as the law buttons built for Rex further down.
			terra[i].LActive = new bool[15];
			terra[i].LSignDateY = new int[15];
			terra[i].LSignDateM = new int[15];
			terra[i].LSignDateD = new int[15];
			// Forty storage slots, with a flag array of the same length.
			terra[i].AllStrg = new BLD[40];
			terra[i].AllStrgBOOL = new bool[40];
			// trade settings start "off"
			foreach (int[] off in new int[][] { terra[i].Portal_SellMore, terra[i].Bridge1_SellMore, terra[i].Bridge2_SellMore, terra[i].Space_SellMore })
				for (int t = 0; t < 15; t++) off[t] = 77777;
			// Food and water share 0.01, twice the 0.005 of the second foods and more than three
			// times the 0.003 used for furniture, tech, gadgets and wine.
			terra[i].ConsRate_Food = terra[i].ConsRate_Water = 0.01f;
			// the other goods people use, less often than food
			terra[i].ConsRate_Food2 = terra[i].ConsRate_Food2_bad = 0.005f;
			terra[i].ConsRate_Meb = terra[i].ConsRate_Tec = terra[i].ConsRate_Gad = terra[i].ConsRate_Wine = 0.003f;
			// Wire comes after the explicit values, so it only adds placeholders for fields still
			// null and keeps the arrays set above.
			Wire(terra[i], cliff[i].transform);
			// Colonies 0 to 9 each get four SubBridge children; Objs makes them inactive.
			if (i <= 9)
			{
				subbridgeConnector sub = cliff[i].AddComponent<subbridgeConnector>();
				// Set goes through reflection, so it also reaches non-public fields, and it fails
				// if the field name does not exist on the type.
				Set(sub, "Bridges", Objs("SubBridge", 4, cliff[i].transform));
				Set(sub, "TerrLinkk", terra[i]);
			}
			// The W and S points sit at x -85 and +85, and A and D at z -85 and +85: the midpoints
			// of the four edges of the 170 m ground.
			if (i <= 7)
			{
				ConnectZoneList zones = cliff[i].AddComponent<ConnectZoneList>();
				zones.Wlist = new Transform[] { Obj("W", cliff[i].transform, true, new Vector3(-85f, 0f, 0f)).transform };
				zones.Alist = new Transform[] { Obj("A", cliff[i].transform, true, new Vector3(0f, 0f, -85f)).transform };
				zones.Slist = new Transform[] { Obj("S", cliff[i].transform, true, new Vector3(85f, 0f, 0f)).transform };
				zones.Dlist = new Transform[] { Obj("D", cliff[i].transform, true, new Vector3(0f, 0f, 85f)).transform };
			}
		}

		// cliff 8 is a double cliff: colony 9 is its second half
		ConnectZoneList zones8 = cliff[8].AddComponent<ConnectZoneList>();
		// Cliff 8 keeps its W, A and D points at the usual edges.
		zones8.Wlist = new Transform[] { Obj("W", cliff[8].transform, true, new Vector3(-85f, 0f, 0f)).transform };
		zones8.Alist = new Transform[] { Obj("A", cliff[8].transform, true, new Vector3(0f, 0f, -85f)).transform };
		// S lies at 255, that is 170 + 85, the far edge of colony 9's half, because colony 9 sits
		// 170 to the side.
		zones8.Slist = new Transform[] { Obj("S", cliff[8].transform, true, new Vector3(255f, 0f, 0f)).transform };
		zones8.Dlist = new Transform[] { Obj("D", cliff[8].transform, true, new Vector3(0f, 0f, 85f)).transform };
		// SetParent keeps the world position, so the next line is needed to place colony 9 exactly
		// 170 beside colony 8.
		cliff[9].transform.SetParent(cliff[8].transform);
		cliff[9].transform.localPosition = new Vector3(170f, 0f, 0f);
		// From here cliff[8] and cliff[9] are the same object, and NewCliff receives the array in
		// that state. terra[9] still points to the TERRA on the original Terra9 object, now a
		// child of Terra8.
		cliff[9] = cliff[8];

		// building prefabs (under an inactive holder)
		Transform prefabs = Obj("Prefabs", null, false).transform;
		// There are 262 prefabs, indexed by BuildID. Under the inactive Prefabs holder their
		// scripts do not run, but each prefab is itself active, so clones made under an active
		// colony start active.
		GameObject[] bld = new GameObject[262];
		for (int i = 0; i < bld.Length; i++)
		{
			bld[i] = Obj("Bld" + i, prefabs);
			// The child order matters: Model is child 0 and Part, with its Sub, is child 1. Later
			// code reaches the roof of 57, the rotor holder of 12 and the raiders' bodies through
			// GetChild(0), and the bridges 109 to 114 through GetChild(1).
			Obj("Model", bld[i].transform);
			Obj("Sub", Obj("Part", bld[i].transform).transform);
			BLD b = bld[i].AddComponent<BLD>();
			b.BuildID = i;
			// The default price of 100 money and 5 metal, which the lines below override for a few
			// buildings.
			b.BuildPrice_ICmoney = 100;
			b.BuildPrice_Metal = 5;
			// Only buildings 24 and 62 take two grid cells.
			b.BldSizeID = i == 24 || i == 62 ? 2 : 1;
			// the ground plan on the 5 m grid and the turns its size allows
			bld[i].AddComponent<BoxCollider>().size = b.BldSizeID == 2 ? new Vector3(10f, 1f, 5f) : new Vector3(5f, 1f, 5f);
			// Size 2 buildings may only turn 180 degrees; size 1 buildings may turn 90 as well.
			b.CanRot90 = b.BldSizeID == 1;
			b.CanRot180 = true;
			b.TakePartInDelivery = true;
			b.AllowSleep = true;
			// The parking place sits 3 m in front of the building, on local -z.
			b.ParkingPlace = Obj("ParkingPlace", bld[i].transform, true, new Vector3(0f, 0f, -3f)).transform;
			b.Grid = Obj("Grid", bld[i].transform);
			b.Grid.AddComponent<SpriteRenderer>();
			b.Grid.AddComponent<EventTrigger>();
			// The grid keeps a reference back to its building, so a click on the grid knows what
			// it belongs to.
			b.Grid.AddComponent<grid>().BuildHere = b;
			// the sleep mark, pulsing while it shows
			b.MyZZZAsAllowSleep = Obj("ZZZ", bld[i].transform, false);
			b.MyZZZAsAllowSleep.AddComponent<SpriteRenderer>();
			H_PulsarSPRITE zzz = b.MyZZZAsAllowSleep.AddComponent<H_PulsarSPRITE>();
			// Both values are 0.5 for the sleep mark's pulse.
			zzz.AmpitudeMul = zzz.AmpitudeOffset = 0.5f;
		}
		// Building 0 and the upgrades 216, 217 and 218 become storages holding 100, 200, 300 and
		// 400 of each good.
		Storage(bld[0], 100);
		Storage(bld[216], 200);
		Storage(bld[217], 300);
		Storage(bld[218], 400);
		// the modular storage, its roof place 0
		Storage(bld[57], 100);
		// Child 0 is the Model object created in the loop, raised 5 m.
		bld[57].transform.GetChild(0).localPosition = new Vector3(0f, 5f, 0f);
		// the orbital station's core
		Storage(bld[254], 1000);
		// its traffic, idle until its 30 s "Fly" plays
		FakeAnims traffic = bld[254].AddComponent<FakeAnims>();
		// One controller is shared by all nine flyers below. The idle state's speed 0 keeps them
		// still.
		RuntimeAnimatorController flight = new RuntimeAnimatorController { states = new AnimatorState[] { new AnimatorState { name = "Idle", speed = 0f }, new AnimatorState { name = "Fly", length = 30f } } };
		// Flyers makes three of each kind, so there are nine animators in all.
		traffic.Imperials = Flyers("Imperial", bld[254].transform, flight);
		traffic.Capsules = Flyers("Capsule", bld[254].transform, flight);
		traffic.Shuttle = Flyers("Shuttle", bld[254].transform, flight);
		// the core is paid in money alone, then sends the orbit's drones
		bld[254].GetComponent<BLD>().BuildPrice_Metal = 0;
		bld[254].AddComponent<firstStorageAsUpgr>();
		// the orbital station's free places (253)
		BLD place = bld[253].GetComponent<BLD>();
		// A price of 0 also keeps 253 out of the build list at the end of Build.
		place.BuildPrice_ICmoney = 0;
		// A chained assignment: all three flags become false.
		place.TakePartInDelivery = place.AllowSleep = place.AllowPrior = false;
		// The 10 by 10 plan fits the 15 m spacing used when the eight places are laid out.
		bld[253].GetComponent<BoxCollider>().size = new Vector3(10f, 1f, 10f);
		// Building 0's grader points at that storage's own BLD.
		Set(bld[0].AddComponent<grader>(), "BuildHere", bld[0].GetComponent<BLD>());
		// The three storage upgrades share the component given to the orbital core just above.
		for (int i = 216; i <= 218; i++) bld[i].AddComponent<firstStorageAsUpgr>();
		// a drone hub, a cathedral with its bells, a factory with its cargo cups, a wind generator's rotor
		bld[155].GetComponent<BLD>().Humans = -9;
		bld[155].AddComponent<DroneHubGrader>().MyBuild = bld[155].GetComponent<BLD>();
		AudioSource bells = bld[156].AddComponent<AudioSource>();
		// One clip, Bells0, looped.
		bells.clip = Clips("Bells", 1)[0];
		bells.loop = true;
		// the cathedral costs more than a new colony's money
		bld[156].GetComponent<BLD>().BuildPrice_ICmoney = 12000;
		FabricCup cup = Obj("Cups", bld[79].transform).AddComponent<FabricCup>();
		cup.MyBlled = bld[79].GetComponent<BLD>();
		// Childs holds the Cups object itself at index 0, then Cup1 and Cup2.
		cup.Childs = new Transform[] { cup.transform, Obj("Cup1", cup.transform).transform, Obj("Cup2", cup.transform).transform };
		// The rotor hangs under building 12's Model child.
		H_RotationWind rotor = Obj("Rotor", bld[12].transform.GetChild(0)).AddComponent<H_RotationWind>();
		rotor.Decr_Speed_RotX = rotor.Decr_Speed_RotZ = 10f;
		// the other carriers: the drone hub's day and work drones, the bus station's bus, the storage upgrades' drones to the
		// level below, the factory's conveyor
		BLD hub = bld[155].GetComponent<BLD>();
		// The hub asks for one unit of good 5 and holds up to 10.
		hub.Tov_REQ[5] = 1;
		hub.Tov_REQVIRT[5] = true;
		hub.TovMax[5] = 10;
		// Two day drones. Carrier places each 2 m above the hub, and they dock back at it.
		for (int i = 0; i < 2; i++) Carrier<TECH_UNSAVED_DAY>("DayDrone", bld[155].transform).DockStation = hub;
		// The two work drones are kept as GameObjects in FireDrones.
		hub.FireDrones = new GameObject[] { Carrier<TECH_UNSAVE>("WorkDrone", bld[155].transform).gameObject, Carrier<TECH_UNSAVE>("WorkDrone", bld[155].transform).gameObject };
		// The bus docks at its own station, building 209.
		Carrier<TECH_UNSAVED_BUS>("Bus", bld[209].transform).DockStation = bld[209].GetComponent<BLD>();
		// the bus station's bus, an airport's zeppelin
		bld[209].transform.Find("Bus").gameObject.AddComponent<TRANSP_SOC>();
		Obj("Zeppelin", bld[45].transform, true, new Vector3(0f, 20f, 0f)).AddComponent<TRANSP_ZEP>();
		// Each of the storage upgrades 216 to 218 gets one drone to the level below, docked at
		// itself.
		for (int i = 216; i <= 218; i++) Carrier<TECH_DOWN>("DownDrone", bld[i].transform).DockStation = bld[i].GetComponent<BLD>();
		// a mine of the level below
		BLD deep = bld[63].GetComponent<BLD>();
		deep.ImDownBuilding = true;
		// The mine makes good 0 and holds up to 10, one batch each 10 s.
		deep.Tov_PROD[0] = 1;
		deep.TovMax[0] = 10;
		deep.Prod_REQ_Seconds = 10;
		BLD fabric = bld[79].GetComponent<BLD>();
		// The factory's work light is a plain child, listed as always lit.
		fabric.AlwaysLight = new GameObject[] { Obj("WorkLight", bld[79].transform) };
		// Carrier gives the conveyor its Body, and it gives TovVis and price signs only if
		// DeliveryNode has those fields.
		DeliveryNode belt = Carrier<DeliveryNode>("Conveyor", bld[79].transform);
		Set(belt, "mybld", fabric);
		Set(belt, "From", Obj("From", belt.transform).transform);
		Set(belt, "To", Obj("To", belt.transform, true, new Vector3(0f, 0f, 4f)).transform);
		// a single conveyor: its links are itself, always free
		Set(belt, "MyConveyer2", belt);
		Set(belt, "MyConveyer3", belt);
		// Both conveyor allowances are -1.
		Set(belt, "AllowConv2", -1f);
		Set(belt, "AllowConv3", -1f);
		// the houses: 20 places each, a night light
		foreach (int i in new int[] { 16, 17, 18, 19, 20, 21, 189 })
		{
			// GetComponent is called again for each field; all three writes reach the same BLD.
			bld[i].GetComponent<BLD>().Humans = 20;
			bld[i].GetComponent<BLD>().TakePartInDelivery = false;
			// Each house's night light starts inactive.
			bld[i].GetComponent<BLD>().NightLight = new GameObject[] { Obj("NightLight", bld[i].transform, false) };
		}
		// a metal mine (1), a water plant (3), a farm (9) that waters its fields: 10 workers, 5 energy, a good each 10 s
		foreach (int i in new int[] { 1, 9, 3 })
		{
			BLD b = bld[i].GetComponent<BLD>();
			b.Humans = -10;
			b.Energy = -5;
			// The good each building makes: the mine (1) makes good 0, the farm (9) good 2 and the
			// water plant (3) good 1.
			b.Tov_PROD[i == 1 ? 0 : i == 9 ? 2 : 1] = 1;
			b.TovMax[i == 1 ? 0 : i == 9 ? 2 : 1] = 10;
			b.Prod_REQ_Seconds = 10;
			b.Prod_AffectPopultion = b.Prod_AffectEnergy = true;
			// Each of these flags is true for only one of the three: matter for the mine, water
			// for the water plant and ground for the farm.
			b.Prod_AffectMatter = i == 1;
			b.Prod_AffectWater = i == 3;
			b.Prod_AffectGround = i == 9;
			// One work effect each, under the building.
			b.WorkEmmision = new ParticleSystem[] { Add<ParticleSystem>("WorkFX", bld[i].transform) };
		}
		// the mine's drill
		BLD mine = bld[1].GetComponent<BLD>();
		// The drill animation and its sound share one child object. Because playOnAwake is off,
		// the sound stays silent until it is played.
		mine.Prod_REQ_Animation = Add<Animation>("Drill", bld[1].transform);
		mine.MyWorkSound = mine.Prod_REQ_Animation.gameObject.AddComponent<AudioSource>();
		mine.MyWorkSound.clip = Clips("Drill", 1)[0];
		mine.MyWorkSound.loop = true;
		mine.MyWorkSound.playOnAwake = false;
		BLD farm = bld[9].GetComponent<BLD>();
		// The farm asks for good 1, the good the water plant makes, and holds up to 10.
		farm.Tov_REQ[1] = 1;
		farm.Tov_REQVIRT[1] = true;
		farm.TovMax[1] = 10;
		BLD sun = bld[4].GetComponent<BLD>();
		// The sun plant's Energy is positive (+10), while each producer above has Energy set to
		// -5.
		sun.Energy = 10;
		// The portal holds up to 50 of each of the 20 goods.
		for (int t = 0; t < 20; t++)
		{
			bld[40].GetComponent<BLD>().TovMax[t] = 50;
			bld[40].GetComponent<BLD>().Tov_REQVIRT[t] = true;
		}
		// The portal's sound, barge and effects are set explicitly, and the Wire call at the end
		// fills the rest.
		Portal portal = bld[40].AddComponent<Portal>();
		portal.PortalSound = bld[40].AddComponent<AudioSource>();
		portal.Barge = Obj("Barge", bld[40].transform);
		portal.BargeFade = Add<MeshRenderer>("BargeFade", portal.Barge.transform);
		// One appear effect for the building, and six effects that move with the barge.
		portal.BargeAppearFx = Many<ParticleSystem>("BargeAppearFx", 1, bld[40].transform);
		portal.BargeFX = Many<ParticleSystem>("BargeFX", 6, portal.Barge.transform);
		Wire(portal, bld[40].transform);
		// a bridge end holds the 15 goods its panel trades
		for (int t = 0; t < 15; t++)
		{
			bld[24].GetComponent<BLD>().TovMax[t] = 50;
			bld[24].GetComponent<BLD>().Tov_REQVIRT[t] = true;
		}
		// the spaceport asks for the 15 goods its panel trades
		for (int t = 0; t < 15; t++)
		{
			bld[153].GetComponent<BLD>().TovMax[t] = 50;
			bld[153].GetComponent<BLD>().Tov_REQVIRT[t] = true;
		}
		// The doors and the flight play on two separate children, and each holds its own 6 s clip.
		Shuttle shuttle = bld[153].AddComponent<Shuttle>();
		shuttle.ShuttleDoors = Add<Animation>("ShuttleDoors", bld[153].transform);
		// ClampForever keeps the clip on its last frame once it ends, so the doors stay at their
		// final pose.
		shuttle.ShuttleDoors.AddClip(new AnimationClip { name = "ShuttleDoors", length = 6f, wrapMode = WrapMode.ClampForever }, "ShuttleDoors");
		shuttle.ShuttleFlyAnim = Add<Animation>("ShuttleFlyAnim", bld[153].transform);
		shuttle.ShuttleFlyAnim.AddClip(new AnimationClip { name = "ShuttleFly", length = 6f, wrapMode = WrapMode.ClampForever }, "ShuttleFly");
		Wire(shuttle, bld[153].transform);
		// raiders 99..102, flown by their first child; 101 drops bombs, 102 carries hooks
		Enemy[] ships = new Enemy[103];
		// The array has 103 entries so that the raider IDs 99 to 102 can index it directly;
		// entries 0 to 98 stay null.
		for (int i = 99; i <= 102; i++)
		{
			// no building of the build list: no price, no ground plan
			bld[i].GetComponent<BLD>().BuildPrice_ICmoney = 0;
			// DestroyImmediate removes the collider at once, so the grid pass below already finds
			// no plan and falls back to 5 by 5.
			UnityEngine.Object.DestroyImmediate(bld[i].GetComponent<BoxCollider>());
			bld[i].GetComponent<BLD>().TakePartInDelivery = false;
			// The Enemy lives on child 0, the Model, along with its rigidbody.
			ships[i] = bld[i].transform.GetChild(0).gameObject.AddComponent<Enemy>();
			ships[i].MyRig = ships[i].gameObject.AddComponent<Rigidbody>();
			// A kinematic body is not pushed by physics, so only the Enemy script moves it.
			ships[i].MyRig.isKinematic = true;
			ships[i].MyDestrFX = new GameObject[0];
			ships[i].MinSpeed = 8f;
			ships[i].MaxSpeed = 12f;
			// The reward grows with the ID: 99 pays 50, 100 pays 100, 101 pays 150 and 102 pays
			// 200.
			ships[i].ICrevard = 50 * (i - 98);
		}
		ships[101].Bomber = Obj("Bomber", ships[101].transform, false);
		// The bomb hangs 2 m below the ship and starts hidden, like the bomber and the hooks.
		ships[101].Bomb = Obj("Bomb", ships[101].transform, false, new Vector3(0f, -2f, 0f));
		ships[102].Hooks = Obj("Hooks", ships[102].transform, false);
		// defence: 29 fires bullets, 93 rockets
		foreach (int i in new int[] { 29, 93 })
		{
			// Building 29 gets a Bullet child and building 93 a Rocket one, each with a bullet
			// component.
			bullet shot = Add<MeshRenderer>(i == 29 ? "Bullet" : "Rocket", bld[i].transform).gameObject.AddComponent<bullet>();
			shot.RocketMode = i == 93;
			shot.MyFX = new ParticleSystem[0];
			// The hit effect is a particle system child driven by H_FX.
			shot.BulletHitFX = Add<ParticleSystem>("BulletHitFX", shot.transform).gameObject.AddComponent<H_FX>();
		}
		// Child 1 of each of the bridges 109 to 114 is the Part object made in the prefab loop.
		for (int i = 109; i <= 114; i++) bld[i].transform.GetChild(1).gameObject.AddComponent<AutoBrdg>();
		// There are 28 construction sites, with BuildID 300 to 327, outside the 0 to 261 range of
		// the buildings.
		GameObject[] underConstruct = new GameObject[28];
		for (int i = 0; i < underConstruct.Length; i++)
		{
			underConstruct[i] = Obj("UnderConstruct" + i, prefabs);
			BLD b = underConstruct[i].AddComponent<BLD>();
			b.BuildID = 300 + i;
			b.ImUndeConstruct = true;
			b.TakePartInDelivery = true;
			// A site holds up to 100 of each of the first 15 goods.
			for (int t = 0; t < 15; t++) b.TovMax[t] = 100;
			// The enum values are used directly as indexes into the goods arrays.
			foreach (ResType r in new ResType[] { ResType.Metall, ResType.Water, ResType.Zerno, ResType.PumpCrystall, ResType.Engine, ResType.ZernoGrapes, ResType.ZernoSalad, ResType.ZernoFruit }) b.Tov_REQVIRT[(int)r] = true;
			// Carriers park at the site's own origin.
			b.ParkingPlace = underConstruct[i].transform;
			// the ground plans of the sites of sizes 1 and 2 and of the orbit's (13)
			if (i <= 1) underConstruct[i].AddComponent<BoxCollider>().size = i == 0 ? new Vector3(5f, 1f, 5f) : new Vector3(10f, 1f, 5f);
			if (i == 13) underConstruct[i].AddComponent<BoxCollider>().size = new Vector3(10f, 1f, 10f);
			b.Grid = Obj("Grid", underConstruct[i].transform);
			b.Grid.AddComponent<EventTrigger>();
			b.Grid.AddComponent<grid>().BuildHere = b;
		}
		// a building's grid takes the pointer's events on its ground plan
		foreach (GameObject[] set in new GameObject[][] { bld, underConstruct })
			foreach (GameObject p in set)
			{
				// This pass must run after every plan change above (the storages' 10 by 10 by 10,
				// 253's 10 by 10, the raiders' removed colliders), so the grids copy the final
				// sizes. For example, building 0's grid gets 10 by 10 by 10 and raider 99's gets 5
				// by 1 by 5.
				BoxCollider plan = p.GetComponent<BoxCollider>();
				GameObject g = p.GetComponent<BLD>().Grid;
				// Layer 9 is the one the game cameras' PhysicsRaycasters listen to, so only the
				// grids take the pointer's events.
				g.layer = 9;
				g.AddComponent<BoxCollider>().size = plan != null ? plan.size : new Vector3(5f, 1f, 5f);
			}
		// the surface colonies' starting buildings: the first storage with its goods, five houses and a mine
		for (int i = 0; i <= 9; i++)
		{
			// Each colony gets these prefab IDs: storage 0, house 16 five times, then mine 1.
			int[] start = { 0, 16, 16, 16, 16, 16, 1 };
			for (int k = 0; k < start.Length; k++)
			{
				// Instantiate copies the whole prefab, grid included. The clone starts active
				// because its colony is active, although the source prefab sits under the inactive
				// holder.
				BLD b = UnityEngine.Object.Instantiate(bld[start[k]], terra[i].transform).GetComponent<BLD>();
				// The buildings stand 10 m apart along x, from -30 for k 0 to +30 for k 6.
				b.transform.localPosition = new Vector3(k * 10f - 30f, 0f, 0f);
				b.gameObject.tag = terra[i].tag;
				b.MyTerra = terra[i];
				// The condition k == 0 ends the loop at once for every building but the storage.
				// The storage starts with 50 of goods 1 and 2 and 20 of each other good up to 14.
				for (int t = 0; t < 15 && k == 0; t++) b.Tov[t] = b.TovVIRT[t] = t == 1 || t == 2 ? 50 : 20;
				// its timers start with the game
				if (k == 0) b.gameObject.AddComponent<firstStorage>().enabled = false;
			}
		}
		// the orbital station's eight free places, two rows of four
		for (int k = 0; k < 8; k++)
		{
			// The free places go on colony 10, whose cliff also carries OrbitalProc and the cryo
			// cells.
			BLD b = UnityEngine.Object.Instantiate(bld[253], terra[10].transform).GetComponent<BLD>();
			// Columns are 15 m apart at x -22.5, -7.5, 7.5 and 22.5. Integer division k / 4 picks
			// the row: z -7.5 for places 0 to 3, and 7.5 for places 4 to 7.
			b.transform.localPosition = new Vector3(k % 4 * 15f - 22.5f, 0f, k / 4 * 15f - 7.5f);
			b.gameObject.tag = terra[10].tag;
			b.MyTerra = terra[10];
		}

		// a tower with an elevator and a vehicle for tourists
		Transform tower = bld[120].transform;
		Elevator lift = Obj("Elevator", tower).AddComponent<Elevator>();
		// The lift runs from 1 m to 6 m on the tower.
		lift.StartPos = Obj("LiftDown", tower, true, new Vector3(0f, 1f, 0f)).transform;
		lift.TargetPos = Obj("LiftUp", tower, true, new Vector3(0f, 6f, 0f)).transform;
		lift.GiveAchieve = true;
		// The tower's BLD knows its elevator object.
		tower.GetComponent<BLD>().MyElevator = lift.gameObject;
		PersTransp car = Obj("Vehicle", tower, true, new Vector3(4f, 1f, 0f)).AddComponent<PersTransp>();
		// The vehicle can be driven; its Eyes sit half a metre above it.
		car.Controllable = true;
		car.Eyes = Obj("Eyes", car.transform, true, new Vector3(0f, 0.5f, 0f)).transform;
		car.EngineWork = car.gameObject.AddComponent<AudioSource>();
		// The same clip serves as both the start and the stop sound; the running loop is a
		// separate clip.
		car.OnEngine = car.OffEngine = Clips("Engine", 1)[0];
		car.EngineWork.clip = Clips("EngineWork", 1)[0];
		car.EngineWork.loop = true;
		// a square with its crowd, a printer, a robot arm, a fire light, a camera rig, a fountain lit at night
		Transform square = bld[121].transform;
		PeopSquare crowd = Add<MeshRenderer>("Crowd", square).gameObject.AddComponent<PeopSquare>();
		crowd.transform.localScale = new Vector3(8f, 8f, 1f);
		// The rotation, people and walk target arrays all have 8 entries, the same as CountP. Each
		// walk target starts at -1.
		Set(crowd, "CountP", 8);
		Set(crowd, "RotTrag", new float[8]);
		Set(crowd, "MyPeops", new Transform[8]);
		Set(crowd, "WalkTarg", new int[] { -1, -1, -1, -1, -1, -1, -1, -1 });
		PrintAnimLOL printer = Obj("Printer", square).AddComponent<PrintAnimLOL>();
		// The printer head moves on two children: one for X and one for Y and Z.
		printer._X = Obj("HeadX", printer.transform).transform;
		printer._YZ = Obj("HeadYZ", printer.transform).transform;
		H_IK_solver arm = Obj("Arm", square, true, new Vector3(-3f, 0f, 0f)).AddComponent<H_IK_solver>();
		// The arm's IK chain has a single bone, with one matching rotation entry.
		arm.Bones = new Transform[] { Obj("Bone0", arm.transform).transform };
		arm.Bones_rotZ = new float[1];
		// The end point is 2 m along the bone, and the target starts 2 m up; FinalPrecission is
		// the solver's tolerance.
		arm.Ending = Obj("Ending", arm.Bones[0], true, new Vector3(2f, 0f, 0f)).transform;
		arm.Current = Add<MeshRenderer>("Target", arm.transform).transform;
		arm.Current.localPosition = new Vector3(0f, 2f, 0f);
		arm.FinalPrecission = 0.1f;
		H_FireNoise fire = Add<Light>("FireLight", square).gameObject.AddComponent<H_FireNoise>();
		// The fire light's base colour is orange.
		fire.BaseColor = new Color(1f, 0.5f, 0.1f);
		// The HeartPlace tag marks the spot 3 m up; Unity only accepts it if the tag is defined in
		// the project.
		Obj("HeartPlace", square, true, new Vector3(2f, 3f, 1f)).tag = "HeartPlace";
		Obj("Heart", square).AddComponent<RealignHeart>();
		// RigCam is a child of the CamRig object that carries CamDisabler.
		Obj("RigCam", Obj("CamRig", square).AddComponent<CamDisabler>().transform);
		getEnaEmHere fountain = Add<ParticleSystem>("Fountain", square).gameObject.AddComponent<getEnaEmHere>();
		fountain.MySelf = fountain.GetComponent<ParticleSystem>();
		BLD squareBld = bld[121].GetComponent<BLD>();
		squareBld.NightLight = new GameObject[] { Obj("NightLight", square, false) };
		// The fountain is linked to the square's night light object, which starts inactive.
		fountain.FromHere = squareBld.NightLight[0];
		H_FX fx = Add<ParticleSystem>("Fireworks", square).gameObject.AddComponent<H_FX>();
		// The fireworks start a second after wake, shake the camera and light a yellow radius of
		// 10.
		fx.PlayOnAwake = fx.PutLight = true;
		fx.PlayOnAwake_Sec = 1f;
		fx.CameraShake_Pow = 20f;
		fx.Light_Intens = 5f;
		fx.Light_Radius = 10f;
		fx.Light_Color = Color.yellow;
		bld[122].AddComponent<DamAntibug>();
		bld[123].AddComponent<DamDomeAntibug>();
		// The orbital processing sits on colony 10's object.
		OrbitalProc orbit = cliff[10].AddComponent<OrbitalProc>();
		orbit.AsterPrefabs = Objs("Aster", 4, prefabs);
		// Objs creates the asteroids inactive. They are switched on here, and they stay dormant
		// under the inactive Prefabs holder.
		foreach (GameObject a in orbit.AsterPrefabs) a.SetActive(true);

		// USER_UI (inactive until a game starts)
		GameObject uiObj = Obj("UserUI", canvas, false);
		// the game's UI, shown as play begins
		Transform panels = Obj("GameUI", uiObj.transform, false).transform;
		// USER_UI is added to an inactive object, so Unity defers its Awake until UserUI is
		// activated.
		USER_UI ui = uiObj.AddComponent<USER_UI>();
		h.UserUI = uiObj;
		// H gets the USER_UI as its singleton reference.
		h.SetSingletone = ui;
		// Wire has to follow every explicit H assignment above, because it fills only the fields
		// still null. It creates MessageWindow, MessageYes, MessageNo and their texts, which the
		// lines below and the key handling use.
		Wire(h, canvas);
		// labels hold their localization keys
		h.MessageYesText.text = "yes";
		h.MessageNoText.text = "no";
		// Entry 9 of NewCliff is colony 8's object, because of the reassignment after the colony
		// loop.
		ui.NewCliff = cliff;
		ui.AllTERRA = terra;
		// Only entries 3 and 4 are linked, to the orbit (10) and the megapolis (11).
		ui.TerraFuncLink = new TERRA[] { null, null, null, terra[10], terra[11] };
		ui.BuildPrefabs = bld;
		ui.BuildUnderConstructPrefab = underConstruct;
		// The Agrar drone carries 2 and the plain drone 1; Drone sets Agrar only when capacity is
		// 2.
		ui.AviationPrefab = new GameObject[] { Drone("Agrar", 2, prefabs), Drone("Drone", 1, prefabs) };
		ui.OblomokPrefab = new GameObject[] { Obj("Oblomok0", prefabs), Obj("Oblomok1", prefabs), Obj("Oblomok2", prefabs) };
		// the ground far below the cliffs
		Obj("Ground", null, true, new Vector3(0f, -151f, 0f)).AddComponent<BoxCollider>().size = new Vector3(3000f, 2f, 3000f);
		// 1 | 1 << 8 is 257: the Default layer plus the colonies' ground layer.
		ui.RaycastDOF = 1 | 1 << 8;
		// the wreck's place, for the debris storm's cinematic
		ui.SpecOblom = Obj("SpecOblom", null).transform;
		// 1 << 20 selects only colony 11's ground layer.
		ui.RaycastDOF_Megapolis = 1 << 20;
		ui.AttackArrowPref = Obj("AttackArrow", prefabs);
		// The four cameras' Camera components are handed over from the H_camera objects made
		// earlier.
		ui.NORMAL = normal.GetComponent<Camera>();
		ui.ISOMETRIC = isometric.GetComponent<Camera>();
		ui.TURIST = turist.GetComponent<Camera>();
		ui.CINEMATIC = cinematic.GetComponent<Camera>();
		ui.SunLight = Add<Light>("SunLight", null);
		// Weather rides on the sun light and starts disabled.
		ui.SunLight.gameObject.AddComponent<H_Weather>().enabled = false;
		Add<Light>("H_light", null);
		hObj.AddComponent<H_light>();
		bloomControl bloom = normal.gameObject.AddComponent<bloomControl>();
		// Bloom is added to the main camera only, and bloomControl drives it.
		bloom.CtrlIt = normal.gameObject.AddComponent<UnityStandardAssets.ImageEffects.Bloom>();
		bloom.MyCam = normal.GetComponent<Camera>();
		// Set is used here because the field may not be public.
		Set(ui, "MegapRefl", Add<ReflectionProbe>("MegapRefl", null));
		// There are 74 research entries, each with a done flag and an icon.
		ui.UnivDone = new bool[74];
		ui.UnivIcons = new GameObject[74];
		for (int i = 0; i < 74; i++)
		{
			ui.UnivIcons[i] = Obj("UnivIcon" + i, panels);
			// Each icon's fill starts empty.
			Add<Image>("Fill", ui.UnivIcons[i].transform).fillAmount = 0f;
			// A copy for each pass, so each icon passes its own index to SetResearch.
			int research = i;
			ui.UnivIcons[i].AddComponent<Button>().onClick.AddListener(() => ui.SetResearch(research));
		}
		// research 0 is chosen at the start
		ui.UnivSelected = Obj("UnivSelected", ui.UnivIcons[0].transform);
		// what the modes lock
		ui.LockInSimulation = Many<Button>("LockInSimulation", 2, panels);
		ui.LockInMegapolis = Many<Button>("LockInMegapolis", 2, panels);
		ui.LockInMegapolisAsHide = Objs("LockInMegapolisAsHide", 2, panels);
		ui.LockInMegapolisAsShow = Objs("LockInMegapolisAsShow", 2, panels);
		// the day's colours: fog and sky, sunlight, shade, office windows, clouds
		ui.GammaFog = Day(new Color(0.05f, 0.07f, 0.15f), new Color(0.85f, 0.6f, 0.45f), new Color(0.5f, 0.6f, 0.7f), new Color(0.6f, 0.35f, 0.3f));
		ui.GammaLight = Day(new Color(0.3f, 0.35f, 0.55f), new Color(1f, 0.75f, 0.55f), new Color(1f, 0.95f, 0.9f), new Color(1f, 0.6f, 0.4f));
		ui.GammaShadow = Day(new Color(0.08f, 0.09f, 0.15f), new Color(0.35f, 0.3f, 0.3f), new Color(0.4f, 0.4f, 0.45f), new Color(0.3f, 0.22f, 0.25f));
		ui.GammaOfficeEmmision = Day(new Color(1f, 0.9f, 0.7f), new Color(0.4f, 0.36f, 0.28f), Color.black, new Color(0.6f, 0.54f, 0.42f));
		ui.GammaCloudsEmmision = Day(new Color(0.15f, 0.15f, 0.25f), new Color(0.9f, 0.7f, 0.6f), Color.white, new Color(0.9f, 0.55f, 0.45f));
		ui.GammaReflectIntens = new float[] { 0.3f, 1f, 1f, 0.6f, 0.3f };
		// One flare sprite under the sun, with one matching start colour.
		ui.SunFlares = Many<SpriteRenderer>("SunFlare", 1, ui.SunLight.transform);
		ui.StartColorSun = Colors(1, Color.white);
		ui.LightCustom = Many<Slider>("LightCustom", 12, panels);
		// Ten weather effects at the scene root; only effect 1 gets a sound, and that sound starts
		// disabled.
		ui.WaetherFX = Many<ParticleSystem>("WaetherFX", 10, null);
		ui.WaetherFX[1].gameObject.AddComponent<AudioSource>().enabled = false;
		// the weather effects start off
		foreach (ParticleSystem p in ui.WaetherFX) p.enableEmission = false;
		// Seven speech clips. The queue of five -1 entries starts empty.
		ui.SpeechWoman = Clips("SpeechWoman", 7);
		ui.SpeecHwomanQueue = new int[] { -1, -1, -1, -1, -1 };
		ui.OtherSound = Clips("OtherSound", 2);
		ui.FlashSound = Clips("FlashSound", 2);
		// a lightning hit
		H_FX flash = Add<ParticleSystem>("FlashHit", prefabs).gameObject.AddComponent<H_FX>();
		// A chained assignment: all three flags become true.
		flash.PlayOnAwake = flash.PutLight = flash.DeleteWhenNoParticles = true;
		flash.PlayOnAwake_Sec = 0.5f;
		flash.CameraShake_Pow = 10f;
		flash.Light_Intens = 8f;
		flash.Light_Radius = 40f;
		flash.Light_Color = new Color(0.8f, 0.85f, 1f);
		// The lightning prefab sits under the Prefabs holder, which is inactive.
		ui.FlashHitPref = flash.gameObject;
		ui.TerrasName = new Text[5];
		// Each name text sits on a TerraBtn object; the loop below reaches that object through
		// transform.parent.
		for (int i = 0; i < 5; i++) ui.TerrasName[i] = Add<Text>("TerraName", Obj("TerraBtn" + i, panels).transform);
		// the colonies' buttons
		for (int i = 0; i < 5; i++)
		{
			// A copy, so each button passes its own colony index 0 to 4.
			int colony = i;
			ui.TerrasName[i].transform.parent.gameObject.AddComponent<Button>().onClick.AddListener(() => ui.SetCameraCliffBTN(colony));
		}
		ui.TerrasMoney = Many<Text>("TerrasMoney", 5, panels);
		ui.TerrasSelected = Objs("TerrasSelected", 5, panels);
		ui.TerraCustomName = Many<InputField>("TerraCustomName", 3, panels);
		// The three name fields start hidden.
		foreach (InputField f in ui.TerraCustomName) f.gameObject.SetActive(false);
		// a surface colony's rename button and name field
		for (int i = 0; i < 3; i++)
		{
			int id = i;
			// Kept in a local so the lambdas capture this pass's field.
			InputField field = ui.TerraCustomName[i];
			Button rename = Add<Button>("Rename", ui.TerrasName[i].transform.parent);
			// The listeners run in the order added: the field is shown first, then
			// StartRenameCliff runs.
			rename.onClick.AddListener(() => field.gameObject.SetActive(true));
			rename.onClick.AddListener(() => ui.StartRenameCliff(id));
			// Ending an edit calls RenameCliff with the colony index, and the typed text is
			// ignored; the field is then hidden.
			field.onEndEdit.AddListener(name => ui.RenameCliff(id));
			field.onEndEdit.AddListener(name => field.gameObject.SetActive(false));
		}
		ui.Spec_AdminLimitGained = Many<Image>("Spec_AdminLimitGained", 5, panels);
		// the limit signs start hidden
		foreach (Image sign in ui.Spec_AdminLimitGained) sign.gameObject.SetActive(false);
		// One fade value for each of the five colonies.
		ui.AdminFade = new float[5];
		// Wired is Many followed by Wire on each element, so every pop-up gets its missing fields
		// filled before the settings applied near the end of Build.
		ui.IncCredit = Wired<FadeTextUI>("IncCredit", 5, panels);
		ui.DecCredit = Wired<FadeTextUI>("DecCredit", 5, panels);
		ui.DecSteal = Wired<FadeTextUI>("DecSteal", 5, panels);
		ui.UnderAttCliff = Objs("UnderAttCliff", 5, panels);
		// Fifteen fields in each of the four trade rows, one per good.
		ui.SellMore = Many<InputField>("SellMore", 15, panels);
		ui.BuyLess = Many<InputField>("BuyLess", 15, panels);
		ui.OnceSell = Many<InputField>("OnceSell", 15, panels);
		ui.OnceBuy = Many<InputField>("OnceBuy", 15, panels);
		// the trade fields
		foreach (InputField[] fields in new InputField[][] { ui.SellMore, ui.BuyLess, ui.OnceSell, ui.OnceBuy })
			foreach (InputField f in fields) f.onEndEdit.AddListener(text => ui.ChangeTradingSettings());
		// Four shuttle targets, each with Name and Fuel texts and a button that passes its index.
		ui.BtnSelectShuttleTarg = new Transform[4];
		for (int i = 0; i < 4; i++)
		{
			ui.BtnSelectShuttleTarg[i] = Obj("ShuttleTarg" + i, panels).transform;
			Add<Text>("Name", ui.BtnSelectShuttleTarg[i]);
			Add<Text>("Fuel", ui.BtnSelectShuttleTarg[i]);
			int target = i;
			ui.BtnSelectShuttleTarg[i].gameObject.AddComponent<Button>().onClick.AddListener(() => ui.SetShuttleTarg(target));
		}
		// The sell and buy signs are text meshes under the inactive prefab holder; Fading equips
		// them near the end of Build.
		ui.PrefSellFade = Add<TextMesh>("PrefSellFade", prefabs).gameObject;
		ui.PrefBuyFade = Add<TextMesh>("PrefBuyFade", prefabs).gameObject;
		ui.Fireworks = new GameObject[] { Obj("Firework0", prefabs), Obj("Firework1", prefabs) };
		// Entries 0 to 2 of the 31 honour images stay null; only 3 to 30 get blank sprites.
		ui.ImagehonorList = new Sprite[31];
		for (int i = 3; i < 31; i++) ui.ImagehonorList[i] = Blank();
		// Fifteen list entries are hidden in orbit; Objs already creates them inactive.
		ui.BuildListHIDE_ORB = Objs("BuildListHIDE_ORB", 15, panels);
		// the orbital station's own build buttons
		ui.BuildListSHOW_ORB = Objs("BuildListSHOW_ORB", 4, panels);
		// Objs creates them inactive, so the four orbital build buttons are switched on here.
		foreach (GameObject b in ui.BuildListSHOW_ORB) b.SetActive(true);
		// the game cameras draw every layer but UI (5)
		ui.CamDefault = ui.CamOrbital = ui.CamMegapol = ~(1 << 5);
		// Thirteen grid objects, the same count as the colonies.
		ui.Grid = Objs("Grid", 13, panels);
		ui.ReourceBarText = Many<Text>("ReourceBarText", 15, panels);
		// the notes' icons: money, a medal, each good
		ui.ICmoneyIcon = Blank();
		ui.MedalIcon = Blank();
		// Each of the 30 goods gets its own blank icon.
		ui.TovIcon = new Sprite[30];
		for (int i = 0; i < 30; i++) ui.TovIcon[i] = Blank();
		// Toggler gives each button an On child (0) and an Off child (1). The three buttons are
		// moved under their Spec panels once Wire has created those.
		ui.Spec_DomeTOGL = Toggler("Spec_DomeTOGL", panels);
		ui.Spec_NorteDameTOGL = Toggler("Spec_NorteDameTOGL", panels);
		ui.Spec_DronesStationTOGL = Toggler("Spec_DronesStationTOGL", panels);
		ui.Spec_DomeTOGL.onClick.AddListener(ui.DomeTOGL);
		ui.Spec_NorteDameTOGL.onClick.AddListener(ui.NotreDamTOGL);
		ui.Spec_DronesStationTOGL.onClick.AddListener(ui.DronesStationTOGL);
		ui.EnterExitVehicle = Add<Image>("EnterExitVehicle", panels, false).gameObject;
		// The fadeout's own fields are filled under the vehicle prompt.
		Wire(ui.EnterExitVehicle.AddComponent<fadeout>(), ui.EnterExitVehicle.transform);
		Transform people = Obj("People", null).transform;
		ui.PeopPregen = Objs("Peop", 20, people);
		ui.PeopPregenSit = Objs("PeopSit", 20, people);
		ui.PeopPregenLOD = Objs("PeopLOD", 20, people);
		ui.PeopPregenSitLOD = Objs("PeopSitLOD", 20, people);
		// Only the full standing and sitting people get Animators; the LOD versions get none.
		foreach (GameObject p in ui.PeopPregen) p.AddComponent<Animator>();
		foreach (GameObject p in ui.PeopPregenSit) p.AddComponent<Animator>();
		// The lost signal warning starts hidden.
		ui.Signal = Obj("Signal", panels, false).AddComponent<LostSignal>();
		ui.LocBldAntene = Add<Button>("LocBldAntene", panels).gameObject;
		ui.HighlighterPREFAB = Obj("Highlighter", prefabs);
		ui.HighlighterPREFAB_DownLevel = Obj("HighlighterDown", prefabs);
		foreach (GameObject hl in new GameObject[] { ui.HighlighterPREFAB, ui.HighlighterPREFAB_DownLevel }) { Obj("Ring", hl.transform); Obj("Arrow", hl.transform); }
		CountHighlighter reactors = Obj("ReactorsCount", panels, false).AddComponent<CountHighlighter>();
		// Set is used because the fields may not be public. The count covers building IDs 13 and
		// 43.
		Set(reactors, "IDcheck", new int[] { 13, 43 });
		Set(reactors, "Self", Add<Text>("Count", reactors.transform));
		Set(reactors, "HighlightButton", Obj("HighlightBtn", reactors.transform, false));
		// Find reaches the HighlightBtn object created two lines up, by its name.
		reactors.transform.Find("HighlightBtn").gameObject.AddComponent<Button>().onClick.AddListener(reactors.ToggleHighlight);
		// the energy bar's toggle shows the count
		Add<Toggle>("ReactorsCountBtn", panels).onValueChanged.AddListener(reactors.gameObject.SetActive);
		ui.ModeBuildsList = new GameObject[28];
		// There are 28 mode buildings, each with a matching asset bundle slot and loaded object
		// slot.
		for (int i = 0; i < 28; i++) ui.ModeBuildsList[i] = Obj("ModeBuild" + i, panels);
		ui.AssetBunldMOD = new AssetBundle[28];
		ui.MODE_LOADED = new GameObject[28];
		// the orbital station's 40 cryo cells
		ui.CrioCELLS = new GameObject[40];
		// The 40 cryo cells sit under colony 10 and are active.
		for (int i = 0; i < 40; i++) ui.CrioCELLS[i] = Obj("CrioCELL" + i, cliff[10].transform);
		// 1 << 8 is 256, the colonies' ground layer only; 1 is the Default layer only.
		ui.RaycastTERRAonly = 1 << 8;
		ui.RaycastBLDonly = 1;
		// The grade buttons' indexes 0 to 2 line up with the storage upgrades 216 to 218.
		ui.Spec_GradeID = new int[] { 216, 217, 218 };
		ui.Spec_GradeBtns = new Image[3];
		for (int i = 0; i < 3; i++)
		{
			// A copy, so each grade button passes its own index to GradeTo.
			int up = i;
			ui.Spec_GradeBtns[i] = Add<Image>("Spec_GradeBtn" + i, panels);
			ui.Spec_GradeBtns[i].gameObject.AddComponent<Button>().onClick.AddListener(() => ui.GradeTo(up));
		}
		// Every USER_UI field still null gets a placeholder under GameUI, except GhostOfPrebuild,
		// which stays null. This must follow all the explicit ui fields above, and the lines below
		// depend on objects it made: LocaRegenBTN, ModeWindow, the honour buttons, the Spec panels
		// and the locks.
		Wire(ui, panels, "GhostOfPrebuild");
		// The cinematic UI moves out of the inactive GameUI, so it can show while the game panels
		// are off.
		ui.CinamaticUI.transform.SetParent(uiObj.transform);
		// the cliffs a regeneration may use, on the regenerate button; the mode window's toggles
		Toggle[] cliffs = Many<Toggle>("SelectCliffForGen", 9, ui.LocaRegenBTN.transform);
		foreach (Toggle t in cliffs) t.isOn = true;
		// Set runs after Wire, so this array replaces the empty one Wire gave SelectCliffForGen.
		Set(ui, "SelectCliffForGen", cliffs);
		ui.ModeParams = Many<Toggle>("ModeParams", 9, ui.ModeWindow.transform);
		// the mode window, the map's regenerate button, speed, pause, the authority and medal buttons
		Buttons("Mode", 3, ui.ModeWindow.transform, ui.SetMode);
		Add<Button>("ModeOK", ui.ModeWindow.transform).onClick.AddListener(ui.OkMode);
		ui.LocaRegenBTN.AddComponent<Button>().onClick.AddListener(ui.RegenLocation);
		Add<Button>("SpeedBtn", panels).onClick.AddListener(ui.ToggleSpeedUp);
		Add<Button>("PauseBtn", panels).onClick.AddListener(ui.ToggleIngamePause);
		ui.HonorPoints.AddComponent<Button>().onClick.AddListener(ui.CallMedalMsgCurr);
		ui.HonorMessageNext.AddComponent<Button>().onClick.AddListener(ui.CallMedalMsgNext);
		ui.HonorMessagePrev.AddComponent<Button>().onClick.AddListener(ui.CallMedalMsgPrew);
		// the building panel's buttons
		ui.Prior.AddComponent<Button>().onClick.AddListener(ui.PriorBtnAct);
		Add<Button>("ResetPrior", ui.BuildProperties.transform).onClick.AddListener(ui.ResetPriorBtnAct);
		// 90 and -90 turn the building one way or the other; 180 turns it half round.
		ui.Rot90.AddComponent<Button>().onClick.AddListener(() => ui.RotateOn(90));
		ui.Rot_90.AddComponent<Button>().onClick.AddListener(() => ui.RotateOn(-90));
		ui.Rot180.AddComponent<Button>().onClick.AddListener(() => ui.RotateOn(180));
		// The grade buttons are reparented under the panel Wire made.
		foreach (Image b in ui.Spec_GradeBtns) b.transform.SetParent(ui.Spec_GradeAny.transform);
		ui.Spec_DomeTOGL.transform.SetParent(ui.Spec_Dome.transform);
		ui.Spec_NorteDameTOGL.transform.SetParent(ui.Spec_NorteDame.transform);
		ui.Spec_DronesStationTOGL.transform.SetParent(ui.Spec_DronesStation.transform);
		// The IDs run 199 to 204 for gardens, 16 to 21 for cottages (the house prefabs), 129 to
		// 134 for Roman and 193 to 198 for European buildings.
		ui.Spec_GardenChange = Buttons("Variant", 6, ui.Spec_GradeGardenSmall.transform, i => ui.GradeGardenTo(199 + i));
		ui.Spec_CottageChange = Buttons("Variant", 6, ui.Spec_GradeCottegeSmall.transform, i => ui.GradeGardenTo(16 + i));
		ui.Spec_RomanChange = Buttons("Variant", 6, ui.Spec_GradeRoman.transform, i => ui.GradeGardenTo(129 + i));
		ui.Spec_EuropChange = Buttons("Variant", 6, ui.Spec_GradeEurope.transform, i => ui.GradeGardenTo(193 + i));
		// The modular storage's buttons pass 58 and 59, the IDs of the modular storage's upgrade
		// and repair.
		Add<Button>("ModularUp58", ui.Spec_MODULAR.transform).onClick.AddListener(() => ui.ModularUp(58));
		Add<Button>("ModularRep59", ui.Spec_MODULAR.transform).onClick.AddListener(() => ui.ModularRep(59));
		Add<Button>("ResetBridge", ui.Spec_Bridge.transform).onClick.AddListener(ui.ResetBridgeSettings);
		// the colony bar's trade buttons, the cryo thaw
		ui.LOCK_TRADE_PORTAL.AddComponent<Button>().onClick.AddListener(ui.AutoOpenPortalUI);
		ui.LOCK_TRADE_SHUTTLE.AddComponent<Button>().onClick.AddListener(ui.AutoOpenShuttleUI);
		ui.CrioBlock.AddComponent<Button>().onClick.AddListener(ui.UnfrostPeop);
		// the ghost's colours: free, taken
		ui.CanBuildHere.SetColor("_Color", new Color(0f, 1f, 0f, 0.5f));
		ui.NotBuildHere.SetColor("_Color", new Color(1f, 0f, 0f, 0.5f));
		// labels and window titles hold their localization keys
		ui.SpeedUpStatus.text = "Normal";
		ui.TerraListFuncTitle.text = "Give1000to";
		// the colony bar's window buttons, each under its lock
		GameObject[] locks = { ui.LOCK_STORAGE, ui.LOCK_BANK, ui.LOCK_ADMIN, ui.LOCK_UNIVER };
		// The handlers run parallel to locks: entry i opens the window that lock i covers.
		UnityAction[] windows = { ui.TOGGLE_MAIN_STORAGE, ui.TOGGLE_MAIN_BANK, ui.TOGGLE_MAIN_ADMIN, ui.TOGGLE_MAIN_UNIVER };
		for (int i = 0; i < 4; i++)
		{
			// Substring(5) drops the LOCK_ prefix of the field name, so LOCK_STORAGE gives the
			// button OpenSTORAGE.
			Button open = Add<Button>("Open" + locks[i].name.Substring(5), panels);
			// Each lock becomes a child of its button.
			locks[i].transform.SetParent(open.transform);
			open.onClick.AddListener(windows[i]);
		}
		// the administration's buttons: workplace groups, the colony list's functions and rows, statistics, the loan; the
		// storage's reset
		ui.Admin_OnFlag = new GameObject[10];
		for (int i = 0; i < 10; i++)
		{
			int grp = i;
			Button group = Add<Button>("AdminGroup" + i, ui.MAIN_ADMIN.transform);
			ui.Admin_OnFlag[i] = Obj("Admin_OnFlag", group.transform, false);
			group.onClick.AddListener(() => ui.MassOnOff(grp));
		}
		// The six list function buttons pass 0 to 5 to SetTerraListFunc.
		Buttons("TerraListFunc", 6, ui.MAIN_ADMIN.transform, ui.SetTerraListFunc);
		ui.TerraNamesAdminList = new Text[5];
		for (int i = 0; i < 5; i++)
		{
			// A copy, so each row passes its colony index to TerraFunction.
			int to = i;
			Button row = Add<Button>("TerraListRow" + i, ui.TerraListFuncWindow.transform);
			ui.TerraNamesAdminList[i] = Add<Text>("TerraNamesAdminList", row.transform);
			row.onClick.AddListener(() => ui.TerraFunction(to));
		}
		// The three statistics buttons pass 0 to 2 to SetHighlightStats.
		Buttons("HighlightStats", 3, ui.MAIN_ADMIN.transform, ui.SetHighlightStats);
		Add<Button>("ResetOfficeStats", ui.MAIN_ADMIN.transform).onClick.AddListener(ui.ResetOfficeStats);
		Add<Button>("CreditBack", ui.MAIN_ADMIN.transform).onClick.AddListener(ui.CreditBack);
		Add<Button>("ResetStorageStats", ui.MAIN_STORAGE.transform).onClick.AddListener(ui.ResetStorageStats);
		// what research unlocks is locked until it is done
		foreach (GameObject l in new GameObject[] { ui.UranFilterLock, ui.DroneStationLock, ui.FekalijLock, ui.SuperbankLock }) l.SetActive(true);
		// the tourist and isometric view toggles
		Toggle turistMode = Add<Toggle>("TuristMode", panels);
		// The listeners run in the order added: TuristON follows the toggle, IsometricON is
		// switched off, and only then does SetGameCamera choose the camera.
		turistMode.onValueChanged.AddListener(ui.TuristON.SetActive);
		turistMode.onValueChanged.AddListener(on => ui.IsometricON.SetActive(false));
		turistMode.onValueChanged.AddListener(on => ui.SetGameCamera());
		Toggle isometricMode = Add<Toggle>("IsometricMode", panels);
		// The mirror of the tourist toggle: IsometricON follows it, TuristON goes off, then the
		// camera is chosen.
		isometricMode.onValueChanged.AddListener(ui.IsometricON.SetActive);
		isometricMode.onValueChanged.AddListener(on => ui.TuristON.SetActive(false));
		isometricMode.onValueChanged.AddListener(on => ui.SetGameCamera());
		Rex laws = Obj("Laws", ui.MAIN_ADMIN.transform).AddComponent<Rex>();
		// the laws' list
		laws.DocIconSetup = new GameObject[15];
		for (int i = 0; i < 15; i++)
		{
			int law = i;
			Button pick = Add<Button>("Law" + i, laws.transform);
			laws.DocIconSetup[i] = Obj("DocIcon", pick.transform, false);
			// A click first selects the law by its copied index, then calls Refresh.
			pick.onClick.AddListener(() => laws.SetLawID(law));
			pick.onClick.AddListener(laws.Refresh);
		}
		// Wire comes after the law icons are set, so it only creates the remaining fields, such as
		// BtnSign, BtnDeactivate and LawTitle.
		Wire(laws, laws.transform);
		laws.BtnSign.AddComponent<Button>().onClick.AddListener(() => laws.SignOnOff(true));
		laws.BtnDeactivate.AddComponent<Button>().onClick.AddListener(() => laws.SignOnOff(false));
		// The title holds the key of law 0.
		laws.LawTitle.text = "LawTit0";

		// campaign and special tasks
		Campain campain = Obj("Campain", uiObj.transform).AddComponent<Campain>();
		// Forty-one tasks.
		campain.TASKS = new Task[41];
		for (int i = 0; i < 41; i++)
		{
			Task t = Obj("Task" + i, campain.transform).AddComponent<Task>();
			// Wire runs before the texts are set, so TITLE and the other strings replace the empty
			// strings it left. TASK_TEXT2 stays empty for tasks below 24.
			Wire(t, t.transform);
			t.TITLE = "TaskTitle" + i;
			t.PROGNOSE_TEXT = "TaskPrognose" + i;
			t.TASK_TEXT = "TaskText" + i;
			// Every task pays 300 coins; only tasks 2 and 23 also give honour.
			t.REVARD_COINS = 300;
			t.REVARD_HONOR = i == 2 || i == 23;
			// Tasks 24 and up wait for a new day; tasks 35 and up are orbital orders.
			t.WAIT_DAY_START = i >= 24;
			t.WAIT_DAYS = 3;
			t.ORBITAL_ORDER = i >= 35;
			if (i >= 24)
			{
				// five minutes for the goal
				t.TASK_TEXT2 = "TaskTime";
				t.TimeToDone = 300;
			}
			// The first matching branch wins. Task 0 asks for a storage, 1 for water and 2 for 20
			// people. Tasks 35 to 40 ask for a storage and 24 to 34 for 60 people. Tasks 3 to 23
			// ask for 50 per index, so task 5 asks for 250 and task 23 for 1150.
			if (i == 0) t.BuildStorageCnt = 1;
			else if (i == 1) t.BuildWaterCnt = 1;
			else if (i == 2) t.GainPopulation = 20;
			// an orbital order: a new storage
			else if (i >= 35) t.BuildStorageCnt = 1;
			// the others: 60 people in a colony
			else if (i >= 24) t.GainPopulation = 60;
			else t.GainPopulation = 50 * i;
			// the disasters 24-31 bring a weather for two days
			if (i >= 24 && i <= 31)
			{
				// The index runs from 0 to 7: task 24 gets weather 1, task 29 gets 7 and task 31
				// gets 1 again.
				t.SPEC_OWERRIDE_ID = new int[] { 1, 2, 3, 4, 5, 7, 8, 1 }[i - 24];
				t.SPEC_OWERRIDE_DAYS = 2;
				t.TASK_TEXT3 = "TaskDays";
				// Only task 30 plays a cinematic, number 11.
				if (i == 30) t.CINEMATIC_ID = 11;
			}
			campain.TASKS[i] = t;
		}
		// Thirty-nine tutorial blocks, all inactive.
		campain.TutorsBlocks = Objs("TutorBlock", 39, campain.transform);
		// The taskbar starts hidden inside a holder that carries the Animation.
		campain.Taskbar = Obj("Taskbar", Obj("TaskbarHolder", campain.transform).transform, false);
		campain.Taskbar.transform.parent.gameObject.AddComponent<Animation>();
		// Each of these lists has three entries, one per task line.
		campain.TaskLine = Objs("TaskLine", 3, campain.transform);
		campain.TaskDone = Objs("TaskDone", 3, campain.transform);
		campain.TaskFail = Objs("TaskFail", 3, campain.transform);
		campain.TaskText = Many<Text>("TaskText", 3, campain.transform);
		campain.TaskProgress = Many<Image>("TaskProgress", 3, campain.transform);
		campain.TaskProgressText = Many<Text>("TaskProgressText", 3, campain.transform);
		// Wire after the lists, so only the remaining fields such as TitleTask, SkipTutBtn and the
		// tutorial arrows are created here.
		Wire(campain, campain.transform);
		campain.TitleTask.text = "TaskTitle0";
		// The skip tutorial button is shown from the start.
		campain.SkipTutBtn.SetActive(true);
		campain.SkipTutBtn.AddComponent<Button>().onClick.AddListener(campain.SkipTutor);
		// Reward and penalty share GetRevard, with true for the reward and false for the penalty.
		campain.RewardBtn.AddComponent<Button>().onClick.AddListener(() => campain.GetRevard(true));
		campain.ShtrafBtn.AddComponent<Button>().onClick.AddListener(() => campain.GetRevard(false));
		// the tutorial's button and arrows
		Add<Button>("TutorBtn", campain.Taskbar.transform).onClick.AddListener(campain.SetTutor);
		// The arrows step the tutorial back or forward by one.
		campain.TutBack.AddComponent<Button>().onClick.AddListener(() => campain.SetTutorOther(-1));
		campain.TutNext.AddComponent<Button>().onClick.AddListener(() => campain.SetTutorOther(1));
		SpecTaskManage spec = Obj("SpecQwestPanel", uiObj.transform, false).AddComponent<SpecTaskManage>();
		// The panel refers to its own object, which starts inactive.
		spec.SpecQwestPanel = spec.gameObject;
		spec.ReqCnt1 = new int[15];
		spec.ReqCnt2 = new int[15];
		spec.ReqCnt3 = new int[15];
		for (int i = 0; i < 15; i++)
		{
			// All 15 goods need 100 in the first list.
			spec.ReqCnt1[i] = 100;
			// The second list needs 10 of goods 3, 5, 9 and 13; the third list needs 10 of goods 3
			// and 5; every other good needs 0.
			spec.ReqCnt2[i] = i == 3 || i == 5 || i == 9 || i == 13 ? 10 : 0;
			spec.ReqCnt3[i] = i == 3 || i == 5 ? 10 : 0;
		}
		spec.FillCnt1 = new int[15];
		spec.FillCnt2 = new int[15];
		spec.FillCnt3 = new int[15];
		spec.FillIcn1 = new Sprite[15];
		spec.FillIcn2 = new Sprite[15];
		spec.FillIcn3 = new Sprite[15];
		// The second list has two fill rows and the third has three, with matching lines, texts
		// and icons.
		spec.Fill2 = Objs("Fill2", 2, spec.transform);
		spec.Fill3 = Objs("Fill3", 3, spec.transform);
		spec.FillLine2 = Many<Image>("FillLine2", 2, spec.transform);
		spec.FillLine3 = Many<Image>("FillLine3", 3, spec.transform);
		spec.FillTxt2 = Many<Text>("FillTxt2", 2, spec.transform);
		spec.FillTxt3 = Many<Text>("FillTxt3", 3, spec.transform);
		spec.FillIcons2 = Many<Image>("FillIcons2", 2, spec.transform);
		spec.FillIcons3 = Many<Image>("FillIcons3", 3, spec.transform);
		// Wire then creates the rest, such as QwestTitle.
		Wire(spec, spec.transform);
		spec.QwestTitle.text = "stask0";
		ui.SpecTaskLink = spec;

		// cinematics
		Cinema cinema = cinematic.gameObject.AddComponent<Cinema>();
		// Cinema starts disabled, so no shot plays at start.
		cinema.enabled = false;
		cinema.CinemCamera = cinematic.transform;
		// Fifty shots, each with a start and an end point.
		cinema.From = new Transform[50];
		cinema.To = new Transform[50];
		for (int i = 0; i < 50; i++)
		{
			// Shot i flies from (10i, 60, -200) to (10i + 50, 40, -150).
			cinema.From[i] = Obj("ShotFrom" + i, null, true, new Vector3(i * 10f, 60f, -200f)).transform;
			cinema.To[i] = Obj("ShotTo" + i, null, true, new Vector3(i * 10f + 50f, 40f, -150f)).transform;
		}
		for (int i = 47; i <= 49; i++)
		{
			// Shots 47 to 49 move under the wreck's place, which SpecOblom holds; SetParent with
			// false keeps their local values until the next two lines replace them.
			cinema.From[i].SetParent(ui.SpecOblom, false);
			cinema.To[i].SetParent(ui.SpecOblom, false);
			// Their start x is -60, -20 and 20, and their end x is -30, 10 and 50, both 40 apart.
			cinema.From[i].localPosition = new Vector3(-60f + (i - 47) * 40f, 50f, -90f);
			cinema.To[i].localPosition = new Vector3(-30f + (i - 47) * 40f, 20f, -50f);
		}
		// Every shot lasts 5, with fog 0.0019 and no shake.
		cinema.TimeFly = Floats(50, 5f);
		cinema.FogDens = Floats(50, 0.0019f);
		cinema.RegularShake = Floats(50, 0f);
		cinema.PFXfrom = new int[50];
		cinema.PFXto = new int[50];
		cinema.Subtitles = new string[50];
		// Each subtitle holds its key, from Subtitle0 to Subtitle49.
		for (int i = 0; i < 50; i++) cinema.Subtitles[i] = "Subtitle" + i;
		// One inactive PFCcam under the cinematic camera.
		cinema.PFCcam = Objs("PFCcam", 1, cinematic.transform);
		Wire(cinema, cinematic.transform);
		// USER_UI keeps the Cinema so it can enable it.
		ui.EnablerCinemLink = cinema;

		// UI effects and keys; the game's menu button, which Escape presses once the dialog and the build panel are closed
		Button menu = Add<Button>("MenuBtn", panels);
		menu.onClick.AddListener(() => h.Menu.SetActive(true));
		// Escape presses this button only while the two listed objects are hidden, and the right
		// mouse button is ignored.
		H_Escape_key escape = menu.gameObject.AddComponent<H_Escape_key>();
		escape.CheckIfHided = new GameObject[] { h.MessageWindow, ui.BuildPanel };
		escape.ReactOnRMB = false;
		// Yes and No, made by Wire under the canvas, move inside the message window; Enter presses
		// Yes and Escape presses No.
		h.MessageYes.transform.SetParent(h.MessageWindow.transform);
		h.MessageNo.transform.SetParent(h.MessageWindow.transform);
		h.MessageYes.gameObject.AddComponent<H_Enter_key>();
		h.MessageNo.gameObject.AddComponent<H_Escape_key>();
		// the build panel's cancel button
		Button cancel = Add<Button>("Cancel", ui.BuildPanel.transform);
		// The cancel button gets an Escape handler of its own, with that handler's fields filled
		// under the button.
		Wire(cancel.gameObject.AddComponent<H_Escape_key>(), cancel.transform);
		cancel.onClick.AddListener(ui.CancelBuild);
		// the build list: a button for each building with a price
		ui.BuildNewBtn.gameObject.AddComponent<Button>().onClick.AddListener(() => ui.BuildList.SetActive(true));
		for (int i = 0; i < bld.Length; i++)
		{
			// A price of 0 or less skips a building: the raiders 99 to 102 and the free place 253.
			// That leaves 257 buttons out of 262.
			if (bld[i].GetComponent<BLD>().BuildPrice_ICmoney <= 0) continue;
			// A copy, so each button passes its own building ID.
			int id = i;
			Button choose = Add<Button>("Build" + i, ui.BuildList.transform);
			Add<Text>("Name", choose.transform).text = "Name" + i;
			choose.onClick.AddListener(() => ui.BuildListChoose(id));
		}
		// The Loader under the canvas holds a Spinner and is driven by H_loader.
		Obj("Spinner", Obj("Loader", canvas).transform).transform.parent.gameObject.AddComponent<H_loader>();
		foreach (FadeTextUI[] pops in new FadeTextUI[][] { ui.IncCredit, ui.DecCredit, ui.DecSteal })
			foreach (FadeTextUI f in pops)
			{
				// Each credit pop-up gets a background image, starts 30 up, rises at 20 and fades
				// at 1.
				f.MySprite = f.gameObject.AddComponent<Image>();
				f.startColorBG = new Color(0f, 0f, 0f, 0.5f);
				f.startColorText = Color.white;
				f.SpeedMoveUp = 20f;
				f.FadeSpeed = 1f;
				f.transform.localPosition = new Vector3(0f, 30f, 0f);
			}
		// the price signs of the drones and the shuttle
		foreach (GameObject d in ui.AviationPrefab)
			foreach (string plash in new string[] { "SellPlash", "BuyPlash" }) Fading(d.transform.Find(plash).gameObject, true);
		// The shared signs are not owned by a drone.
		Fading(ui.PrefSellFade, false);
		Fading(ui.PrefBuyFade, false);
		foreach (GameObject a in ui.UnderAttCliff)
		{
			a.AddComponent<Image>();
			// The attack warnings loop their fade.
			a.AddComponent<FadeLoop>();
		}
		ui.EventButton.AddComponent<Button>().onClick.AddListener(ui.ClickLastEventBtn);
		ui.EventButtonNew.AddComponent<Image>();
		// The new event marker pulses with both values at 0.5, like the sleep mark.
		H_Pulsar pulse = ui.EventButtonNew.AddComponent<H_Pulsar>();
		pulse.AmpitudeMul = pulse.AmpitudeOffset = 0.5f;
		foreach (Button b in h.Achieve_Btn)
		{
			// Each achievement button gets a hidden hint with a background and a text.
			GameObject hint = Obj("Hint", b.transform, false);
			Add<Image>("BG", hint.transform);
			Add<Text>("Text", hint.transform);
			b.gameObject.AddComponent<H_HaveHint>().HintLink = hint;
		}
		H_ObjectUI mark = Add<Image>("CliffMark", panels).gameObject.AddComponent<H_ObjectUI>();
		// The mark follows colony 0 and slides along the screen border, 5 percent in.
		mark.ConnectedTo = cliff[0].transform;
		mark.SlideByScreenSide = true;
		mark.SlideBorderSizePercent = 5f;
		Wire(mark, mark.transform);
		CursorIn3d cursor = Obj("Cursor3D", canvas, false).AddComponent<CursorIn3d>();
		cursor.MainCanvas = canvas.gameObject.GetComponent<RectTransform>();
		cursor.My = cursor.gameObject.AddComponent<RectTransform>();
		// The 3D cursor appears and disappears with the TV 3D toggle, which starts off, like the
		// cursor.
		h.Settings_TV3D.onValueChanged.AddListener(cursor.gameObject.SetActive);
		Obj("Stars", null).AddComponent<StarAligh>();
		Obj("Billboard", null).AddComponent<H_Bboard>();

		// Closes what BeginScene opened.
		EngineLoop.EndScene();
	}

	/// <summary>
	/// SetParent keeps the world position, so the position is then set locally to local. The active
	/// flag is applied last.
	/// </summary>
	static GameObject Obj(string name, Transform parent, bool active = true, Vector3 local = default(Vector3))
	{
		GameObject go = new GameObject(name);
		if (parent != null) go.transform.SetParent(parent);
		go.transform.localPosition = local;
		go.SetActive(active);
		return go;
	}

	/// <summary>
	/// The component's object is named name and set active unless active is false.
	/// </summary>
	static T Add<T>(string name, Transform parent, bool active = true) where T : Component
	{
		return Obj(name, parent, active).AddComponent<T>();
	}

	/// <summary>
	/// Each element gets the name plus its index, so "Slot" gives Slot0, Slot1 and so on. Every
	/// object is active.
	/// </summary>
	static T[] Many<T>(string name, int n, Transform parent) where T : Component
	{
		T[] a = new T[n];
		for (int i = 0; i < n; i++) a[i] = Add<T>(name + i, parent);
		return a;
	}

	/// <summary>
	/// Wire fills each element's missing fields under that element's own object.
	/// </summary>
	static T[] Wired<T>(string name, int n, Transform parent) where T : Component
	{
		T[] a = Many<T>(name, n, parent);
		foreach (T c in a) Wire(c, c.transform);
		return a;
	}

	/// <summary>
	/// Unlike Many, these plain objects are all created inactive.
	/// </summary>
	static GameObject[] Objs(string name, int n, Transform parent)
	{
		GameObject[] a = new GameObject[n];
		for (int i = 0; i < n; i++) a[i] = Obj(name + i, parent, false);
		return a;
	}

	/// <summary>
	/// The value is clamped to the slider's range at this moment, which is 0 to 1 until a caller
	/// changes it.
	/// </summary>
	static Slider Slide(string name, Transform parent, float value)
	{
		Slider s = Add<Slider>(name, parent);
		s.value = value;
		return s;
	}

	/// <summary>
	/// Setting isOn here happens before any listener is added.
	/// </summary>
	static Toggle Tog(string name, Transform parent, bool on)
	{
		Toggle t = Add<Toggle>(name, parent);
		t.isOn = on;
		return t;
	}

	// buttons that call the handler with their index
	static Button[] Buttons(string name, int n, Transform parent, Action<int> click)
	{
		Button[] a = Many<Button>(name, n, parent);
		for (int i = 0; i < n; i++)
		{
			// A copy, so each button passes its own index to click.
			int k = i;
			a[i].onClick.AddListener(() => click(k));
		}
		return a;
	}

	// a toggle button whose child 1 is its "off" mark
	static Button Toggler(string name, Transform parent)
	{
		// The On child is index 0 and active; Off is index 1 and starts hidden.
		Button b = Add<Button>(name, parent);
		Obj("On", b.transform);
		Obj("Off", b.transform, false);
		return b;
	}

	/// <summary>
	/// Pitch turns the camera about x only, so a positive value looks down. Each camera gets its
	/// own Camera, AudioListener and H_camera.
	/// </summary>
	static H_camera Cam(string name, Vector3 pos, bool initial, float pitch = 0f)
	{
		GameObject go = Obj(name, null, true, pos);
		go.transform.rotation = Quaternion.Euler(pitch, 0f, 0f);
		go.AddComponent<Camera>();
		go.AddComponent<AudioListener>();
		H_camera c = go.AddComponent<H_camera>();
		c.InitialCamera = initial;
		return c;
	}

	static GameObject Drone(string name, int capacity, Transform parent)
	{
		GameObject go = Obj(name, parent);
		TECH t = go.AddComponent<TECH>();
		// Both the full and the current capacity start at the given value.
		t.Capacity = t.CurrCapacity = capacity;
		t.Agrar = capacity == 2;
		// Thirty inactive good models, one per good index.
		t.TovVis = Objs("TovVis", 30, go.transform);
		Set(t, "SellPlash", Add<TextMesh>("SellPlash", go.transform, false).gameObject);
		Set(t, "BuyPlash", Add<TextMesh>("BuyPlash", go.transform, false).gameObject);
		// Wire follows the explicit fields, so it does not replace the two signs.
		Wire(t, go.transform);
		return go;
	}

	static Animator[] Flyers(string name, Transform parent, RuntimeAnimatorController controller)
	{
		// Three animators of one kind, all sharing the given controller.
		Animator[] a = Many<Animator>(name, 3, parent);
		foreach (Animator f in a) f.runtimeAnimatorController = controller;
		return a;
	}

	static void Fading(GameObject text, bool ownedByDrone)
	{
		// The sign gets a sprite background, then a FadeText that fades and rises at 0.5.
		Add<SpriteRenderer>("BG", text.transform);
		FadeText f = text.AddComponent<FadeText>();
		f.FadeSpeed = 0.5f;
		f.SpeedMoveUp = 0.5f;
		f.OwnedByDrone = ownedByDrone;
	}

	// a carrier of goods on a building: its body, its goods' models, its price signs
	static T Carrier<T>(string name, Transform building) where T : MonoBehaviour
	{
		// The carrier stands 2 m above its building; its Body child starts hidden.
		GameObject go = Obj(name, building, true, new Vector3(0f, 2f, 0f));
		Obj("Body", go.transform, false);
		T c = go.AddComponent<T>();
		// Field returns null when the type has no TovVis, so one helper serves carriers with and
		// without good models.
		if (Field(c, "TovVis") != null)
		{
			GameObject[] models = Objs("TovVis", 30, go.transform);
			// Each model gets a visible Load child and a hidden Load2 child.
			foreach (GameObject m in models) { Obj("Load", m.transform); Obj("Load2", m.transform, false); }
			Set(c, "TovVis", models);
		}
		// The signs are created only for the fields the type actually has.
		foreach (string sign in new string[] { "SellPlash", "BuyPlash" })
			if (Field(c, sign) != null) Set(c, sign, Add<TextMesh>(sign, go.transform, false).gameObject);
		// Wire runs last, after the models and signs are in place.
		Wire(c, go.transform);
		return c;
	}

	static void Storage(GameObject prefab, int max)
	{
		// The storage covers 20 goods. It raises each maximum, asks for 1 of each and marks it as
		// virtual; the price is left unchanged.
		BLD b = prefab.GetComponent<BLD>();
		b.Storage = true;
		// This replaces the plan the prefab loop gave, and the grid pass later copies it.
		prefab.GetComponent<BoxCollider>().size = new Vector3(10f, 10f, 10f);
		for (int t = 0; t < 20; t++)
		{
			b.TovMax[t] = max;
			b.Tov_REQ[t] = 1;
			b.Tov_REQVIRT[t] = true;
		}
	}

	static AudioClip[] Clips(string name, int n)
	{
		AudioClip[] a = new AudioClip[n];
		// Each clip is 132300 samples of mono at 44100 Hz, three seconds long, and nothing is
		// written into it.
		for (int i = 0; i < n; i++) a[i] = AudioClip.Create(name + i, 44100 * 3, 1, 44100, false);
		return a;
	}

	static Color[] Colors(int n, Color c)
	{
		Color[] a = new Color[n];
		// Each entry gets the same colour.
		for (int i = 0; i < n; i++) a[i] = c;
		return a;
	}

	static Sprite Blank()
	{
		// A 2 by 2 texture, pivot at the bottom left and 100 pixels per unit, so the sprite is
		// 0.02 units across.
		return Sprite.Create(new Texture2D(2, 2), new Rect(0f, 0f, 2f, 2f), Vector2.zero, 100f);
	}

	// a colour for each day phase's start: midnight, 6:00, noon, 18:00, and midnight again
	static Color[] Day(Color night, Color dawn, Color noon, Color dusk)
	{
		// The first and last entries are the same night colour.
		return new Color[] { night, dawn, noon, dusk, night };
	}

	static float[] Floats(int n, float v)
	{
		float[] a = new float[n];
		// Every entry gets v.
		for (int i = 0; i < n; i++) a[i] = v;
		return a;
	}

	static FieldInfo Field(object o, string name)
	{
		// Only the type's own fields and public inherited ones are found, since private fields of
		// base classes are not returned. The result is null when there is no match.
		return o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
	}

	static void Set(object o, string name, object v)
	{
		// The field must exist, because a null result from Field throws here.
		Field(o, name).SetValue(o, v);
	}

	// what the scene file gives every serialised field still unset: empty arrays and strings, a plain object
	static void Wire(Component c, Transform parent, params string[] unset)
	{
		// Every instance field is read, public or not.
		foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
		{
			// A field is skipped if it is marked NonSerialized, if it is non-public without
			// SerializeField, or if its name is in unset.
			if (f.IsDefined(typeof(NonSerializedAttribute), false) || (!f.IsPublic && !f.IsDefined(typeof(SerializeField), false)) || Array.IndexOf(unset, f.Name) >= 0) continue;
			// Value types arrive boxed and are never null, so ints, floats, bools and colours
			// always keep their values.
			object v = f.GetValue(c);
			Type t = f.FieldType;
			// Unity objects go through their own != operator, so a destroyed reference also counts
			// as unset.
			if (v is UnityEngine.Object o ? o != null : v != null) continue;
			// The chain: an array becomes empty, a string becomes "", a GameObject becomes an
			// inactive child named after the field, and a Transform an active one. A Material uses
			// the Standard shader. Any concrete UnityEngine component type goes on a new active
			// child. Any other type, such as the game's own scripts or a Sprite, stays null.
			if (t.IsArray) f.SetValue(c, Array.CreateInstance(t.GetElementType(), 0));
			else if (t == typeof(string)) f.SetValue(c, "");
			else if (t == typeof(GameObject)) f.SetValue(c, Obj(f.Name, parent, false));
			else if (t == typeof(Transform)) f.SetValue(c, Obj(f.Name, parent).transform);
			else if (t == typeof(Material)) f.SetValue(c, new Material(Shader.Find("Standard")));
			else if (typeof(Component).IsAssignableFrom(t) && !t.IsAbstract && t.Namespace != null && t.Namespace.StartsWith("UnityEngine")) f.SetValue(c, Obj(f.Name, parent).AddComponent(t));
		}
	}
}
