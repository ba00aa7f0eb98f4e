// Encyclopedia, buffs, settings, store start-up, Game Center reports.
using System.Globalization;
using SA.IOSNative.StoreKit;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PanelTests {
	/// <summary>
	/// Reads an Image's tint, which tells a locked encyclopedia entry (black) from an open one
	/// (white).
	/// </summary>
	static Color ImageColor(string path) => GameObject.Find(path).GetComponent<Image>().color;

	[Fact]
	public void Encyclopedia_PagesTurnLeftAndRightAndHideLockedEntries() {
		// The warrior and hero 2 are recruited; no stage is saved, so only the first boss entry is
		// open.
		YouXi.LaoWanJia(2);
		YouXi.Click("Button_TuJian");
		YouXi.Wait(0.1f);
		Assert.Equal("战士", YouXi.Text("TuJian_Hero/Name_Text"));
		Assert.Equal("1/6", YouXi.Text("TuJian_Hero/YeShu_Text"));
		// Pages go warrior, priest, archer; the locked third page shows ？？？ in black, and turning
		// left brings the priest back in white.
		YouXi.Click("TuJian_Hero/Button_R");
		Assert.Equal("牧师", YouXi.Text("TuJian_Hero/Name_Text"));
		YouXi.Click("TuJian_Hero/Button_R");
		Assert.Equal("？？？", YouXi.Text("TuJian_Hero/Name_Text"));	// the archer is not recruited
		Assert.Equal("3/6", YouXi.Text("TuJian_Hero/YeShu_Text"));
		Assert.Equal(Color.black, ImageColor("TuJian_Hero/Image"));
		YouXi.Click("TuJian_Hero/Button_L");
		Assert.Equal("牧师", YouXi.Text("TuJian_Hero/Name_Text"));
		Assert.Equal(Color.white, ImageColor("TuJian_Hero/Image"));

		YouXi.Click("Button_GuaiWu");
		YouXi.Click("TuJian_Boss/Button_L");	// already the first page
		// There are sixteen boss pages; Button_L on page 1 stays there.
		Assert.Equal("1/16", YouXi.Text("TuJian_Boss/YeShu_Text"));
		Assert.Equal("皮皮虾怪", YouXi.Text("TuJian_Boss/Name_Text"));
		Assert.Equal("Boss01", GameObject.Find("TuJian_Boss/Image").GetComponent<Image>().sprite.name);
		YouXi.Click("TuJian_Boss/Button_R");	// stage 2 not reached
		Assert.Equal("？？？", YouXi.Text("TuJian_Boss/Name_Text"));
		Assert.Equal("2/16", YouXi.Text("TuJian_Boss/YeShu_Text"));
	}

	[Fact]
	public void Buffs_DoubleTapHalveAttackTimeAutoTapDoubleExp() {
		YouXi.LaoWanJia();
		YouXi.Click("Button_Buff");
		// Buff 01 doubles tap damage: one tap takes 2 HP and pays 2 EXP.
		YouXi.Click("Button_Buff01");
		Assert.True(YouXi.Shown("Buff01"));
		YouXi.Click("Demons_Image");
		Assert.Equal("2998/3000", YouXi.Text("Demons/XueTiao/HP_Text"));
		Assert.Equal(2, YouXi.GM.EXP);

		YouXi.Click("Button_Buff04");
		YouXi.Click("Demons_Image");
		// Buff 04 doubles EXP, so the second tap's 2 damage pays 4, for 6 in total.
		Assert.Equal(6, YouXi.GM.EXP);	// 2 damage, twice the EXP

		YouXi.Click("Button_Buff02");
		// Buff 02 halves the warrior's attack interval multiplier.
		Assert.Equal(0.5f, YouXi.Hero(1).DamageCDBeiShu);

		YouXi.Click("Button_Buff03");
		YouXi.Wait(1f);
		// Buff 03 taps by itself, 5 or 6 times in one second.
		Assert.InRange(YouXi.GM.TapCiShu, 5, 6);	// a tap each 0.3 s without a click
	}

	[Fact]
	public void Buffs_EndAfterThirtySeconds() {
		YouXi.LaoWanJia();
		YouXi.Click("Button_Buff");
		for (int b = 1; b <= 4; b++) YouXi.Click("Button_Buff0" + b);
		// All four buffs are still running at 29.5 s.
		YouXi.Wait(29.5f);
		Assert.True(YouXi.Shown("Buff01") && YouXi.Shown("Buff04"));
		Assert.Equal(2, YouXi.GM.TapDamageBeiShu);
		YouXi.Hero(1).BossHitHero(1000);	// dead, out of the boss's list, when buff 02 ends

		// By 30.5 s every buff has ended: all multipliers back to 1, even for the dead warrior,
		// and the tap count no longer rises.
		YouXi.Wait(1f);
		for (int b = 1; b <= 4; b++) Assert.False(YouXi.Shown("Buff0" + b));
		Assert.Equal(1, YouXi.GM.TapDamageBeiShu);
		Assert.Equal(1, YouXi.GM.EXPBeiShu);
		Assert.Equal(1f, YouXi.Hero(1).DamageCDBeiShu);
		long taps = YouXi.GM.TapCiShu;
		YouXi.Wait(1f);
		Assert.Equal(taps, YouXi.GM.TapCiShu);
	}

	[Fact]
	public void Settings_SoundSwitchIsSavedAndClearSaveStartsOver() {
		YouXi.LaoWanJia();
		YouXi.Click("Button_SheZhi");
		// The button names the action it will do, 关闭声音 while sound is on.
		Assert.Equal("关闭声音", YouXi.Text("Button_Music/Text"));
		YouXi.Click("Button_Music");
		Assert.Equal("开启声音", YouXi.Text("Button_Music/Text"));
		Assert.Equal(1, PlayerPrefs.GetInt("JingYin_Key"));
		// Turning sound off saves JingYin_Key as 1 and mutes both the music and the tap sources.
		Assert.True(MusicManager.instance.musicSource.mute && MusicManager.instance.tapSource01.mute);

		// After a restart on the same save the music starts muted; switching back saves 0 and
		// unmutes both.
		YouXi.ChongQi();
		Assert.True(MusicManager.instance.musicSource.mute);
		YouXi.Click("Button_SheZhi");
		YouXi.Click("Button_Music");
		Assert.Equal("关闭声音", YouXi.Text("Button_Music/Text"));
		Assert.Equal(0, PlayerPrefs.GetInt("JingYin_Key"));
		Assert.False(MusicManager.instance.musicSource.mute || MusicManager.instance.tapSource01.mute);

		// Button_XiaoChu deletes the saved hero level; after a restart the warrior is at level 0
		// and the upgrade button is gone.
		YouXi.Click("Button_XiaoChu");
		Assert.False(PlayerPrefs.HasKey("Hero01Level_Key"));
		YouXi.ChongQi();
		Assert.Equal(0, YouXi.GM.Hero01Level);
		Assert.False(YouXi.Shown("Button_ShengJi"));
	}

	[Fact]
	public void Store_LogsAvailableProductCountOrInitError() {
		YouXi.XinShiJie();
		PlayerPrefs.SetInt("Hero01Level_Key", 1);
		PaymentManager.Instance.Products.Add(new Product { Id = "baoshi_60", IsAvailable = true });
		PaymentManager.Instance.Products.Add(new Product { Id = "baoshi_300", IsAvailable = false });
		PaymentManager.Instance.Products.Add(new Product { Id = "baoshi_900", IsAvailable = true });
		// Two of the three products are available, and start-up logs that count.
		Assert.Contains("Init Succeeded Available products count: 2", YouXi.Log(() => YouXi.KaiShi()));

		YouXi.XinShiJie();
		PlayerPrefs.SetInt("Hero01Level_Key", 1);
		PaymentManager.Instance.IsInAppPurchasesEnabled = false;
		// With purchases disabled, start-up logs the failure message instead.
		Assert.Contains("Init Failed:1 / In-App Purchases are disabled", YouXi.Log(() => YouXi.KaiShi()));
	}

	[Fact]
	public void GameCenter_ReportsStageScoreTapsAndMissions() {
		YouXi.XinShiJie();
		PlayerPrefs.SetInt("Hero01Level_Key", 1);
		PlayerPrefs.SetInt("Level_Key", 2);
		string log = YouXi.Log(() => YouXi.KaiShi());
		// 12.5 is 2 ÷ 16 × 100 for the saved stage 2.
		Assert.Contains("GameCenter: achievement 04 12.5%", log);
		Assert.Contains("GameCenter: score 6", log);	// tap 1 + the warrior's 5

		log = YouXi.Log(() => YouXi.Click("Demons_Image"));
		// One tap reports achievement 01 at 1/111000 of the way, as a float percentage.
		Assert.Contains("GameCenter: achievement 01 " + Percent(1f / 111000 * 100), log);

		// After 60.5 s the emergency mission is up; taking its target HP completes it, and the
		// next frame reports achievement 03 at 1/1110.
		YouXi.Wait(60.5f);
		YouXi.Boss.bossHP -= (long)GameObject.Find("RenWu").GetComponent<RenWuManager>().demonsMuBiaoHP;
		log = YouXi.Log(() => YouXi.Wait(0.1f));
		Assert.Contains("GameCenter: achievement 03 " + Percent(1f / 1110 * 100), log);
	}

	/// <summary>
	/// InvariantCulture keeps a dot as the decimal separator whatever the machine's locale.
	/// </summary>
	static string Percent(float p) => p.ToString(CultureInfo.InvariantCulture) + "%";
}
