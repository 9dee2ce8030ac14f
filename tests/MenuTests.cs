using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests
{
	// the slot window lists the slots whose picture exists, with the picture and its time, "Autosave: " on slot 8.
	[Fact]
	public void SlotListShowsSavedSlots()
	{
		World.Build();
		ShowSaveGames menu = Open(2, 8);
		Assert.True(menu.SaveBtnWhole[2].activeSelf);
		Assert.True(menu.SaveDeleteBtns[2].activeSelf);
		Assert.Equal(1, menu.SaveIcons[2].sprite.texture.width);
		// The file was just written, so its time starts with today's day and "/".
		Assert.StartsWith(DateTime.Now.Day + "/", menu.SaveTime[2].text);
		Assert.StartsWith("Autosave: ", menu.SaveTime[8].text);
		Assert.False(menu.SaveBtnWhole[0].activeSelf);
	}

	// the slot list's error paths: no picture -> the slot is hidden with the empty icon; a picture that isn't an image -> no sprite.
	[Fact]
	public void SlotListWithoutPictureOrWithBrokenPicture()
	{
		World.Build();
		// Slot 5 gets a picture that is no image; slot 4 gets no files at all.
		File.WriteAllText(World.SaveDir + "/save135.jpg", "not an image");
		ShowSaveGames menu = Open();
		Assert.False(menu.SaveBtnWhole[4].activeSelf);
		Assert.False(menu.SaveDeleteBtns[4].activeSelf);
		Assert.Same(menu.SaveIconEmpty, menu.SaveIcons[4].sprite);
		Assert.True(menu.SaveBtnWhole[5].activeSelf);
		Assert.Null(menu.SaveIcons[5].sprite);
	}

	// delete asks "ReallyDelete"; yes deletes both files and empties the slot, no keeps them.
	[Fact]
	public void DeleteAsksThenDeletesOnYesOnly()
	{
		World.Build();
		ShowSaveGames menu = Open(1, 3);
		World.Click("SaveDelete1");
		Assert.True(H.singletone.MessageWindow.activeSelf);
		Assert.Equal(H_Localization.GetTextLang("ReallyDelete", "ReallyDelete"), H.singletone.MessageText.text);
		World.Click(H.singletone.MessageYes);
		// Yes removes both the picture and the save.
		Assert.False(File.Exists(World.SaveDir + "/save131.jpg") || File.Exists(World.SaveDir + "/save131.save"));
		Assert.False(menu.SaveBtnWhole[1].activeSelf);
		Assert.False(menu.SaveDeleteBtns[1].activeSelf);
		Assert.Same(menu.SaveIconEmpty, menu.SaveIcons[1].sprite);
		World.Click("SaveDelete3");
		World.Click(H.singletone.MessageNo);
		Assert.True(File.Exists(World.SaveDir + "/save133.jpg") && File.Exists(World.SaveDir + "/save133.save"));
		Assert.True(menu.SaveBtnWhole[3].activeSelf);
	}

	// A game from the start: a storage built from the build list (the campaign's first task: its reward taken), then a
	// water plant's site placed just before the clock's autosave writes slot 8. A new start lists the slot with its
	// picture, and clicking it brings the game back: the colonies, buildings and the site with its goods, the drones (with
	// what they carry), task 1; and it plays on: the water plant gets built and fulfils task 1.
	[Fact]
	public void AutosaveLoadsBackFromItsSlot()
	{
		World.NewGame();
		Campain c = Campain.singletone;
		TERRA T = USER_UI.singletone.TerraFuncLink[0];
		EngineLoop.FrameStep = 0.2f;
		Assert.NotNull(World.Construct(0, T, new Vector3(11f, 0f, 31f)));
		Assert.True(World.RunUntil(() => c.RewardBtn.activeSelf, 100));
		World.Click(c.RewardBtn.GetComponent<Button>());
		// Once the timer is past 295 the next autosave is close, so the site placed next is in it.
		Assert.True(World.RunUntil(() => USER_UI.AutoSaveTimer > 295f, 2000));
		EngineLoop.FrameStep = 0.02f;
		World.Construct(3, T, new Vector3(-11f, 0f, 31f), 0);
		string state = Reload(State);
		// A few frames let the loaded game settle before it is compared.
		EngineLoop.Run(3);
		Assert.Equal(state, State());
		Assert.Contains(" task 1 ", state);
		c = Campain.singletone;
		T = USER_UI.singletone.TerraFuncLink[0];
		Assert.Contains(T.AllBlds, b => b != null && b.BuildIt == 3 && b.Tov_REQ[0] == 5);
		Assert.True(c.Taskbar.activeSelf);
		Assert.Equal(H_Localization.GetTextLang("TaskTitle1"), c.TitleTask.text);
		EngineLoop.FrameStep = 0.2f;
		// This class has no Dispose, so finally puts the frame step back even when an assert
		// fails.
		try
		{
			Assert.True(World.RunUntil(() => Array.Exists(T.AllBlds, b => b != null && b.BuildID == 3), 1500));
			Assert.True(World.RunUntil(() => c.RewardBtn.activeSelf, 300));
		}
		finally
		{
			EngineLoop.FrameStep = 0.02f;
		}
	}

	// Once the clock's autosave has written slot 8 anew: a new start with that save in slot 8, the slot list showing it
	// with its picture, and a click on it; gives the state when it was saved.
	static string Reload(Func<string> state)
	{
		string save = World.SaveDir + "/save138.save";
		// Deleting the file first makes the wait see only a save written from now on.
		File.Delete(save);
		Assert.True(World.RunUntil(() => File.Exists(save), 20000));
		// State and files are taken as soon as the save appears, then written back after
		// World.Build for the new start to find.
		string was = state(), text = File.ReadAllText(save);
		byte[] jpg = File.ReadAllBytes(World.SaveDir + "/save138.jpg");
		World.Build();
		File.WriteAllText(World.SaveDir + "/save138.save", text);
		File.WriteAllBytes(World.SaveDir + "/save138.jpg", jpg);
		ShowSaveGames menu = Open();
		Assert.True(menu.SaveBtnWhole[8].activeSelf);
		Assert.NotNull(menu.SaveIcons[8].sprite);
		World.Click("Slot8");
		// The load is done once gameplay is on.
		Assert.True(World.RunUntil(() => H.Main_Gameplay, 500));
		return was;
	}

	// The autosave with the campaign's disasters (raiders and orbital orders off, the tutorial skipped): the autosave comes while a
	// disaster is under way; the new start loads it with its task, weather and days so far and the disasters still in the
	// pool and the event button on its place, without starting it anew, and it ends on its day.
	[Fact]
	public void DisasterUnderWayLoadsWithItsWeatherAndDays()
	{
		World.Build();
		Program.Play();
		USER_UI U = USER_UI.singletone;
		Campain c = Campain.singletone;
		World.Click(U.ModeParams[1]);
		World.Click(U.ModeParams[3]);
		World.Click("ModeOK");
		World.Click("TerraBtn1");
		World.Click(c.SkipTutBtn.GetComponent<Button>());
		World.Click(H.singletone.MessageYes);
		Time.timeScale = 200f;
		// Scaling fixedDeltaTime with timeScale keeps one physics step per frame: 0.02 × 200 = 4 s
		// of game time.
		Time.fixedDeltaTime = 0.02f * Time.timeScale;
		// A non-zero TARGET_OWERRIDE means a disaster's weather is under way.
		Assert.True(World.RunUntil(() => U.TARGET_OWERRIDE != 0, 500));
		string state = Reload(Campaign);
		Assert.Contains(" days 1 ", state);
		EngineLoop.Frame();
		// One frame after loading the state is unchanged, so the disaster did not start anew.
		Assert.Equal(state, Campaign());
		c = Campain.singletone;
		Assert.True(c.Taskbar.activeSelf && !c.Prognoz.activeSelf);
		Time.timeScale = 200f;
		Time.fixedDeltaTime = 0.02f * Time.timeScale;
		Assert.True(World.RunUntil(() => c.RewardBtn.activeSelf || c.ShtrafBtn.activeSelf, 500));
		Assert.Equal("2 / 2", c.TaskProgressText[2].text);
	}

	// the campaign's task, its days of calm and of the disaster, the pool, the weather and its effects, the event button's place
	static string Campaign()
	{
		USER_UI U = USER_UI.singletone;
		return "task " + Campain.CurrentTaskID + " calm " + Campain.WAIT_DAYS_PROGNOUSE + " days " + Campain.SPEC_OWERRIDE_DAYS + " pool "
			+ string.Join(",", Campain.EvntPool) + " weather " + U.TARGET_OWERRIDE + " " + U.OWERRIDEID + " "
			+ string.Join("", Array.ConvertAll(U.WaetherFX, p => p.enableEmission ? "1" : "0")) + " event " + U.LastEventCoord + " " + U.EventButtonNew.activeSelf;
	}

	// A sandbox game (the simulation map alone, every research done, authority 15) autosaved and loaded from the menu: the
	// simulation map comes back alone in the colonies' slot, with the simulation's locks, the research shown done and what
	// authority unlocks.
	[Fact]
	public void SandboxLoadsWithTheSimulationAndItsLocks()
	{
		World.Build();
		Program.Play();
		World.Click("Mode0");
		World.Click("ModeOK");
		Time.timeScale = 200f;
		string state = Reload(Sandbox);
		// Simulation on, 12 the only open cliff, 12 in the third colony slot, the simulation lock
		// not interactable, the megapolis lock shown.
		Assert.StartsWith("True 12 12 False True", state);
		Assert.Equal(state, Sandbox());
	}

	// the simulation, the open cliffs, the third colony slot, the simulation's and megapolis's locks, the research shown done,
	// authority and its locks
	static string Sandbox()
	{
		USER_UI U = USER_UI.singletone;
		// Places 10 and 11 are left out of the open-cliff list.
		return USER_UI.SIMULATION + " " + string.Join(",", Array.FindAll(U.AllTERRA, t => U.NewCliff[t.ID].activeSelf && t.ID != 10 && t.ID != 11).Select(t => t.ID))
			+ " " + U.TerraFuncLink[2].ID + " " + U.LockInSimulation[0].interactable + " " + U.LockInMegapolisAsShow[0].activeSelf + " " + U.LockInMegapolisAsHide[0].activeSelf
			+ " " + Array.FindAll(U.UnivIcons, i => i.transform.GetChild(0).GetComponent<Image>().fillAmount == 1f).Length + " " + U.HonorOut.text + " " + U.HonorLockSide.activeSelf;
	}

	// The menu's Play opens the slot window, with save files (picture and save) in the given slots.
	static ShowSaveGames Open(params int[] slots)
	{
		foreach (int i in slots)
		{
			File.WriteAllBytes(World.SaveDir + "/save13" + i + ".jpg", Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAAAAAA6fptVAAAACklEQVR4nGNoAAAAggCBd81ytgAAAABJRU5ErkJggg=="));
			// Empty save text.
			File.WriteAllText(World.SaveDir + "/save13" + i + ".save", "");
		}
		World.Click("Menu_Play");
		return UnityEngine.Object.FindObjectOfType<ShowSaveGames>();
	}

	// What a save keeps and shows: date, clock, modes with the wave bar, authority, research, the campaign's task and
	// counters, the cryo cells; each colony's place, money, laws, shuttle target and fuel, drones and what they carry,
	// and its buildings and sites with their goods (a site's building, goods asked for and price).
	static string State()
	{
		USER_UI U = USER_UI.singletone;
		string s = U.DayOfRule + "." + U.MonOfRule + "." + U.YerOfRule + " " + USER_UI.MinutesOfDay + " " + USER_UI.Allow_AllBlds + USER_UI.Allow_Disaster
			+ USER_UI.Allow_TOWER_DEFENCE_MODE + USER_UI.SIMULATION + " " + U.TD_BottomBar.activeSelf + " " + U.TD_WaveNumOut.text + " " + U.TD_WaveTimer.text + " " + USER_UI.PointsOfAuthority
			+ " " + string.Join("", Array.ConvertAll(U.UnivDone, d => d ? "1" : "0")) + " task " + Campain.CurrentTaskID + " " + Campain.BuildStorageCnt
			+ " cryo " + Array.FindIndex(U.CrioCELLS, g => g.activeSelf);
		foreach (TERRA T in U.AllTERRA)
		{
			s += "\n" + T.name + " " + U.NewCliff[T.ID].activeSelf + " " + T.transform.position + " " + T.ICmoney + " " + T.PopulationCount + " " + string.Join("", Array.ConvertAll(T.LActive, d => d ? "1" : "0"))
				+ " shuttle " + T.Stats_RESERVED1[28] + " " + T.Stats_RESERVED1[29] + " drones " + T.DronesCnt + " storages " + T.StorageCount
				+ " carry " + string.Join(",", Array.ConvertAll(Array.FindAll(UnityEngine.Object.FindObjectsOfType<TECH>(), d => d.MyTerra == T && d.State == 2), d => d.Tov_GetPut + "x" + d.CurrCapacity + " to " + d.Fly_Put.BuildID));
			foreach (GameObject g in GameObject.FindGameObjectsWithTag(T.tag))
			{
				BLD b = g.GetComponent<BLD>();
				if (b != null)
					s += "\n  " + b.BuildID + " " + g.transform.position + " " + g.transform.eulerAngles.y + " " + string.Join(",", b.Tov)
						+ (b.BuildIt == -1 ? "" : " site of " + b.BuildIt + " " + string.Join(",", b.Tov_REQ) + " " + b.Prod_REQ_ICmoney);
			}
		}
		return s;
	}
}
