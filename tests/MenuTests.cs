using System;
using System.IO;
using UnityEngine;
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
		Assert.StartsWith(DateTime.Now.Day + "/", menu.SaveTime[2].text);
		Assert.StartsWith("Autosave: ", menu.SaveTime[8].text);
		Assert.False(menu.SaveBtnWhole[0].activeSelf);
	}

	// the slot list's error paths: no picture -> the slot is hidden with the empty icon; a picture that isn't an image -> no sprite.
	[Fact]
	public void SlotListWithoutPictureOrWithBrokenPicture()
	{
		World.Build();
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
		menu.ClickDelete(1);
		Assert.True(H.singletone.MessageWindow.activeSelf);
		Assert.Equal(H_Localization.GetTextLang("ReallyDelete", "ReallyDelete"), H.singletone.MessageText.text);
		H.singletone.MessageYes.onClick.Invoke();
		Assert.False(File.Exists(World.SaveDir + "/save131.jpg") || File.Exists(World.SaveDir + "/save131.save"));
		Assert.False(menu.SaveBtnWhole[1].activeSelf);
		Assert.False(menu.SaveDeleteBtns[1].activeSelf);
		Assert.Same(menu.SaveIconEmpty, menu.SaveIcons[1].sprite);
		menu.ClickDelete(3);
		H.singletone.MessageNo.onClick.Invoke();
		Assert.True(File.Exists(World.SaveDir + "/save133.jpg") && File.Exists(World.SaveDir + "/save133.save"));
		Assert.True(menu.SaveBtnWhole[3].activeSelf);
	}

	// the autosave writes slot 8 while playing; a new start lists it, and clicking it brings that state back.
	[Fact]
	public void AutosaveLoadsBackFromItsSlot()
	{
		World.NewGame();
		USER_UI U = USER_UI.singletone;
		TERRA T = U.TerraFuncLink[0];
		// the player's game: a building with stock, money, a later date, a law, a research, authority
		BLD b = World.Place(1, T, new Vector3(10f, 0f, 5f));
		b.transform.rotation = Quaternion.Euler(0f, 90f, 0f);
		EngineLoop.Frame();
		b.Tov[0] = 7;
		T.ICmoney = 4321;
		U.DayOfRule = 17;
		T.LActive[3] = true;
		U.UnivDone[5] = true;
		USER_UI.PointsOfAuthority = 9;
		// almost five minutes of play
		USER_UI.AutoSaveTimer = 295f;
		string save = World.SaveDir + "/save138.save";
		while (!File.Exists(save))
			EngineLoop.Frame();
		string state = State();
		string text = File.ReadAllText(save);
		byte[] jpg = File.ReadAllBytes(World.SaveDir + "/save138.jpg");

		World.Build();
		File.WriteAllText(World.SaveDir + "/save138.save", text);
		File.WriteAllBytes(World.SaveDir + "/save138.jpg", jpg);
		ShowSaveGames menu = Open();
		Assert.True(menu.SaveBtnWhole[8].activeSelf);
		Assert.NotNull(menu.SaveIcons[8].sprite);
		menu.CLickOnSlot(8);
		Assert.True(World.RunUntil(() => H.Main_Gameplay, 500));
		string loaded = State();
		Assert.Equal(state, loaded);
		Assert.StartsWith("17.1.2100", loaded);
		Assert.Contains("4321", loaded);
	}

	// The player opens the slot window with save files (picture and save) in the given slots.
	static ShowSaveGames Open(params int[] slots)
	{
		foreach (int i in slots)
		{
			File.WriteAllBytes(World.SaveDir + "/save13" + i + ".jpg", Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAAAAAA6fptVAAAACklEQVR4nGNoAAAAggCBd81ytgAAAABJRU5ErkJggg=="));
			File.WriteAllText(World.SaveDir + "/save13" + i + ".save", "");
		}
		ShowSaveGames menu = UnityEngine.Object.FindObjectOfType<ShowSaveGames>();
		menu.SlotsWindow.SetActive(false);
		menu.SlotsWindow.SetActive(true);
		return menu;
	}

	// What a save keeps: date, clock, modes, authority, research, and each colony's place, money, laws and buildings.
	static string State()
	{
		USER_UI U = USER_UI.singletone;
		string s = U.DayOfRule + "." + U.MonOfRule + "." + U.YerOfRule + " " + USER_UI.MinutesOfDay + " " + USER_UI.Allow_AllBlds + USER_UI.Allow_Disaster
			+ USER_UI.SIMULATION + " " + USER_UI.PointsOfAuthority + " " + string.Join("", Array.ConvertAll(U.UnivDone, d => d ? "1" : "0"));
		foreach (TERRA T in U.AllTERRA)
		{
			s += "\n" + T.name + " " + U.NewCliff[T.ID].activeSelf + " " + T.transform.position + " " + T.ICmoney + " " + T.PopulationCount + " " + string.Join("", Array.ConvertAll(T.LActive, d => d ? "1" : "0"));
			foreach (GameObject g in GameObject.FindGameObjectsWithTag(T.tag))
				if (g.GetComponent<BLD>() != null)
					s += " | " + g.GetComponent<BLD>().BuildID + " " + g.transform.position + " " + g.transform.eulerAngles.y + " " + string.Join(",", g.GetComponent<BLD>().Tov);
		}
		return s;
	}
}
