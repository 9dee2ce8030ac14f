using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class CampaignTests : System.IDisposable
{
	/// <summary>
	/// xUnit builds a new instance for each test and calls Dispose after it, so a test that raises
	/// the frame step leaves the next test at the 0.02 default.
	/// </summary>
	public void Dispose() => EngineLoop.FrameStep = 0.02f;

	// the first task shows its title, goal and outlook with progress; a storage built from the build list fulfils it, the
	// reward button pays REVARD_COINS to the colony in view and the next task comes: a water plant, which the one built
	// fulfils
	[Fact]
	public void TaskShowsProgressAndPaysItsReward()
	{
		World.NewGame();
		USER_UI ui = USER_UI.singletone;
		Campain c = Campain.singletone;
		World.Click("TerraBtn1");
		TERRA colony = ui.CurrentTerra;
		World.RunUntil(() => c.Taskbar.activeSelf, 10);
		Assert.Equal(0, Campain.CurrentTaskID);
		Assert.Equal("0 / 1", c.TaskProgressText[0].text);
		Assert.All(new[] { c.TitleTask, c.TaskText[0], c.PrognozText }, t => Assert.NotEmpty(t.text));
		Assert.False(c.RewardBtn.activeSelf);
		Assert.NotNull(World.Construct(0, colony, new Vector3(-11f, 0f, 31f)));
		World.RunUntil(() => c.RewardBtn.activeSelf, 100);
		Assert.Equal("1 / 1", c.TaskProgressText[0].text);
		Assert.True(c.TaskDone[0].activeSelf);
		Assert.Equal("+300¢", c.RewardCoins.text);
		int money = colony.ICmoney;
		World.Click(c.RewardBtn.GetComponent<Button>());
		Assert.Equal(money + 300, colony.ICmoney);
		Assert.Equal(1, Campain.CurrentTaskID);
		// Paying the reward hides the taskbar, and the next task shows a frame later, so the bar
		// is checked hidden before that frame and shown after it.
		Assert.False(c.Taskbar.activeSelf);
		EngineLoop.Frame();
		Assert.True(c.Taskbar.activeSelf);
		Assert.Equal("0 / 1", c.TaskProgressText[0].text);
		Assert.NotNull(World.Construct(3, colony, new Vector3(11f, 0f, 31f)));
		Assert.True(World.RunUntil(() => c.RewardBtn.activeSelf, 200));
		Assert.Equal("1 / 1", c.TaskProgressText[0].text);
	}

	// SkipTutor asks first ("no" keeps the tutorial); "yes" jumps to the pool of orders (both kinds allowed:
	// an orbital order 35..40), which waits its days of calm, shows at noon with its time line, and, its time run out with
	// no new storage built, fails: the penalty takes half of 1.75 x REVARD_COINS
	[Fact]
	public void SkippedTutorialLeadsToAnOrderThatFailsWithAPenalty()
	{
		World.NewGame();
		USER_UI ui = USER_UI.singletone;
		Campain c = Campain.singletone;
		World.Click("TerraBtn1");
		TERRA colony = ui.CurrentTerra;
		EngineLoop.Frame();
		World.Click(c.SkipTutBtn.GetComponent<Button>());
		Assert.Equal("Skip the tutorial?", H.singletone.MessageText.text);
		World.Click(H.singletone.MessageNo);
		Assert.Equal(0, Campain.CurrentTaskID);
		World.Click(c.SkipTutBtn.GetComponent<Button>());
		World.Click(H.singletone.MessageYes);
		Assert.InRange(Campain.CurrentTaskID, 35, 40);
		Assert.False(c.Taskbar.activeSelf);
		// Unity's fixed step counts scaled time, so scaling it with timeScale keeps the fixed
		// updates per frame as many as at normal speed.
		Time.timeScale = 100f;
		Time.fixedDeltaTime = 0.02f * Time.timeScale;
		World.RunUntil(() => c.Taskbar.activeSelf, 500);
		Assert.Equal(3, Campain.WAIT_DAYS_PROGNOUSE);
		// At this speed a frame spans many game minutes, so the order can show a little after
		// noon.
		Assert.InRange(USER_UI.HourOut, 12, 14);
		Assert.NotEmpty(c.TaskText[1].text);
		World.RunUntil(() => c.ShtrafBtn.activeSelf, 400);
		Assert.True(c.TaskFail[0].activeSelf && c.TaskFail[1].activeSelf);
		// 262 is half of 1.75 × 300 = 525, that is 262.5 with the fraction dropped.
		Assert.Equal("-262¢", c.ShtrafCoins.text);
		int money = colony.ICmoney;
		World.Click(c.ShtrafBtn.GetComponent<Button>());
		Assert.Equal(money - 262, colony.ICmoney);
	}

	// with disasters only, the skipped tutorial leads from one disaster to the next. Each is forecast in its
	// calm, brings its weather when it shows, marks its place and counts its days as progress; paid, it takes the
	// weather back. The storm rains with its sound; storms strike lightning (a flash, thunder, a hit on the colony in
	// view); the debris storm drops a wreck on the ground below the cliffs and its cinematic looks at it.
	[Fact]
	public void DisastersAreForecastBringTheirWeatherAndEnd()
	{
		World.Build();
		Program.Play();
		USER_UI ui = USER_UI.singletone;
		Campain c = Campain.singletone;
		World.Click(ui.ModeParams[1]);
		World.Click("ModeOK");
		World.Setting(H.singletone.Settings_Cutscenes);
		World.Click("TerraBtn1");
		World.Click(c.SkipTutBtn.GetComponent<Button>());
		World.Click(H.singletone.MessageYes);
		AudioSource rainSound = ui.WaetherFX[1].GetComponent<AudioSource>();
		Assert.False(System.Array.Exists(ui.WaetherFX, p => p.enableEmission) || rainSound.enabled);
		bool rain = false, wreck = false;
		// Runs task after task until both override 1, the storm, and override 8, the debris storm,
		// have come up.
		while (!rain || !wreck)
		{
			Task task = c.TASKS[Campain.CurrentTaskID];
			int id = task.SPEC_OWERRIDE_ID;
			Fast();
			Assert.True(World.RunUntil(() => c.Prognoz.activeSelf, 500));
			Assert.Equal(H_Localization.GetTextLang(task.PROGNOSE_TEXT), c.PrognozText.text);
			// A non-zero target marks the moment the disaster shows, and by then the forecast is
			// gone.
			Assert.True(World.RunUntil(() => ui.TARGET_OWERRIDE != 0, 500));
			Assert.True(c.Taskbar.activeSelf && !c.Prognoz.activeSelf && ui.EventButtonNew.activeSelf);
			Assert.Equal(id, ui.OWERRIDEID);
			Assert.Equal(0, Campain.SPEC_OWERRIDE_DAYS);
			Assert.Equal(id == 1, rainSound.enabled && ui.WaetherFX[1].enableEmission);
			rain |= id == 1;
			if (id == 8)
			{
				wreck = true;
				Assert.Equal(ui.SpecOblom.position, ui.LastEventCoord);
				Assert.True(ui.SpecOblom.position.y < -148f);
				Assert.Contains(Object.FindObjectsOfType<Transform>(), t => t.name.StartsWith("Oblomok") && t.position == ui.SpecOblom.position);
				Assert.True(World.RunUntil(() => H_camera.CurCamera == ui.CINEMATIC.GetComponent<H_camera>(), 500));
				EngineLoop.Run(100);
				Assert.InRange(Vector3.Distance(ui.CINEMATIC.transform.position, ui.SpecOblom.position), 0f, 120f);
				Assert.True(World.RunUntil(() => H_camera.CurCamera == ui.NORMAL.GetComponent<H_camera>(), 2000));
				Fast();
			}
			if (id == 1 || id == 8)
			{
				// The fog color follows the day in 360-minute steps. lightID picks the pair of
				// colors, and the minutes within the step give the blend: minute 450 gives 90 /
				// 360 = 0.25. During the storm the background must be off that blend.
				Assert.True(Distance(Color.Lerp(ui.GammaFog[ui.lightID], ui.GammaFog[ui.lightID + 1], (USER_UI.MinutesOfDay % 360) / 360f), ui.NORMAL.backgroundColor) > 0.01f);
				// Normal speed lets each step of the lightning be caught frame by frame.
				Time.timeScale = 1f;
				Assert.True(World.RunUntil(() => H_Weather.singletone.enabled, 600));
				EngineLoop.Frame();
				// This color is taken while the flash is lit. Once the weather ends, the sun must
				// be less blue than it.
				Color flash = ui.SunLight.color;
				Assert.Contains(Object.FindObjectsOfType<AudioSource>(), a => System.Array.IndexOf(ui.FlashSound, a.clip) >= 0);
				Assert.InRange(Vector3.Distance(GameObject.Find("FlashHit(Clone)").transform.position, ui.CurrentTerra.transform.position), 0f, 90f);
				EngineLoop.Run(30);
				Assert.False(H_Weather.singletone.enabled);
				EngineLoop.Frame();
				Assert.True(flash.b > ui.SunLight.color.b);
				Fast();
			}
			// A disaster may end paid or failed, and either button closes it.
			Assert.True(World.RunUntil(() => c.RewardBtn.activeSelf || c.ShtrafBtn.activeSelf, 500));
			Assert.Equal("2 / 2", c.TaskProgressText[2].text);
			World.Click((c.RewardBtn.activeSelf ? c.RewardBtn : c.ShtrafBtn).GetComponent<Button>());
			Assert.True(World.RunUntil(() => ui.OWERRIDEID == 0, 100));
			Assert.False(System.Array.Exists(ui.WaetherFX, p => p.enableEmission) || rainSound.enabled);
			// Once the disaster is paid, the sun and the fog must be back on the day's blend,
			// within 0.01.
			float phase = (USER_UI.MinutesOfDay % 360) / 360f;
			Assert.InRange(Distance(Color.Lerp(ui.GammaLight[ui.lightID], ui.GammaLight[ui.lightID + 1], phase), ui.SunLight.color), 0f, 0.01f);
			Assert.InRange(Distance(Color.Lerp(ui.GammaFog[ui.lightID], ui.GammaFog[ui.lightID + 1], phase), ui.NORMAL.backgroundColor), 0f, 0.01f);
		}
	}

	/// <summary>
	/// Sums the RGB differences and leaves alpha out: (1, 0, 0) against (0.5, 0.5, 0) gives 1.
	/// </summary>
	static float Distance(Color a, Color b)
	{
		return Mathf.Abs(a.r - b.r) + Mathf.Abs(a.g - b.g) + Mathf.Abs(a.b - b.b);
	}

	/// <summary>
	/// Runs at 200 times speed, with the fixed step scaled the same way, for the long waits between
	/// disasters.
	/// </summary>
	static void Fast()
	{
		Time.timeScale = 200f;
		Time.fixedDeltaTime = 0.02f * Time.timeScale;
	}

	// the task bar's tutorial button shows the current task's page; its arrows step through the 39 blocks, the next
	// arrow going at the last; pages past 24 keep text Tutor24
	[Fact]
	public void TutorPagesStepWithinTheBlocks()
	{
		World.NewGame();
		Campain c = Campain.singletone;
		World.RunUntil(() => c.Taskbar.activeSelf, 10);
		World.Click("TutorBtn");
		Assert.True(c.TutorsBlocks[0].activeSelf);
		Assert.False(c.TutBack.activeSelf);
		Assert.Equal(H_Localization.GetTextLang("Tutor0"), c.TutorText.text);
		// 38 clicks lead from block 0 to block 38, the last of the 39.
		for (int i = 0; i < 38; i++) World.Click("TutNext");
		Assert.False(c.TutNext.activeSelf);
		Assert.True(c.TutorsBlocks[38].activeSelf);
		Assert.False(c.TutorsBlocks[0].activeSelf);
		Assert.Equal(H_Localization.GetTextLang("Tutor24"), c.TutorText.text);
		World.Click("TutBack");
		Assert.True(c.TutorsBlocks[37].activeSelf && !c.TutorsBlocks[38].activeSelf);
	}

	// GetFromPool deals the disasters 24..33 each once before refilling; orbital orders come from 35..40
	[Fact]
	public void PoolDealsEachDisasterOnce()
	{
		World.NewGame();
		Campain c = Campain.singletone;
		int[] dealt = new int[10];
		// Ten draws without a refill must cover 24..33 once each. Sorting lets their order be
		// ignored.
		for (int i = 0; i < 10; i++) dealt[i] = c.GetFromPool(false);
		System.Array.Sort(dealt);
		Assert.Equal(new int[] { 24, 25, 26, 27, 28, 29, 30, 31, 32, 33 }, dealt);
		// The eleventh draw comes from the refilled pool.
		Assert.InRange(c.GetFromPool(false), 24, 33);
		Assert.InRange(c.GetFromPool(true), 35, 40);
	}

	// every building ticked on the mode window gives authority 15: the special task 0 (population of the three colonies,
	// ReqCnt1 100) shows with its progress; reached as the colonies grow, it raises authority to 16 (Honor_inc_spec:
	// medal 16) and special task 1 follows.
	[Fact]
	public void SpecialTaskCompletesOnItsTarget()
	{
		World.Build();
		Program.Play();
		USER_UI ui = USER_UI.singletone;
		SpecTaskManage spec = ui.SpecTaskLink;
		World.Click(ui.ModeParams[0]);
		World.Click("ModeOK");
		Assert.Equal(15, USER_UI.PointsOfAuthority);
		Assert.True(spec.SpecQwestPanel.activeSelf);
		Assert.Equal(H_Localization.GetTextLang("stask0"), spec.QwestTitle.text);
		EngineLoop.Frame();
		Assert.Equal("0 / 100", spec.FillTxt1.text);
		// A larger step lets the colonies reach the target in fewer frames. Dispose puts the step
		// back.
		EngineLoop.FrameStep = 0.2f;
		Assert.True(World.RunUntil(() => USER_UI.PointsOfAuthority == 16, 2000));
		Assert.Same(ui.ImagehonorList[16], ui.ImageForHonMsg.sprite);
		Assert.Equal(1, SpecTaskManage.CurrSQwest);
		Assert.Equal(H_Localization.GetTextLang("stask1"), spec.QwestTitle.text);
	}

	// Honor_refresh opens what authority unlocks (side buildings at 3, down buildings at 7), Honor_inc stops at 15 and
	// Honor_Clear locks it all again
	[Fact]
	public void AuthorityUnlocksAndClearLocksAgain()
	{
		World.NewGame();
		USER_UI ui = USER_UI.singletone;
		Assert.True(ui.HonorLockSide.activeSelf && ui.HonorLockDown.activeSelf);
		// Three points open only the side buildings; the down buildings need seven.
		for (int i = 0; i < 3; i++) ui.Honor_inc();
		Assert.Equal("3", ui.HonorOut.text);
		Assert.False(ui.HonorLockSide.activeSelf);
		Assert.True(ui.HonorLockDown.activeSelf);
		for (int i = 0; i < 4; i++) ui.Honor_inc();
		Assert.False(ui.HonorLockDown.activeSelf);
		// Nine more points would make 16, but authority stops at 15.
		for (int i = 0; i < 9; i++) ui.Honor_inc();
		Assert.Equal(15, USER_UI.PointsOfAuthority);
		ui.Honor_Clear();
		Assert.Equal(0, USER_UI.PointsOfAuthority);
		Assert.True(ui.HonorLockSide.activeSelf && ui.HonorLockDown.activeSelf);
		Assert.False(ui.HonorPoints.activeSelf);
	}

	// the authority button opens the medal window on the current medal; its arrows page between medal 3 and it
	[Fact]
	public void MedalMessagePagesBetweenTheMedals()
	{
		World.NewGame();
		USER_UI ui = USER_UI.singletone;
		// Five points make medal 5 the current one, so its window has no next arrow.
		for (int i = 0; i < 5; i++) ui.Honor_inc();
		World.Click("HonorPoints");
		Assert.Same(ui.ImagehonorList[5], ui.ImageForHonMsg.sprite);
		Assert.False(ui.HonorMessageNext.activeSelf);
		World.Click("HonorMessagePrev");
		World.Click("HonorMessagePrev");
		Assert.Same(ui.ImagehonorList[3], ui.ImageForHonMsg.sprite);
		Assert.False(ui.HonorMessagePrev.activeSelf);
		Assert.True(ui.HonorMessageNext.activeSelf);
		World.Click("HonorMessageNext");
		Assert.Same(ui.ImagehonorList[4], ui.ImageForHonMsg.sprite);
		Assert.Equal(H_Localization.GetTextLang("MedalMsg4"), ui.TextForHonMsg.text);
	}
}
