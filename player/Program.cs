// The start: the main scene, a new game as the menu's Play starts it, then a number of in-game days.
using System;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
	public static int Main(string[] args)
	{
		// int.Parse throws on a non-numeric first argument; without an argument, three days run.
		int days = args.Length > 0 ? int.Parse(args[0]) : 3;
		// Unity seeds Random anew at each launch
		UnityEngine.Random.InitState((int)DateTime.Now.Ticks);
		Scene.Build();
		NewGame();
		RunDays(days);
		return 0;
	}

	// a new game: the menu's Play, OK on the mode window, the first colony's button
	public static void NewGame()
	{
		Play();
		Click("ModeOK");
		Click("TerraBtn0");
		EngineLoop.Frame();
	}

	// the menu's Play, then the first empty save slot; the black screen fades up to the mode window
	public static void Play()
	{
		Click("Menu_Play");
		ShowSaveGames menu = UnityEngine.Object.FindObjectOfType<ShowSaveGames>();
		// An inactive slot button marks an empty save slot; the first such slot is taken.
		int slot = Array.FindIndex(menu.SaveBtnWhole, b => !b.activeSelf);
		if (slot < 0)
			throw new InvalidOperationException("every save slot is taken: delete one in the game's menu first");
		Click("Slot" + slot);
		// Waits at most 500 frames for gameplay to start and carries on without an error if it
		// never does.
		for (int i = 0; i < 500 && !H.Main_Gameplay; i++)
			EngineLoop.Frame();
	}

	// a click on the shown button of that name
	static void Click(string name)
	{
		GameObject.Find(name).GetComponent<Button>().onClick.Invoke();
	}

	// a line a day: the date shown and each inhabited colony's money and population
	public static void RunDays(int days)
	{
		string date = USER_UI.singletone.DateOut.text;
		while (days > 0 && !EngineLoop.Quit)
		{
			EngineLoop.Frame();
			// A pass counts as a day only when the shown date text changes; frames that show the
			// same text are skipped.
			if (USER_UI.singletone.DateOut.text == date)
				continue;
			date = USER_UI.singletone.DateOut.text;
			days--;
			string line = date;
			foreach (TERRA t in USER_UI.singletone.AllTERRA)
				if (t.PopulationCount > 0)
					line += " | " + t.name + ": money " + t.ICmoney + ", population " + t.PopulationCount;
			Console.WriteLine(line);
		}
	}
}
