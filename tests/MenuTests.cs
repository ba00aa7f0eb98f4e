/*
 * Covers the title and loading scenes: a saved mute flag mutes the menu music, a saved tap count
 * brings a skip button after six seconds, and Level_Loading shows a tip and picture before the
 * game objects appear about a second later.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests {
	[Fact]
	public void Menu_SavedMuteSkipButtonAfterSixSecondsAndStart() {
		YouXi.XinShiJie();
		PlayerPrefs.SetInt("JingYin_Key", 1);
		PlayerPrefs.SetString("TapCiShu_Key", "12");
		YouXi.KaiShi(Scenes.First);
		Assert.True(GameObject.Find("ZhuJieMian").GetComponent<AudioSource>().mute);
		Assert.False(YouXi.Shown("Button_TiaoGuo"));

		// The skip button appears between 0 and 6.1 s; clicking it fires the DongHua_TiaoGuo
		// trigger and hides it.
		YouXi.Wait(6.1f);
		YouXi.Click("Button_TiaoGuo");
		Assert.Equal("DongHua_TiaoGuo", GameObject.Find("Canvas").GetComponent<Animator>().lastTrigger);
		Assert.False(YouXi.Shown("Button_TiaoGuo"));

		YouXi.Click("Button_Start");
		Assert.True(YouXi.Shown("Loading"));
	}

	[Fact]
	public void Menu_NewPlayerHearsMusicAndGetsNoSkipButton() {
		YouXi.XinShiJie();
		YouXi.KaiShi(Scenes.First);
		// With no saved taps there is no skip button even after 7 s, and music plays.
		YouXi.Wait(7f);
		Assert.False(GameObject.Find("ZhuJieMian").GetComponent<AudioSource>().mute);
		Assert.False(YouXi.Shown("Button_TiaoGuo"));
	}

	[Fact]
	public void Loading_ShowsATipAndAPictureThenTheGame() {
		YouXi.XinShiJie();
		YouXi.KaiShi("Level_Loading");
		Assert.StartsWith("小提示", YouXi.Text("TiShi_Text"));
		Assert.NotNull(GameObject.Find("TuPian").GetComponent<Image>().sprite);
		Assert.False(YouXi.Shown("Demons"));

		YouXi.Wait(1.1f);
		// By 1.1 s the game has replaced the loading screen.
		Assert.True(YouXi.Shown("Demons"));
		Assert.False(YouXi.Shown("Loading"));
	}
}
