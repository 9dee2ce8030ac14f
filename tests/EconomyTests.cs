using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class EconomyTests : IDisposable
{
	static USER_UI Ui => USER_UI.singletone;

	// a new game, one game minute a frame; gives the first colony
	static TERRA NewGame()
	{
		World.NewGame();
		// With a 0.1 step each frame is one game minute, and the fixed step gets the same value.
		EngineLoop.FrameStep = Time.fixedDeltaTime = 0.1f;
		return Ui.TerraFuncLink[0];
	}

	// runs the given hours and one frame more: the colonies (before USER_UI in the scene) see the hour a frame later
	static void Hours(int n)
	{
		World.RunHours(n);
		// The extra frame lets the colonies, which update before USER_UI, see the hour that has
		// passed.
		EngineLoop.Frame();
	}

	static string Loca(string key) => H_Localization.GetTextLang(key, key);

	// builds the building on the colony from the build list, then runs until the colonies' counters have taken it in
	static void Build(int id, TERRA t, float x, float z)
	{
		Assert.NotNull(World.Construct(id, t, new Vector3(x, 0f, z)));
		// A TerraCheck of zero means the colonies' counters hold the new building.
		Assert.True(World.RunUntil(() => USER_UI.TerraCheck == 0f, 100));
	}

	static void Click(Transform button) => World.Click(button.GetComponent<Button>());

	// the colony bar's window button under the lock
	static void Open(GameObject windowLock) => Click(windowLock.transform.parent);

	static void Admin(string button) => Click(Ui.MAIN_ADMIN.transform.Find(button));

	// a row of the administration's colony list
	static void Row(int i) => Click(Ui.TerraNamesAdminList[i].transform.parent);

	public void Dispose() => EngineLoop.FrameStep = 0.02f;

	// SetMode(2) (tower defence) on the mode window, then OK: its flags apply and the wave bar shows "Wave 1".
	[Fact]
	public void TowerDefencePresetAppliesOnOk()
	{
		World.Build();
		Program.Play();
		World.Click("Mode2");
		World.Click("ModeOK");
		Assert.True(USER_UI.Allow_TOWER_DEFENCE_MODE);
		// The preset clears the modes it doesn't use.
		Assert.False(USER_UI.Allow_Disaster || USER_UI.Allow_OrbitalOrder || USER_UI.Allow_UnlimMoney);
		Assert.True(Ui.TD_BottomBar.activeSelf);
		Assert.Equal(H_Localization.GetTextLang("Wave", "") + " 1", Ui.TD_WaveNumOut.text);
		Assert.True(Ui.Mode_Selected && !Ui.ModeWindow.activeSelf);
	}

	// SetMode(0): the sandbox: the simulation map alone, authority 15, every research done.
	[Fact]
	public void SandboxPresetStartsTheSimulationWithAllResearch()
	{
		World.Build();
		Program.Play();
		World.Click("Mode0");
		World.Click("ModeOK");
		Assert.True(USER_UI.SIMULATION && USER_UI.Allow_UnlimMoney && USER_UI.Allow_FreeBuild);
		// The sandbox puts map slot 12 in the third colony's place and shows its cliff instead of
		// slot 11's.
		Assert.Same(Ui.AllTERRA[12], Ui.TerraFuncLink[2]);
		Assert.True(Ui.NewCliff[12].activeSelf);
		Assert.False(Ui.NewCliff[11].activeSelf);
		Assert.Equal(15, USER_UI.PointsOfAuthority);
		Assert.True(Array.TrueForAll(Ui.UnivDone, d => d));
	}

	// the unlimited-money mode ticked on the mode window: a colony's money doesn't run short, a cathedral dearer than a new
	// colony's money is paid and built
	[Fact]
	public void UnlimitedMoneyPaysForTheCathedral()
	{
		World.Build();
		Program.Play();
		World.Click(Ui.ModeParams[5]);
		World.Click("ModeOK");
		EngineLoop.FrameStep = Time.fixedDeltaTime = 0.1f;
		TERRA t = Ui.TerraFuncLink[0];
		Assert.NotNull(World.Construct(156, t, new Vector3(11f, 0f, 31f)));
		// The cathedral costs 12000 or more, above the 7000 a new colony starts with.
		Assert.True(t.Stats_RESERVED1[0] >= 12000);
		EngineLoop.Frame();
		Assert.True(t.ICmoney >= 12000);
	}

	// raiders and tower defence both ticked: OK drops the raiders
	[Fact]
	public void TowerDefenceExcludesRaiders()
	{
		World.Build();
		Program.Play();
		World.Click(Ui.ModeParams[4]);
		World.Click("ModeOK");
		Assert.True(USER_UI.Allow_TOWER_DEFENCE_MODE);
		Assert.False(USER_UI.Allow_DisasterMaradeurs);
		Assert.True(USER_UI.Allow_Disaster);
	}

	// from a new game the population wish moves people into the houses hour by hour; in the working hours (9..19) the
	// colony takes their taxes and pays its unemployed, at 20 neither
	[Fact]
	public void ColonyEconomyTicksOnTheClock()
	{
		TERRA t = NewGame();
		// A new game starts at 8, so eleven hours end at 19.
		Hours(11);
		Assert.Equal(19, USER_UI.HourOut);
		Assert.True(t.PopulationCount > 0 && t.Stats_RESERVED1[10] > 0 && t.Stats_RESERVED1[3] > 0);
		// This is the 7000 starting money, plus taxes (stat 10), less the pay to the unemployed
		// (stat 3).
		Assert.Equal(7000 + t.Stats_RESERVED1[10] - t.Stats_RESERVED1[3], t.ICmoney);
		int money = t.ICmoney;
		Hours(1);
		Assert.Equal(20, USER_UI.HourOut);
		// At 20, neither taxes nor pay move the money.
		Assert.Equal(money, t.ICmoney);
	}

	// a colony of 300 (10 jobs): in the first working hour it pays the unemployed a third each, eats and drinks from its
	// storage, and its stock totals, water price and needs follow.
	[Fact]
	public void ColonyOf300EatsDrinksAndPaysItsUnemployed()
	{
		TERRA t = NewGame();
		// The count and the virtual count are set together so they agree when the hour runs.
		t.PopulationCount = t.PopulationCountVirt = 300;
		Hours(1);
		// 300 people with 10 jobs leave 290 unemployed. A third each gives 290 / 3 = 96 in integer
		// division.
		Assert.Equal(290 / 3, t.Stats_RESERVED1[3]);
		Assert.True(t.Stats_TovConsumeHumans[1] > 0 && t.Stats_TovConsumeHumans[2] > 0);
		// The storage starts with 50 of good 1 and loses what the people used.
		Assert.Equal(50 - t.Stats_TovConsumeHumans[1], t.TovCntAll[1]);
		Assert.Equal(8, t.TovPrice[1]);
		Assert.Equal(1f, t.Prestige[0]);
		Assert.Equal(290, t.PopulationBEZROB);
	}

	// in a day colonies of 300 use the other goods too (3 with 13 and 11 with 12, as one), 7, 8, 9 and 14; where
	// laws 0, 1 and 9 are signed (in the administration built there) they use less of 3, 11 and 7.
	[Fact]
	public void ColoniesUseTheOtherGoodsAndLawsCutSome()
	{
		TERRA t = NewGame(), other = Ui.TerraFuncLink[1];
		Build(33, t, 11f, 31f);
		t.PopulationCount = t.PopulationCountVirt = other.PopulationCount = other.PopulationCountVirt = 300;
		World.Click("TerraBtn0");
		Open(Ui.LOCK_ADMIN);
		Rex laws = UnityEngine.Object.FindObjectOfType<Rex>();
		foreach (int law in new int[] { 0, 1, 9 })
		{
			// Each law is picked in the list, then signed.
			Click(laws.transform.Find("Law" + law));
			Click(laws.BtnSign.transform);
		}
		Hours(24);
		int[] used = other.Stats_TovConsumeHumans, less = t.Stats_TovConsumeHumans;
		Assert.True(used[3] > 0 && used[11] > 0 && used[7] > 0 && used[8] > 0 && used[9] > 0 && used[14] > 0);
		// Goods 3 and 13 are used as one, as are 11 and 12. Where the laws cut 3, 11 and 7, those
		// fall below their partners 13, 12 and 8.
		Assert.Equal(used[3], used[13]);
		Assert.Equal(used[11], used[12]);
		Assert.True(less[3] < less[13] && less[11] < less[12] && less[7] < less[8]);
	}

	// each hour the population wish moves into the houses' free places (5 houses of 20), none into full houses
	[Fact]
	public void PopulationWishMovesIntoFreePlaces()
	{
		TERRA t = NewGame();
		t.PopulationWISH = 15;
		Hours(1);
		Assert.Equal(15, t.PopulationCount);
		Assert.Equal(15, t.PopulationCountVirt);
		// Five houses of 20 give 100 places. With all of them taken, the wish moves nobody.
		t.PopulationCount = t.PopulationCountVirt = 100;
		t.PopulationWISH = 15;
		Hours(1);
		Assert.Equal(100, t.PopulationCount);
	}

	// the last day of the year: a new year, normal speed and fireworks over the colonies
	[Fact]
	public void NewYearSetsOffFireworks()
	{
		NewGame();
		// Day 30 of month 12 is the year's last day here.
		Ui.DayOfRule = 30;
		Ui.MonOfRule = 12;
		Time.timeScale = 3f;
		string date = Ui.DateOut.text;
		Assert.True(World.RunUntil(() => Ui.DateOut.text != date, 400));
		Assert.Equal("1 " + H_Localization.GetTextLang("Month_1", "wasas") + " 2101", Ui.DateOut.text);
		Assert.Equal(1f, Time.timeScale);
		EngineLoop.Run(20);
		Assert.Contains(UnityEngine.Object.FindObjectsOfType<Transform>(), f => f.name.StartsWith("Firework") && f.name.EndsWith("(Clone)"));
	}

	// a loan of 2500 given in the administration of a built capitol: at midnight it repays 8 (paid double to the
	// creditor), the finance history moves on a day; each hour the births counter gains a seventh of the population.
	[Fact]
	public void LoanBirthsAndHistoryRunOnTheClock()
	{
		TERRA t = NewGame(), other = Ui.TerraFuncLink[1];
		Build(39, t, 11f, 31f);
		World.Click("TerraBtn0");
		Open(Ui.LOCK_ADMIN);
		Admin("TerraListFunc0");
		Row(1);
		int births = other.Stats_Reserved2[0], history = 0, money = 0, stolen = 0;
		string date = Ui.DateOut.text;
		// The loop stops at the first frame with a new date. The values recorded before each frame
		// then hold the state just before midnight.
		for (int i = 0; i < 2000 && Ui.DateOut.text == date; i++)
		{
			int people = other.PopulationCount;
			history = other.Stats_Finances[29];
			money = other.ICmoney;
			stolen = other.Stats_RESERVED1[25];
			EngineLoop.Frame();
			// Adds a seventh of the people counted before the hour, truncated: 300 people add 42.
			if (USER_UI.HourPass) births += people / 7;
		}
		// This is the 2500 lent, less the 8 repaid at midnight.
		Assert.Equal(2492, other.Credit);
		// The debtor pays 16, twice the 8. Theft in the same frame is added back so only the
		// repayment counts.
		Assert.Equal(money - 16 - other.Stats_RESERVED1[25] + stolen, other.ICmoney);
		Assert.Equal("-16¢", Ui.DecCredit[1].MyText.text);
		Assert.Equal(16, t.Stats_RESERVED1[18]);
		Assert.True(births > 0);
		Assert.Equal(births, other.Stats_Reserved2[0]);
		// The day's finance entry moves from slot 29 to slot 28.
		Assert.Equal(history, other.Stats_Finances[28]);
	}

	// a small loan still repays 1 a day; theft takes 5% of riches over 10000 and 12.5% over 50000 where justice is missing
	[Fact]
	public void LoanRepaysAtLeastOneAndTheftGrowsWithRiches()
	{
		TERRA t = NewGame();
		TERRA creditor = Ui.TerraFuncLink[1];
		t.Credit = 100;
		t.CreditorTerra = creditor.ID;
		// With 100 owed, the credit falls by 1 and the money moves by 2: 7000 becomes 6998 for the
		// debtor and 7002 for the creditor.
		t.CreditMechanic();
		Assert.Equal(99, t.Credit);
		Assert.Equal(6998, t.ICmoney);
		Assert.Equal(7002, creditor.ICmoney);
		// No workers, no unemployed and prestige 5 at zero leave the riches alone to set the
		// theft.
		t.PopulationWORKS = t.PopulationBEZROB = 0;
		t.Prestige[5] = 0f;
		t.ICmoney = 20000;
		t.StealMechanic();
		// Over 10000, theft takes 5% of the whole sum: 20000 becomes 19000.
		Assert.Equal(19000, t.ICmoney);
		t.ICmoney = 60000;
		t.StealMechanic();
		// Over 50000 it takes 12.5%: 60000 becomes 52500. The stolen stat adds both thefts, 1000 +
		// 7500 = 8500.
		Assert.Equal(52500, t.ICmoney);
		Assert.Equal(8500, t.Stats_RESERVED1[25]);
	}

	// on the first colony the storage opens; the bank, the administration and the university are locked and refused
	// until one is built from the build list, then each opens its window. In the administration the workplaces are put to
	// sleep at once, a law chosen in the list is signed with the date and revoked; the statistics are reset.
	[Fact]
	public void BuiltAdministrationBankAndUniversityOpenTheirWindows()
	{
		TERRA t = NewGame();
		Assert.False(Ui.LOCK_STORAGE.activeSelf);
		Assert.True(Ui.LOCK_ADMIN.activeSelf && Ui.LOCK_BANK.activeSelf && Ui.LOCK_UNIVER.activeSelf);
		Open(Ui.LOCK_STORAGE);
		Assert.True(Ui.MAIN_STORAGE.activeSelf);
		Open(Ui.LOCK_BANK);
		// Opening a refused window also closes the open storage.
		Assert.False(Ui.MAIN_STORAGE.activeSelf || Ui.MAIN_BANK.activeSelf);
		Assert.Equal(Loca("NoBank"), H.singletone.MessageText.text);
		Open(Ui.LOCK_UNIVER);
		Assert.Equal(Loca("NoUniver"), H.singletone.MessageText.text);
		Open(Ui.LOCK_ADMIN);
		Assert.Equal(Loca("NoAdmin"), H.singletone.MessageText.text);
		Assert.False(Ui.MAIN_ADMIN.activeSelf || Ui.MAIN_UNIVER.activeSelf);
		Build(33, t, 11f, 31f);
		Build(34, t, -11f, 31f);
		Build(35, t, 11f, -31f);
		Assert.False(Ui.LOCK_ADMIN.activeSelf || Ui.LOCK_BANK.activeSelf || Ui.LOCK_UNIVER.activeSelf);
		Open(Ui.LOCK_BANK);
		Assert.True(Ui.MAIN_BANK.activeSelf);
		Open(Ui.LOCK_UNIVER);
		Assert.True(Ui.MAIN_UNIVER.activeSelf && !Ui.MAIN_BANK.activeSelf);
		Open(Ui.LOCK_ADMIN);
		Assert.True(Ui.MAIN_ADMIN.activeSelf && Ui.Admin_OnFlag[5].activeSelf);
		// The flag's button puts building 1's workplaces to sleep and clears the flag.
		Click(Ui.Admin_OnFlag[5].transform.parent);
		Assert.True(Array.Find(t.AllBlds, b => b.BuildID == 1).Sleep);
		Assert.False(Ui.Admin_OnFlag[5].activeSelf);
		Rex laws = UnityEngine.Object.FindObjectOfType<Rex>();
		Click(laws.transform.Find("Law14"));
		Assert.Equal(Loca("LawTit14"), laws.LawTitle.text);
		Assert.Equal(Loca("LawDes14"), laws.LawDescr.text);
		Assert.True(laws.DocIconSetup[14].activeSelf && laws.BtnSign.activeSelf);
		Click(laws.BtnSign.transform);
		Assert.True(t.LActive[14] && laws.LawSign.activeSelf && laws.BtnDeactivate.activeSelf);
		Assert.Equal(Ui.DayOfRule, t.LSignDateD[14]);
		Click(laws.BtnDeactivate.transform);
		Assert.False(t.LActive[14] || laws.LawSign.activeSelf);
		Assert.True(t.Stats_RESERVED1[0] > 0 && t.Stats_TovProduced[0] > 0);
		Admin("ResetOfficeStats");
		Open(Ui.LOCK_STORAGE);
		Click(Ui.MAIN_STORAGE.transform.Find("ResetStorageStats"));
		Assert.Equal(0, t.Stats_RESERVED1[0] + t.Stats_TovProduced[0]);
	}

	// the administration's list sends drones to another colony for 200 each until the colony is down to its last one,
	// where its limit sign lights and fades; then the airport's zeppelin for 500 and the bus station's bus for 100
	[Fact]
	public void AdministrationListSendsDronesZeppelinAndBus()
	{
		TERRA t = NewGame();
		TERRA other = Ui.TerraFuncLink[1];
		Build(33, t, 11f, 31f);
		Build(45, t, -11f, 31f);
		Build(209, t, 11f, -31f);
		Assert.Equal(3, t.DronesCnt);
		Assert.True(t.ZeppelinTransport == 1 && t.SocialTransport == 1 && t.BusStopCnt == 1);
		World.Click("TerraBtn0");
		Open(Ui.LOCK_ADMIN);
		int money = t.ICmoney, otherMoney = other.ICmoney;
		Admin("TerraListFunc1");
		Row(1);
		Row(1);
		// Two sends of 200 each move the drones from 3 to 1 and from 3 to 5, and move 400 of
		// money.
		Assert.Equal(1, t.DronesCnt);
		Assert.Equal(5, other.DronesCnt);
		Assert.Equal(money + 400, t.ICmoney);
		Assert.Equal(otherMoney - 400, other.ICmoney);
		Assert.False(Ui.Spec_AdminLimitGained[0].gameObject.activeSelf);
		// The last drone stays; the third send only lights the limit sign.
		Row(1);
		Assert.Equal(1, t.DronesCnt);
		Assert.True(Ui.Spec_AdminLimitGained[0].gameObject.activeSelf);
		EngineLoop.Run(6);
		// Halfway through its twelve frames, the sign is half faded.
		Assert.InRange(Ui.Spec_AdminLimitGained[0].color.a, 0.3f, 0.7f);
		EngineLoop.Run(6);
		Assert.False(Ui.Spec_AdminLimitGained[0].gameObject.activeSelf);
		money = t.ICmoney;
		otherMoney = other.ICmoney;
		Admin("TerraListFunc4");
		Row(1);
		Admin("TerraListFunc5");
		Row(1);
		Assert.True(t.ZeppelinTransport == 0 && t.SocialTransport == 0);
		Assert.True(other.ZeppelinTransport == 1 && other.SocialTransport == 1);
		Assert.Same(other, UnityEngine.Object.FindObjectOfType<TRANSP_ZEP>().MyTerra);
		// This is the zeppelin's 500 plus the bus's 100.
		Assert.Equal(money + 600, t.ICmoney);
		Assert.Equal(otherMoney - 600, other.ICmoney);
	}

	// a capitol opens the administration in every colony: there 2500 lent to another colony and paid back; too little
	// money or a loan from a third colony is refused with its message
	[Fact]
	public void CreditBetweenColonies()
	{
		TERRA t = NewGame();
		TERRA other = Ui.TerraFuncLink[1], third = Ui.TerraFuncLink[2];
		Build(39, t, 11f, 31f);
		int money = t.ICmoney, otherMoney = other.ICmoney, thirdMoney = third.ICmoney;
		World.Click("TerraBtn0");
		Open(Ui.LOCK_ADMIN);
		Assert.True(Ui.MAIN_ADMIN.activeSelf);
		Admin("TerraListFunc0");
		Assert.Equal(Loca("Give1000to"), Ui.TerraListFuncTitle.text);
		Row(1);
		Assert.Equal(money - 2500, t.ICmoney);
		Assert.Equal(otherMoney + 2500, other.ICmoney);
		Assert.Equal(2500, other.Credit);
		Assert.Equal(t.ID, other.CreditorTerra);
		// One short of the 2500 loan, so the loan is refused and the third colony gets nothing.
		t.ICmoney = 2499;
		Row(2);
		Assert.Equal(Loca("nomoney"), H.singletone.MessageText.text);
		Assert.Equal(thirdMoney, third.ICmoney);
		// the window closed, then opened on the third colony
		Open(Ui.LOCK_ADMIN);
		World.Click("TerraBtn2");
		// The capitol built in the first colony opens the administration in the third colony too.
		Assert.False(Ui.LOCK_ADMIN.activeSelf);
		Open(Ui.LOCK_ADMIN);
		Admin("TerraListFunc0");
		Row(1);
		// The second colony already owes the first, so a loan from the third is refused.
		Assert.Equal(Loca("CredByOther"), H.singletone.MessageText.text);
		Assert.Equal(thirdMoney, third.ICmoney);
		Open(Ui.LOCK_ADMIN);
		World.Click("TerraBtn1");
		Open(Ui.LOCK_ADMIN);
		Admin("CreditBack");
		Assert.Equal(0, other.Credit);
		Assert.Equal(-1, other.CreditorTerra);
		// This is the 2499 plus the 2500 paid back.
		Assert.Equal(4999, t.ICmoney);
	}

	// the colony's rename button shows its name field: a new name of more than one letter shows on the colony's button,
	// a shorter one gives back the map's name
	[Fact]
	public void RenameColony()
	{
		TERRA t = NewGame();
		InputField field = Ui.TerraCustomName[0];
		Transform rename = Ui.TerrasName[0].transform.parent.Find("Rename");
		Click(rename);
		Assert.True(field.gameObject.activeSelf);
		field.text = "Nova";
		// Setting the text doesn't raise onEndEdit, so the end of the edit is invoked by hand.
		field.onEndEdit.Invoke(field.text);
		Assert.Equal("Nova", Ui.TerrasName[0].text);
		Assert.False(field.gameObject.activeSelf);
		Click(rename);
		Assert.Equal("Nova", field.text);
		// A single letter is too short, so the colony's map name comes back.
		field.text = "N";
		field.onEndEdit.Invoke(field.text);
		Assert.Equal(H_Localization.GetTextLang("TerraName" + t.ID, ""), Ui.TerrasName[0].text);
	}

	// a university built from the build list: a research's icon shows its text (the last one's too), the research chosen
	// fills in a day and is done, and the colonies' drone limit grows with research 35
	[Fact]
	public void UniversityResearchIsChosenFilledAndDone()
	{
		TERRA t = NewGame();
		Build(35, t, 11f, 31f);
		Open(Ui.LOCK_UNIVER);
		Click(Ui.UnivIcons[73].transform);
		Assert.Equal("Research 73", Ui.UniverDescribeCurrent.text);
		Click(Ui.UnivIcons[35].transform);
		Assert.Same(Ui.UnivIcons[35].transform, Ui.UnivSelected.transform.parent);
		Hours(12);
		// Twelve hours fill half of the day's research.
		Assert.InRange(Ui.UnivIcons[35].transform.GetChild(0).GetComponent<Image>().fillAmount, 0.45f, 0.55f);
		Assert.False(Ui.UnivDone[35]);
		Assert.Equal(10, t.LimDroneSimpl);
		Hours(13);
		Assert.True(Ui.UnivDone[35]);
		Assert.Equal(1, Ui.doneCnt);
		// Research 35 raises the drone limit from 10 to 14.
		Assert.Equal(14, t.LimDroneSimpl);
	}
}
