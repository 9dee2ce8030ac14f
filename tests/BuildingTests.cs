using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

public class BuildingTests
{
	// The build list's button puts up the building's ghost (a portal's runs none of the portal's code); it follows the
	// pointer on the colony's grid and R turns it; a click on the storage's place (the ghost in the taken colour) builds
	// nothing, on a free place (in another colour) a site turned as the ghost with the building's prices; Escape puts the
	// ghost away. The drones bring the goods and the site becomes its building, paid once, as a second building placed
	// the same way; a cathedral that costs more than the colony has waits with its goods in.
	[Fact]
	public void BuildListGhostAndClickGiveSitesThatBecomeTheirBuildings()
	{
		TERRA t = Colony();
		USER_UI ui = USER_UI.singletone;
		// The portal's ghost runs none of the portal's code, so choosing it logs no exception.
		Assert.DoesNotContain("Exception", World.Log(() => { Choose(40); World.Press(KeyCode.Escape); }));
		// Escape puts the ghost away and does not open the menu.
		Assert.False(H.singletone.Menu.activeSelf);
		Choose(3);
		Assert.False(ui.BuildList.activeSelf);
		Point(t, new Vector3(11f, 0f, 31f));
		// The pointer at (11, 0, 31) snaps the grid to (12.5, 0, 32.5) from the colony's centre.
		Assert.True((ui.GridOfPrebuild.position - t.transform.position - new Vector3(12.5f, 0f, 32.5f)).magnitude < 0.01f);
		Assert.True(ui.GhostOfPrebuild.position == ui.GridOfPrebuild.position);
		World.Press(KeyCode.R);
		Assert.Equal(90f, ui.GhostOfPrebuild.rotation.eulerAngles.y, 1);
		Point(t, World.FirstStorage(t).transform.position - t.transform.position);
		// The ghost's colour over the storage, the taken colour.
		Color taken = ui.GhostOfPrebuild.Find("Grid").GetComponent<Renderer>().material.color;
		Click();
		// A BuildIt of -1 means a finished building, so no site was made.
		Assert.DoesNotContain(t.AllBlds, b => b.BuildIt != -1);
		Point(t, new Vector3(11f, 0f, 31f));
		Assert.NotEqual(taken, ui.GhostOfPrebuild.Find("Grid").GetComponent<Renderer>().material.color);
		Click();
		World.Press(KeyCode.Escape);
		EngineLoop.Run(2);
		Assert.Equal(-1, USER_UI.BldID);
		// `== null` is also true for a destroyed Unity object.
		Assert.True(ui.GhostOfPrebuild == null);
		BLD site = Assert.Single(t.AllBlds, b => b.BuildIt == 3);
		Assert.Equal(90f, site.transform.rotation.eulerAngles.y, 1);
		// Building 3 costs 5 metal and 100 money.
		Assert.Equal(5, site.Tov_REQ[(int)ResType.Metall]);
		Assert.Equal(100, site.Prod_REQ_ICmoney);
		// The cathedral costs more than the colony has, so it waits with its goods in.
		BLD church = Site(156, t, new Vector3(0f, 0f, 50f));
		World.Press(KeyCode.Escape);
		// The longer step is set back in finally, so a failed assert does not pass it on to other
		// tests.
		EngineLoop.FrameStep = 0.2f;
		try
		{
			Assert.NotNull(World.Construct(1, t, new Vector3(-11f, 0f, 31f)));
			// The site turns into its building and the cathedral receives its 5 metal.
			Assert.True(World.RunUntil(() => site == null && church.Tov[(int)ResType.Metall] == 5, 1500));
			// These frames let the registry take in the new building.
			EngineLoop.Run(20);
		}
		finally
		{
			EngineLoop.FrameStep = 0.02f;
		}
		BLD plant = Assert.Single(t.AllBlds, b => b.BuildID == 3);
		Assert.Equal(90f, plant.transform.rotation.eulerAngles.y, 1);
		Assert.Equal(200, t.Stats_RESERVED1[0]);
		Assert.True(church != null);
	}

