using UnityEngine;
using Xunit;

public class StartTests
{
	// the menu's Play, then an empty slot, places the colonies, asks for music track 0, shows the mode window with
	// SetMode(1)'s preset, and from OK on the colonies tick with the clock.
	[Fact]
	public void NewGameFromPlayStartsTheColoniesTicking()
	{
		World.Build();
		World.Click("Menu_Play");
		World.Click("Slot0");
		Assert.True(World.RunUntil(() => H.Main_Gameplay, 500));
		Assert.Same(H_Sound_Music.singletone.Tracks[0], H_Sound_Music.singletone.Music.clip);
		Assert.True(USER_UI.singletone.ModeWindow.activeSelf);
		Assert.True(USER_UI.singletone.ModeParams[2].isOn);
		Assert.False(USER_UI.singletone.ModeParams[4].isOn);
		TERRA colony = USER_UI.singletone.TerraFuncLink[0];
		Assert.True(colony.gameObject.activeInHierarchy);
		World.Click("ModeOK");
		string date = USER_UI.singletone.DateOut.text;
		int money = colony.ICmoney;
		World.RunHours(24);
		Assert.NotEqual(date, USER_UI.singletone.DateOut.text);
		Assert.NotEqual(money, colony.ICmoney);
	}

	// the speed button runs the clock three times as fast, with its mark and status, and again at the normal pace; the
	// pause button stops the clock and again lets it run on at the speed chosen
	[Fact]
	public void SpeedAndPauseButtonsSetTheClocksPace()
	{
		World.NewGame();
		USER_UI ui = USER_UI.singletone;
		int normal = Minutes();
		World.Click("SpeedBtn");
		Assert.True(ui.SpeedON.activeSelf);
		Assert.Equal("Fast", ui.SpeedUpStatus.text);
		// ±1 allows for whole-minute rounding over 100 frames.
		Assert.InRange(Minutes(), 3 * normal - 1, 3 * normal + 1);
		World.Click("PauseBtn");
		// While paused, no game minutes pass at all.
		Assert.Equal(0, Minutes());
		World.Click("PauseBtn");
		Assert.InRange(Minutes(), 3 * normal - 1, 3 * normal + 1);
		World.Click("SpeedBtn");
		Assert.False(ui.SpeedON.activeSelf);
		Assert.Equal("Normal", ui.SpeedUpStatus.text);
		Assert.InRange(Minutes(), normal - 1, normal + 1);
	}

	// the game minutes that pass in 100 frames
	static int Minutes()
	{
		int was = USER_UI.MinutesOfDay;
		EngineLoop.Run(100);
		return USER_UI.MinutesOfDay - was;
	}

	// the game clock: HourPass is true in exactly one frame of each hour; a new game shows 1 Month_1 2100, and the date
	// turns at each midnight
	[Fact]
	public void ClockPassesEachHourOnceAndTurnsTheDateDaily()
	{
		World.NewGame();
		EngineLoop.FrameStep = 0.1f;
		try
		{
			int hours = 0, dates = 0;
			string date = USER_UI.singletone.DateOut.text, month = H_Localization.GetTextLang("Month_1", "");
			Assert.Equal("1 " + month + " 2100", date);
			// 48 × 60 frames of 0.1 s make two game days, so exactly 48 hours and 2 dates must
			// pass.
			for (int frame = 0; frame < 48 * 60; frame++)
			{
				EngineLoop.Frame();
				if (USER_UI.HourPass)
					hours++;
				if (USER_UI.singletone.DateOut.text != date)
				{
					// The date may turn only at hour 0.
					Assert.Equal(0, USER_UI.HourOut);
					dates++;
					date = USER_UI.singletone.DateOut.text;
				}
			}
			Assert.Equal(48, hours);
			Assert.Equal(2, dates);
			Assert.Equal("3 " + month + " 2100", date);
		}
		finally
		{
			// Restored even when an assert fails, because later tests expect 0.02 s.
			EngineLoop.FrameStep = 0.02f;
		}
	}
}
