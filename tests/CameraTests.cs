using UnityEngine;
using Xunit;

public class CameraTests
{
	static void Drag(int button, Vector3 by, int frames = 20)
	{
		Input.mousePosition = new Vector3(900f, 500f, 0f);
		EngineLoop.Frame();
		Input.SetMouseButton(button, true);
		for (int i = 0; i < frames; i++)
		{
			Input.mousePosition += by / frames;
			EngineLoop.Frame();
		}
		Input.SetMouseButton(button, false);
		EngineLoop.Frame();
	}

	static void Hold(KeyCode key, int frames)
	{
		Input.SetKey(key, true);
		EngineLoop.Run(frames);
		Input.SetKey(key, false);
		EngineLoop.Frame();
	}

	// J26: in a new game the main camera pans with a left-button drag and the move keys, turns with a right-button drag
	// and the rotate keys, and zooms with the zoom keys.
	[Fact]
	public void MouseAndKeysMoveTheGameCamera()
	{
		World.NewGame();
		H_camera cam = H_camera.CurCamera;
		Assert.Same(USER_UI.singletone.NORMAL.GetComponent<H_camera>(), cam);
		float x = cam.PaningX;
		Drag(0, new Vector3(400f, 0f, 0f));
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
		Assert.True(cam.Zoom < 150f - 5f);
		Assert.True(cam.transform.localPosition.z > -150f + 5f);
	}
}
