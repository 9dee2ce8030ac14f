using System;
using UnityEngine;
using UnityEngine.EventSystems;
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
		Assert.DoesNotContain("Exception", World.Log(() => { Choose(40); World.Press(KeyCode.Escape); }));
		Choose(3);
		Assert.False(ui.BuildList.activeSelf);
		Point(t, new Vector3(11f, 0f, 31f));
		Assert.True((ui.GridOfPrebuild.position - t.transform.position - new Vector3(12.5f, 0f, 32.5f)).magnitude < 0.01f);
		Assert.True(ui.GhostOfPrebuild.position == ui.GridOfPrebuild.position);
		World.Press(KeyCode.R);
		Assert.Equal(90f, ui.GhostOfPrebuild.rotation.eulerAngles.y, 1);
		Point(t, World.FirstStorage(t).transform.position - t.transform.position);
		Color taken = ui.GhostOfPrebuild.Find("Grid").GetComponent<Renderer>().material.color;
		Click();
		Assert.DoesNotContain(t.AllBlds, b => b.BuildIt != -1);
		Point(t, new Vector3(11f, 0f, 31f));
		Assert.NotEqual(taken, ui.GhostOfPrebuild.Find("Grid").GetComponent<Renderer>().material.color);
		Click();
		World.Press(KeyCode.Escape);
		EngineLoop.Run(2);
		Assert.Equal(-1, USER_UI.BldID);
		Assert.True(ui.GhostOfPrebuild == null);
		BLD site = Assert.Single(t.AllBlds, b => b.BuildIt == 3);
		Assert.Equal(90f, site.transform.rotation.eulerAngles.y, 1);
		Assert.Equal(5, site.Tov_REQ[(int)ResType.Metall]);
		Assert.Equal(100, site.Prod_REQ_ICmoney);
		BLD church = Site(156, t, new Vector3(0f, 0f, 50f));
		World.Press(KeyCode.Escape);
		EngineLoop.FrameStep = 0.2f;
		try
		{
			Assert.NotNull(World.Construct(1, t, new Vector3(-11f, 0f, 31f)));
			Assert.True(World.RunUntil(() => site == null && church.Tov[(int)ResType.Metall] == 5, 1500));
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
		Assert.True(Pair(t, site, storage, (int)ResType.Metall) >= 0);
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
		EngineLoop.Run(3);
		Assert.DoesNotContain(site, t.AllBlds);
		Assert.Equal(-1, Pair(t, site, storage, (int)ResType.Metall));
		Assert.Contains(t.AllBlds, b => b.BuildID == 1 && (b.transform.position - t.transform.position - new Vector3(12.5f, 0f, 32.5f)).magnitude < 0.01f);
	}

	// the grid's right click (PointerUp with the right button) puts the building to sleep and shows its ZZZ;
	// the hover (PointerEnter) shows BldHint with the building's localized name.
	[Fact]
	public void GridRightClickSleepsAndHoverNamesTheBuilding()
	{
		TERRA t = Colony();
		BLD b = World.Place(1, t, new Vector3(0f, 0f, 30f), 3);
		Input.SetMouseButton(1, true);
		Grid(b).OnPointerUp(null);
		Assert.True(b.Sleep);
		Assert.True(b.MyZZZAsAllowSleep.activeSelf);
		Grid(b).OnPointerEnter(null);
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
			World.RunHours(3);
			Assert.False(house.NightLight[0].activeSelf);
			Assert.True(mine.WorkEmmision[0].enableEmission && mine.Prod_REQ_Animation.isPlaying && mine.MyWorkSound.isPlaying);
			Input.SetMouseButton(1, true);
			Grid(mine).OnPointerUp(null);
			Input.SetMouseButton(1, false);
			EngineLoop.Frame();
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
	// the reset button sets every priority back to 0.
	[Fact]
	public void PriorityButtonsOrderTheDeliveryTable()
	{
		TERRA t = Colony();
		BLD storage = World.Place(0, t, new Vector3(-10f, 0f, 30f), 3);
		BLD first = Site(1, t, new Vector3(11f, 0f, -31f));
		BLD second = Site(1, t, new Vector3(21f, 0f, -31f));
		Assert.True(Pair(t, first, storage, 0) < Pair(t, second, storage, 0));
		USER_UI.singletone.BuildListCallNew(second);
		USER_UI.singletone.PriorBtnAct();
		Assert.Equal(3, second.Prior);
		Assert.Equal("I", USER_UI.singletone.PriorVal.text);
		Assert.True(Pair(t, second, storage, 0) < Pair(t, first, storage, 0));
		USER_UI.singletone.ResetPriorBtnAct();
		Assert.Equal(0, second.Prior);
		Assert.True(Pair(t, first, storage, 0) < Pair(t, second, storage, 0));
	}

	// On the storage's panel, priority II and the first grade button: GradeTo pays the upgrade's price and puts it in
	// place of the storage with its goods (less 2) and priority; the upgrade takes the producers' goods in as the storage
	// did: the delivery table pairs it with the mine for its metal, as a site placed from the build list.
	[Fact]
	public void GradeButtonReplacesTheStorageForItsPrice()
	{
		TERRA t = Colony();
		USER_UI ui = USER_UI.singletone;
		BLD old = World.FirstStorage(t);
		ui.BuildListCallNew(old);
		Assert.Equal("-", ui.PriorVal.text);
		ui.PriorBtnAct();
		ui.PriorBtnAct();
		Assert.Equal("II", ui.PriorVal.text);
		int food = old.Tov[2], money = t.ICmoney;
		ui.Spec_GradeBtns[0].GetComponent<UnityEngine.UI.Button>().onClick.Invoke();
		EngineLoop.Run(3);
		Assert.Equal(money - 100, t.ICmoney);
		Assert.True(old == null);
		BLD up = Assert.Single(t.AllBlds, b => b.BuildID == 216);
		Assert.Equal(food - 2, up.Tov[2]);
		Assert.Equal(2, up.Prior);
		BLD site = Site(1, t, new Vector3(11f, 0f, 31f));
		BLD mine = Array.Find(t.AllBlds, b => b.BuildID == 1);
		Assert.True(Pair(t, up, mine, (int)ResType.Metall) >= 0);
		Assert.True(Pair(t, site, mine, (int)ResType.Metall) >= 0);
	}

	// After 13.5 s the colony's first storage sends out three drones at its parking place; a storage built from the
	// build list sends none, as its colony has some.
	[Fact]
	public void FirstStorageSendsThreeDrones()
	{
		TERRA t = Colony();
		BLD storage = World.FirstStorage(t);
		Time.timeScale = 10f;
		EngineLoop.Run(70);
		Assert.Equal(3, t.DronesCnt);
		Assert.Contains(Object.FindObjectsOfType<TECH>(), d => d.MyTerra == t && (d.transform.position - storage.ParkingPlace.position).magnitude < 5f);
		Time.timeScale = 1f;
		Assert.NotNull(World.Construct(0, t, new Vector3(0f, 0f, 30f)));
		Assert.Equal(3, t.DronesCnt);
	}

	// Not enough money: GradeTo, GradeGardenTo, ModularUp and ModularRep show "nomoney", take nothing and place nothing.
	[Fact]
	public void NotEnoughMoneyIsRefused()
	{
		TERRA t = Colony();
		BLD b = World.Place(1, t, new Vector3(0f, 0f, 30f), 3);
		USER_UI ui = USER_UI.singletone;
		ui.BuildListCallNew(b);
		ui.Spec_GradeID[0] = 216;
		t.ICmoney = 30;
		foreach (Action buy in new Action[] { () => ui.GradeTo(0), () => ui.GradeGardenTo(3), () => ui.ModularUp(3), () => ui.ModularRep(3) })
		{
			H.singletone.MessageWindow.SetActive(false);
			buy();
			Assert.True(H.singletone.MessageWindow.activeSelf);
			Assert.Equal("Not enough money", H.singletone.MessageText.text);
		}
		Assert.Equal(30, t.ICmoney);
		EngineLoop.Frame();
		Assert.True(b != null);
		Assert.Equal(new[] { b }, Array.FindAll(Object.FindObjectsOfType<BLD>(), x => x.transform.position == b.transform.position));
	}

	// A building that goes without BuildDestroy (ModularRep destroys it) leaves its colony too: the storage count goes down
	// and the colony's list drops it.
	[Fact]
	public void ReplacedStorageLeavesTheColonysCountAndList()
	{
		TERRA t = Colony();
		USER_UI.singletone.BuildListCallNew(World.FirstStorage(t));
		USER_UI.singletone.ModularRep(1);
		EngineLoop.Run(4);
		Assert.Equal(0, t.StorageCount);
		Assert.DoesNotContain(t.AllBlds, b => b.Storage);
	}

	// Sleep only where AllowSleep; the hint of a site names what it builds, the ghost's grid hides the hint.
	[Fact]
	public void SleepNeedsAllowSleepAndTheHintKnowsSitesAndGhosts()
	{
		TERRA t = Colony();
		BLD b = World.Place(1, t, new Vector3(0f, 0f, 30f), 3);
		b.AllowSleep = false;
		Input.SetMouseButton(1, true);
		Grid(b).OnPointerUp(null);
		Assert.False(b.Sleep);
		BLD site = Site(3, t, new Vector3(11f, 0f, -31f));
		Grid(site).OnPointerEnter(null);
		Assert.Equal("Building 3 (under construction)", USER_UI.singletone.BldHintName.text);
		EngineLoop.Frame();
		USER_UI.singletone.GhostOfPrebuild.GetComponentInChildren<EventTrigger>().OnPointerEnter(null);
		Assert.False(USER_UI.singletone.BldHint.activeSelf);
	}

	// ModularUp adds a module on the building's place 0, ModularRep and GradeGardenTo replace the building; each pays.
	[Fact]
	public void ModulesAndGardenGradePayAndPlace()
	{
		TERRA t = Colony();
		USER_UI ui = USER_UI.singletone;
		BLD b = World.Place(1, t, new Vector3(0f, 0f, 30f), 3);
		int money = t.ICmoney;
		ui.BuildListCallNew(b);
		ui.ModularUp(3);
		ui.BuildListCallNew(b);
		ui.ModularRep(9);
		EngineLoop.Run(3);
		Assert.True(b == null);
		BLD garden = Assert.Single(t.AllBlds, x => x.BuildID == 9);
		ui.BuildListCallNew(garden);
		ui.GradeGardenTo(4);
		EngineLoop.Run(3);
		Assert.Equal(money - 240, t.ICmoney);
		Assert.True(garden == null);
		Assert.Single(t.AllBlds, x => x.BuildID == 3);
		Assert.Single(t.AllBlds, x => x.BuildID == 4);
	}

	// grader: a storage whose Tov_PROD[20] reaches -400 becomes BuildPrefabs[216] with its priority, and the upgrade's
	// firstStorageAsUpgr sends drones when the colony has none; DroneHubGrader frees 7 workers once research 73 is done.
	[Fact]
	public void GradersUpgradeAtTheirThresholds()
	{
		TERRA t = Colony();
		BLD storage = World.Place(0, t, new Vector3(0f, 0f, 30f), 3);
		BLD hub = World.Place(155, t, new Vector3(10f, 0f, 30f), 3);
		storage.Prior = 1;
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
		Assert.Equal(-2, hub.Humans);
		Assert.Equal(3, t.DronesCnt);
	}

	// DomeTOGL/NotreDamTOGL flip Prior (dome hides its child 0, the cathedral pauses its bells), DronesStationTOGL flips Seconds.
	[Fact]
	public void SpecialTogglesFlipTheirBuilding()
	{
		TERRA t = Colony();
		USER_UI ui = USER_UI.singletone;
		BLD dome = World.Place(3, t, new Vector3(0f, 0f, 30f), 3);
		ui.BuildListCallNew(dome);
		ui.DomeTOGL();
		Assert.Equal(1, dome.Prior);
		Assert.False(dome.transform.GetChild(0).gameObject.activeSelf);
		ui.DomeTOGL();
		Assert.True(dome.transform.GetChild(0).gameObject.activeSelf);
		BLD church = World.Place(156, t, new Vector3(10f, 0f, 30f), 3);
		Assert.True(church.GetComponent<AudioSource>().isPlaying);
		ui.BuildListCallNew(church);
		ui.NotreDamTOGL();
		Assert.Equal(1, church.Prior);
		Assert.False(church.GetComponent<AudioSource>().isPlaying);
		ui.NotreDamTOGL();
		Assert.True(church.GetComponent<AudioSource>().isPlaying);
		ui.DronesStationTOGL();
		Assert.Equal(1f, church.Seconds);
		ui.DronesStationTOGL();
		Assert.Equal(0f, church.Seconds);
	}

	// RotateOn turns the building; on a bridge hub (108) the bridges (109-114) standing on it turn around it too.
	[Fact]
	public void RotateOnTurnsTheHubAndItsBridges()
	{
		TERRA t = Colony();
		BLD hub = World.Place(108, t, new Vector3(0f, 0f, 30f), 3);
		BLD bridge = World.Place(109, t, new Vector3(0f, 0f, 30f), 3);
		bridge.transform.position += new Vector3(1f, 0f, 0f);
		USER_UI.singletone.BuildListCallNew(hub);
		USER_UI.singletone.RotateOn(90);
		Assert.Equal(90f, hub.transform.rotation.eulerAngles.y, 2);
		Assert.Equal(hub.transform.position.z - 1f, bridge.transform.position.z, 2);
	}

	// FabricCup opens while the factory holds no cargo (20..28) and closes with cargo; CountHighlighter counts the
	// colony's reactors when shown and its button rings them; subbridgeConnector (on its cliff's showing, then every 20 s) shows a bridge past 5 buildings;
	// H_RotationWind turns a built rotor with the wind and keeps a ghost's still.
	[Fact]
	public void BuildingBehaviours()
	{
		TERRA t = Colony();
		FabricCup cup = World.Place(79, t, new Vector3(0f, 0f, 30f), 3).GetComponentInChildren<FabricCup>();
		EngineLoop.Run(50);
		Assert.True(cup.Open > 0.05f);
		cup.MyBlled.Tov[24] = 1;
		EngineLoop.Run(60);
		Assert.Equal(0f, cup.Open);
		BLD reactor = World.Place(13, t, new Vector3(10f, 0f, 30f), 3);
		World.Place(43, t, new Vector3(20f, 0f, 30f), 3);
		CountHighlighter count = USER_UI.singletone.transform.Find("Panels/ReactorsCount").GetComponent<CountHighlighter>();
		count.gameObject.SetActive(true);
		Assert.Equal("2", count.GetComponentInChildren<UnityEngine.UI.Text>().text);
		count.ToggleHighlight();
		Assert.NotNull(reactor.HLholder);
		for (int i = 0; i < 3; i++) World.Place(1, t, new Vector3(30f + i * 10f, 0f, 30f), 3);
		subbridgeConnector sub = t.GetComponent<subbridgeConnector>();
		sub.enabled = false;
		sub.enabled = true;
		EngineLoop.Frame();
		Assert.True(sub.transform.Find("SubBridge0").gameObject.activeSelf);
		H_RotationWind rotor = World.Place(12, t, new Vector3(60f, 0f, 30f), 3).GetComponentInChildren<H_RotationWind>();
		Assert.Same(t, rotor._Ter);
		rotor._Ter.WindPower = 1f;
		Choose(12);
		EngineLoop.Run(5);
		Assert.NotEqual(0f, rotor.RotX);
		Assert.Equal(0f, USER_UI.singletone.GhostOfPrebuild.GetComponentInChildren<H_RotationWind>().RotX);
	}

	static TERRA Colony()
	{
		World.NewGame();
		USER_UI.singletone.SetCameraCliffBTN(0);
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
		return Array.Find(t.AllBlds, b => b.BuildIt == id && b.transform.position == USER_UI.singletone.GridOfPrebuild.position);
	}

	// BuildNewBtn opens the build list, the building's button there puts up its ghost
	static void Choose(int id)
	{
		USER_UI.singletone.BuildNewBtn.GetComponent<UnityEngine.UI.Button>().onClick.Invoke();
		USER_UI.singletone.BuildList.transform.Find("Build" + id).GetComponent<UnityEngine.UI.Button>().onClick.Invoke();
	}

	// the pointer on the colony's ground, offset from its centre, while the camera settles
	static void Point(TERRA t, Vector3 offset)
	{
		for (int i = 0; i < 50; i++)
		{
			Input.mousePosition = H_camera.CurCamera.GetComponent<Camera>().WorldToScreenPoint(t.transform.position + offset);
			EngineLoop.Frame();
		}
	}

	static void Click()
	{
		Input.SetMouseButton(0, true);
		EngineLoop.Frame();
		Input.SetMouseButton(0, false);
		EngineLoop.Frame();
	}

	static EventTrigger Grid(BLD b)
	{
		return b.Grid.GetComponent<EventTrigger>();
	}

	// index of the delivery table's entry: requester, source, goods; -1 if none
	static int Pair(TERRA t, BLD req, BLD from, int tov)
	{
		for (int i = 0; i < t.DRN_Req.Length; i++)
			if (t.DRN_Req[i] == req && t.DRN_From[i] == from && t.DRN_Tov[i] == tov) return i;
		return -1;
	}
}
