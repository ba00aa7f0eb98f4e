// The costume shop (FuZhuang_Panel), paid with gems.
using UnityEngine;
using Xunit;

public class FuZhuangTests {
	/// <summary>
	/// Path prefix for the shop panel's child objects.
	/// </summary>
	const string M = "FuZhuangManager/";

	[Fact]
	public void CostumeShop_BuyWithGemsThenEquipChangesHeroSprite() {
		YouXi.XinShiJie();
		PlayerPrefs.SetInt("Hero01Level_Key", 1);
		// With 15 gems the 10-gem outfit leaves 5, which are saved to BaoShi_Key.
		PlayerPrefs.SetInt("BaoShi_Key", 15);
		YouXi.KaiShi();
		YouXi.Click("Button_FuZhuang");
		YouXi.Wait(0.1f);
		Assert.Equal("新兵铠甲", YouXi.Text(M + "NeiRong/Name_Text"));	// the panel opens on slot 01, worn
		Assert.True(YouXi.Shown("FuZhuang01/E"));
		Assert.False(YouXi.Shown("FuZhuang02/E"));

		YouXi.Click("FuZhuang02");
		Assert.Equal("战士", YouXi.Text(M + "Hero_Name/Text"));
		Assert.Equal("黄金战甲", YouXi.Text(M + "NeiRong/Name_Text"));
		Assert.Equal("10", YouXi.Text(M + "Button_GouMai01/ZB_JiaGe/Text"));
		// The equip button stays hidden until the outfit is bought.
		Assert.False(YouXi.Shown(M + "Button_ZhuangBei"));

		YouXi.Click(M + "Button_GouMai01");
		Assert.Equal(5, YouXi.GM.BaoShi);
		Assert.Equal("5", YouXi.Text("BaoShi_Text"));
		Assert.Equal(5, PlayerPrefs.GetInt("BaoShi_Key"));
		// Hero01FuZhuang_Key 1 records the purchase, and HeroHPMax goes from 100 to 200.
		Assert.Equal(1, PlayerPrefs.GetInt("Hero01FuZhuang_Key"));
		Assert.Equal(200, YouXi.Hero(1).HeroHPMax);	// the outfit doubles HP
		Assert.False(YouXi.Shown(M + "Button_GouMai01"));
		Assert.False(YouXi.Shown("FuZhuang02/JiaGe"));

		// Equipping swaps the hero sprite and saves Hero01ZhuangBei_Key. The E markers move only
		// after a short wait.
		YouXi.Click(M + "Button_ZhuangBei");
		Assert.Equal("Hero01_FuZhuang02", YouXi.Hero(1).HeroSprite.name);
		Assert.Equal(1, PlayerPrefs.GetInt("Hero01ZhuangBei_Key"));
		Assert.True(YouXi.Shown(M + "YiZhuangBei"));
		YouXi.Wait(0.1f);
		Assert.True(YouXi.Shown("FuZhuang02/E"));
		Assert.False(YouXi.Shown("FuZhuang01/E"));
	}

	[Fact]
	public void CostumeShop_LockedHeroAndTooFewGemsSpendNothing() {
		YouXi.XinShiJie();
		PlayerPrefs.SetInt("Hero01Level_Key", 1);
		// Nine gems fall one short of the price of 10, so the purchase shows 钻石不足 and changes
		// neither gems, costume nor HP.
		PlayerPrefs.SetInt("BaoShi_Key", 9);
		YouXi.KaiShi();
		YouXi.Click("Button_FuZhuang");
		YouXi.Wait(0.1f);

		YouXi.Click("FuZhuang04");	// the priest is not recruited
		// A locked hero's slot shows ??? and offers neither buy nor equip.
		Assert.Equal("???", YouXi.Text(M + "NeiRong/Name_Text"));
		Assert.Equal("未解锁", YouXi.Text(M + "NeiRong/NeiRong_Text"));
		Assert.False(YouXi.Shown(M + "Button_GouMai02"));
		Assert.False(YouXi.Shown(M + "Button_ZhuangBei"));

		YouXi.Click("FuZhuang02");
		YouXi.Click(M + "Button_GouMai01");
		Assert.True(YouXi.Shown("TiShi_01"));
		Assert.Equal("钻石不足", YouXi.Text("TiShi_01/Text"));
		Assert.Equal(9, YouXi.GM.BaoShi);
		Assert.Equal(0, YouXi.GM.Hero01FuZhuang);
		Assert.Equal(100, YouXi.Hero(1).HeroHPMax);
		Assert.True(YouXi.Shown(M + "Button_GouMai01"));
	}
}
