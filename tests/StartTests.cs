using UnityEngine;
using Xunit;

public class StartTests
{
	// J1: the menu's Play on an empty slot places the colonies, asks for music track 0, shows the mode window with
	// SetMode(1)'s preset, and from OK on the colonies tick with the clock.
	[Fact]
	public void NewGameFromPlayStartsTheColoniesTicking()
	{
		World.Build();
		ShowSaveGames menu = Object.FindObjectOfType<ShowSaveGames>();
		menu.CLickOnSlot(0);
		for (int i = 0; i < 500 && !H.Main_Gameplay; i++)
			EngineLoop.Frame();
		Assert.True(H.Main_Gameplay);
		Assert.Same(H_Sound_Music.singletone.Tracks[0], H_Sound_Music.singletone.Music.clip);
		Assert.True(USER_UI.singletone.ModeWindow.activeSelf);
		Assert.True(USER_UI.singletone.ModeParams[2].isOn);
		Assert.False(USER_UI.singletone.ModeParams[4].isOn);
		USER_UI.singletone.OkMode();
		string date = USER_UI.singletone.DateOut.text;
		World.RunHours(24);
		Assert.NotEqual(date, USER_UI.singletone.DateOut.text);
	}
}
