using System.Linq;
using UnityEngine;
using Xunit;

public class RaidTests
{
	// a finished building placed on colony `terra` (BLD.Start joins it; the colony lists it a few frames later)
	static BLD Place(int id, int terra, float x, float z)
	{
		Vector3 at = USER_UI.singletone.AllTERRA[terra].transform.position + new Vector3(x, 0.5f, z);
		BLD b = Object.Instantiate(USER_UI.singletone.BuildPrefabs[id], at, Quaternion.identity).GetComponent<BLD>();
		EngineLoop.Run(5);
		return b;
	}

	static BLD[] Raiders(int id)
	{
		return Object.FindObjectsOfType<BLD>().Where(b => b.BuildID == id && b.MyTerra != null).ToArray();
	}

	// J23: Attack goes for the most built colony: the fleet from BuildPrefabs[99..102] (102: the main ship aimed at
	// its storage), the attack arrow, UnderAttCliff of that colony, a battle track
	[Fact]
	public void AttackSendsTheFleetToTheMostBuiltColony()
	{
		World.NewGame();
		USER_UI ui = USER_UI.singletone;
		Place(1, 1, 20f, 0f);
		BLD storage = Place(0, 2, 0f, 0f);
		Place(1, 2, 20f, 0f);
		ui.Attack();
		EngineLoop.Frame();
		BLD main = Raiders(102).Single();
		Assert.Same(ui.AllTERRA[2], main.MyTerra);
		Assert.Same(storage, main.GetComponentInChildren<Enemy>().StorageStealLink);
		Assert.Single(Raiders(100));
		Assert.Equal(3, Raiders(99).Length);
		Assert.Empty(Raiders(101));
		Assert.NotNull(GameObject.Find("AttackArrow(Clone)"));
		Assert.True(ui.UnderAttCliff[1].activeSelf);
		Assert.False(ui.UnderAttCliff[0].activeSelf);
		Assert.Contains(H_Sound_Music.singletone.Music.clip, H_Sound_Music.singletone.Tracks.Skip(18).Take(2));
	}
}
