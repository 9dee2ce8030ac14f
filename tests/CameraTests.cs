using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class CameraTests
{
	static USER_UI UI => USER_UI.singletone;

	internal static void Drag(int button, Vector3 by, int frames = 20)
	{
		// One frame at the start point before the press keeps the first move from jumping.
		Input.mousePosition = new Vector3(900f, 500f, 0f);
		EngineLoop.Frame();
		Input.SetMouseButton(button, true);
		for (int i = 0; i < frames; i++)
		{
			// The drag is split evenly over the frames; 400 px over 20 frames is 20 px each.
			Input.mousePosition += by / frames;
			EngineLoop.Frame();
		}
		Input.SetMouseButton(button, false);
		EngineLoop.Frame();
	}

	internal static void Hold(KeyCode key, int frames)
	{
		Input.SetKey(key, true);
		EngineLoop.Run(frames);
		Input.SetKey(key, false);
		// One frame after the release lets the key's up be seen.
		EngineLoop.Frame();
	}

	// in a new game the main camera, set up as at startup (its layers), pans with a left-button drag and the move
	// keys, turns with a right-button drag and the rotate keys, and zooms with the zoom keys; given an object to follow,
	// it turns toward it.
	[Fact]
	public void MouseAndKeysMoveTheGameCamera()
	{
		World.NewGame();
		H_camera cam = H_camera.CurCamera;
		Assert.Same(USER_UI.singletone.NORMAL.GetComponent<H_camera>(), cam);
		Assert.Equal((int)UI.CamDefault, UI.NORMAL.cullingMask);
		float x = cam.PaningX;
		Drag(0, new Vector3(400f, 0f, 0f));
		// A drag to the right pans toward lower x.
		Assert.True(cam.PaningX < x - 1f);
		Assert.Equal(cam.PaningX, cam.transform.parent.position.x, 3);
		float rot = cam.Rot_Z;
		Drag(1, new Vector3(200f, 0f, 0f));
		Assert.True(cam.Rot_Z > rot + 5f);
		Vector3 was = cam.transform.parent.position;
		Hold(KeyCode.W, 20);
		Vector3 moved = cam.transform.parent.position - was;
		Assert.True(Vector3.Dot(moved, cam.transform.parent.forward) > 2f);
		rot = cam.Rot_Z;
		Hold(KeyCode.Q, 10);
		Assert.True(cam.Rot_Z > rot + 10f);
		Hold(KeyCode.KeypadPlus, 100);
		// The zoom starts at 150; 5 below it shows that the keys zoomed in.
		Assert.True(cam.Zoom < 150f - 5f);
		Assert.True(cam.transform.localPosition.z > -150f + 5f);
		Transform storage = World.FirstStorage(UI.TerraFuncLink[0]).transform;
		cam.Rot_As_Fallow_object = storage;
		Assert.DoesNotContain("Exception", World.Log(() => EngineLoop.Run(2)));
		// The angles must match to whole degrees.
		Assert.Equal(Quaternion.LookRotation(storage.position - cam.transform.parent.position).eulerAngles.y, cam.Rot_Z, 0);
	}

	// with cutscenes on, a new game opens with cinematic 0: the cinematic camera flies shots 0-4 with subtitles while the
	// game's UI is hidden, then the black screen returns the game camera and the mode window, whose toggles go with it.
	[Fact]
	public void NewGameIntroFliesTheShotsThenReturnsTheGameCamera()
	{
		World.Build();
		// The click turns cutscenes on.
		World.Click(H.singletone.Settings_Cutscenes);
		Program.Play();
		EngineLoop.Frame();
		Assert.Same(UI.CINEMATIC.GetComponent<H_camera>(), H_camera.CurCamera);
		Assert.True(UI.CinamaticUI.activeSelf);
		// GameObject.Find sees only active objects, so the hidden UI gives null.
		Assert.Null(GameObject.Find("TerraBtn0"));
		Cinema cinema = UI.EnablerCinemLink;
		Assert.NotEmpty(cinema.SubtitlTxt.text);
		Vector3 a = cinema.From[1].position, b = cinema.To[1].position;
		// The two distances add up to |ab| only on the segment from a to b, so within 0.01 the
		// camera is flying shot 1.
		Assert.True(World.RunUntil(() => Vector3.Distance(UI.CINEMATIC.transform.position, a) + Vector3.Distance(UI.CINEMATIC.transform.position, b) < Vector3.Distance(a, b) + 0.01f, 999));
		Assert.True(World.RunUntil(() => H_camera.CurCamera != UI.CINEMATIC.GetComponent<H_camera>(), 1999));
		Assert.Same(UI.NORMAL.GetComponent<H_camera>(), H_camera.CurCamera);
		Assert.False(cinema.enabled);
		Assert.False(UI.CinamaticUI.activeSelf);
		World.Click("ModeOK");
		// The mode window's toggles close with it.
		Assert.Null(GameObject.Find("ModeParams0"));
		World.Click("TerraBtn0");
	}

	// the camera-mode button puts the tourist at walking height where the camera looked on the colony: walked to the
	// elevator of a tower built there, it takes the tourist up (achievement 9) and back down to that height; walked on
	// to the vehicle, Enter gets in and starts its engine, the move keys drive it with the view, Enter gets out; after a
	// cinematic the tourist is where it was. The button again gives the game camera back.
	[Fact]
	public void TouristRidesAnElevatorAndDrivesAVehicle()
	{
		World.NewGame();
		Transform tower = World.Construct(120, UI.CurrentTerra, new Vector3(0f, 0f, 15f)).transform;
		Toggle mode = GameObject.Find("TuristMode").GetComponent<Toggle>();
		World.Click(mode);
		H_camera cam = H_camera.CurCamera;
		Assert.Same(UI.TURIST.GetComponent<H_camera>(), cam);
		Elevator lift = tower.GetComponentInChildren<Elevator>();
		float walk = cam.PaningY;
		Input.SetKey(KeyCode.D, true);
		Assert.True(World.RunUntil(() => cam.PaningX >= lift.StartPos.position.x, 999));
		Input.SetKey(KeyCode.D, false);
		Input.SetKey(KeyCode.W, true);
		Assert.True(World.RunUntil(() => cam.PaningZ >= lift.StartPos.position.z, 999));
		Input.SetKey(KeyCode.W, false);
		Assert.True(World.RunUntil(() => H.singletone.Achieve_Btn[9].interactable, 3000));
		// The elevator lifts the tourist more than 4 units above walking height.
		Assert.True(cam.PaningY > walk + 4f);
		Assert.True(World.RunUntil(() => !cam.Pan_As_Align_Active, 999));
		// After the ride the tourist is back within 0.1 of walking height.
		Assert.InRange(cam.PaningY, walk, walk + 0.1f);

		PersTransp car = tower.GetComponentInChildren<PersTransp>();
		Vector3 start = car.transform.position;
		Input.SetKey(KeyCode.D, true);
		Assert.True(World.RunUntil(() => UI.EnterExitVehicle.activeSelf, 100));
		Input.SetKey(KeyCode.D, false);
		World.Press(KeyCode.Return);
		Assert.True(PersTransp.InsideVehicle && car.EngineWork.isPlaying);
		Input.SetKey(KeyCode.W, true);
		EngineLoop.Run(50);
		Input.SetKey(KeyCode.W, false);
		Assert.True(Vector3.Distance(car.transform.position, start) > 3f);
		// The view follows the vehicle's Eyes.
		Assert.Equal(car.Eyes.position.x, cam.PaningX, 3);
		World.Press(KeyCode.Return);
		Assert.False(PersTransp.InsideVehicle || car.EngineWork.isPlaying);
		// Getting out brings the vehicle back to where it stood.
		Assert.Equal(start, car.transform.position);
		World.Setting(H.singletone.Settings_Cutscenes);
		Vector2 at = new Vector2(cam.PaningX, cam.PaningZ);
		UI.RunCinematic(2);
		Assert.True(World.RunUntil(() => H_camera.CurCamera != cam, 200));
		// Escape cuts the cinematic short.
		Hold(KeyCode.Escape, 1);
		Assert.True(World.RunUntil(() => H_camera.CurCamera == cam, 200));
		Assert.Equal(at, new Vector2(cam.PaningX, cam.PaningZ));
		World.Click(mode);
		Assert.Same(UI.NORMAL.GetComponent<H_camera>(), H_camera.CurCamera);
	}

	// the isometric view's button gives the isometric camera, looking where the game camera looked; moved to another
	// colony, the button again gives the game camera looking there
	[Fact]
	public void IsometricButtonGivesTheIsometricView()
	{
		World.NewGame();
		H_camera cam = H_camera.CurCamera;
		Toggle mode = GameObject.Find("IsometricMode").GetComponent<Toggle>();
		World.Click(mode);
		Assert.Same(UI.ISOMETRIC.GetComponent<H_camera>(), H_camera.CurCamera);
		Assert.Equal(new Vector2(cam.PaningX, cam.PaningZ), new Vector2(H_camera.CurCamera.PaningX, H_camera.CurCamera.PaningZ));
		World.Click("TerraBtn1");
		World.Click(mode);
		Assert.Same(cam, H_camera.CurCamera);
		Vector3 colony = UI.TerraFuncLink[1].transform.position;
		Assert.Equal(new Vector2(colony.x, colony.z), new Vector2(cam.PaningX, cam.PaningZ));
	}

	// the day's light and its colours follow the clock, a put light fades back, the fire's light of a square built from
	// the build list flickers around its colour (the weather and its lightning:
	// CampaignTests.DisastersAreForecastBringTheirWeatherAndEnd).
	[Fact]
	public void LightFollowsTheClockAndLightsFade()
	{
		World.NewGame();
		float refl = RenderSettings.reflectionIntensity;
		Color morning = RenderSettings.fogColor, light = UI.SunLight.color;
		Time.timeScale = 20f;
		World.RunHours(5);
		Time.timeScale = 1f;
		Assert.NotEqual(refl, RenderSettings.reflectionIntensity);
		Assert.NotEqual(morning, RenderSettings.fogColor);
		Assert.NotEqual(light, UI.SunLight.color);
		Assert.Equal(RenderSettings.fogColor, UI.NORMAL.backgroundColor);

		H_light.PutLight(new Vector3(5f, 6f, 7f), 10f, 8f, Color.red);
		Light put = System.Array.Find(Object.FindObjectsOfType<Light>(), l => l.enabled && l.color == Color.red);
		Assert.Equal(new Vector3(5f, 6f, 7f), put.transform.position);
		EngineLoop.Run(20);
		Assert.False(put.enabled);

		H_FireNoise fire = World.Construct(121, UI.TerraFuncLink[0], new Vector3(0f, 0f, 15f)).GetComponentInChildren<H_FireNoise>();
		EngineLoop.Run(50);
		Color c = fire.GetComponent<Light>().color;
		// The flicker keeps green at half of red, with red in (0.3, 1].
		Assert.True(c.r > 0.3f && c.r <= 1f && Mathf.Abs(c.g - c.r * 0.5f) < 0.001f);
	}

	// the inverted-axis setting turns a right-button drag the other way; the inverted-zoom setting swaps the zoom keys
	[Fact]
	public void InvertedSettingsInvertRotationAndZoom()
	{
		World.NewGame();
		H_camera cam = H_camera.CurCamera;
		World.Setting(H.singletone.Settings_InvX);
		World.Setting(H.singletone.Settings_InvZoom);
		float rot = cam.Rot_Z, zoom = cam.Zoom;
		Drag(1, new Vector3(200f, 0f, 0f));
		// Mathf.Repeat maps the turn into [0, 360); for example 10 -> 350 gives Repeat(-340) = 20,
		// a turn to the other side.
		Assert.InRange(Mathf.Repeat(rot - cam.Rot_Z, 360f), 5f, 180f);
		Hold(KeyCode.KeypadPlus, 50);
		Assert.True(cam.Zoom > zoom + 2f);
	}

	// zoom stops at its limits; panning stops at the colonies' bounds; the move keys rest while a colony is renamed
	[Fact]
	public void ZoomAndPanStayInTheirLimits()
	{
		World.NewGame();
		H_camera cam = H_camera.CurCamera;
		// One below the maximum, so the clamp, and not the step, decides the end value.
		cam.Zoom = cam.Zoom_max - 1f;
		Hold(KeyCode.KeypadMinus, 50);
		Assert.Equal(cam.Zoom_max, cam.Zoom);
		// 495 starts near the right bound, so 200 frames are sure to reach it.
		cam.PaningX = 495f;
		Hold(KeyCode.D, 200);
		Assert.Equal(cam.Pan_Limit_X_min_max.y, cam.PaningX);
		// Renaming opens a name field, and W must not move the camera while it is open.
		World.Click(UI.TerrasName[1].transform.parent.Find("Rename").GetComponent<Button>());
		Vector3 was = cam.transform.parent.position;
		Hold(KeyCode.W, 20);
		Assert.Equal(was, cam.transform.parent.position);
	}

	// a colony button takes the camera to that colony and, coming back, to where the player left the first one; over
	// the orbital station the colony limits and the bloom change; a shake tilts the camera, then it settles
	[Fact]
	public void ColonyButtonsMoveTheCameraAndShakesSettle()
	{
		World.NewGame();
		H_camera cam = H_camera.CurCamera;
		World.Click("TerraBtn0");
		cam.PaningX += 30f;
		float left = cam.PaningX;
		World.Click("TerraBtn3");
		Assert.Equal(UI.AllTERRA[10].transform.position.x, cam.PaningX);
		Assert.True(cam.Pan_Limit_X_min_max.x < -600f);
		EngineLoop.Frame();
		// Over the orbital station the bloom is 0.45.
		Assert.Equal(0.45f, USER_UI.singletone.NORMAL.GetComponent<bloomControl>().CtrlIt.bloomIntensity);
		World.Click("TerraBtn0");
		Assert.Equal(left, cam.PaningX);
		Quaternion still = cam.transform.localRotation;
		H_camera.ShakeOnce(30f);
		EngineLoop.Run(5);
		Assert.NotEqual(still, cam.transform.localRotation);
		EngineLoop.Run(200);
		// q and -q are the same rotation, so the absolute dot is used.
		Assert.True(Mathf.Abs(Quaternion.Dot(still, cam.transform.localRotation)) > 0.99999f);
	}

	// in play Escape opens the menu, where the settings are changed, and its Resume closes it; Escape cuts a cinematic
	// short and opens no menu
	[Fact]
	public void EscapeOpensTheMenuAndSkipsTheCinematic()
	{
		World.NewGame();
		World.Press(KeyCode.Escape);
		Assert.True(H.singletone.Menu.activeSelf);
		World.Click(H.singletone.Settings_Cutscenes);
		World.Click("Menu_Resume");
		Assert.False(H.singletone.Menu.activeSelf);
		UI.RunCinematic(2);
		EngineLoop.Run(60);
		Assert.Same(UI.CINEMATIC.GetComponent<H_camera>(), H_camera.CurCamera);
		Hold(KeyCode.Escape, 1);
		EngineLoop.Run(60);
		Assert.Same(UI.NORMAL.GetComponent<H_camera>(), H_camera.CurCamera);
		Assert.False(H.singletone.Menu.activeSelf);
	}

	// H_UI_resizer: the canvas is 1000 - the UI-size setting wide at the screen's aspect, and follows a new
	// resolution and a move of the setting's slider (0-500); 3D TV on gives the camera its two eyes (off drops them), and
	// the UI goes to the 3D UI camera while the mouse is in the lower half of the screen.
	[Fact]
	public void UiResizerFitsTheCanvasAndPicksTheUiCamera()
	{
		World.Build();
		H_UI_resizer r = H_UI_resizer.singletone;
		Slider size = H.singletone.Settings_UIsize;
		EngineLoop.Frame();
		// At 1920x1080 with the setting at 1: width 999, height 999 * 1080 / 1920 = 561 in integer
		// division.
		Assert.Equal(new Vector2(999f, 999 * 1080 / 1920), r.GetComponent<RectTransform>().sizeDelta);
		Screen.SetResolution(1000, 1000, true);
		EngineLoop.Frame();
		Assert.Equal(new Vector2(999f, 999f), r.GetComponent<RectTransform>().sizeDelta);
		// The slider clamps 900 to its maximum of 500, so the canvas is 1000 - 500 = 500 wide.
		size.value = 900f;
		EngineLoop.Frame();
		Assert.Equal(new Vector2(500f, 500f), r.GetComponent<RectTransform>().sizeDelta);
		World.Click(H.singletone.Settings_TV3D);
		// The second eye draws the lower half of the screen.
		Assert.Equal(new Rect(0f, 0f, 1f, 0.5f), H_camera.CurCamera.SecondEyeCamera.GetComponent<Camera>().rect);
		// y = 100 lies in the lower half of a 1000 px high screen.
		Input.mousePosition = new Vector3(500f, 100f, 0f);
		EngineLoop.Frame();
		Assert.Same(r.CameraUI_3D, r.GetComponent<Canvas>().worldCamera);
		Input.mousePosition = new Vector3(500f, 900f, 0f);
		EngineLoop.Frame();
		Assert.Same(r.CameraUI, r.GetComponent<Canvas>().worldCamera);
		World.Click(H.singletone.Settings_TV3D);
		Assert.True(H_camera.CurCamera.FirstEyeCamera == null);
	}
}
