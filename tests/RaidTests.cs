using System.Linq;
using UnityEngine;
using Xunit;

public class RaidTests
{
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
		TERRA other = ui.TerraFuncLink[0], target = ui.TerraFuncLink[1];
		World.Place(1, other, new Vector3(0f, 0.5f, 20f), 5);
		BLD storage = World.FirstStorage(target);
		World.Place(1, target, new Vector3(0f, 0.5f, 20f), 5);
		World.Place(1, target, new Vector3(10f, 0.5f, 20f), 5);
		ui.Attack();
		EngineLoop.Frame();
		BLD main = Raiders(102).Single();
		Assert.Same(target, main.MyTerra);
		Assert.Same(storage, main.GetComponentInChildren<Enemy>().StorageStealLink);
		Assert.Single(Raiders(100));
		Assert.Equal(3, Raiders(99).Length);
		Assert.Empty(Raiders(101));
		Assert.NotNull(GameObject.Find("AttackArrow(Clone)"));
		Assert.True(ui.UnderAttCliff[1].activeSelf);
		Assert.False(ui.UnderAttCliff[0].activeSelf);
		Assert.Contains(H_Sound_Music.singletone.Music.clip, H_Sound_Music.singletone.Tracks.Skip(18).Take(2));
	}

	// J23: the main ship flies in, hooks the colony's storage, lifts it off and, leaving, takes it from the colony; a
	// bomber ship (Attack(3) adds one) bombs the buildings near it: HP -60 each, none twice
	[Fact]
	public void RaidersBombABuildingAndCarryTheStorageOff()
	{
		World.NewGame();
		USER_UI ui = USER_UI.singletone;
		TERRA colony = ui.AllTERRA[2];
		BLD storage = World.FirstStorage(colony);
		World.Place(1, colony, new Vector3(0f, 0.5f, 20f), 5);
		ui.Attack(3);
		EngineLoop.Frame();
		Enemy main = Raiders(102).Single().GetComponentInChildren<Enemy>();
		Time.timeScale = 10f;
		Time.fixedDeltaTime = 0.02f * Time.timeScale;
		for (int i = 0; i < 200 && !main.Hooks.activeSelf; i++) EngineLoop.Frame();
		Assert.True(main.Hooks.activeSelf);
		Assert.Equal(3f, USER_UI.EnemySignal);
		Assert.Equal(0, colony.StorageCount);
		for (int i = 0; i < 500 && (storage != null || !colony.AllBlds.Any(b => b != null && b.HP < 100)); i++) EngineLoop.Frame();
		Assert.True(storage == null);
		BLD[] bombed = colony.AllBlds.Where(b => b != null && b.HP < 100).ToArray();
		Assert.NotEmpty(bombed);
		Assert.All(bombed, b => Assert.Equal(40, b.HP));
		EngineLoop.Run(5);
		Assert.DoesNotContain(colony.AllBlds, b => b is { Storage: true });
	}

	// J23: a turret's shot (bullet.ShootMe) flies to the raider (400 m off on its line) and takes DMGCNTR off its HP
	[Fact]
	public void TurretShotHitsARaider()
	{
		World.NewGame();
		bullet shot = World.Place(29, USER_UI.singletone.AllTERRA[2], new Vector3(0f, 0.5f, 20f), 5).GetComponentInChildren<bullet>();
		USER_UI.singletone.Attack();
		EngineLoop.Frame();
		BLD raider = Raiders(99)[0];
		raider.transform.position = shot.transform.position + new Vector3(0f, 10f, -400f);
		shot.ShootMe(shot.transform.parent.GetComponent<BLD>(), raider, shot.transform.position);
		Time.timeScale = 10f;
		for (int i = 0; i < 50 && shot.myself.enabled; i++) EngineLoop.Frame();
		Assert.False(shot.myself.enabled);
		Assert.Equal(85, raider.HP);
	}

	// J23: a rocket (RocketMode) that reaches its raider takes DMGCNTR off it and splashes DMGSPLASH on every raider
	// within 14 m of the blast, itself included; a raider further off is untouched
	[Fact]
	public void RocketSplashesTheRaidersAroundTheBlast()
	{
		World.NewGame();
		TERRA colony = USER_UI.singletone.AllTERRA[2];
		World.Place(0, colony, new Vector3(0f, 0.5f, 0f), 5);
		bullet rocket = World.Place(93, colony, new Vector3(20f, 0.5f, 0f), 5).GetComponentInChildren<bullet>();
		USER_UI.singletone.Attack();
		EngineLoop.Run(5);
		BLD[] raiders = Raiders(99);
		raiders[1].transform.position = raiders[0].transform.position + Vector3.right * 5f;
		raiders[2].transform.position = raiders[0].transform.position + Vector3.right * 30f;
		rocket.ShootMe(rocket.transform.parent.GetComponent<BLD>(), raiders[0], raiders[0].transform.GetChild(0).position + Vector3.forward * 2.5f);
		for (int i = 0; i < 20 && rocket.myself.enabled; i++) EngineLoop.Frame();
		Assert.Equal(new int[] { 80, 95, 100 }, raiders.Select(r => r.HP));
	}

	// J23: in tower-defence mode a destroyed raider pays its ICrevard to the colony; in the other modes it pays nothing
	[Theory]
	[InlineData(2, 50)]
	[InlineData(1, 0)]
	public void DestroyedRaiderPaysOnlyInTowerDefence(int mode, int reward)
	{
		World.Build();
		Program.Play();
		USER_UI ui = USER_UI.singletone;
		ui.SetMode(mode);
		ui.OkMode();
		World.Place(0, ui.AllTERRA[2], new Vector3(0f, 0.5f, 0f), 5);
		ui.Attack();
		EngineLoop.Run(5);
		BLD raider = Raiders(99)[0];
		Enemy ship = raider.GetComponentInChildren<Enemy>();
		int money = ui.AllTERRA[2].ICmoney;
		raider.HP = 0;
		EngineLoop.Frame();
		Assert.Equal(money + reward, ui.AllTERRA[2].ICmoney);
		Assert.False(ship.MyRig.isKinematic);
		Assert.Null(ship.transform.parent);
		EngineLoop.Frame();
		Assert.True(raider == null);
	}

	// J23: DropOblomok lays a wreck on the ground below the cliffs (y < -148) and, asked to, points SpecOblom at it
	[Fact]
	public void DropOblomokLaysAWreckOnTheGround()
	{
		World.NewGame();
		USER_UI ui = USER_UI.singletone;
		ui.DropOblomok(true);
		GameObject wreck = Object.FindObjectsOfType<Transform>().Select(t => t.gameObject).Single(g => g.name.StartsWith("Oblomok") && g.name.EndsWith("(Clone)"));
		Assert.True(wreck.transform.position.y < -148f);
		Assert.Equal(wreck.transform.position, ui.SpecOblom.position);
	}

	// J23: SetLastEvent lights the event buttons; ClickLastEventBtn pans the camera there (on the colony in view) or
	// switches to the orbital station for a point beyond x -600, and puts out the "new" mark
	[Fact]
	public void LastEventButtonTakesTheCameraThere()
	{
		World.NewGame();
		USER_UI ui = USER_UI.singletone;
		ui.SetCameraCliffBTN(1);
		ui.SetLastEvent(new Vector3(120f, 0f, -90f));
		Assert.True(ui.EventButton.activeSelf && ui.EventButtonNew.activeSelf);
		ui.ClickLastEventBtn();
		Assert.Equal(120f, H_camera.CurCamera.PaningX);
		Assert.Equal(-90f, H_camera.CurCamera.PaningZ);
		Assert.False(ui.EventButtonNew.activeSelf);
		ui.SetLastEvent(new Vector3(-1010f, 0f, 30f));
		ui.ClickLastEventBtn();
		Assert.Same(ui.AllTERRA[10], ui.CurrentTerra);
		Assert.Equal(-1010f, H_camera.CurCamera.PaningX);
	}
}
