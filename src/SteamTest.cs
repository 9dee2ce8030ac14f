/*
 * Connects the game to Steam through the Steamworks library. Start initializes the client and
 * OnApplicationQuit shuts it down. Each frame, Update requests user stats once, caches whether the
 * app is subscribed or family-shared, runs a one-time achievement sync during main gameplay, and
 * pumps callbacks. CheckAchives turns each interactable button i in H's Achieve_Btn into an unlock
 * of "Achieve_i". OnGUI shows the Steam id and name only in dev mode.
 */
using System;
using Steamworks;
using Steamworks.Data;
using UnityEngine;
using UnityEngine.UI;

public class SteamTest : MonoBehaviour
{
	public static void ResetAchievesDEV_ONLY()
	{
		// Does nothing until the stats have arrived.
		if (SteamUserStats.StatsRecieved)
		{
			Debug.Log("Clearing Achieves");
			foreach (Achievement achievement in SteamUserStats.Achievements)
			{
				Debug.Log("Clearing Achieves = " + achievement.Identifier);
				achievement.Clear();
			}
			// Storing is needed to send the cleared state to Steam.
			SteamUserStats.StoreStats();
		}
	}

	public static void UnlAch(string what)
	{
		if (SteamClient.IsValid && SteamUserStats.StatsRecieved)
		{
			foreach (Achievement achievement in SteamUserStats.Achievements)
			{
				// Stops at the first identifier match; an unknown identifier triggers nothing, but
				// the stats are still stored.
				if (achievement.Identifier == what)
				{
					achievement.Trigger(true);
					break;
				}
			}
			SteamUserStats.StoreStats();
		}
	}

	public static void CheckAchives()
	{
		if (SteamClient.IsValid && SteamUserStats.StatsRecieved)
		{
			for (int i = 0; i < H.singletone.Achieve_Btn.Length; i++)
			{
				if (H.singletone.Achieve_Btn[i].interactable)
				{
					// Button 3 maps to the identifier "Achieve_3".
					SteamTest.UnlAch("Achieve_" + i.ToString());
				}
			}
		}
	}

	private void Start()
	{
		Debug.Log("Initializing Steam");
		// With false, callbacks are not dispatched on their own, so Update must call RunCallbacks.
		SteamClient.Init(SteamAppId, false);
		Debug.Log("Done");
	}

	private void OnApplicationQuit()
	{
		SteamClient.Shutdown();
	}

	private void OnGUI()
	{
		if (!H.DEV_MODE)
		{
			return;
		}
		GUILayout.BeginArea(new Rect(16f, 16f, (float)(Screen.width - 32), (float)(Screen.height - 32)), Array.Empty<GUILayoutOption>());
		if (SteamClient.IsValid)
		{
			GUILayout.Label("SteamId: " + SteamClient.SteamId.ToString(), Array.Empty<GUILayoutOption>());
			GUILayout.Label("Username: " + SteamClient.Name, Array.Empty<GUILayoutOption>());
		}
		GUILayout.EndArea();
	}

	private void Update()
	{
		// RequesSent stops the stats request from repeating on every frame while it is still
		// pending.
		if (SteamClient.IsValid && !SteamUserStats.StatsRecieved && !this.RequesSent)
		{
			this.RequesSent = true;
			SteamUserStats.RequestCurrentStats();
		}
		if (SteamClient.IsValid)
		{
			if (!this.SomeStuffInited)
			{
				this.SomeStuffInited = true;
				// Checked only once per component, on the first frame the client is valid.
				SteamTest.SomeStuff = (SteamApps.IsSubscribed || SteamApps.IsSubscribedFromFamilySharing);
				Debug.Log("some stuff = " + SteamTest.SomeStuff.ToString());
			}
			if (H.Main_Gameplay && !SteamTest.AchieveSteamChecked && SteamUserStats.StatsRecieved)
			{
				Debug.Log("Invoke achieves recalc!");
				SteamTest.CheckAchives();
				// The flag is static, so a second instance will not repeat the sync.
				SteamTest.AchieveSteamChecked = true;
			}
			SteamClient.RunCallbacks();
		}
		// Counts scaled game time, so with the limit at 100 the app exits after 100 seconds of
		// unpaused play.
		if (H_Localization.Overheat && !SteamTest.SomeStuff)
		{
			this.SpecialTimer += Time.deltaTime;
			if (this.SpecialTimer > this.SpecialTimerLimer)
			{
				H.singletone.AppExit();
			}
		}
	}

	// Placeholder for the Steam app id.
	private const uint SteamAppId = 0U;

	public static bool AchieveSteamChecked;

	private bool SomeStuffInited;

	private static bool SomeStuff;

	private float SpecialTimer;

	private float SpecialTimerLimer = 100f;

	private bool RequesSent;
}
