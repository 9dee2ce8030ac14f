// Stand-in for Unity's Resources (.txt assets of the Resources folders beside the program), not Unity itself.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class Resources
	{
		static List<string> s_Roots;

		static List<string> Roots()
		{
			if (s_Roots != null) return s_Roots;
			s_Roots = new List<string>();
			try
			{
				foreach (string d in Directory.EnumerateDirectories(AppContext.BaseDirectory, "Resources", SearchOption.AllDirectories))
					s_Roots.Add(d);
			}
			catch (IOException) { }
			catch (UnauthorizedAccessException) { }
			return s_Roots;
		}

		public static Object Load(string path)
		{
			foreach (string root in Roots())
			{
				// Only a .txt file loads here, as a TextAsset; Unity loads assets of any type.
				string f = Path.Combine(root, path.Replace('\\', '/') + ".txt");
				if (File.Exists(f)) return new TextAsset(File.ReadAllBytes(f), Path.GetFileName(path));
			}
			return null;
		}
		public static Object[] FindObjectsOfTypeAll(Type type) => Engine.FindArray(type, true);
	}
}
