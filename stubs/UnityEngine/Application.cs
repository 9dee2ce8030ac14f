// Stand-in for Unity's Application, Screen, Cursor, Random and Debug, not Unity itself.
using System;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
	public enum SystemLanguage
	{
		Afrikaans = 0, Arabic = 1, Basque = 2, Belarusian = 3, Bulgarian = 4, Catalan = 5, Chinese = 6, Czech = 7, Danish = 8, Dutch = 9,
		English = 10, Estonian = 11, Faroese = 12, Finnish = 13, French = 14, German = 15, Greek = 16, Hebrew = 17, Hungarian = 18,
		Icelandic = 19, Indonesian = 20, Italian = 21, Japanese = 22, Korean = 23, Latvian = 24, Lithuanian = 25, Norwegian = 26, Polish = 27,
		Portuguese = 28, Romanian = 29, Russian = 30, SerboCroatian = 31, Slovak = 32, Slovenian = 33, Spanish = 34, Swedish = 35, Thai = 36,
		Turkish = 37, Ukrainian = 38, Vietnamese = 39, ChineseTraditional = 41
	}

	public static class Application
	{
		static string s_PersistentDataPath;
		public static string persistentDataPath
		{
			get
			{
				// Unity builds this path from the company and product names; here the folder is
				// fixed under the user profile and is created on every read.
				if (s_PersistentDataPath == null)
					s_PersistentDataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".config/unity3d/ColonyGame");
				Directory.CreateDirectory(s_PersistentDataPath);
				return s_PersistentDataPath;
			}
		}
		/// <summary>
		/// Unity has no such setter; this replaces the path for all later reads.
		/// </summary>
		public static void SetPersistentDataPath(string path) => s_PersistentDataPath = path;
		public static void Quit() => Engine.ApplicationQuit();

		public static SystemLanguage systemLanguage
		{
			get
			{
				CultureInfo c = CultureInfo.CurrentUICulture;
				switch (c.TwoLetterISOLanguageName)
				{
					case "af": return SystemLanguage.Afrikaans;
					case "ar": return SystemLanguage.Arabic;
					case "eu": return SystemLanguage.Basque;
					case "be": return SystemLanguage.Belarusian;
					case "bg": return SystemLanguage.Bulgarian;
					case "ca": return SystemLanguage.Catalan;
					case "zh":
						string n = c.Name;
						return n.Contains("Hant") || n.EndsWith("TW") || n.EndsWith("HK") || n.EndsWith("MO") ? SystemLanguage.ChineseTraditional : SystemLanguage.Chinese;
					case "cs": return SystemLanguage.Czech;
					case "da": return SystemLanguage.Danish;
					case "nl": return SystemLanguage.Dutch;
					case "et": return SystemLanguage.Estonian;
					case "fo": return SystemLanguage.Faroese;
					case "fi": return SystemLanguage.Finnish;
					case "fr": return SystemLanguage.French;
					case "de": return SystemLanguage.German;
					case "el": return SystemLanguage.Greek;
					case "he": return SystemLanguage.Hebrew;
					case "hu": return SystemLanguage.Hungarian;
					case "is": return SystemLanguage.Icelandic;
					case "id": return SystemLanguage.Indonesian;
					case "it": return SystemLanguage.Italian;
					case "ja": return SystemLanguage.Japanese;
					case "ko": return SystemLanguage.Korean;
					case "lv": return SystemLanguage.Latvian;
					case "lt": return SystemLanguage.Lithuanian;
					case "nb": case "nn": case "no": return SystemLanguage.Norwegian;
					case "pl": return SystemLanguage.Polish;
					case "pt": return SystemLanguage.Portuguese;
					case "ro": return SystemLanguage.Romanian;
					case "ru": return SystemLanguage.Russian;
					case "sr": case "hr": case "bs": return SystemLanguage.SerboCroatian;
					case "sk": return SystemLanguage.Slovak;
					case "sl": return SystemLanguage.Slovenian;
					case "es": return SystemLanguage.Spanish;
					case "sv": return SystemLanguage.Swedish;
					case "th": return SystemLanguage.Thai;
					case "tr": return SystemLanguage.Turkish;
					case "uk": return SystemLanguage.Ukrainian;
					case "vi": return SystemLanguage.Vietnamese;
					// Unrecognised languages give English here; Unity reports them as Unknown,
					// which this enum lacks.
					default: return SystemLanguage.English;
				}
			}
		}
	}

	public static class Screen
	{
		static int s_Width = 1920, s_Height = 1080;
		public static int width => s_Width;
		public static int height => s_Height;
		/// <summary>
		/// The new size applies at once here; Unity applies a resolution change only after the
		/// current frame ends.
		/// </summary>
		public static void SetResolution(int width, int height, bool fullscreen) { s_Width = width; s_Height = height; }
		internal static void ResetState() { s_Width = 1920; s_Height = 1080; }
	}

	public enum CursorLockMode { None, Locked, Confined }

	public static class Cursor
	{
		public static bool visible = true;
		public static CursorLockMode lockState = CursorLockMode.None;
	}

	// Xorshift128 seeded like Unity's Random.InitState.
	public static class Random
	{
		static uint s_X, s_Y, s_Z, s_W;
		static Random() => InitState(0);

		public static void InitState(int seed)
		{
			s_X = (uint)seed;
			s_Y = s_X * 1812433253u + 1u;
			s_Z = s_Y * 1812433253u + 1u;
			s_W = s_Z * 1812433253u + 1u;
		}
		static uint Next()
		{
			uint t = s_X ^ (s_X << 11);
			s_X = s_Y; s_Y = s_Z; s_Z = s_W;
			s_W = s_W ^ (s_W >> 19) ^ t ^ (t >> 8);
			return s_W;
		}
		public static float value => (Next() & 0x7FFFFF) / 8388607f;
		public static float Range(float minInclusive, float maxInclusive) => minInclusive + (maxInclusive - minInclusive) * value;
		public static int Range(int minInclusive, int maxExclusive)
		{
			if (maxExclusive == minInclusive) return minInclusive;
			if (maxExclusive > minInclusive) return minInclusive + (int)(Next() % (uint)(maxExclusive - minInclusive));
			return minInclusive - (int)(Next() % (uint)(minInclusive - maxExclusive));
		}
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);
		public static void LogError(object message) => Console.WriteLine("Error: " + message);
	}
}