	// The orbital station is built on its free places: a click on a place opens its panel, the build list's button for the
	// core turns the place into a site, which the orbit pays and which becomes the core; the core sends the orbit's drones,
	// which bring a solar panel's site on another place its metal from the core.
	[Fact]
	public void TheOrbitIsBuiltOnItsPlaces()
	{
		World.NewGame();
		TERRA orbit = USER_UI.singletone.AllTERRA[10];
		World.Click(Array.Find(orbit.AllBlds, b => b.BuildID == 253));
		Choose(254);
		Assert.True(World.RunUntil(() => USER_UI.OrbCoreLinkAsBool, 10));
		Assert.Equal(100, orbit.Stats_RESERVED1[0]);
		// The used place is now destroyed but stays in AllBlds, where it compares equal to null.
		World.Click(Array.Find(orbit.AllBlds, b => b != null && b.BuildID == 253));
		Choose(4);
		EngineLoop.FrameStep = 0.2f;
		try
		{
			// Drones bring the solar panel's metal from the core, which takes up to 3000 long
			// frames.
			Assert.True(World.RunUntil(() => Array.Exists(orbit.AllBlds, b => b != null && b.BuildID == 4), 3000));
		}
		finally
		{
			EngineLoop.FrameStep = 0.02f;
		}
		Assert.Equal(3, orbit.DronesCnt);
		Assert.Equal(200, orbit.Stats_RESERVED1[0]);
		Assert.Equal(6, Array.FindAll(orbit.AllBlds, b => b != null && b.BuildID == 253).Length);
	}

	// ResetBldArrayPhase1/ResetBldArray take in what carries the colony's tag, storages into AllStrg, and FormateTable
	// pairs the placed site's request with the storage that holds its goods; the finished site leaves the registry and the
	// table, its building joins the registry.
	[Fact]
	public void RegistryAndDeliveryTablePairTheSiteWithTheStorage()
	{
		TERRA t = Colony();
		BLD storage = World.FirstStorage(t);
		BLD site = Site(1, t, new Vector3(11f, 0f, 31f));
		Assert.Contains(storage, t.AllStrg);
		// Pair returns a non-negative index once the delivery table pairs the site with the
		// storage for metal.
		Assert.True(Pair(t, site, storage, (int)ResType.Metall) >= 0);
		// A site only requests goods and never appears as a source.
		Assert.DoesNotContain(site, t.DRN_From);
		EngineLoop.FrameStep = 0.2f;
		try
		{
			Assert.True(World.RunUntil(() => site == null, 1500));
		}
		finally
		{
			EngineLoop.FrameStep = 0.02f;
		}
		// These frames let the registry and the table drop the finished site.
		EngineLoop.Run(3);
		Assert.DoesNotContain(site, t.AllBlds);
		Assert.Equal(-1, Pair(t, site, storage, (int)ResType.Metall));
		Assert.Contains(t.AllBlds, b => b.BuildID == 1 && (b.transform.position - t.transform.position - new Vector3(12.5f, 0f, 32.5f)).magnitude < 0.01f);
	}

	// a right click on the building's grid puts the building to sleep and shows its ZZZ; the pointer over it shows
	// BldHint with the building's localized name.
	[Fact]
	public void GridRightClickSleepsAndHoverNamesTheBuilding()
	{
		TERRA t = Colony();
		BLD b = World.Construct(1, t, new Vector3(11f, 0f, 31f));
		// Button 1 is the right click.
		World.Click(b, 1);
		Assert.True(b.Sleep);
		Assert.True(b.MyZZZAsAllowSleep.activeSelf);
		Assert.True(USER_UI.singletone.BldHint.activeSelf);
		Assert.Equal("Building 1", USER_UI.singletone.BldHintName.text);
	}

