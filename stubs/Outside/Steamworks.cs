// Stand-in for Facepunch.Steamworks (v2): no Steam client runs, Init fails, the app is not owned; achievements in memory.
using System;
using System.Collections.Generic;
using Steamworks.Data;

namespace Steamworks
{
	public struct SteamId
	{
		public ulong Value;

		public override string ToString()
		{
			return Value.ToString();
		}
	}

	public static class SteamClient
	{
		public static bool IsValid { get; private set; }

		public static string Name { get; private set; }

		public static SteamId SteamId { get; private set; }

		public static void Init(uint appid, bool asyncCallbacks = true)
		{
			throw new Exception("Steam is not running");
		}

		public static void RunCallbacks()
		{
		}

		public static void Shutdown()
		{
			IsValid = false;
		}
	}

	public static class SteamApps
	{
		public static bool IsSubscribed { get { return false; } }

		public static bool IsSubscribedFromFamilySharing { get { return false; } }
	}

	public static class SteamUserStats
	{
		internal static readonly Dictionary<string, bool> States = new Dictionary<string, bool>();
		static readonly List<string> identifiers = new List<string>();

		public static bool StatsRecieved { get; private set; }

		public static IEnumerable<Achievement> Achievements
		{
			get
			{
				// identifiers is never filled, so this yields nothing, whereas Facepunch lists the
				// app's achievements.
				foreach (string id in identifiers)
					yield return new Achievement(id);
			}
		}

		// Without a Steam client no stats arrive.
		public static bool RequestCurrentStats()
		{
			return false;
		}

		public static bool StoreStats()
		{
			return StatsRecieved;
		}
	}
}

namespace Steamworks.Data
{
	public struct Achievement
	{
		public Achievement(string identifier)
		{
			Identifier = identifier;
		}

		public string Identifier { get; }

		/// <summary>
		/// Succeeds without a Steam client and only sets States; Facepunch sets the achievement
		/// through Steam.
		/// </summary>
		public bool Trigger(bool apply = true)
		{
			SteamUserStats.States[Identifier] = true;
			return true;
		}

		public bool Clear()
		{
			SteamUserStats.States[Identifier] = false;
			return true;
		}
	}
}
