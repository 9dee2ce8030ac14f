using System;
using UnityEngine;
using Xunit;

public class LogisticsTests
{
	// J17: a storage placed on a colony gets its starter drones (firstStorage); the delivery table pairs it with a
	// metal mine, and a drone carries the mine's metal over: stock and reservations end equal on both sides.
	[Fact]
	public void DroneCarriesTheMinesMetalToTheStorage()
	{
		World.NewGame();
		TERRA colony = USER_UI.singletone.TerraFuncLink[0];
		BLD storage = Place(0, colony, 0f);
		BLD mine = Place(1, colony, 10f);
		mine.Tov[0] = mine.TovVIRT[0] = 2;
		Assert.True(RunUntil(() => storage.Tov[0] == 2, 3000));
		Assert.Equal(3, colony.DronesCnt);
		Assert.Equal(0, mine.Tov[0]);
		Assert.Equal(0, mine.TovVIRT[0]);
		Assert.Equal(2, storage.TovVIRT[0]);
	}

	// a finished building standing on the colony, as a loaded game instantiates it
	static BLD Place(int buildID, TERRA colony, float dx)
	{
		GameObject prefab = USER_UI.singletone.BuildPrefabs[buildID];
		return UnityEngine.Object.Instantiate(prefab, colony.transform.position + new Vector3(dx, 0.5f, 0f), Quaternion.identity).GetComponent<BLD>();
	}

	static bool RunUntil(Func<bool> done, int maxFrames)
	{
		for (int i = 0; i < maxFrames && !done(); i++)
			EngineLoop.Frame();
		return done();
	}
}
