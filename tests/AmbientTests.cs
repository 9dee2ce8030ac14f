using UnityEngine;
using Xunit;

public class AmbientTests
{
	static USER_UI UI => USER_UI.singletone;

	// J32: a built square comes to life around a tourist: its crowd takes people from the pools as the colony's
	// population allows, the printer head moves, the robot arm reaches its target, the heart sits in its place, the
	// camera rig is off, the fountain's particles follow their switch, the fireworks effect plays once with its light.
	[Fact]
	public void ABuiltSquareComesToLife()
	{
		World.NewGame();
		UI.SetCameraCliffBTN(0);
		UI.CurrentTerra.PopulationCount = 400;
		Transform square = CameraTests2.Build(121).transform;
		UI.TuristON.SetActive(true);
		H_camera.ChangeCamera(UI.TURIST);
		Vector3 at = square.Find("Crowd").position;
		H_camera.CurCamera.PaningX = at.x; H_camera.CurCamera.PaningY = at.y; H_camera.CurCamera.PaningZ = at.z;
		Transform arm = square.Find("Arm");
		H_IK_solver ik = arm.GetComponent<H_IK_solver>();
		EngineLoop.Run(40);
		Assert.Contains(UI.PeopPregen, p => p.activeSelf && (p.transform.position - at).magnitude < 5f);
		Assert.NotEqual(Vector3.zero, square.Find("Printer/HeadYZ").localPosition);
		Assert.True(Vector3.Distance(ik.Ending.position, ik.Current.position) < 0.2f);
		Assert.Equal(square.Find("HeartPlace").position, square.Find("Heart").position);
		Assert.False(square.Find("CamRig/RigCam").gameObject.activeSelf);
		ParticleSystem fountain = square.Find("Fountain").GetComponent<ParticleSystem>();
		Assert.False(fountain.enableEmission);
		square.Find("FountainOn").gameObject.SetActive(true);
		EngineLoop.Run(2);
		Assert.True(fountain.enableEmission);
		ParticleSystem fireworks = square.Find("Fireworks").GetComponent<ParticleSystem>();
		Assert.True(fireworks.emission.enabled);
		EngineLoop.Run(20);
		Assert.False(fireworks.emission.enabled);
	}

	// J32: a second dam or dome dam removes itself; the orbit spawns asteroids as the hours pass.
	[Fact]
	public void DuplicateDamsGoAndAsteroidsComeWithTheHours()
	{
		World.NewGame();
		GameObject dam = CameraTests2.Build(122), dome = CameraTests2.Build(123);
		GameObject dam2 = CameraTests2.Build(122), dome2 = CameraTests2.Build(123);
		EngineLoop.Run(2);
		Assert.True(dam != null && dome != null);
		Assert.True(dam2 == null && dome2 == null);
		Time.timeScale = 20f;
		World.RunHours(24);
		Time.timeScale = 1f;
		Assert.Contains(Object.FindObjectsOfType<Transform>(), t => t.name.StartsWith("Aster") && (t.position - new Vector3(-827f, -40f, 374f)).magnitude < 80f);
	}
}
