// Test helper: each test starts as a new player process would, with the engine's world and the game's statics fresh,
// then builds the player's scene (Scene.Build) and, where asked, starts a new game as the menu's Play button does.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class World
{
	/// <summary>
	/// Set anew by each NewProcess, so every test gets its own save folder.
	/// </summary>
	public static string SaveDir;

	public static void Build()
	{
		NewProcess();
		Scene.Build();
	}

	// the engine's world and the game's statics as a new player process has them, saves in a new folder
	public static void NewProcess()
	{
		EngineLoop.Reset();
		// The snapshot is taken once, before any game code has changed a static. Const and
		// readonly fields are left out because SetValue cannot restore them, and open generic
		// types have no static values to read.
		if (Initial == null)
		{
			Initial = new Dictionary<FieldInfo, object>();
			foreach (Assembly a in new[] { typeof(USER_UI).Assembly, typeof(Steamworks.SteamClient).Assembly, typeof(Scene).Assembly })
				foreach (Type t in a.GetTypes())
					if (!t.IsGenericTypeDefinition)
						foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
							if (!f.IsLiteral && !f.IsInitOnly)
								Initial[f] = f.GetValue(null);
		}
		// Each run gets copies from Fresh, so a test's changes never reach the snapshot.
		foreach (KeyValuePair<FieldInfo, object> s in Initial)
			s.Key.SetValue(null, Fresh(s.Value));
		// A new GUID folder for every process keeps saves from leaking between tests.
		SaveDir = Path.Combine(Path.GetTempPath(), "colony-tests-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(SaveDir);
		Application.SetPersistentDataPath(SaveDir);
	}

	public static void NewGame()
	{
		Build();
		Program.NewGame();
	}

	// what the engine writes to the console while the action runs (it logs there each exception that ends an engine
	// message, as Unity does)
	public static string Log(Action action)
	{
		TextWriter was = Console.Out;
		StringWriter log = new StringWriter();
		Console.SetOut(log);
		try { action(); }
		finally { Console.SetOut(was); }
		return log.ToString();
	}

	// Runs frames until the in-game clock has passed the given number of hours.
	public static void RunHours(int hours)
	{
		for (int passed = 0; passed < hours; )
		{
			EngineLoop.Frame();
			if (USER_UI.HourPass)
				passed++;
		}
	}

	// Runs frames until done() holds, at most max frames; tells whether it holds.
	public static bool RunUntil(Func<bool> done, int max)
	{
		for (int i = 0; i < max && !done(); i++)
			EngineLoop.Frame();
		// done() is asked once more, so the result holds after the last frame; with max 0 nothing
		// runs and only the check is made.
		return done();
	}

	// A finished building of the prefab on the colony, offset from its centre, as a loaded game instantiates it; then the given frames.
	public static BLD Place(int id, TERRA colony, Vector3 offset, int frames = 0)
	{
		BLD b = UnityEngine.Object.Instantiate(USER_UI.singletone.BuildPrefabs[id], colony.transform.position + offset, Quaternion.identity).GetComponent<BLD>();
		EngineLoop.Run(frames);
		return b;
	}

	// Builds the building on the surface colony as a player does: the colony's button, the build list's button for it, the
	// pointer on the place (offset from the colony's centre), a left click, Escape; then runs the clock (at most max frames
	// of at least 0.2 s) until the drones have brought its goods and it stands finished there in its colony's list. Null if
	// it doesn't.
	public static BLD Construct(int id, TERRA colony, Vector3 offset, int max = 20000)
	{
		USER_UI ui = USER_UI.singletone;
		Click("TerraBtn" + Array.IndexOf(ui.TerraFuncLink, colony));
		Click(ui.BuildNewBtn.GetComponent<Button>());
		Click(ui.BuildList.transform.Find("Build" + id).GetComponent<Button>());
		Vector3 at = colony.transform.position + offset;
		// i = 0 holds the pointer on the place for 100 frames while the camera settles, i = 2
		// presses the mouse and i = 3 releases it, one frame each.
		for (int i = 0; i < 4; i++)
		{
			if (i == 2) Input.SetMouseButton(0, true);
			if (i == 3) Input.SetMouseButton(0, false);
			for (int f = 0; f < (i == 0 ? 100 : 1); f++)
			{
				Input.mousePosition = H_camera.CurCamera.GetComponent<Camera>().WorldToScreenPoint(at);
				EngineLoop.Frame();
			}
		}
		Press(KeyCode.Escape);
		BLD built = null;
		float step = EngineLoop.FrameStep;
		// Frames of at least 0.2 s shorten the wait for the drones; the caller's FrameStep is
		// restored after.
		EngineLoop.FrameStep = Mathf.Max(step, 0.2f);
		// The building counts only within 5 units of the place and once it is listed in its
		// colony's AllBlds, that is, finished.
		RunUntil(() => (built = Array.Find(UnityEngine.Object.FindObjectsOfType<BLD>(), b => b.BuildID == id && (b.transform.position - at).magnitude < 5f && b.MyTerra != null && Array.IndexOf(b.MyTerra.AllBlds, b) >= 0)) != null, max);
		EngineLoop.FrameStep = step;
		return built;
	}

	// A click on the building with the pointer, as a player does: its colony's button, the pointer on it while the camera
	// settles, the mouse button (0 left, 1 right) pressed and released there.
	public static void Click(BLD b, int button = 0)
	{
		Click("TerraBtn" + Array.IndexOf(USER_UI.singletone.TerraFuncLink, b.MyTerra));
		// The button is down only in frame 60, so frame 61 is the release; the 60 frames before
		// let the camera settle.
		for (int i = 0; i < 62; i++)
		{
			Input.SetMouseButton(button, i == 60);
			Input.mousePosition = H_camera.CurCamera.GetComponent<Camera>().WorldToScreenPoint(b.transform.position);
			EngineLoop.Frame();
		}
	}

	// the first storage that the scene gives each surface colony
	public static BLD FirstStorage(TERRA colony)
	{
		return Array.Find(colony.AllBlds, b => b != null && b.GetComponent<firstStorage>() != null);
	}

	// a click on the shown button of that name (the colonies' TerraBtn0-4, the mode window's Mode0-2 and ModeOK, ...)
	public static void Click(string name)
	{
		GameObject shown = GameObject.Find(name);
		Assert.True(shown != null, name + " is not shown");
		Click(shown.GetComponent<Selectable>());
	}

	// a player's click on a button or a toggle: only while it is shown and interactable
	public static void Click(Selectable control)
	{
		Assert.True(control.gameObject.activeInHierarchy && control.interactable, control.name + " is hidden or not interactable");
		// Toggles flip isOn, which raises their change event. Any other Selectable must be a
		// Button, or the cast throws.
		if (control is Toggle toggle) toggle.isOn = !toggle.isOn;
		else ((Button)control).onClick.Invoke();
	}

	// a setting changed in play: the game's menu button, the setting, the menu's Resume
	public static void Setting(Toggle setting)
	{
		Click("MenuBtn");
		Click(setting);
		Click("Menu_Resume");
	}

	// a key pressed for one frame
	public static void Press(KeyCode key)
	{
		// Down for one frame and up for the next, so the key is seen both pressed and released.
		Input.SetKey(key, true);
		EngineLoop.Frame();
		Input.SetKey(key, false);
		EngineLoop.Frame();
	}

	// The game's statics as a new process has them, taken before any game code runs.
	static Dictionary<FieldInfo, object> Initial;

	static object Fresh(object v)
	{
		// Arrays are cloned shallowly and collections are copied through their copy constructor.
		// Other values are given back as they are, shared with the snapshot.
		if (v is Array a)
			return a.Clone();
		if (v is ICollection)
			return Activator.CreateInstance(v.GetType(), v);
		return v;
	}
}
