using System;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Object = UnityEngine.Object;
using Xunit;

public class PresentationTests
{
	// the narrator's lines playing now (one-shot sources that H_Sound_Music.PlayClipAt made)
	static int[] Speaking()
	{
		// A clip that is not in SpeechWoman maps to -1.
		return Object.FindObjectsOfType<AudioSource>().Where(a => a.name == "OneShotAudio" && a.isPlaying)
			.Select(a => Array.IndexOf(USER_UI.singletone.SpeechWoman, a.clip)).ToArray();
	}

	static void RunSeconds(float s)
	{
		// Rounding up ensures at least s seconds pass; for example, 3.6 s at 0.02 s a frame is 180
		// frames.
		EngineLoop.Run((int)Math.Ceiling(s / EngineLoop.FrameStep));
	}

	// a narrator line plays at once; lines called meanwhile wait in the queue (a second barge line 5 is not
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
		// The queue has 5 slots and -1 marks an empty one. The second 5 was dropped as a
		// duplicate.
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
		World.Setting(H.singletone.Settings_Narrat);
		USER_UI.singletone.CallWomanSpeech(0);
		Assert.Empty(Speaking());
		Assert.Equal(new[] { -1, -1, -1, -1, -1 }, USER_UI.singletone.SpeecHwomanQueue);
	}

	// with the dialog shown (the campaign's skip button asks) Escape answers its No and Enter its Yes; with it hidden the
	// keys do nothing, nor does Escape on a dialog with only its OK (the locked bank's).
	[Fact]
	public void EnterAndEscapeAnswerTheDialog()
	{
		World.NewGame();
		Button skip = Campain.singletone.SkipTutBtn.GetComponent<Button>();
		World.Click(skip);
		World.Press(KeyCode.Escape);
		Assert.False(H.singletone.MessageWindow.activeSelf);
		// Escape has already hidden the dialog, so Return now does nothing and the task stays at
		// 0.
		World.Press(KeyCode.Return);
		Assert.Equal(0, Campain.CurrentTaskID);
		World.Click(skip);
		World.Press(KeyCode.Return);
		// The skip lands on a later task somewhere in 35 to 40.
		Assert.InRange(Campain.CurrentTaskID, 35, 40);
		Assert.False(H.singletone.MessageWindow.activeSelf);
		World.Click(USER_UI.singletone.LOCK_BANK.transform.parent.GetComponent<Button>());
		World.Press(KeyCode.Escape);
		// The locked bank's dialog has only OK, so Escape leaves it open.
		Assert.True(H.singletone.MessageWindow.activeSelf);
	}

	// the start spinner turns for 1.5 s and hides; in a paused game (they run in real time) a credit
	// pop-up rises and fades out, and shows again from its place; the vehicle sign fades out and hides.
	[Fact]
	public void FadesRunInRealTimeAndHide()
	{
		World.Build();
		H_loader loader = Object.FindObjectOfType<H_loader>();
		RunSeconds(1f);
		Assert.True(loader.gameObject.activeSelf);
		Assert.NotEqual(0f, loader.transform.GetChild(0).localRotation.eulerAngles.z);
		RunSeconds(0.6f);
		// At 1.6 s the spinner's 1.5 s are over.
		Assert.False(loader.gameObject.activeSelf);

		Program.NewGame();
		USER_UI ui = USER_UI.singletone;
		// The game is paused here, so the fades below can only advance in real time.
		World.Click("PauseBtn");
		FadeTextUI pop = ui.IncCredit[0];
		pop.CallMe("+1000");
		ui.EnterExitVehicle.SetActive(true);
		ui.EnterExitVehicle.GetComponent<Image>().color = new Color(1f, 1f, 1f, 0.69f);
		RunSeconds(1f);
		Assert.Equal(0.5f, pop.MyText.color.a, 1);
		Assert.True(pop.transform.localPosition.y > 45f);
		RunSeconds(0.6f);
		Assert.False(pop.gameObject.activeSelf);
		pop.CallMe("+2000");
		Assert.True(pop.gameObject.activeSelf);
		// After rising above 45, a new call restarts the pop-up from y = 30.
		Assert.Equal(new Vector3(0f, 30f, 0f), pop.transform.localPosition);
		Assert.InRange(ui.EnterExitVehicle.GetComponent<Image>().color.a, 0.01f, 0.68f);
		RunSeconds(5.6f);
		Assert.False(ui.EnterExitVehicle.activeSelf);
	}

	// the new-event mark and a sleeping building's ZZZ (a starting one's too) pulse as sin(2t) / 2 + 1 / 2; the
	// under-attack sign blinks red, falling and starting over when below -0.1.
	[Fact]
	public void MarksPulseAndBlink()
	{
		World.NewGame();
		USER_UI ui = USER_UI.singletone;
		BLD bld = World.Construct(1, ui.TerraFuncLink[0], new Vector3(11f, 0f, 31f));
		World.Click(bld, 1);
		EngineLoop.Run(10);
		// sin(2t) / 2 + 1 / 2 after 10 frames of 0.02 s, t = 0.2: sin(0.4) = 0.389, so 0.389 / 2 +
		// 0.5 = 0.695.
		Assert.Equal(0.695f, bld.MyZZZAsAllowSleep.GetComponent<SpriteRenderer>().color.a, 2);
		BLD first = World.FirstStorage(ui.TerraFuncLink[0]);
		World.Click(first, 1);
		ui.SetLastEvent(new Vector3(10f, 0f, 10f));
		ui.UnderAttCliff[0].SetActive(true);
		Image blink = ui.UnderAttCliff[0].GetComponent<Image>();
		EngineLoop.Run(10);
		float blink1 = blink.color.a;
		Assert.Equal(0.695f, ui.EventButtonNew.GetComponent<Image>().color.a, 2);
		Assert.Equal(0.695f, first.MyZZZAsAllowSleep.GetComponent<SpriteRenderer>().color.a, 2);
		EngineLoop.Run(20);
		Assert.True(blink.color.a < blink1);
		// The blink is red only: the red channel follows alpha and green stays 0.
		Assert.Equal(blink.color.a, blink.color.r);
		Assert.Equal(0f, blink.color.g);
		EngineLoop.Run(21);
		// 41 frames later the blink has fallen below -0.1, started over, and is back at its
		// earlier value.
		Assert.Equal(blink1, blink.color.a, 3);
		EngineLoop.Run(49);
		// 100 frames from the mark's start, t = 2: sin(4) = -0.757, so -0.757 / 2 + 0.5 = 0.122.
		Assert.Equal(0.122f, ui.EventButtonNew.GetComponent<Image>().color.a, 2);
	}

	// pointing at an achievement shows its hint after 0.2 s, fading in (not while the mouse is held);
	// a click puts it off by 0.6 s; leaving hides it again.
	[Fact]
	public void HintShowsWhilePointedAt()
	{
		World.Build();
		Button btn = H.singletone.Achieve_Btn[0];
		GameObject hint = btn.GetComponent<H_HaveHint>().HintLink;
		EventTrigger trigger = btn.GetComponent<EventTrigger>();
		Input.SetMouseButton(0, true);
		trigger.OnPointerEnter(null);
		RunSeconds(0.5f);
		// While the mouse is held the hint never shows.
		Assert.False(hint.activeSelf);
		Input.SetMouseButton(0, false);
		// The release counts as a click and puts the hint off.
		RunSeconds(0.7f);
		Assert.False(hint.activeSelf);
		RunSeconds(0.3f);
		Assert.True(hint.activeSelf);
		Assert.InRange(hint.GetComponentInChildren<Text>().color.a, 0.3f, 1f);
		trigger.OnPointerExit(null);
		Assert.False(hint.activeSelf);
		// Leaving the button also resets the text's alpha to 0, so the next fade-in starts from
		// transparent.
		Assert.Equal(0f, hint.GetComponentInChildren<Text>(true).color.a);
	}

	// the stars keep 120 above the camera, the billboard turns with it, the cliff mark sits on the
	// cliff's screen point held inside the screen's border with its arrow, and in 3D TV mode a drawn cursor follows the mouse.
	[Fact]
	public void ObjectsFollowCameraAndMouse()
	{
		World.NewGame();
		H_camera cam = H_camera.CurCamera;
		Input.mousePosition = new Vector3(400f, 300f, 0f);
		Input.SetMouseButton(1, true);
		for (int i = 1; i <= 10; i++)
		{
			Input.mousePosition = new Vector3(400f + i * 20f, 300f, 0f);
			EngineLoop.Frame();
		}
		Input.SetMouseButton(1, false);
		EngineLoop.Frame();
		Assert.NotEqual(0f, cam.Targ_Rot_Z);
		Assert.Equal(cam.transform.position + Vector3.up * 120f, Object.FindObjectOfType<StarAligh>().transform.position);
		Assert.Equal(Mathf.Repeat(cam.Targ_Rot_Z, 360f), Object.FindObjectOfType<H_Bboard>().transform.rotation.eulerAngles.y, 2);
		H_ObjectUI mark = Object.FindObjectOfType<H_ObjectUI>();
		Vector3 raw = H.WorldToScreenPos(mark.ConnectedTo.position);
		// The border is 5% of the screen width; at 1920 px wide that is 96 px.
		float border = Screen.width / 100f * 5f;
		Assert.Equal(Mathf.Clamp(raw.x, border, Screen.width - border), mark.transform.position.x, 2);
		Assert.Equal(raw.x < border, mark.SlideArrowLeft.activeSelf);
		Assert.Equal(raw.x > Screen.width - border, mark.SlideArrowRight.activeSelf);

		World.Setting(H.singletone.Settings_TV3D);
		Assert.False(Cursor.visible);
		Input.mousePosition = new Vector3(Screen.width / 2f, 100f, 0f);
		EngineLoop.Frame();
		CursorIn3d cursor = Object.FindObjectOfType<CursorIn3d>();
		Assert.Equal(cursor.MainCanvas.sizeDelta.x / 2f, cursor.My.anchoredPosition.x, 2);
		// The drawn cursor's y is the mouse's 100 px doubled, scaled by the canvas width over the
		// screen width.
		Assert.Equal(200f / Screen.width * cursor.MainCanvas.sizeDelta.x, cursor.My.anchoredPosition.y, 2);
		// The TV 3D setting is a toggle, so a second click turns it off and shows the system
		// cursor again.
		World.Setting(H.singletone.Settings_TV3D);
		Assert.True(Cursor.visible);
	}
}
