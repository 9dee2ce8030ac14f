using System.IO;
using UnityEngine;
using Xunit;

public class PlatformTests
{
	// no Steam client runs, so the game is not owned: other languages play on, with language index 2 SteamTest quits the
	// game after 100 s.
	[Fact]
	public void SteamTestQuitsAfter100sWithLanguage2()
	{
		World.Build();
		// With these settings each frame moves the game clock forward by about a second, so the
		// 120, 99 and 2 frames below are roughly game seconds.
		Time.timeScale = 50f;
		Time.fixedDeltaTime = 1f;
		// Language 0 must not quit even after 120 s. That shows the quit depends on language index
		// 2, not on time alone.
		PickLanguage(0);
		EngineLoop.Run(120);
		Assert.False(EngineLoop.Quit);
		PickLanguage(2);
		EngineLoop.Run(99);
		Assert.False(EngineLoop.Quit);
		// Run(99) stays short of the 100 s mark and two more frames pass it.
		EngineLoop.Run(2);
		Assert.True(EngineLoop.Quit);
	}

	// int_z keeps its value hidden: Set/Get, the operators, and a Save/Load round trip keep it valid.
	[Fact]
	public void IntZKeepsItsValueThroughOperatorsAndSaveLoad()
	{
		World.Build();
		int_z a = new int_z(5);
		Assert.Equal(5, a.Get());
		a.Set(42);
		a = a + 3;
		a = a - new int_z(5);
		a = a + new int_z(10);
		a = a - 1;
		// 42 + 3 - 5 + 10 - 1 = 49; the int and int_z operands both go through the operators.
		Assert.Equal(49, a.Get());
		int_z b = SaveLoad(a, 0);
		Assert.Equal(49, b.Get());
		Assert.True(b.Validate());
		Assert.False(H.WasHack);
	}

	// a tampered value is caught: an operator resets it to the operand, a load resets it to 0; both set H.WasHack.
	[Fact]
	public void IntZTamperedValueResetsAndSetsWasHack()
	{
		World.Build();
		int_z a = new int_z(100);
		// Zerg[4] indexes the slot that holds the hidden value. Flipping one bit there, and
		// nothing else, is the tamper that Validate must catch.
		a.Zerg[a.Zerg[4]] ^= 1024;
		Assert.False(a.Validate());
		a = a + 7;
		Assert.Equal(7, a.Get());
		Assert.True(H.WasHack);
		H.WasHack = false;
		// The tamper is applied to the saved line, so the load sees a file that no longer matches.
		int_z b = SaveLoad(a, 1024);
		Assert.Equal(0, b.Get());
		Assert.True(b.Validate());
		Assert.True(H.WasHack);
	}

	// at start, without a MODS folder, the mods load nothing and the 28 mod buttons hide; the menu's Exit quits
	// (ClearMOD_Data has nothing to unload).
	[Fact]
	public void ModLoaderWithoutModsFolderLoadsNothing()
	{
		World.Build();
		USER_UI ui = H.singletone.SetSingletone;
		EngineLoop.Frame();
		for (int i = 0; i < 28; i++)
		{
			Assert.False(ui.ModeBuildsList[i].activeSelf);
			Assert.Null(ui.AssetBunldMOD[i]);
			// Buildings 220 to 247 are the 28 mod slots, and with no mod loaded each keeps a price
			// of 100.
			Assert.Equal(100, ui.BuildPrefabs[220 + i].GetComponent<BLD>().BuildPrice_ICmoney);
		}
		World.Click(H.singletone.Menu_ExitGame.GetComponent<UnityEngine.UI.Button>());
		Assert.True(EngineLoop.Quit);
	}

	// a mod file that is no asset bundle: loading it ends in an exception, logged as Unity logs it, and the game goes on
	[Fact]
	public void BrokenModFileIsLoggedAndTheGameGoesOn()
	{
		// the path the game reads, MODS\mod_bld_1 (on Windows a file in MODS, elsewhere a file of that name)
		Directory.CreateDirectory("MODS");
		File.WriteAllText("MODS\\mod_bld_1", "not an asset bundle");
		try
		{
			string log = World.Log(() =>
			{
				World.Build();
				EngineLoop.Frame();
			});
			Assert.Contains("System.NullReferenceException", log);
			Assert.Contains("(in H.Start)", log);
			Program.NewGame();
			Assert.True(H.Main_Gameplay && USER_UI.singletone.Mode_Selected);
		}
		finally
		{
			// Both are removed even on failure, so later tests start without a MODS folder;
			// Directory.Delete needs the folder empty first.
			File.Delete("MODS\\mod_bld_1");
			Directory.Delete("MODS");
		}
	}

	// Writes v with int_z.Save, with tamper xor-ed into its hidden value, and reads it back with int_z.Load.
	static int_z SaveLoad(int_z v, int tamper)
	{
		string path = World.SaveDir + "/int_z.save";
		using (StreamWriter sav = new StreamWriter(path))
			v.Save(sav);
		string[] lines = File.ReadAllLines(path);
		// Line Zerg[4] of the save holds the hidden value. A tamper of 0 leaves the file
		// unchanged.
		lines[v.Zerg[4]] = (int.Parse(lines[v.Zerg[4]]) ^ tamper).ToString();
		File.WriteAllLines(path, lines);
		int_z r = new int_z(0);
		using (StreamReader sav = new StreamReader(path))
			r.Load(sav);
		return r;
	}

	// The player picks a language in the menu's list.
	static void PickLanguage(int lang)
	{
		H_Localization loca = Object.FindObjectOfType<H_Localization>();
		loca.LangList.value = lang;
	}
}
