using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;
using Xunit;

public class PresentationTests
{
	// the narrator's lines playing now (one-shot sources that H_Sound_Music.PlayClipAt made)
	static int[] Speaking()
	{
		return Object.FindObjectsOfType<AudioSource>().Where(a => a.name == "OneShotAudio" && a.isPlaying)
			.Select(a => Array.IndexOf(USER_UI.singletone.SpeechWoman, a.clip)).ToArray();
	}

	static void RunSeconds(float s)
	{
		EngineLoop.Run(Mathf.CeilToInt(s / EngineLoop.FrameStep));
	}

	// J30: a narrator line plays at once; lines called meanwhile wait in the queue (a second barge line 5 is not
	// queued twice) and play one after another; each one-shot source is gone when its clip has ended.
	[Fact]
	public void NarratorLinesPlayInTurn()
	{
		World.NewGame();
		USER_UI ui = USER_UI.singletone;
		ui.CallWomanSpeech(0);
		ui.CallWomanSpeech(5);
		ui.CallWomanSpeech(5);
		ui.CallWomanSpeech(6);
		Assert.Equal(new[] { 0 }, Speaking());
		Assert.Equal(new[] { 0, 5, 6, -1, -1 }, ui.SpeecHwomanQueue);
		RunSeconds(3.6f);
		Assert.Equal(new[] { 5 }, Speaking());
		Assert.Single(Object.FindObjectsOfType<AudioSource>(), a => a.name == "OneShotAudio");
		RunSeconds(3.5f);
		Assert.Equal(new[] { 6 }, Speaking());
		RunSeconds(3.5f);
		Assert.Empty(Speaking());
		Assert.Equal(new[] { -1, -1, -1, -1, -1 }, ui.SpeecHwomanQueue);
	}

	// With narration off in the settings nothing is said or queued.
	[Fact]
	public void NarrationOffSaysNothing()
	{
		World.NewGame();
		H.singletone.Settings_Narrat.isOn = false;
		USER_UI.singletone.CallWomanSpeech(0);
		Assert.Empty(Speaking());
		Assert.Equal(new[] { -1, -1, -1, -1, -1 }, USER_UI.singletone.SpeecHwomanQueue);
	}
}
