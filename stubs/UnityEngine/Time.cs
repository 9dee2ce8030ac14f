// Stand-in for Unity's Time, not Unity itself.
namespace UnityEngine
{
	public static class Time
	{
		internal static float s_DeltaTime, s_UnscaledDeltaTime, s_Time, s_UnscaledTime, s_FixedTime;
		internal static bool s_InFixed;
		public static float timeScale = 1f;
		public static float fixedDeltaTime = 0.02f;
		public static float deltaTime => s_DeltaTime;
		public static float unscaledDeltaTime => s_UnscaledDeltaTime;
		public static float time => s_InFixed ? s_FixedTime : s_Time;
		public static float unscaledTime => s_UnscaledTime;
		internal static void ResetState()
		{
			s_DeltaTime = s_UnscaledDeltaTime = s_Time = s_UnscaledTime = s_FixedTime = 0f;
			s_InFixed = false;
			timeScale = 1f;
			fixedDeltaTime = 0.02f;
		}
	}
}
