using System;
using UnityEngine;
using Xunit;

public class LogisticsTests
{
	// J17: the colony's first storage gets its starter drones (firstStorage); the delivery table pairs it with a
	// metal mine, and a drone carries the mine's metal over: stock and reservations end equal on both sides.
	[Fact]
	public void DroneCarriesTheMinesMetalToTheStorage()
	{
		World.NewGame();
		TERRA colony = USER_UI.singletone.TerraFuncLink[0];
		BLD storage = FirstStorage(colony);
		int metal = storage.Tov[0];
		BLD mine = Place(1, colony, Beside(storage));
		mine.Tov[0] = mine.TovVIRT[0] = 2;
		Assert.True(RunUntil(() => storage.Tov[0] == metal + 2, 3000));
		Assert.Equal(3, colony.DronesCnt);
		Assert.Equal(0, mine.Tov[0]);
		Assert.Equal(0, mine.TovVIRT[0]);
		Assert.Equal(metal + 2, storage.TovVIRT[0]);
	}

	// J18: the colony's portal panel opens with every field empty (off); typing "buy while below 15" and confirming sets
	// Portal_BuyLess and asks the portal for the missing 5, the untouched sell field staying off (77777).
	[Fact]
	public void PortalPanelSetsABuyRequestAndKeepsEmptyFieldsOff()
	{
		World.NewGame();
		USER_UI ui = USER_UI.singletone;
		TERRA colony = ui.TerraFuncLink[0];
		BLD storage = FirstStorage(colony);
		storage.Tov[2] = storage.TovVIRT[2] = 10;
		BLD portal = Place(40, colony, 10f);
		Assert.True(RunUntil(() => colony.TovCntSuperAlllVirt[2] == 10, 100));
		ui.SetCameraCliff(0, false, 0f, 0f);
		ui.CheckLockMainButtons();
		ui.AutoOpenPortalUI();
		Assert.Same(portal, ui.BuildHere);
		Assert.Equal("", ui.SellMore[2].text);
		Assert.Equal("", ui.BuyLess[2].text);
		ui.BuyLess[2].text = "15";
		ui.ChangeTradingSettings();
		Assert.Equal(15, colony.Portal_BuyLess[2]);
		Assert.Equal(77777, colony.Portal_SellMore[2]);
		Assert.Equal(-5, portal.Tov_REQ[2]);
		Assert.Equal(0, portal.Tov_REQ[3]);
	}

	// J18 rules: a sell threshold asks the portal for the stock above it, clearing the field turns it off again;
	// a one-off sale takes precedence and is capped at the portal's room.
	[Fact]
	public void PortalSellThresholdAndOneOffSale()
	{
		World.NewGame();
		USER_UI ui = USER_UI.singletone;
		TERRA colony = ui.TerraFuncLink[0];
		BLD storage = FirstStorage(colony);
		storage.Tov[2] = storage.TovVIRT[2] = 10;
		BLD portal = Place(40, colony, 10f);
		Assert.True(RunUntil(() => colony.TovCntSuperAlllVirt[2] == 10, 100));
		ui.BuildListCallNew(portal);
		ui.SellMore[2].text = "4";
		ui.ChangeTradingSettings();
		Assert.Equal(6, portal.Tov_REQ[2]);
		ui.SellMore[2].text = "";
		ui.ChangeTradingSettings();
		Assert.Equal(77777, colony.Portal_SellMore[2]);
		Assert.Equal(0, portal.Tov_REQ[2]);
		ui.OnceSell[2].text = "80";
		ui.ChangeTradingSettings();
		Assert.Equal(50, portal.Tov_REQ[2]);
	}

	// J18: AutoOpenShuttleUI opens the spaceport's panel once the colony has one; BridgeClearByGrade turns off the
	// bridge trade of water once research 44 is done.
	[Fact]
	public void ShuttlePanelOpensAndBridgeGradeClearsWater()
	{
		World.NewGame();
		USER_UI ui = USER_UI.singletone;
		TERRA colony = ui.TerraFuncLink[0];
		int blds = colony.AllBlds.Length;
		BLD shuttle = Place(153, colony, 0f);
		Assert.True(RunUntil(() => colony.AllBlds.Length == blds + 1, 10));
		ui.SetCameraCliff(0, false, 0f, 0f);
		ui.CheckLockMainButtons();
		ui.AutoOpenShuttleUI();
		Assert.Same(shuttle, ui.BuildHere);
		colony.Bridge1_BuyLess[1] = colony.Bridge2_OnceSell[1] = colony.Bridge1_OnceBuy[2] = 5;
		ui.BridgeClearByGrade(colony);
		Assert.Equal(5, colony.Bridge1_BuyLess[1]);
		ui.UnivDone[44] = true;
		ui.BridgeClearByGrade(colony);
		Assert.Equal(0, colony.Bridge1_BuyLess[1]);
		Assert.Equal(0, colony.Bridge2_OnceSell[1]);
		Assert.Equal(5, colony.Bridge1_OnceBuy[2]);
	}

