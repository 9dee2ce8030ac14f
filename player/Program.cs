// The start: does the Unity player's part for the game's main scene (Scene.Build), then plays as the menu's Play
// button does: a new game on an empty save slot, OK on the mode window, a colony, and a number of in-game days.
using System;
using UnityEngine;

public static class Program
{
	public static int Main(string[] args)
	{
		int days = args.Length > 0 ? int.Parse(args[0]) : 3;
		// Unity seeds Random anew at each launch
		UnityEngine.Random.InitState((int)DateTime.Now.Ticks);
		Scene.Build();
		NewGame();
		RunDays(days);
		return 0;
	}

	// A new game: the menu's Play, then OK on the mode window and the first colony's button.
	public static void NewGame()
	{
		Play();
		Click("ModeOK");
		Click("TerraBtn0");
		EngineLoop.Frame();
	}

	// The menu's Play: its button opens the save slots, the first empty slot's button starts a new game, then the black
	// screen fades up to the mode window.
	public static void Play()
	{
		Click("Menu_Play");
		ShowSaveGames menu = UnityEngine.Object.FindObjectOfType<ShowSaveGames>();
		Click("Slot" + Array.FindIndex(menu.SaveBtnWhole, b => !b.activeSelf));
		for (int i = 0; i < 500 && !H.Main_Gameplay; i++)
			EngineLoop.Frame();
	}

	// a click on the shown button of that name
	static void Click(string name)
	{
		GameObject.Find(name).GetComponent<UnityEngine.UI.Button>().onClick.Invoke();
	}

	// Runs frames until the given number of in-game days have begun, writing one line a day:
	// the date that USER_UI.DateOut shows and each inhabited colony's money and population.
	public static void RunDays(int days)
	{
		string date = USER_UI.singletone.DateOut.text;
		while (days > 0 && !EngineLoop.Quit)
		{
			EngineLoop.Frame();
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
