// Stand-in for Unity's Input (state set by the host per frame), not Unity itself.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Gyroscope
	{
		public Quaternion attitude = Quaternion.identity;
		public bool enabled;
		public Vector3 userAcceleration;
	}

	public static class Input
	{
		static readonly HashSet<KeyCode> s_Keys = new HashSet<KeyCode>(), s_PrevKeys = new HashSet<KeyCode>();
		static readonly bool[] s_Mouse = new bool[7], s_PrevMouse = new bool[7];
		static Gyroscope s_Gyro = new Gyroscope();
		public static Vector3 mousePosition;
		static Vector3 s_PrevMousePosition;
		public static Gyroscope gyro => s_Gyro;

		public static void SetKey(KeyCode key, bool down) { if (down) s_Keys.Add(key); else s_Keys.Remove(key); }
		public static void SetMouseButton(int button, bool down) => s_Mouse[button] = down;

		public static bool GetKey(KeyCode key) => s_Keys.Contains(key);
		public static bool GetKeyDown(KeyCode key) => s_Keys.Contains(key) && !s_PrevKeys.Contains(key);
		public static bool GetMouseButton(int button) => s_Mouse[button];
		public static bool GetMouseButtonDown(int button) => s_Mouse[button] && !s_PrevMouse[button];
		public static bool GetMouseButtonUp(int button) => !s_Mouse[button] && s_PrevMouse[button];
		// "Mouse X"/"Mouse Y": the movement since the last frame, 0.1 a pixel
		public static float GetAxis(string axisName)
			=> axisName == "Mouse X" ? (mousePosition.x - s_PrevMousePosition.x) * 0.1f : axisName == "Mouse Y" ? (mousePosition.y - s_PrevMousePosition.y) * 0.1f : 0f;

		internal static void EndFrame()
		{
			s_PrevKeys.Clear();
			s_PrevKeys.UnionWith(s_Keys);
			System.Array.Copy(s_Mouse, s_PrevMouse, s_Mouse.Length);
			s_PrevMousePosition = mousePosition;
		}
		internal static void ResetState()
		{
			s_Keys.Clear();
			s_PrevKeys.Clear();
			System.Array.Clear(s_Mouse, 0, s_Mouse.Length);
			System.Array.Clear(s_PrevMouse, 0, s_PrevMouse.Length);
			s_Gyro = new Gyroscope();
			mousePosition = s_PrevMousePosition = Vector3.zero;
		}
	}

	/// <summary>
	/// Only these keys exist, with the numbers Unity gives them; Unity's KeyCode has many more
	/// members.
	/// </summary>
	public enum KeyCode
	{
		None = 0, Return = 13, Escape = 27, Space = 32, A = 97, D = 100, Q = 113, R = 114, S = 115, W = 119,
		KeypadMinus = 269, KeypadPlus = 270, KeypadEnter = 271, LeftShift = 304
	}
}
