using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class RaidTests : System.IDisposable
{
	/// <summary>
	/// Speed changes FrameStep, and the other tests expect frames of 0.02 s.
	/// </summary>
	public void Dispose() => EngineLoop.FrameStep = 0.02f;

	// Tower defence from a new game, a gun and a rocket launcher built on a colony: as the day begins wave 1 comes for that
	// colony (now the most built), the bar shows wave 2 and a day to go, the event button takes the camera to the fleet;
	// the two shoot every raider down before the storage is taken, each shot flying to its raider, a rocket hitting a raider
	// and taking its damage off, each kill paying its reward; the raid over, the mark goes off and the main music plays
	// again; the next day brings wave 2
	[Fact]
	public void TowerDefenceWavesComeEachDayAndTheGunShootsThemDown()
	{
		USER_UI ui = TowerDefence();
		TERRA colony = ui.TerraFuncLink[1];
		BLD storage = World.FirstStorage(colony);
		bullet shot = World.Construct(29, colony, new Vector3(20f, 0f, 10f)).GetComponentInChildren<bullet>();
		bullet rocket = World.Construct(93, colony, new Vector3(10f, 0f, -10f)).GetComponentInChildren<bullet>();
		// 4 game seconds pass per real second, to reach the day's wave sooner.
		Speed(1f, 4f);
		World.RunUntil(() => ui.TOWERDEF_WAVE == 1, 100);
		Assert.Equal(Wave(2), ui.TD_WaveNumOut.text);
		Assert.StartsWith("23:", ui.TD_WaveTimer.text);
		Assert.Equal(5, Raiders().Count(r => r.MyTerra == colony));
		Assert.True(ui.UnderAttCliff[1].activeSelf);
		World.Click(ui.EventButton.GetComponent<Button>());
		Assert.Equal(new Vector2(ui.SpecFleet.position.x, ui.SpecFleet.position.z), new Vector2(H_camera.CurCamera.PaningX, H_camera.CurCamera.PaningZ));
		int money = colony.ICmoney;
		// the battle at the game's own pace, a rocket's steps short enough to meet its raider
		Speed(0.02f, 1f);
		Vector3 seen = Vector3.zero, aim = Vector3.zero;
		float miss = 0f;
		int flights = 0, rocketHits = 0, hp = 0;
		BLD chased = null;
		Assert.True(World.RunUntil(() =>
		{
			// A rocket hit is counted when the rocket has just been disabled and its target lost
			// at least DMGCNTR HP since the last frame.
			if (chased != null && !rocket.myself.enabled && hp - chased.HP >= rocket.DMGCNTR) rocketHits++;
			chased = rocket.myself.enabled ? rocket.Target : null;
			hp = chased != null ? chased.HP : 0;
			// Vector3.zero in seen means no shot is in flight. When a tracked shot is disabled,
			// its last distance to the raider's child 0 counts as the miss.
			if (shot.myself.enabled && shot.Target != null)
			{
				seen = shot.transform.position;
				aim = shot.Target.transform.GetChild(0).position;
			}
			else if (seen != Vector3.zero)
			{
				miss = Mathf.Max(miss, (seen - aim).magnitude);
				seen = Vector3.zero;
				flights++;
			}
			return Raiders().Length == 0;
		}, 5000));
		Speed(0.02f, 10f);
		Assert.True(flights > 0 && miss < 35f);
		Assert.True(rocketHits > 0);
		// Rewards for the 5 raiders: 200 + 100 + 3 × 50 = 450.
		Assert.Equal(money + 200 + 100 + 3 * 50, colony.ICmoney);
		// A destroyed Unity object compares equal to null, so this shows the storage is still
		// standing.
		Assert.True(storage != null);
		World.RunUntil(() => USER_UI.EnemySignal == 0f, 200);
		Assert.False(ui.UnderAttCliff[1].activeSelf);
		Assert.Same(H_Sound_Music.singletone.Tracks[0], H_Sound_Music.singletone.Music.clip);
		Speed(1f, 4f);
		World.RunUntil(() => ui.TOWERDEF_WAVE == 2, 100);
		Assert.Equal(Wave(3), ui.TD_WaveNumOut.text);
		Assert.NotEmpty(Raiders());
	}

	// Raiders on (mode 1 with every building, so authority 15, and no orbital orders), the tutorial skipped, each task
	// settled with its button as it ends: the campaign deals its disasters until the raiders' task shows with a raid: the
	// main ship goes for a colony's first storage, the colony's mark is on, a battle track plays, the event button takes
	// the camera to the fleet; nothing shoots, so the hooks lift the storage and carry it off; the raid over, the mark
	// goes off and the main music is back
	[Fact]
	public void RaidersTaskBringsARaidThatCarriesAStorageOff()
	{
		World.Build();
		Program.Play();
		USER_UI ui = USER_UI.singletone;
		World.Click(ui.ModeParams[0]);
		World.Click(ui.ModeParams[1]);
		World.Click("ModeOK");
		World.Click("TerraBtn1");
		Campain c = Campain.singletone;
		World.Click(c.SkipTutBtn.GetComponent<Button>());
		World.Click(H.singletone.MessageYes);
		Speed(2f, 16f);
		// Reward and penalty buttons are settled every frame so the campaign can move on to the
		// next task.
		for (int i = 0; i < 3000 && !(Campain.CurrentTaskID == 33 && c.Taskbar.activeSelf); i++)
		{
			EngineLoop.Frame();
			foreach (GameObject settle in new[] { c.RewardBtn, c.ShtrafBtn })
				if (settle.activeSelf) World.Click(settle.GetComponent<Button>());
		}
		Assert.True(Campain.CurrentTaskID == 33 && c.Taskbar.activeSelf);
		// Raiders are buildings 99 to 102 placed on a colony; exactly one is the main ship, 102.
		BLD main = Raiders().Single(r => r.BuildID == 102);
		BLD storage = main.GetComponentInChildren<Enemy>().StorageStealLink;
		Assert.Same(World.FirstStorage(main.MyTerra), storage);
		GameObject mark = ui.UnderAttCliff[System.Array.IndexOf(ui.TerraFuncLink, main.MyTerra)];
		Assert.True(mark.activeSelf);
		// Tracks from index 18 on are the battle tracks.
		Assert.Contains(H_Sound_Music.singletone.Music.clip, H_Sound_Music.singletone.Tracks.Skip(18));
		World.Click(ui.EventButton.GetComponent<Button>());
		Assert.Equal(new Vector2(ui.SpecFleet.position.x, ui.SpecFleet.position.z), new Vector2(H_camera.CurCamera.PaningX, H_camera.CurCamera.PaningZ));
		Speed(0.02f, 10f);
		Assert.True(World.RunUntil(() => storage == null, 1000));
		Assert.Equal(0, main.MyTerra.StorageCount);
		Assert.True(World.RunUntil(() => USER_UI.EnemySignal == 0f, 500));
		Assert.False(mark.activeSelf);
		Assert.Same(H_Sound_Music.singletone.Tracks[0], H_Sound_Music.singletone.Music.clip);
	}

	// Wave 4 (Attack's addon 3) brings a bomber: it bombs buildings near it, 60 HP off each, none twice
	[Fact]
	public void FourthWaveBringsABomberThatBombsEachBuildingOnce()
	{
		USER_UI ui = TowerDefence();
		Speed(1f, 4f);
		World.RunUntil(() => ui.TOWERDEF_WAVE == 4, 1000);
		TERRA colony = Raiders().Single(r => r.BuildID == 101).MyTerra;
		Speed(0.02f, 10f);
		World.RunUntil(() => Raiders().Length == 0, 1500);
		// An unhurt building keeps 100 HP.
		BLD[] bombed = colony.AllBlds.Where(b => b != null && b.HP < 100).ToArray();
		Assert.NotEmpty(bombed);
		// 100 - 60 = 40 for each building. A second bomb would leave -20 or destroy it.
		Assert.All(bombed, b => Assert.Equal(40, b.HP));
	}

	// a new game in tower-defence mode (the mode window's preset 2, then OK)
	static USER_UI TowerDefence()
	{
		World.Build();
		Program.Play();
		USER_UI ui = USER_UI.singletone;
		World.Click("Mode2");
		World.Click("ModeOK");
		return ui;
	}

	static BLD[] Raiders()
	{
		// MyTerra != null keeps out the prefabs and other BuildID objects that sit on no colony.
		return Object.FindObjectsOfType<BLD>().Where(b => b.BuildID >= 99 && b.BuildID <= 102 && b.MyTerra != null).ToArray();
	}

	static string Wave(int n)
	{
		return H_Localization.GetTextLang("Wave", "") + " " + n;
	}

	// the clock's pace: real seconds a frame and game seconds a real one (physics steps with the frame)
	static void Speed(float frame, float scale)
	{
		EngineLoop.FrameStep = frame;
		Time.timeScale = scale;
		// With fixedDeltaTime = frame × scale, exactly one physics step runs per frame; for
		// example, 0.02 × 10 = 0.2.
		Time.fixedDeltaTime = frame * scale;
	}
}