	// A house's night light is out by day and lit at night; the mine's work effect, drill animation and sound run while it
	// digs and stop when the grid's right click puts it to sleep.
	[Fact]
	public void NightLightsFollowTheClockAndWorkEffectsTheWork()
	{
		TERRA t = Colony();
		BLD house = Array.Find(t.AllBlds, b => b.BuildID == 16), mine = Array.Find(t.AllBlds, b => b.BuildID == 1);
		EngineLoop.FrameStep = 0.2f;
		try
		{
			// Three hours in it is day; eight more hours later it is night.
			World.RunHours(3);
			Assert.False(house.NightLight[0].activeSelf);
			Assert.True(mine.WorkEmmision[0].enableEmission && mine.Prod_REQ_Animation.isPlaying && mine.MyWorkSound.isPlaying);
			World.Click(mine, 1);
			Assert.False(mine.WorkEmmision[0].enableEmission || mine.Prod_REQ_Animation.isPlaying || mine.MyWorkSound.isPlaying);
			World.RunHours(8);
			Assert.True(house.NightLight[0].activeSelf);
		}
		finally
		{
			EngineLoop.FrameStep = 0.02f;
		}
	}

	// the priority button cycles 0 -> 3 (shown "I") and the delivery table serves higher priorities first;
	// the reset button sets every priority back to 0, on the sandbox's simulation map too, where a building of the level
	// below stands.
	[Fact]
	public void PriorityButtonsOrderTheDeliveryTable()
	{
		TERRA t = Colony();
		BLD storage = World.Construct(0, t, new Vector3(-11f, 0f, 31f));
		BLD first = Site(1, t, new Vector3(11f, 0f, -31f));
		World.Press(KeyCode.Escape);
		BLD second = Site(1, t, new Vector3(21f, 0f, -31f));
		// At equal priority the earlier site comes first.
		Assert.True(Pair(t, first, storage, 0) < Pair(t, second, storage, 0));
		World.Press(KeyCode.Escape);
		World.Click(second);
		// One click takes priority 0 to 3, which shows as "I".
		World.Click(USER_UI.singletone.Prior.GetComponent<Button>());
		Assert.Equal(3, second.Prior);
		Assert.Equal("I", USER_UI.singletone.PriorVal.text);
		Assert.True(Pair(t, second, storage, 0) < Pair(t, first, storage, 0));
		World.Click(USER_UI.singletone.BuildProperties.transform.Find("ResetPrior").GetComponent<Button>());
		Assert.Equal(0, second.Prior);
		Assert.True(Pair(t, first, storage, 0) < Pair(t, second, storage, 0));
		World.Build();
		Program.Play();
		World.Click("Mode0");
		World.Click("ModeOK");
		// Building 63 stands on the simulation map, TerraFuncLink[2], in the sandbox mode Mode0.
		BLD deep = World.Construct(63, USER_UI.singletone.TerraFuncLink[2], new Vector3(11f, 0f, 31f));
		World.Click(deep);
		World.Click(USER_UI.singletone.Prior.GetComponent<Button>());
		World.Click(USER_UI.singletone.BuildProperties.transform.Find("ResetPrior").GetComponent<Button>());
		Assert.Equal(0, deep.Prior);
	}

