using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LogisticsTests : System.IDisposable
{
	/// <summary>
	/// The tests raise the frame step to 0.2 s, and xUnit calls Dispose after each test, so the
	/// next one starts at 0.02 s again.
	/// </summary>
	public void Dispose() => EngineLoop.FrameStep = 0.02f;

	// The colony's first storage gets its starter drones (firstStorage); the colony's metal mine digs its metal over
	// in-game hours (its production cycle), the delivery table pairs it with the storage and the drones carry the metal
	// over: stock and reservations end equal on both sides.
	[Fact]
	public void DronesCarryTheMinesMetalToTheStorage()
	{
		World.NewGame();
		USER_UI ui = USER_UI.singletone;
		TERRA colony = ui.TerraFuncLink[0];
		BLD storage = World.FirstStorage(colony);
		BLD mine = System.Array.Find(colony.AllBlds, b => b.BuildID == 1);
		int metal = storage.Tov[0];
		// Frames of 0.2 s make the in-game hours pass in fewer frames.
		EngineLoop.FrameStep = 0.2f;
		World.RunHours(1);
		// After one hour nothing is produced yet, so the mine's cycle is longer than an hour.
		Assert.Equal(0, colony.Stats_TovProduced[0]);
		// The storage must hold its starting metal plus all that was produced, which means every
		// unit reached it; the wait gives up after 3000 frames.
		Assert.True(World.RunUntil(() => colony.Stats_TovProduced[0] >= 2 && storage.Tov[0] == metal + colony.Stats_TovProduced[0], 3000));
		Assert.Equal(3, colony.DronesCnt);
		// An empty mine with no reservations and a storage whose virtual stock equals its real
		// stock leave no metal in flight.
		Assert.Equal(0, mine.Tov[0]);
		Assert.Equal(0, mine.TovVIRT[0]);
		Assert.Equal(storage.Tov[0], storage.TovVIRT[0]);
	}

	// The drone hub's own carriers work by the colony's delivery table like its drones: its work drones (TECH_UNSAVE) from the
	// start, its day drones (TECH_UNSAVED_DAY) once an accumulator of the hub's stock, which the drones bring, fuels them.
	// So does the storage upgrade's drone to the level under the colonies (TECH_DOWN), fuelled by a uranium of the
	// upgrade's stock: it takes an underground mine's metal up, and the mine gone on its way there, it gives the metal's
	// place back.
	[Fact]
	public void DroneHubsCarriersTakeGoods()
	{
		World.NewGame();
		EngineLoop.FrameStep = 0.2f;
		TERRA colony = USER_UI.singletone.TerraFuncLink[0];
		BLD hub = World.Construct(155, colony, new Vector3(11f, 0f, 31f));
		TECH_UNSAVE work = hub.GetComponentInChildren<TECH_UNSAVE>();
		TECH_UNSAVED_DAY day = hub.GetComponentInChildren<TECH_UNSAVED_DAY>();
		Assert.True(World.RunUntil(() => work.State == 1, 500));
		Assert.True(World.RunUntil(() => day.State == 1 && day.Tov_GetPut >= 0, 3000));
		World.Click(World.FirstStorage(colony));
		// On the storage's panel, the first grade button is the upgrade that brings the TECH_DOWN
		// drone.
		World.Click(USER_UI.singletone.Spec_GradeBtns[0].GetComponent<Button>());
		BLD deep = World.Construct(63, colony, new Vector3(-11f, 0f, 31f));
		TECH_DOWN down = Object.FindObjectOfType<TECH_DOWN>();
		Assert.True(World.RunUntil(() => down.State == 1 && down.Fly_Get == deep, 3000));
		BLD put = down.Fly_Put;
		// The reservation is read while the drone is on its way and before the mine goes.
		int reserved = put.TovVIRT[0];
		deep.BuildDestroy(false);
		EngineLoop.Frame();
		Assert.Equal(0, down.State);
		// Destroying the mine mid-trip sends the drone back to state 0 and frees the one unit it
		// had reserved at the put end.
		Assert.Equal(reserved - 1, put.TovVIRT[0]);
	}

	// the colony bar's portal button opens the portal's panel with every field empty (off); typing "buy while below" 5 more
	// food than the colony has sets Portal_BuyLess and asks the portal for the missing 5, the untouched sell field staying
	// off (77777).
	[Fact]
	public void PortalPanelSetsABuyRequestAndKeepsEmptyFieldsOff()
	{
		BLD portal = NewPortal(out TERRA colony, out BLD storage);
		USER_UI ui = USER_UI.singletone;
		World.Click("TerraBtn0");
		Assert.True(World.RunUntil(() => ui.LOCK_TRADE_PORTAL.activeSelf, 100));
		World.Click(ui.LOCK_TRADE_PORTAL.GetComponent<Button>());
		Assert.Same(portal, ui.BuildHere);
		Assert.True(ui.Spec_TradeNew.activeSelf);
		Assert.Equal("", ui.SellMore[2].text);
		Assert.Equal("", ui.BuyLess[2].text);
		// Buying while below stock + 5 misses exactly 5. For example, with 12 food the threshold
		// is 17 and the request is -5, negative meaning goods asked for.
		int below = colony.TovCntSuperAlllVirt[2] + 5;
		Type(ui.BuyLess[2], below.ToString());
		Assert.Equal(below, colony.Portal_BuyLess[2]);
		// 77777 marks a field that is off.
		Assert.Equal(77777, colony.Portal_SellMore[2]);
		Assert.Equal(-5, portal.Tov_REQ[2]);
		Assert.Equal(0, portal.Tov_REQ[3]);
	}

	// a sell threshold asks the portal for the stock above it, a minus sign typed in it is dropped, clearing the field
	// turns it off again; a one-off sale takes precedence and is capped at the portal's room.
	[Fact]
	public void PortalSellThresholdAndOneOffSale()
	{
		BLD portal = NewPortal(out TERRA colony, out BLD storage);
		USER_UI ui = USER_UI.singletone;
		// Setting both the real and the virtual stock lets the colony's virtual total settle at
		// 10.
		storage.Tov[2] = storage.TovVIRT[2] = 10;
		Assert.True(World.RunUntil(() => colony.TovCntSuperAlllVirt[2] == 10, 100));
		World.Click(portal);
		Type(ui.SellMore[2], "4");
		// Selling above 4 with 10 in stock asks the portal to take 10 - 4 = 6, positive meaning
		// goods to sell.
		Assert.Equal(6, portal.Tov_REQ[2]);
		Type(ui.SellMore[2], "-4");
		// The field drops the minus sign and the threshold stays 4, so the request stays 6.
		Assert.Equal("4", ui.SellMore[2].text);
		Assert.Equal(6, portal.Tov_REQ[2]);
		Type(ui.SellMore[2], "");
		Assert.Equal(77777, colony.Portal_SellMore[2]);
		Assert.Equal(0, portal.Tov_REQ[2]);
		Type(ui.OnceSell[2], "80");
		// The one-off sale overrides the threshold: 80 is asked for and 50, the portal's room, is
		// taken.
		Assert.Equal(50, portal.Tov_REQ[2]);
	}

	// the colony bar's spaceport button opens the spaceport's panel once the colony has one; BridgeClearByGrade turns off the
	// bridge trade of water once research 44 is done.
	[Fact]
	public void ShuttlePanelOpensAndBridgeGradeClearsWater()
	{
		World.NewGame();
		USER_UI ui = USER_UI.singletone;
		TERRA colony = ui.TerraFuncLink[0];
		BLD shuttle = World.Construct(153, colony, new Vector3(11f, 0f, 31f));
		World.Click("TerraBtn0");
		Assert.True(World.RunUntil(() => ui.LOCK_TRADE_SHUTTLE.activeSelf, 100));
		World.Click(ui.LOCK_TRADE_SHUTTLE.GetComponent<Button>());
		Assert.Same(shuttle, ui.BuildHere);
		// the spaceport asks for the 15 goods it trades: ranked first, the drones' searches go through it without an error
		World.Click(ui.Prior.GetComponent<Button>());
		// World.Log collects what is logged during the 800 frames.
		Assert.DoesNotContain("Exception", World.Log(() => EngineLoop.Run(800)));
		colony.Bridge1_BuyLess[1] = colony.Bridge2_OnceSell[1] = colony.Bridge1_OnceBuy[2] = 5;
		ui.BridgeClearByGrade(colony);
		// Without research 44 nothing is cleared.
		Assert.Equal(5, colony.Bridge1_BuyLess[1]);
		ui.UnivDone[44] = true;
		ui.BridgeClearByGrade(colony);
		Assert.Equal(0, colony.Bridge1_BuyLess[1]);
		Assert.Equal(0, colony.Bridge2_OnceSell[1]);
		// Only water, good 1, is cleared; the setting for good 2 stays.
		Assert.Equal(5, colony.Bridge1_OnceBuy[2]);
	}

	// a one-off purchase of 2 water set on the portal panel; when the clock's day phase turns evening (lightID 3) the barge
	// comes with the water from orbit, a drone carries it to the storage and the colony pays; at midnight (phase 0) it
	// leaves empty.
	[Fact]
	public void PortalBargeBringsBoughtWaterAtEveningAndLeavesAtNight()
	{
		BLD portal = NewPortal(out TERRA colony, out BLD storage);
		USER_UI ui = USER_UI.singletone;
		// Counting what the colonists consumed along with the stock keeps their eating from hiding
		// the delivery.
		int water = storage.Tov[1] + colony.Stats_TovConsumeHumans[1];
		Portal barge = portal.GetComponent<Portal>();
		World.Click(portal);
		Type(ui.OnceBuy[1], "2");
		Assert.Equal(-2, portal.Tov_REQ[1]);
		Evening();
		Assert.True(barge.BargeHere);
		Assert.Equal(2, portal.Tov[1]);
		// Money is read after the barge has come, so the drop is the payment made on delivery.
		int money = Money(colony);
		Assert.True(World.RunUntil(() => storage.Tov[1] + colony.Stats_TovConsumeHumans[1] == water + 2, 1000));
		Assert.Equal(2, colony.Stats_TovBuys[1]);
		Assert.True(Money(colony) < money);
		// The one-off purchase is cleared once it is fulfilled.
		Assert.Equal(0, colony.Portal_OnceBuy[1]);
		Assert.Equal(0, portal.Tov[1]);
		// Phase 0 is midnight; one more frame lets the barge leave.
		Assert.True(World.RunUntil(() => ui.lightID == 0, 1000));
		EngineLoop.Frame();
		Assert.False(barge.BargeHere);
	}

	// the spaceport's panel sets a one-off sale of 3 food and the neighbour colony as target (fuel 2 uranium); the drones
	// load the shuttle, which on the hour burns its fuel, flies to the neighbour's storage, sells its food there (its price
	// signs rise and fade) and comes back.
	[Fact]
	public void ShuttleBurnsFuelSellsToTheNeighbourAndReturns()
	{
		World.NewGame();
		USER_UI ui = USER_UI.singletone;
		TERRA home = ui.TerraFuncLink[0], neighbour = ui.TerraFuncLink[1];
		BLD port = World.Construct(153, home, new Vector3(11f, 0f, 31f));
		BLD storage = World.FirstStorage(neighbour);
		Shuttle shuttle = port.GetComponent<Shuttle>();
		World.Click(port);
		Type(ui.OnceSell[2], "3");
		World.Click(ui.BtnSelectShuttleTarg[2].GetComponent<Button>());
		// The shuttle's target and fuel live in Stats_RESERVED1 slots 28 and 29: the neighbour's
		// ID and 2 uranium.
		Assert.Equal(neighbour.ID, home.Stats_RESERVED1[28]);
		Assert.Equal(2, home.Stats_RESERVED1[29]);
		EngineLoop.FrameStep = 0.2f;
		Assert.True(World.RunUntil(() => shuttle.State == 3, 1000));
		// By state 3 the fuel is burnt.
		Assert.Equal(0, port.Tov[4]);
		// These are read after loading and before the sale. The load can be more than the 3 asked
		// for, so later checks use the load.
		int load = port.Tov[2], food = storage.Tov[2] + neighbour.Stats_TovConsumeHumans[2], homeMoney = Money(home), neighbourMoney = Money(neighbour);
		Assert.True(load >= 3);
		Assert.True(World.RunUntil(() => shuttle.State == 9, 600));
		Assert.Contains(Object.FindObjectsOfType<TextMesh>(), m => m.name == "PrefSellFade(Clone)" && m.text.StartsWith("+"));
		Assert.Equal(food + load, storage.Tov[2] + neighbour.Stats_TovConsumeHumans[2]);
		Assert.Equal(0, port.Tov[2]);
		Assert.True(Money(home) > homeMoney);
		// The neighbour paid exactly what home gained, so the sale moves money between the two
		// colonies without creating any.
		Assert.Equal(neighbourMoney - (Money(home) - homeMoney), Money(neighbour));
		Assert.True(World.RunUntil(() => shuttle.State == 0, 600));
		// By the return every price sign has faded away.
		Assert.DoesNotContain(Object.FindObjectsOfType<TextMesh>(), m => m.name.EndsWith("Fade(Clone)"));
	}

	// with the orbital core standing, the spaceport's panel sets the orbit as target (8 uranium, which the drones bring);
	// when the shuttle takes off, one of the core's shuttles flies its "Fly" to meet it.
	[Fact]
	public void ShuttleToTheOrbitCallsOneOfTheCoresShuttles()
	{
		World.NewGame();
		USER_UI ui = USER_UI.singletone;
		FakeAnims traffic = NewCore().GetComponent<FakeAnims>();
		BLD port = World.Construct(153, ui.TerraFuncLink[0], new Vector3(11f, 0f, 31f));
		World.Click(port);
		World.Click(ui.BtnSelectShuttleTarg[0].GetComponent<Button>());
		// No shuttle of the core moves before takeoff.
		Assert.DoesNotContain(traffic.Shuttle, a => a.GetCurrentAnimatorStateInfo(0).speed > 0f);
		EngineLoop.FrameStep = 0.2f;
		Assert.True(World.RunUntil(() => port.GetComponent<Shuttle>().State == 5, 1000));
		Assert.Contains(traffic.Shuttle, a => a.GetCurrentAnimatorStateInfo(0).speed == 1f);
	}

	// with the orbital core (BuildID 254) standing on the orbit, a one-off sale of 4 water on the portal panel: at the
	// evening barge the drones carry it to the portal, SellToOrbit puts it in the core and the orbit pays the orbit's price.
	[Fact]
	public void PortalSaleGoesIntoTheOrbitalCoreAtTheOrbitsPrice()
	{
		BLD portal = NewPortal(out TERRA colony, out BLD storage);
		USER_UI ui = USER_UI.singletone;
		TERRA orbit = ui.AllTERRA[10];
		BLD core = NewCore();
		int water = storage.Tov[1] + colony.Stats_TovConsumeHumans[1];
		World.Click(portal);
		Type(ui.OnceSell[1], "4");
		EngineLoop.FrameStep = 0.2f;
		Assert.True(World.RunUntil(() => core.Tov[1] == 4, 1500));
		Assert.Equal(water - 4, storage.Tov[1] + colony.Stats_TovConsumeHumans[1]);
		Assert.Equal(4, orbit.Stats_TovBuys[1]);
		// The colony's income, slot 15, is 4 times the orbit's price, and the orbit books the same
		// sum as its spending in slot 1.
		Assert.Equal(4 * orbit.TovPrice[1], colony.Stats_RESERVED1[15]);
		Assert.Equal(colony.Stats_RESERVED1[15], orbit.Stats_RESERVED1[1]);
		Assert.NotEqual(8, orbit.TovPrice[1]);
	}

	// the barge brings no more than the core holds (GetFromOrbit: 1 of 3 bought), and what the colony pays for
	// it goes to the orbit (BuyFromOrbit); an orbit that cannot pay buys nothing: the water stays in the portal unsold.
	[Fact]
	public void BargeBringsOnlyWhatTheCoreHoldsAndABrokeOrbitBuysNothing()
	{
		BLD portal = NewPortal(out TERRA colony, out BLD storage);
		USER_UI ui = USER_UI.singletone;
		TERRA orbit = ui.AllTERRA[10];
		BLD core = NewCore();
		int water = storage.Tov[1] + colony.Stats_TovConsumeHumans[1];
		// The core holds only 1 water, so of the 3 bought the barge brings 1.
		core.Tov[1] = core.TovVIRT[1] = 1;
		World.Click(portal);
		Type(ui.OnceBuy[1], "3");
		Type(ui.OnceSell[2], "2");
		// An orbit with no money buys none of the 2 food on sale.
		orbit.ICmoney = 0;
		Evening();
		Assert.Equal(1, portal.Tov[1]);
		Assert.True(World.RunUntil(() => storage.Tov[1] + colony.Stats_TovConsumeHumans[1] == water + 1 && portal.Tov[2] == 2, 1500));
		Assert.Equal(0, core.Tov[1]);
		// This mirrors the sale: the colony's spending, slot 1, equals the orbit's income, slot
		// 15.
		Assert.Equal(colony.Stats_RESERVED1[1], orbit.Stats_RESERVED1[15]);
		Assert.True(orbit.Stats_RESERVED1[15] > 0);
		Assert.Equal(0, core.Tov[2]);
		Assert.Equal(0, colony.Stats_RESERVED1[15]);
		// The sale stays set at 2 because nothing was sold.
		Assert.Equal(2, colony.Portal_OnceSell[2]);
	}

	// the orbit's cryo thaw button (answered yes) takes 5000 and the core's 100 water, 100 food, 50 salad, 50 gadgets,
	// wakes 70 colonists and empties the first cryo cell, noting what it took with the money's and the goods' icons; short
	// of one gadget it says "noresour", short of money "nomoney".
	[Fact]
	public void CryoThawPaysWithTheCoresGoodsAndRefusesWhenShort()
	{
		World.NewGame();
		USER_UI ui = USER_UI.singletone;
		H h = H.singletone;
		TERRA orbit = ui.AllTERRA[10];
		BLD core = NewCore();
		// the thaw button shows from authority 21, as the special tasks' honours raise it; their notes fade in 5 s
		while (USER_UI.PointsOfAuthority < 21) ui.Honor_inc_spec();
		// 300 frames of 0.02 s are 6 s, longer than the notes' 5 s fade, so the notes found later
		// come only from the thaw.
		EngineLoop.Run(300);
		foreach (int t in new int[] { 1, 2, 12, 9 })
			core.Tov[t] = core.TovVIRT[t] = t < 3 ? 100 : 50;
		// One gadget short, 49 of 50, so the thaw is refused and Stats_Reserved2[8], the thaw
		// count, stays 0.
		core.Tov[9] = 49;
		orbit.ICmoney = 5000;
		Thaw();
		Assert.Equal(H_Localization.GetTextLang("noresour", "noresour"), h.MessageText.text);
		Assert.Equal(0, orbit.Stats_Reserved2[8]);
		core.Tov[9] = 50;
		int people = orbit.PopulationCount;
		Thaw();
		Assert.Equal(1, orbit.Stats_Reserved2[8]);
		Assert.Equal(people + 70, orbit.PopulationCount);
		Assert.Equal(0, orbit.ICmoney);
		Assert.Equal(0, core.Tov[2] + core.Tov[1] + core.Tov[12] + core.TovVIRT[9]);
		Assert.False(ui.CrioCELLS[0].activeSelf);
		Assert.True(ui.CrioCELLS[1].activeSelf);
		Sprite[] notes = System.Array.ConvertAll(System.Array.FindAll(Object.FindObjectsOfType<Image>(), i => i.name == "Icon"), i => i.sprite);
		Assert.DoesNotContain(null, notes);
		// The notes' icons come in this order: money, then goods 2, 1, 12 and 9.
		Assert.Equal(new[] { ui.ICmoneyIcon, ui.TovIcon[2], ui.TovIcon[1], ui.TovIcon[12], ui.TovIcon[9] }, notes);
		Thaw();
		// The first thaw took all 5000, so the next is refused for money.
		Assert.Equal(H_Localization.GetTextLang("nomoney", "nomoney"), h.MessageText.text);
		Assert.Equal(1, orbit.Stats_Reserved2[8]);
	}

	// a bridge built from the build list on the first of two colonies side by side, its other end 175 m away on the
	// second; in the morning its panel sets a one-off sale of 2 food. The train waits at this end until the colony's
	// drones have loaded it, the colony earning (3 x neighbour's price + own price) / 4 a unit; then at the far end the
	// neighbour's drones carry the food to their storage and pay the same: 2 sold, 2 bought, and each colony's money moves
	// by what its books say. The drones' price signs fade out.
	[Fact]
	public void BridgeTrainSellsFoodToTheNeighbourWhoPays()
	{
		World.NewGame();
		USER_UI ui = USER_UI.singletone;
		TERRA home = ui.TerraFuncLink[1], neighbour = ui.TerraFuncLink[2];
		BLD bridge = Bridge(home, neighbour, -40f), far = bridge.HaveBridgeThere, farStorage = World.FirstStorage(neighbour);
		Assert.Same(neighbour, far.MyTerra);
		Assert.Same(bridge, far.HaveBridgeThere);
		Assert.True(World.RunUntil(() => ui.lightID == 1, 1000));
		int food = farStorage.Tov[2] + neighbour.Stats_TovConsumeHumans[2], homeMoney = Money(home), neighbourMoney = Money(neighbour);
		World.Click(bridge);
		Type(ui.OnceSell[2], "2");
		Assert.Equal(2, home.Bridge1_OnceSell[2]);
		// Integer division: with the neighbour's price at 8 and home's at 4 the unit is (24 + 4) /
		// 4 = 7.
		int unit = (neighbour.TovPrice[2] * 3 + home.TovPrice[2]) / 4;
		Assert.True(World.RunUntil(() => bridge.Tov[2] == 2, 1000));
		Assert.Contains(Object.FindObjectsOfType<TextMesh>(), m => m.name == "SellPlash" && m.text.StartsWith("+"));
		// While the train is loading, the neighbour's stock is untouched.
		Assert.Equal(food, farStorage.Tov[2] + neighbour.Stats_TovConsumeHumans[2]);
		Assert.True(World.RunUntil(() => farStorage.Tov[2] + neighbour.Stats_TovConsumeHumans[2] == food + 2, 1000));
		// 200 frames give the price signs time to fade.
		EngineLoop.Run(200);
		Assert.DoesNotContain(Object.FindObjectsOfType<TextMesh>(), m => m.name.EndsWith("Plash"));
		Assert.Equal(0, bridge.Tov[2] + far.Tov[2]);
		Assert.Equal(food + 2, farStorage.Tov[2] + neighbour.Stats_TovConsumeHumans[2]);
		Assert.Equal(0, home.Bridge1_OnceSell[2]);
		Assert.Equal(2, home.Stats_TovSales[2]);
		Assert.Equal(2, neighbour.Stats_TovBuys[2]);
		Assert.Equal(2 * unit, home.Stats_RESERVED1[16]);
		Assert.Equal(2 * unit, neighbour.Stats_RESERVED1[2]);
		Assert.Equal(homeMoney + 2 * unit, Money(home));
		Assert.Equal(neighbourMoney - 2 * unit, Money(neighbour));
	}

	// two bridges between two colonies; the neighbour's own settings of a good lock that good on the first's panel; its
	// reset button clears both colonies' settings of this bridge (Bridge1_) and leaves those of the second (Bridge2_) alone.
	[Fact]
	public void BridgePanelLocksTheNeighboursGoodsAndResetClearsBothEnds()
	{
		World.NewGame();
		USER_UI ui = USER_UI.singletone;
		TERRA home = ui.TerraFuncLink[1], neighbour = ui.TerraFuncLink[2];
		BLD bridge = Bridge(home, neighbour, -40f), second = Bridge(home, neighbour, 40f);
		// Both ends of the first bridge are couple 1; the second bridge's ends are couple 2.
		Assert.Equal(1, bridge.BridgeCouple);
		Assert.Equal(1, bridge.HaveBridgeThere.BridgeCouple);
		Assert.Equal(2, second.HaveBridgeThere.BridgeCouple);
		neighbour.Bridge1_OnceBuy[1] = 3;
		neighbour.Bridge2_OnceSell[3] = 4;
		home.Bridge1_SellMore[2] = 9;
		World.Click(bridge);
		// The neighbour's Bridge1_OnceBuy on good 1 locks that good on this panel; good 2 stays
		// open.
		Assert.False(ui.OnceSell[1].interactable);
		Assert.True(ui.OnceSell[2].interactable);
		Assert.Equal("9", ui.SellMore[2].text);
		World.Click(ui.Spec_Bridge.transform.Find("ResetBridge").GetComponent<Button>());
		Assert.Equal(0, neighbour.Bridge1_OnceBuy[1]);
		Assert.Equal(77777, home.Bridge1_SellMore[2]);
		Assert.Equal(4, neighbour.Bridge2_OnceSell[3]);
		Assert.True(ui.OnceSell[1].interactable);
		Assert.Equal("", ui.SellMore[2].text);
	}

	// a new game with a portal built from the build list on the first colony
	static BLD NewPortal(out TERRA colony, out BLD storage)
	{
		World.NewGame();
		TERRA c = colony = USER_UI.singletone.TerraFuncLink[0];
		storage = World.FirstStorage(c);
		return World.Construct(40, c, new Vector3(11f, 0f, 31f));
	}

	// the orbital core (BuildID 254) built on a free place of the orbit as a player builds it: a click on the place, the
	// build list's button for the core; once USER_UI links it
	static BLD NewCore()
	{
		USER_UI ui = USER_UI.singletone;
		// BuildID 253 is a free place on the orbit.
		World.Click(System.Array.Find(ui.AllTERRA[10].AllBlds, b => b.BuildID == 253));
		World.Click(ui.BuildNewBtn.GetComponent<Button>());
		World.Click(ui.BuildList.transform.Find("Build254").GetComponent<Button>());
		Assert.True(World.RunUntil(() => USER_UI.OrbCoreLinkAsBool, 10));
		return USER_UI.OrbCoreLink;
	}

	// the orbit's cryo thaw button, its question answered yes
	static void Thaw()
	{
		World.Click(USER_UI.singletone.CrioBlock.GetComponent<Button>());
		World.Click(H.singletone.MessageYes);
	}

	// a trade field typed in and left
	static void Type(InputField field, string text)
	{
		field.text = text;
		// Setting text does not fire onEndEdit. Passing field.text rather than the argument hands
		// over the text as the field keeps it, for example "4" for "-4".
		field.onEndEdit.Invoke(field.text);
	}

	// a bridge built from the build list on the colony, its other end 175 m away on the colony beside it (z from their
	// centres), once both ends stand paired
	static BLD Bridge(TERRA home, TERRA neighbour, float z)
	{
		// x puts the bridge halfway into the gap its 175 m span leaves. For example, with colonies
		// 375 m apart, x = (375 - 175) / 2 = 100.
		BLD b = World.Construct(24, home, new Vector3((neighbour.transform.position.x - home.transform.position.x - 175f) / 2f, 0f, z));
		EngineLoop.FrameStep = 0.2f;
		Assert.True(World.RunUntil(() => b.HaveBridgeThereBOOL, 3000));
		return b;
	}

	// the clock runs (frames of 0.2 s) until the day phase turns evening (lightID 3), when the barge comes; a frame more
	static void Evening()
	{
		EngineLoop.FrameStep = 0.2f;
		// The first wait steps out of any evening already under way, so the second one catches the
		// start of a new evening.
		Assert.True(World.RunUntil(() => USER_UI.singletone.lightID != 3, 200));
		Assert.True(World.RunUntil(() => USER_UI.singletone.lightID == 3, 1000));
		EngineLoop.Frame();
	}

	// the colony's money apart from its hourly taxes (TERRA.Update counts them in Stats_RESERVED1: 10 in, 3 out)
	static int Money(TERRA colony)
	{
		// Taxes in, slot 10, are taken off and taxes out, slot 3, added back. For example, 1000 -
		// 50 + 20 = 970.
		return colony.ICmoney - colony.Stats_RESERVED1[10] + colony.Stats_RESERVED1[3];
	}
}
