using UnityEngine;
using Xunit;

public class CampaignTests
{
	static void Until(System.Func<bool> done, int frames)
	{
		for (int i = 0; i < frames && !done(); i++) EngineLoop.Frame();
	}

	// J24: the first task shows its goal with progress; a storage built fulfils it, the reward button pays
	// REVARD_COINS to the colony in view and the next task comes
	[Fact]
	public void TaskShowsProgressAndPaysItsReward()
	{
		World.NewGame();
		USER_UI ui = USER_UI.singletone;
		Campain c = Campain.singletone;
		ui.SetCameraCliffBTN(1);
		Until(() => c.Taskbar.activeSelf, 10);
		Assert.Equal(0, Campain.CurrentTaskID);
		Assert.Equal("0 / 1", c.TaskProgressText[0].text);
		Assert.False(c.RewardBtn.activeSelf);
		Object.Instantiate(ui.BuildPrefabs[0], ui.AllTERRA[2].transform.position, Quaternion.identity);
		Until(() => c.RewardBtn.activeSelf, 100);
		Assert.Equal("1 / 1", c.TaskProgressText[0].text);
		Assert.True(c.TaskDone[0].activeSelf);
		Assert.Equal("+300¢", c.RewardCoins.text);
		int money = ui.AllTERRA[2].ICmoney;
		c.GetRevard(true);
		Assert.Equal(money + 300, ui.AllTERRA[2].ICmoney);
		Assert.Equal(1, Campain.CurrentTaskID);
		Assert.False(c.Taskbar.activeSelf);
		EngineLoop.Frame();
		Assert.True(c.Taskbar.activeSelf);
		Assert.Equal("0 / 1", c.TaskProgressText[0].text);
	}
}