	// A click on the storage opens its panel with its grade buttons; priority II and the first grade button: GradeTo pays
	// the upgrade's price and puts it in place of the storage with its goods (less 2) and priority; the upgrade takes the
	// producers' goods in as the storage did: the delivery table pairs it with the mine for its metal.
	[Fact]
	public void GradeButtonReplacesTheStorageForItsPrice()
	{
		TERRA t = Colony();
		USER_UI ui = USER_UI.singletone;
		BLD old = World.FirstStorage(t);
		World.Click(old);
		Assert.True(ui.Spec_GradeBtns[0].gameObject.activeInHierarchy);
		// Priority 0 shows as "-"; two clicks give 0 -> 3 -> 2, shown as "II".
		Assert.Equal("-", ui.PriorVal.text);
		World.Click(ui.Prior.GetComponent<Button>());
		World.Click(ui.Prior.GetComponent<Button>());
		Assert.Equal("II", ui.PriorVal.text);
		int food = old.Tov[2], money = t.ICmoney;
		World.Click(ui.Spec_GradeBtns[0].GetComponent<Button>());
		EngineLoop.Run(3);
		Assert.Equal(money - 100, t.ICmoney);
		Assert.True(old == null);
		BLD up = Assert.Single(t.AllBlds, b => b.BuildID == 216);
		// The upgrade keeps the food less 2.
		Assert.Equal(food - 2, up.Tov[2]);
		Assert.Equal(2, up.Prior);
		BLD site = Site(1, t, new Vector3(11f, 0f, 31f));
		BLD mine = Array.Find(t.AllBlds, b => b.BuildID == 1);
		Assert.True(Pair(t, up, mine, (int)ResType.Metall) >= 0);
		Assert.True(Pair(t, site, mine, (int)ResType.Metall) >= 0);
	}

	// 13.5 s into the game, however long the menu showed before (quietly), each colony's first storage sends out three
	// drones at its parking place; a storage built from the build list sends none, as its colony has some.
	[Fact]
	public void FirstStorageSendsThreeDrones()
	{
		World.Build();
		EngineLoop.Frame();
		// The 1000 quiet menu frames show that the drones' 13.5 s is counted from the start of the
		// game, not from startup.
		Assert.DoesNotContain("Exception", World.Log(() => EngineLoop.Run(1000)));
		Program.NewGame();
		TERRA t = USER_UI.singletone.CurrentTerra;
		BLD storage = World.FirstStorage(t);
		Time.timeScale = 10f;
		EngineLoop.Run(70);
		for (int i = 0; i < 3; i++)
			Assert.Equal(3, USER_UI.singletone.TerraFuncLink[i].DronesCnt);
		Assert.Contains(Object.FindObjectsOfType<TECH>(), d => d.MyTerra == t && (d.transform.position - storage.ParkingPlace.position).magnitude < 5f);
		Time.timeScale = 1f;
		// The colony already has drones, so the new storage adds none and the count stays 3.
		Assert.NotNull(World.Construct(0, t, new Vector3(0f, 0f, 30f)));
		Assert.Equal(3, t.DronesCnt);
	}

	// Not enough money: the storage's grade button, the house's variant button, the modular storage's module and
	// replacement buttons show "nomoney", take nothing and place nothing.
	[Fact]
	public void NotEnoughMoneyIsRefused()
	{
		TERRA t = Colony();
		USER_UI ui = USER_UI.singletone;
		BLD modular = World.Construct(57, t, new Vector3(11f, 0f, 31f)), house = Array.Find(t.AllBlds, x => x.BuildID == 16);
		foreach ((BLD b, Button buy) in new[] { (World.FirstStorage(t), ui.Spec_GradeBtns[0].GetComponent<Button>()), (house, ui.Spec_CottageChange[3]), (modular, Module("ModularUp58")), (modular, Module("ModularRep59")) })
		{
			World.Click(b);
			// 30 is set after the panel opens and before each purchase; it is below every price
			// here (100 for grade, module and replacement, 40 for the house variant).
			t.ICmoney = 30;
			// The window is hidden first, so that only this click's refusal can show it.
			H.singletone.MessageWindow.SetActive(false);
			World.Click(buy);
			Assert.True(H.singletone.MessageWindow.activeSelf);
			Assert.Equal("Not enough money", H.singletone.MessageText.text);
			Assert.Equal(30, t.ICmoney);
		}
		// One frame gives any placement the chance to happen before the check that nothing new
		// stands.
		EngineLoop.Frame();
		Assert.True(modular != null && house != null && World.FirstStorage(t) != null);
		Assert.DoesNotContain(Object.FindObjectsOfType<BLD>(), x => x.BuildID == 216 || x.BuildID == 19 || x.BuildID == 58 || x.BuildID == 59);
	}

