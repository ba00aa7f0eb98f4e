// Upgrades with EXP (龙息) in ShengJi_Panel.
using UnityEngine;
using Xunit;

public class ShengJiTests {
	[Fact]
	public void Upgrade_TapAndHealingLevelsSpendExpAndRaiseDamage() {
		YouXi.XinShiJie();
		PlayerPrefs.SetInt("Hero01Level_Key", 1);
		PlayerPrefs.SetString("Exp_Key", "100");
		YouXi.KaiShi();
		YouXi.Click("Button_ShengJi");
		// The tap upgrade costs 20 EXP at level 1.
		Assert.Equal("20", YouXi.Text("UP_Tap/Cost_Text"));

		YouXi.Click("UP_Tap/Button");
		// It spends 20, raises the tap level to 2, saves both the level and the remaining EXP
		// text, and raises the next cost to 30.
		Assert.Equal(80, YouXi.GM.EXP);
		Assert.Equal(2, YouXi.GM.TapLevel);
		Assert.Equal(2, PlayerPrefs.GetInt("TapLevel_Key"));
		Assert.Equal("80", PlayerPrefs.GetString("Exp_Key"));
		Assert.Equal("LV:2", YouXi.Text("UP_Tap/Level_Text"));
		Assert.Equal("30", YouXi.Text("UP_Tap/Cost_Text"));
		Assert.Equal("战力：7", YouXi.Text("ZhanDouLi_Text"));	// tap 2 + the warrior's 5

		YouXi.Click("UP_Healing/Button");
		// The healing upgrade costs another 20 and makes HealingCost 2.
		Assert.Equal(60, YouXi.GM.EXP);
		Assert.Equal(2, YouXi.GM.HealingLevel);
		Assert.Equal(2, YouXi.GM.HealingCost);
		Assert.Equal("LV:2", YouXi.Text("UP_Healing/Level_Text"));

		YouXi.Click("Demons_Image");
		// Tap level 2 takes 2 HP per tap.
		Assert.Equal("2998/3000", YouXi.Text("Demons/XueTiao/HP_Text"));
	}

	[Fact]
	public void Upgrade_HeroRecruitNeedsItsStageAndLevelUpNeedsExp() {
		YouXi.XinShiJie();
		PlayerPrefs.SetInt("Hero01Level_Key", 1);
		// A save at stage 2 holding 250 EXP.
		PlayerPrefs.SetInt("Level_Key", 2);
		PlayerPrefs.SetString("Exp_Key", "250");
		YouXi.KaiShi();
		YouXi.Click("Button_ShengJi");

		// hero 03 waits for stage 3
		Assert.Equal("第3关解锁", YouXi.Text("UP_Hero03/Button/Text"));
		Assert.Equal("招募", YouXi.Text("UP_Hero02/Button/Text"));
		YouXi.Click("UP_Hero03/Button");
		// The locked button only shows a tip: no EXP spent and no hero appears.
		Assert.True(YouXi.Shown("TiShi_01"));
		Assert.Equal("第3关解锁", YouXi.Text("TiShi_01/Text"));
		Assert.Equal(250, YouXi.GM.EXP);
		Assert.False(YouXi.Shown("Hero03"));

		// hero 02 joins at stage 2 for 1 × 50 × 2
		YouXi.Click("UP_Hero02/Button");
		Assert.Equal(150, YouXi.GM.EXP);
		Assert.Equal(1, YouXi.GM.Hero02Level);
		Assert.True(YouXi.Shown("Hero02"));
		Assert.Equal("升级", YouXi.Text("UP_Hero02/Button/Text"));
		Assert.Equal("战力：8", YouXi.Text("ZhanDouLi_Text"));	// 1 + 5 + 10 / 5

		// the warrior's next level costs 2 × 50 × 1
		YouXi.Click("UP_Hero01/Button");
		Assert.Equal(50, YouXi.GM.EXP);
		// At level 2 the warrior has 10 damage and 105 max HP.
		Assert.Equal(2, YouXi.Hero(1).HeroLevel);
		Assert.Equal(10, YouXi.Hero(1).HeroDamage);
		Assert.Equal(105, YouXi.Hero(1).HeroHPMax);
		Assert.Equal("LV:2", YouXi.Text("UP_Hero01/Level_Text"));

		// 150 for the next: refused
		YouXi.Click("UP_Hero01/Button");
		Assert.True(YouXi.Shown("TiShi_01"));
		Assert.Equal("龙息不足", YouXi.Text("TiShi_01/Text"));
		Assert.Equal(50, YouXi.GM.EXP);
		Assert.Equal(2, YouXi.GM.Hero01Level);

		// stage 3 won: the reopened panel offers the archer
		YouXi.Click("ShengJi_Panel/Button_GuanBi");
		// With the boss at 1 HP a single tap wins the stage, moving play to stage 3.
		YouXi.Boss.bossHP = 1;
		YouXi.Click("Demons_Image");
		YouXi.Click("Button_ShengJi");
		Assert.Equal("招募", YouXi.Text("UP_Hero03/Button/Text"));
	}
}
