using UnityEngine;
using Xunit;

public class StartTests
{
	// the menu's Play on an empty slot places the colonies, asks for music track 0, shows the mode window with
	// SetMode(1)'s preset, and from OK on the colonies tick with the clock.
	[Fact]
	public void NewGameFromPlayStartsTheColoniesTicking()
	{
		World.Build();
		ShowSaveGames menu = Object.FindObjectOfType<ShowSaveGames>();
		menu.CLickOnSlot(0);
		Assert.True(World.RunUntil(() => H.Main_Gameplay, 500));
		Assert.Same(H_Sound_Music.singletone.Tracks[0], H_Sound_Music.singletone.Music.clip);
		Assert.True(USER_UI.singletone.ModeWindow.activeSelf);
		Assert.True(USER_UI.singletone.ModeParams[2].isOn);
		Assert.False(USER_UI.singletone.ModeParams[4].isOn);
		TERRA colony = USER_UI.singletone.TerraFuncLink[0];
		Assert.True(colony.gameObject.activeInHierarchy);
		USER_UI.singletone.OkMode();
		string date = USER_UI.singletone.DateOut.text;
		int money = colony.ICmoney;
		World.RunHours(24);
		Assert.NotEqual(date, USER_UI.singletone.DateOut.text);
		Assert.NotEqual(money, colony.ICmoney);
	}

	// the player seeds Random from the clock as Unity does: each launch makes another map (colonies, places, sunshine)
	[Fact]
	public void EachLaunchMakesAnotherMap()
	{
		string[] maps = new string[2];
		for (int launch = 0; launch < 2; launch++)
		{
			World.NewProcess();
			Program.Main(new[] { "0" });
			foreach (TERRA t in USER_UI.singletone.AllTERRA)
				maps[launch] += t.gameObject.activeInHierarchy + " " + t.transform.position + " " + t.StartSunny + ";";
		}
		Assert.NotEqual(maps[0], maps[1]);
	}

	// the game clock: HourPass is true in exactly one frame of each hour, and the date turns once a day
	[Fact]
	public void ClockPassesEachHourOnceAndTurnsTheDateDaily()
	{
		World.NewGame();
		EngineLoop.FrameStep = 0.1f;
		try
		{
			int hours = 0, dates = 0;
			string date = USER_UI.singletone.DateOut.text;
			for (int frame = 0; frame < 48 * 60; frame++)
			{
				EngineLoop.Frame();
				if (USER_UI.HourPass)
					hours++;
				if (USER_UI.singletone.DateOut.text != date)
				{
					dates++;
					date = USER_UI.singletone.DateOut.text;
				}
			}
			Assert.Equal(48, hours);
			Assert.Equal(2, dates);
		}
		finally
		{
			EngineLoop.FrameStep = 0.02f;
		}
	}
}