	// A building that goes without BuildDestroy (the modular storage's replacement destroys it) leaves its colony too: the
	// storage count goes down and the colony's list drops it.
	[Fact]
	public void ReplacedStorageLeavesTheColonysCountAndList()
	{
		TERRA t = Colony();
		BLD modular = World.Construct(57, t, new Vector3(11f, 0f, 31f));
		// The count is 2: the first storage and the modular one.
		Assert.Equal(2, t.StorageCount);
		World.Click(modular);
		World.Click(Module("ModularRep59"));
		EngineLoop.Run(4);
		Assert.Equal(1, t.StorageCount);
		Assert.DoesNotContain(t.AllBlds, b => b.BuildID == 57);
	}

	// Sleep only where AllowSleep; the hint of a site under the pointer names what it builds.
	[Fact]
	public void SleepNeedsAllowSleepAndTheHintKnowsSites()
	{
		TERRA t = Colony();
		BLD b = World.Construct(1, t, new Vector3(11f, 0f, 31f));
		b.AllowSleep = false;
		World.Click(b, 1);
		Assert.False(b.Sleep);
		Site(3, t, new Vector3(11f, 0f, -31f));
		Assert.Equal("Building 3 (under construction)", USER_UI.singletone.BldHintName.text);
	}

	// The modular storage's panel: its module button puts a module on its place 0 (its roof), its replacement button a 59
	// in its place; a house's panel: its variant button puts that variant in its place; each pays.
	[Fact]
	public void ModulesAndGardenGradePayAndPlace()
	{
		TERRA t = Colony();
		USER_UI ui = USER_UI.singletone;
		BLD b = World.Construct(57, t, new Vector3(11f, 0f, 31f)), house = Array.Find(t.AllBlds, x => x.BuildID == 16);
		// The module sits 5 units above the modular storage.
		float roof = b.transform.position.y + 5f;
		foreach ((BLD on, Button buy, int price) in new[] { (b, Module("ModularUp58"), 100), (b, Module("ModularRep59"), 100), (house, ui.Spec_CottageChange[3], 40) })
		{
			World.Click(on);
			int money = t.ICmoney;
			World.Click(buy);
			Assert.Equal(money - price, t.ICmoney);
		}
		EngineLoop.Run(3);
		Assert.True(b == null && house == null);
		Assert.Equal(roof, Assert.Single(t.AllBlds, x => x.BuildID == 58).transform.position.y, 2);
		Assert.Single(t.AllBlds, x => x.BuildID == 59);
		Assert.Single(t.AllBlds, x => x.BuildID == 19);
	}

	// grader: a storage whose Tov_PROD[20] reaches -400 becomes BuildPrefabs[216] with its priority, and the upgrade's
	// firstStorageAsUpgr sends drones when the colony has none; DroneHubGrader frees 7 workers once research 73 is done.
	[Fact]
	public void GradersUpgradeAtTheirThresholds()
	{
		TERRA t = Colony();
		BLD storage = World.Construct(0, t, new Vector3(11f, 0f, 31f));
		BLD hub = World.Construct(155, t, new Vector3(-11f, 0f, 31f));
		storage.Prior = 1;
		// -399 is one short of the -400 threshold, so nothing is upgraded yet.
		storage.Tov_PROD[20] = -399;
		EngineLoop.Run(110);
		Assert.True(storage != null);
		Assert.Equal(-9, hub.Humans);
		storage.Tov_PROD[20] = -400;
		USER_UI.singletone.UnivDone[73] = true;
		EngineLoop.Run(150);
		Assert.True(storage == null);
		BLD up = Assert.Single(t.AllBlds, x => x.BuildID == 216);
		Assert.Equal(1, up.Prior);
		// Research 73 frees 7 workers: -9 + 7 = -2.
		Assert.Equal(-2, hub.Humans);
		Assert.Equal(3, t.DronesCnt);
	}

