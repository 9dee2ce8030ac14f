using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class AmbientTests : System.IDisposable
{
	static USER_UI UI => USER_UI.singletone;

	/// <summary>
	/// xUnit disposes the class after every test, so the 0.2 s frame step that the square test sets
	/// without a finally goes back to 0.02 s before the next test.
	/// </summary>
	public void Dispose() => EngineLoop.FrameStep = 0.02f;

	// a square built from the build list comes to life: the fireworks effect plays once with its light; once the game
	// camera is zoomed in on it, its crowd takes people from the pools as the colony's population allows (the depth of
	// field's focus on the ground where the camera looks), the printer head moves, the robot arm reaches its target, the
	// heart sits in its place, the camera rig is off, the fountain's particles play by night with the square's night light.
	[Fact]
	public void ABuiltSquareComesToLife()
	{
		World.NewGame();
		Transform square = World.Construct(121, UI.CurrentTerra, new Vector3(0f, 0f, 15f)).transform;
		Vector3 at = square.Find("Crowd").position;
		ParticleSystem fireworks = square.Find("Fireworks").GetComponent<ParticleSystem>();
		Assert.True(fireworks.emission.enabled);
		// The crowd waits for the zoom, so no pooled person is active yet.
		Assert.DoesNotContain(UI.PeopPregen.Concat(UI.PeopPregenLOD), p => p.activeSelf);
		// The fireworks play once: their emission turns off within 100 frames.
		Assert.True(World.RunUntil(() => !fireworks.emission.enabled, 100));
		H_camera cam = H_camera.CurCamera;
		Input.SetKey(KeyCode.KeypadPlus, true);
		// KeypadPlus is held until the zoom reaches its minimum, for at most 2500 frames.
		Assert.True(World.RunUntil(() => cam.Zoom == cam.Zoom_min, 2500));
		Input.SetKey(KeyCode.KeypadPlus, false);
		Transform arm = square.Find("Arm");
		H_IK_solver ik = arm.GetComponent<H_IK_solver>();
		EngineLoop.Run(40);
		Vector3 look = UI.TargetDof.position - cam.transform.position;
		// The depth-of-field target lies on the colony's ground height, to three decimals.
		Assert.Equal(UI.CurrentTerra.transform.position.y, UI.TargetDof.position.y, 3);
		// A dot product above 0.999 keeps the look direction within about 2.6 degrees of the
		// camera's forward.
		Assert.True(Vector3.Dot(look.normalized, cam.transform.forward) > 0.999f);
		Assert.Contains(UI.PeopPregen.Concat(UI.PeopPregenLOD), p => p.activeSelf && (p.transform.position - at).magnitude < 5f);
		Assert.NotEqual(Vector3.zero, square.Find("Printer/HeadYZ").localPosition);
		Assert.True(Vector3.Distance(ik.Ending.position, ik.Current.position) < 0.2f);
		Assert.Equal(square.Find("HeartPlace").position, square.Find("Heart").position);
		Assert.False(square.Find("CamRig/RigCam").gameObject.activeSelf);
		ParticleSystem fountain = square.Find("Fountain").GetComponent<ParticleSystem>();
		// A 0.2 s step reaches the evening hours in fewer frames.
		EngineLoop.FrameStep = 0.2f;
		// Hour 12 stands for day, when the fountain stays off.
		Assert.True(World.RunUntil(() => USER_UI.HourOut == 12, 800));
		Assert.False(fountain.enableEmission);
		Assert.True(World.RunUntil(() => USER_UI.HourOut == 19, 300));
		// Two more frames let the fountain react to hour 19.
		EngineLoop.Run(2);
		Assert.True(fountain.enableEmission);
	}

	// a second dam or dome dam removes itself; the orbit spawns asteroids as the hours pass.
	[Fact]
	public void DuplicateDamsGoAndAsteroidsComeWithTheHours()
	{
		World.NewGame();
		TERRA c = UI.TerraFuncLink[0];
		Vector3 at = new Vector3(10f, 0.5f, 10f);
		GameObject dam = World.Place(122, c, at).gameObject, dome = World.Place(123, c, at).gameObject;
		GameObject dam2 = World.Place(122, c, at).gameObject, dome2 = World.Place(123, c, at).gameObject;
		EngineLoop.Run(2);
		Assert.True(dam != null && dome != null);
		Assert.True(dam2 == null && dome2 == null);
		// At a scale of 20 the 24 hours pass quickly; the scale is set back to 1 before the assert
		// so the check runs at normal speed.
		Time.timeScale = 20f;
		World.RunHours(24);
		Time.timeScale = 1f;
		Assert.Contains(Object.FindObjectsOfType<Transform>(), t => t.name.StartsWith("Aster") && (t.position - new Vector3(-827f, -40f, 374f)).magnitude < 80f);
	}

	static void AssertMap()
	{
		TERRA[] links = { UI.TerraFuncLink[0], UI.TerraFuncLink[1], UI.TerraFuncLink[2] };
		// The three links must be three different colonies.
		Assert.Equal(3, new System.Collections.Generic.HashSet<TERRA>(links).Count);
		Vector3 centre = Vector3.zero;
		float share = 0f, sun = 0f, metal = 0f, n = 0f;
		foreach (TERRA t in links)
		{
			Assert.True(t.gameObject.activeInHierarchy && t.ID < 10);
			// Colony 9 shares double cliff 8, so it adds no cliff of its own, and the centre is
			// averaged over 2 or 3 cliffs.
			if (t.ID != 9) { centre += UI.NewCliff[t.ID].transform.position; n++; }
			// Each of colonies 0, 4, 8 and 9 takes 0.07 off the budget.
			if (H.In(t.ID, 0, 4, 8, 9)) share += 0.07f;
			sun += t.StartSunny;
			metal += t.Metal;
		}
		Assert.Equal(3, System.Array.FindAll(UI.AllTERRA, t => t.ID < 10 && t.gameObject.activeInHierarchy).Length);
		Assert.True(Mathf.Abs(centre.x / n) < 5f && Mathf.Abs(centre.z / n) < 5f);
		// With colonies 8 and 9, share = 0.14, so sun = 1.9 - 0.084 = 1.816 and metal = 1.9 -
		// 0.042 = 1.858; without them both sums are 1.9.
		Assert.Equal(1.9f - share * 0.6f, sun, 3);
		Assert.Equal(1.9f - share * 0.3f, metal, 3);
		// Cliff 10 is the orbital station, 11 the megapolis and 12 the simulation map.
		Assert.True(UI.NewCliff[10].activeSelf && UI.NewCliff[11].activeSelf && !UI.NewCliff[12].activeSelf);
	}

	// a new game's map: three surface colonies linked to the colony buttons, centred on the origin, with the
	// resource budget split among them; the orbital station and the megapolis on, the simulation map off.
	// Regenerating makes other such maps; the double cliff 8 brings its second colony 9 along as the third colony. The
	// regenerate button's cliff toggles choose the cliffs: with none ticked the first three are ticked and used; the
	// double cliff 8 alone gets one more.
	[Fact]
	public void NewGameAndRegenerationPlaceThreeColoniesAndSplitTheResources()
	{
		World.NewGame();
		AssertMap();
		string map = Map();
		bool other = false, eight = false;
		// Regeneration is random, so the loop runs up to 100 times until both a different map and
		// the 8/9 pair have shown up.
		for (int i = 0; i < 100 && !(other && eight); i++)
		{
			World.Click("LocaRegenBTN");
			AssertMap();
			other |= Map() != map;
			eight |= System.Array.IndexOf(UI.TerraFuncLink, UI.AllTERRA[9]) >= 0 && UI.NewCliff[8].activeSelf;
		}
		Assert.True(other && eight);
		Toggle[] cliffs = Enumerable.Range(0, 9).Select(i => GameObject.Find("SelectCliffForGen" + i).GetComponent<Toggle>()).ToArray();
		// Each click flips its toggle; after all nine, none should be ticked.
		foreach (Toggle t in cliffs) World.Click(t);
		World.Click("LocaRegenBTN");
		AssertMap();
		Assert.Equal(new[] { 0, 1, 2 }, Enumerable.Range(0, 9).Where(i => cliffs[i].isOn));
		Assert.Equal(new[] { 0, 1, 2 }, UI.TerraFuncLink.Take(3).Select(t => t.ID).OrderBy(i => i));
		// Starting from 0, 1 and 2 ticked, this flips those three off and 8 on. Cliff 8 alone then
		// brings colony 0 along, which gives colonies 0, 8 and 9.
		foreach (int i in new[] { 0, 1, 2, 8 }) World.Click(cliffs[i]);
		World.Click("LocaRegenBTN");
		AssertMap();
		Assert.Equal(new[] { 0, 8 }, Enumerable.Range(0, 9).Where(i => cliffs[i].isOn));
		Assert.Equal(new[] { 0, 8, 9 }, UI.TerraFuncLink.Take(3).Select(t => t.ID).OrderBy(i => i));
	}

	static string Map()
	{
		string s = "";
		// The ID and position of each of the three links, so that two maps compare as strings.
		for (int i = 0; i < 3; i++) s += UI.TerraFuncLink[i].ID + " " + UI.TerraFuncLink[i].transform.position + ";";
		return s;
	}

	// the menu shows cliffs 2, 3, 5 and 7 at their places and nothing else as its background, and the menu
	// camera runs without an exception before Play.
	[Fact]
	public void MenuBackgroundShowsFourCliffs()
	{
		string log = World.Log(() =>
		{
			World.Build();
			EngineLoop.Run(10);
		});
		// Building the menu gives USER_UI through SetSingletone.
		USER_UI ui = H.singletone.SetSingletone;
		// There are 13 cliffs, 0 to 12; only 2, 3, 5 and 7 show.
		for (int i = 0; i < 13; i++)
			Assert.Equal(H.In(i, 2, 3, 5, 7), ui.NewCliff[i].activeSelf);
		Assert.Equal(new Vector3(236f, -0.5f, -0.9f), ui.NewCliff[5].transform.position);
		// A stack trace line from H_camera would mean the menu camera threw.
		Assert.DoesNotContain("(in H_camera", log);
	}
}