	// J19: a one-off purchase of 2 water set on the portal panel; at 18:00 (lightID 3) the barge comes with
	// the water from orbit, a drone carries it to the storage and the colony pays; at midnight (phase 0) it leaves empty.
	[Fact]
	public void PortalBargeBringsBoughtWaterAtEveningAndLeavesAtNight()
	{
		World.NewGame();
		USER_UI ui = USER_UI.singletone;
		TERRA colony = ui.TerraFuncLink[0];
		BLD storage = FirstStorage(colony);
		int blds = colony.AllBlds.Length, water = storage.Tov[1] + colony.Stats_TovConsumeHumans[1];
		BLD portal = Place(40, colony, Beside(storage));
		Portal barge = portal.GetComponent<Portal>();
		Assert.True(RunUntil(() => colony.AllBlds.Length == blds + 1, 10));
		ui.BuildListCallNew(portal);
		ui.OnceBuy[1].text = "2";
		ui.ChangeTradingSettings();
		Assert.Equal(-2, portal.Tov_REQ[1]);
		USER_UI.MinutesOfDay = 18 * 60 - 1;
		Assert.True(RunUntil(() => ui.lightID == 3, 10));
		EngineLoop.Frame();
		Assert.True(barge.BargeHere);
		Assert.Equal(2, portal.Tov[1]);
		int money = Money(colony);
		Assert.True(RunUntil(() => storage.Tov[1] + colony.Stats_TovConsumeHumans[1] == water + 2, 1000));
		Assert.Equal(2, colony.Stats_TovBuys[1]);
		Assert.True(Money(colony) < money);
		Assert.Equal(0, colony.Portal_OnceBuy[1]);
		Assert.Equal(0, portal.Tov[1]);
		USER_UI.MinutesOfDay = 24 * 60 - 1;
		Assert.True(RunUntil(() => ui.lightID == 0, 10));
		EngineLoop.Frame();
		Assert.False(barge.BargeHere);
	}

	// J21: the spaceport's panel sets the neighbour colony as target (fuel 2 uranium); on the hour the loaded shuttle
	// burns its fuel, flies to the neighbour's storage, sells its food there and comes back (frames of 0.2 s).
	[Fact]
	public void ShuttleBurnsFuelSellsToTheNeighbourAndReturns()
	{
		World.NewGame();
		USER_UI ui = USER_UI.singletone;
		TERRA home = ui.TerraFuncLink[0], neighbour = ui.TerraFuncLink[1];
		Vector3 way = (neighbour.transform.position - home.transform.position).normalized * 90f;
		int blds = home.AllBlds.Length;
		BLD port = Place(153, home, way);
		BLD storage = FirstStorage(neighbour);
		int food = storage.Tov[2] + neighbour.Stats_TovConsumeHumans[2];
		Shuttle shuttle = port.GetComponent<Shuttle>();
		Assert.True(RunUntil(() => home.AllBlds.Length == blds + 1, 10));
		ui.BuildListCallNew(port);
		ui.SetShuttleTarg(2);
		Assert.Equal(neighbour.ID, home.Stats_RESERVED1[28]);
		Assert.Equal(2, home.Stats_RESERVED1[29]);
		port.Tov[4] = port.TovVIRT[4] = 2;
		port.Tov[2] = port.TovVIRT[2] = 3;
		int homeMoney = Money(home), neighbourMoney = Money(neighbour);
		EngineLoop.FrameStep = 0.2f;
		try
		{
			Assert.True(RunUntil(() => shuttle.State == 3, 200));
			Assert.Equal(0, port.Tov[4]);
			Assert.True(RunUntil(() => shuttle.State == 9, 300));
			Assert.Equal(food + 3, storage.Tov[2] + neighbour.Stats_TovConsumeHumans[2]);
			Assert.Equal(0, port.Tov[2]);
			Assert.True(Money(home) > homeMoney);
			Assert.Equal(neighbourMoney - (Money(home) - homeMoney), Money(neighbour));
			Assert.True(RunUntil(() => shuttle.State == 0, 300));
		}
		finally
		{
			EngineLoop.FrameStep = 0.02f;
		}
	}

	// the first storage that the scene gives each surface colony
	static BLD FirstStorage(TERRA colony)
	{
		return Array.Find(colony.AllBlds, b => b != null && b.GetComponent<firstStorage>() != null);
	}

	// the place 10 m beside a building, from its colony's centre
	static Vector3 Beside(BLD b)
	{
		return b.transform.position - b.MyTerra.transform.position + new Vector3(0f, 0f, 10f);
	}

	// the colony's money apart from its hourly taxes (TERRA.Update counts them in Stats_RESERVED1: 10 in, 3 out)
	static int Money(TERRA colony)
	{
		return colony.ICmoney - colony.Stats_RESERVED1[10] + colony.Stats_RESERVED1[3];
	}

	// a finished building standing on the colony, as a loaded game instantiates it
	static BLD Place(int buildID, TERRA colony, float dx)
	{
		return Place(buildID, colony, new Vector3(dx, 0f, 0f));
	}

	static BLD Place(int buildID, TERRA colony, Vector3 offset)
	{
		GameObject prefab = USER_UI.singletone.BuildPrefabs[buildID];
		return UnityEngine.Object.Instantiate(prefab, colony.transform.position + offset + new Vector3(0f, 0.5f, 0f), Quaternion.identity).GetComponent<BLD>();
	}

	static bool RunUntil(Func<bool> done, int maxFrames)
	{
		for (int i = 0; i < maxFrames && !done(); i++)
			EngineLoop.Frame();
		return done();
	}
}
