// Achievements (ChengJiu_01..05): progress, claiming gems, three tiers, finished.
using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ChengJiuTests {
	/// <summary>
	/// Returns the sprite name of the Image at the given path; the star icons read XingXing02 when
	/// lit.
	/// </summary>
	static string Sprite(string path) => GameObject.Find(path).GetComponent<Image>().sprite.name;

	[Fact]
	public void Achievement_TapCountReachedClaimsGems() {
		YouXi.XinShiJie();
		PlayerPrefs.SetInt("Hero01Level_Key", 1);
		// The tap count is stored as a string, and one more tap reaches the target of 100.
		PlayerPrefs.SetString("TapCiShu_Key", "99");
		PlayerPrefs.SetString("Time_Key", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
		YouXi.KaiShi();
		YouXi.Click("Button_ChengJiu");
		YouXi.Wait(0.1f);
		Assert.Equal("99/100", YouXi.Text("ChengJiu_01/JinDu/JinDuText"));
		Assert.Equal("未达成", YouXi.Text("ChengJiu_01/Button/Text"));
		// Clicking while the row reads 未达成 pays nothing.
		YouXi.Click("ChengJiu_01/Button");
		Assert.Equal(0, YouXi.GM.BaoShi);

		YouXi.Click("Demons_Image");
		Assert.Equal("100/100", YouXi.Text("ChengJiu_01/JinDu/JinDuText"));
		Assert.Equal("领取", YouXi.Text("ChengJiu_01/Button/Text"));
		// Claiming pays 2 gems, raises CJ01_Level_Key to 2 and restarts progress at 0 against the
		// next target of 1000.
		YouXi.Click("ChengJiu_01/Button");
		Assert.Equal(2, YouXi.GM.BaoShi);
		Assert.Equal("2", YouXi.Text("BaoShi_Text"));
		Assert.Equal(2, PlayerPrefs.GetInt("CJ01_Level_Key"));
		Assert.Equal("获得宝石+2颗", YouXi.Text("TiShi/Text"));
		Assert.Equal("【进阶麒麟臂】", YouXi.Text("ChengJiu_01/Name_Text"));
		Assert.Equal("0/1000", YouXi.Text("ChengJiu_01/JinDu/JinDuText"));
		Assert.Equal("未达成", YouXi.Text("ChengJiu_01/Button/Text"));
	}

	[Fact]
	public void Achievement_ThreeTiersPayInTurnThenStayFinished() {
		YouXi.XinShiJie();
		PlayerPrefs.SetInt("Hero01Level_Key", 1);
		PlayerPrefs.SetInt("Level_Key", 17);	// 16 bosses killed
		YouXi.KaiShi();
		YouXi.Click("Button_ChengJiu");
		YouXi.Wait(0.1f);
		const string R = "ChengJiu_04/";
		Assert.Equal("16/1", YouXi.Text(R + "JinDu/JinDuText"));
		// Tier targets 1, 5 and 10 are subtracted in turn: 16/1, then 16 − 1 = 15 against 5, then
		// 15 − 5 = 10 against 10. The gems go 0 → 2 → 7 → 17.
		YouXi.Click(R + "Button");
		Assert.Equal(2, YouXi.GM.BaoShi);
		Assert.Equal("15/5", YouXi.Text(R + "JinDu/JinDuText"));
		Assert.Equal("【小有名气】", YouXi.Text(R + "Name_Text"));
		Assert.Equal("XingXing02", Sprite(R + "Icon/XingXing01"));	// one star lit
		YouXi.Click(R + "Button");
		Assert.Equal(7, YouXi.GM.BaoShi);
		Assert.Equal("【当红勇者】", YouXi.Text(R + "Name_Text"));
		Assert.Equal("10/10", YouXi.Text(R + "JinDu/JinDuText"));	// 16 less the first two targets
		Assert.Equal("领取", YouXi.Text(R + "Button/Text"));
		YouXi.Click(R + "Button");
		Assert.Equal(17, YouXi.GM.BaoShi);
		// After three claims the level key reads 4, one past the last tier.
		Assert.Equal(4, PlayerPrefs.GetInt("CJ04_Level_Key"));

		Assert.Equal("已达成", YouXi.Text(R + "Button/Text"));
		Assert.Equal("XingXing02", Sprite(R + "Icon/XingXing03"));	// all three lit
		// A finished row pays nothing and keeps its last name.
		YouXi.Click(R + "Button");
		Assert.Equal(17, YouXi.GM.BaoShi);
		Assert.Equal("【当红勇者】", YouXi.Text(R + "Name_Text"));
	}

	[Fact]
	public void Achievement_RowsCountAdsMissionsAndRecruitedHeroLevels() {
		YouXi.XinShiJie();
		PlayerPrefs.SetInt("Hero01Level_Key", 5);
		PlayerPrefs.SetInt("Level_Key", 2);
		PlayerPrefs.SetInt("BoFangCiShu_Key", 1);
		PlayerPrefs.SetInt("RenWuCiShu_Key", 1);
		YouXi.KaiShi();
		YouXi.Click("Button_ChengJiu");
		YouXi.Wait(0.1f);
		Assert.Equal("1/1", YouXi.Text("ChengJiu_02/JinDu/JinDuText"));
		Assert.Equal("1/1", YouXi.Text("ChengJiu_03/JinDu/JinDuText"));
		Assert.Equal("5/5", YouXi.Text("ChengJiu_05_Hero01/JinDu/JinDuText"));
		// The hero's level of 5 meets the first target, and claiming pays 2 gems and sets
		// HeroCJ01_Key to 2.
		YouXi.Click("ChengJiu_05_Hero01/Button");
		Assert.Equal(2, YouXi.GM.BaoShi);
		Assert.Equal(2, PlayerPrefs.GetInt("HeroCJ01_Key"));

		// the priest is not recruited: nothing to claim
		Assert.Equal("未解锁", YouXi.Text("ChengJiu_05_Hero02/Button/Text"));
		YouXi.Click("ChengJiu_05_Hero02/Button");
		Assert.Equal(2, YouXi.GM.BaoShi);
		Assert.False(PlayerPrefs.HasKey("HeroCJ02_Key"), "the locked hero's achievement moved to tier " + PlayerPrefs.GetInt("HeroCJ02_Key"));

		// the third tiers count on from both earlier targets
		Host.Reset();
		PlayerPrefs.SetString("TapCiShu_Key", "1100");
		PlayerPrefs.SetInt("BoFangCiShu_Key", 6);
		PlayerPrefs.SetInt("RenWuCiShu_Key", 6);
		foreach (string n in new[] { "01", "02", "03" }) PlayerPrefs.SetInt("CJ" + n + "_Level_Key", 3);
		YouXi.KaiShi();
		YouXi.Click("Button_ChengJiu");
		YouXi.Wait(0.1f);
		// At tier 3, 1100 taps less 100 and 1000 leave 0, and 6 less 1 and 5 leave 0.
		Assert.Equal("0/10000", YouXi.Text("ChengJiu_01/JinDu/JinDuText"));
		Assert.Equal("0/20", YouXi.Text("ChengJiu_02/JinDu/JinDuText"));
		Assert.Equal("0/20", YouXi.Text("ChengJiu_03/JinDu/JinDuText"));
	}
}