	// The dome's, the cathedral's (paid with the unlimited money) and the drone hub's panels show their toggle: the dome's
	// flips Prior and hides its child 0, the cathedral's flips Prior and pauses its bells, the drone hub's flips Seconds.
	[Fact]
	public void SpecialTogglesFlipTheirBuilding()
	{
		World.Build();
		Program.Play();
		USER_UI ui = USER_UI.singletone;
		// Mode 5 gives unlimited money, which pays for the cathedral.
		World.Click(ui.ModeParams[5]);
		World.Click("ModeOK");
		TERRA t = ui.TerraFuncLink[0];
		BLD dome = World.Construct(123, t, new Vector3(11f, 0f, 31f));
		World.Click(dome);
		Assert.True(ui.Spec_DomeTOGL.gameObject.activeInHierarchy);
		Assert.False(ui.Spec_NorteDameTOGL.gameObject.activeInHierarchy);
		World.Click(ui.Spec_DomeTOGL);
		Assert.Equal(1, dome.Prior);
		Assert.False(dome.transform.GetChild(0).gameObject.activeSelf);
		World.Click(ui.Spec_DomeTOGL);
		Assert.True(dome.transform.GetChild(0).gameObject.activeSelf);
		BLD church = World.Construct(156, t, new Vector3(-11f, 0f, 31f));
		Assert.True(church.GetComponent<AudioSource>().isPlaying);
		World.Click(church);
		World.Click(ui.Spec_NorteDameTOGL);
		Assert.Equal(1, church.Prior);
		Assert.False(church.GetComponent<AudioSource>().isPlaying);
		World.Click(ui.Spec_NorteDameTOGL);
		Assert.True(church.GetComponent<AudioSource>().isPlaying);
		BLD hub = World.Construct(155, t, new Vector3(11f, 0f, -31f));
		World.Click(hub);
		Assert.False(ui.Spec_DomeTOGL.gameObject.activeInHierarchy);
		World.Click(ui.Spec_DronesStationTOGL);
		Assert.Equal(1f, hub.Seconds);
		World.Click(ui.Spec_DronesStationTOGL);
		Assert.Equal(0f, hub.Seconds);
	}

	// The panel's turn button turns the building; on a bridge hub (108) the bridges (109-114) standing on it turn around
	// it too.
	[Fact]
	public void RotateOnTurnsTheHubAndItsBridges()
	{
		TERRA t = Colony();
		BLD hub = World.Construct(108, t, new Vector3(11f, 0f, 31f));
		World.Click(hub);
		BLD bridge = World.Place(109, t, hub.transform.position - t.transform.position + Vector3.right, 3);
		World.Click(USER_UI.singletone.Rot90.GetComponent<Button>());
		Assert.Equal(90f, hub.transform.rotation.eulerAngles.y, 2);
		// Turning 90 degrees about y carries the bridge from one unit along +x from the hub to one
		// unit along -z.
		Assert.Equal(hub.transform.position.z - 1f, bridge.transform.position.z, 2);
	}

