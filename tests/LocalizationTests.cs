using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LocalizationTests
{
	static Text Label(string text)
	{
		Text t = new GameObject("Label").AddComponent<Text>();
		t.transform.SetParent(H.singletone.Menu.transform);
		t.text = text;
		return t;
	}

	// at start the scene's labels that hold a key (the dialog's yes, the speed status, a window title) show its
	// value in the chosen language, others keep their text; picking another language in the menu's list rewrites them.
	[Fact]
	public void LabelsShowTheChosenLanguage()
	{
		World.Build();
		USER_UI ui = H.singletone.SetSingletone;
		// A label whose text is no key keeps that text through every change of language.
		Text unknown = Label("Colony 7");
		EngineLoop.Frame();
		Assert.Equal("Yes", H.singletone.MessageYesText.text);
		Assert.Equal("Normal", ui.SpeedUpStatus.text);
		Assert.Equal("Give a loan to", ui.TerraListFuncTitle.text);
		Assert.Equal("Colony 7", unknown.text);
		// Setting Dropdown.value fires its onValueChanged, so the labels are rewritten at once,
		// with no frame between this line and the asserts.
		Object.FindObjectOfType<H_Localization>().LangList.value = 1;
		Assert.Equal(1, H_Localization.LANG);
		Assert.Equal("Так", H.singletone.MessageYesText.text);
		Assert.Equal("Нормально", ui.SpeedUpStatus.text);
		Assert.Equal("Надати кредит", ui.TerraListFuncTitle.text);
		Assert.Equal("Colony 7", unknown.text);
		Assert.Equal("Недостатньо грошей", H_Localization.GetTextLang("NoMoney", "x"));
		Assert.False(H_Localization.Overheat);
		// Going back to entry 0 rewrites the same labels from their keys again.
		Object.FindObjectOfType<H_Localization>().LangList.value = 0;
		Assert.Equal("Yes", H.singletone.MessageYesText.text);
	}

	// A first start (no settings.conf) marks the Steam build: its list drops RUS, so entry 2 is CHI, served from the
	// CHI column (not RUS); Overheat is on exactly while language 2 is chosen.
	[Fact]
	public void SteamListDropsRussianAndLanguageTwoOverheats()
	{
		World.Build();
		Text known = H.singletone.MessageNoText;
		EngineLoop.Frame();
		Dropdown list = Object.FindObjectOfType<H_Localization>().LangList;
		// 15 entries, because this list has no RUS.
		Assert.Equal(15, list.options.Count);
		list.value = 2;
		Assert.Equal("CHI", list.options[2].text);
		Assert.True(H_Localization.Overheat);
		Assert.Equal("No", known.text);
		list.value = 3;
		Assert.False(H_Localization.Overheat);
	}
}
