// Stand-in for Unity's Time, not Unity itself.
namespace UnityEngine
{
	public static class Time
	{
		internal static float s_DeltaTime, s_UnscaledDeltaTime, s_Time, s_UnscaledTime, s_FixedTime;
		internal static int s_FrameCount;
		internal static bool s_InFixed;
		public static float timeScale = 1f;
		public static float fixedDeltaTime = 0.02f;
		public static float maximumDeltaTime = 0.3333333f;
		public static float deltaTime => s_DeltaTime;
		public static float unscaledDeltaTime => s_UnscaledDeltaTime;
		public static float smoothDeltaTime => s_DeltaTime;
		public static float fixedUnscaledDeltaTime => fixedDeltaTime;
		public static float time => s_InFixed ? s_FixedTime : s_Time;
		public static float timeSinceLevelLoad => s_Time;
		public static float unscaledTime => s_UnscaledTime;
		public static float realtimeSinceStartup => s_UnscaledTime;
		public static float fixedTime => s_FixedTime;
		public static int frameCount => s_FrameCount;
		public static bool inFixedTimeStep => s_InFixed;
		internal static void ResetState()
		{
			s_DeltaTime = s_UnscaledDeltaTime = s_Time = s_UnscaledTime = s_FixedTime = 0f;
			s_FrameCount = 0;
			s_InFixed = false;
			timeScale = 1f;
			fixedDeltaTime = 0.02f;
		}
	}
}