	// FabricCup opens while the factory holds no cargo (20..28) and closes with cargo; CountHighlighter counts the
	// colony's reactors when shown and its button rings them; subbridgeConnector (on its cliff's showing, then every 20 s) shows a bridge past 5 buildings;
	// H_RotationWind turns a built rotor with the wind and keeps a ghost's still.
	[Fact]
	public void BuildingBehaviours()
	{
		TERRA t = Colony();
		FabricCup cup = World.Construct(79, t, new Vector3(11f, 0f, 31f)).GetComponentInChildren<FabricCup>();
		EngineLoop.Run(50);
		Assert.True(cup.Open > 0.05f);
		// Index 24 lies in the cargo range 20..28, so the cup closes.
		cup.MyBlled.Tov[24] = 1;
		Assert.True(World.RunUntil(() => cup.Open == 0f, 600));
		BLD reactor = World.Construct(13, t, new Vector3(-11f, 0f, 31f));
		Assert.NotNull(World.Construct(43, t, new Vector3(11f, 0f, -31f)));
		CountHighlighter count = USER_UI.singletone.transform.Find("GameUI/ReactorsCount").GetComponent<CountHighlighter>();
		World.Click(USER_UI.singletone.transform.Find("GameUI/ReactorsCountBtn").GetComponent<Toggle>());
		// Buildings 13 and 43 both count as reactors, which makes 2.
		Assert.Equal("2", count.GetComponentInChildren<Text>().text);
		World.Click(count.transform.Find("HighlightBtn").GetComponent<Button>());
		Assert.NotNull(reactor.HLholder);
		// Three more mines take the colony past 5 buildings.
		for (int i = 0; i < 3; i++) World.Construct(1, t, new Vector3(-11f - i * 11f, 0f, -31f));
		subbridgeConnector sub = t.GetComponent<subbridgeConnector>();
		sub.enabled = false;
		// Turning the component off and on runs its check on showing at once, without waiting the
		// 20 s.
		sub.enabled = true;
		EngineLoop.Frame();
		Assert.True(sub.transform.Find("SubBridge0").gameObject.activeSelf);
		H_RotationWind rotor = World.Construct(12, t, new Vector3(26f, 0f, 31f)).GetComponentInChildren<H_RotationWind>();
		Assert.Same(t, rotor._Ter);
		rotor._Ter.WindPower = 1f;
		Choose(12);
		EngineLoop.Run(5);
		Assert.NotEqual(0f, rotor.RotX);
		// The ghost's rotor stays still although the wind is 1.
		Assert.Equal(0f, USER_UI.singletone.GhostOfPrebuild.GetComponentInChildren<H_RotationWind>().RotX);
	}

	static TERRA Colony()
	{
		World.NewGame();
		return USER_UI.singletone.CurrentTerra;
	}

	// a site placed as a player places it: the build list's button for the building, the pointer on the place, a click;
	// the ghost stays up
	static BLD Site(int id, TERRA t, Vector3 offset)
	{
		Choose(id);
		Point(t, offset);
		Click();
		EngineLoop.Run(3);
		// The ghost stays up over the grid, so the new site is found at the grid's position.
		return Array.Find(t.AllBlds, b => b.BuildIt == id && b.transform.position == USER_UI.singletone.GridOfPrebuild.position);
	}

	// BuildNewBtn opens the build list, the building's button there puts up its ghost
	static void Choose(int id)
	{
		World.Click(USER_UI.singletone.BuildNewBtn.GetComponent<Button>());
		World.Click(USER_UI.singletone.BuildList.transform.Find("Build" + id).GetComponent<Button>());
	}

	// the pointer on the colony's ground, offset from its centre, while the camera settles
	static void Point(TERRA t, Vector3 offset)
	{
		// The camera moves while it settles, so the pointer is re-aimed every frame for 50 frames.
		for (int i = 0; i < 50; i++)
		{
			Input.mousePosition = H_camera.CurCamera.GetComponent<Camera>().WorldToScreenPoint(t.transform.position + offset);
			EngineLoop.Frame();
		}
	}

	static void Click()
	{
		// Press and release fall in separate frames, so that both the down and the up are seen.
		Input.SetMouseButton(0, true);
		EngineLoop.Frame();
		Input.SetMouseButton(0, false);
		EngineLoop.Frame();
	}

	// a button of the modular storage's panel
	static Button Module(string name)
	{
		return USER_UI.singletone.Spec_MODULAR.transform.Find(name).GetComponent<Button>();
	}

	// index of the delivery table's entry: requester, source, goods; -1 if none
	static int Pair(TERRA t, BLD req, BLD from, int tov)
	{
		for (int i = 0; i < t.DRN_Req.Length; i++)
			if (t.DRN_Req[i] == req && t.DRN_From[i] == from && t.DRN_Tov[i] == tov) return i;
		return -1;
	}
}
