// Stand-in for Unity's immediate-mode GUILayout, not Unity itself: nothing is drawn.
namespace UnityEngine
{
	public sealed class GUILayoutOption { }

	public class GUILayout
	{
		public static void BeginArea(Rect screenRect, params GUILayoutOption[] options) { }
		public static void EndArea() { }
		public static void Label(string text, params GUILayoutOption[] options) { }
	}
}
