/*
 * Exercises HeroManager through the YouXi driver: each test builds a fresh save with the warrior
 * and any listed heroes, advances game time with Wait, then reads HP values, flags and shown
 * objects. The cases cover automatic attacks and the skill button, per-class strikes, the debuffs
 * started by Buf_KaiShi (confusion, poison, sleep, ice, devour), healing taps, and both ways of
 * reviving. YouXi seeds Random with 1 before each scene load, so the exact HP figures and the
 * confused hero's targets come out the same on every run.
 */
using UnityEngine;
using Xunit;

public class HeroTests {
	[Fact]
	public void Heroes_FightByThemselvesAndReleaseTheirSkill() {
		YouXi.XinShiJie();
		// The level is written into the save before KaiShi, so the scene starts with the warrior
		// at level 3.
		PlayerPrefs.SetInt("Hero01Level_Key", 3);
		YouXi.KaiShi();
		YouXi.Wait(2.05f);
		// One automatic strike lands within 2.05 s; 15 fits 5 damage per level, as ShengJiTests
		// sees 10 at level 2.
		Assert.Equal(3000 - 15, YouXi.Boss.bossHP);
		Assert.False(YouXi.Shown("JiNeng_Button01"));

		// By about 15 s in total the skill button has appeared.
		YouXi.Wait(13f);
		Assert.True(YouXi.Shown("JiNeng_Button01"));
		long hp = YouXi.Boss.bossHP;
		YouXi.Click("JiNeng_Button01");
		// The click pauses the game while the skill's name shows as an effect text.
		Assert.Equal(0f, Time.timeScale);
		Assert.Equal("剑舞", YouXi.Text("TeXie/Text"));
		YouXi.Wait(1.5f);
		Assert.Equal(1f, Time.timeScale);
		// After 1.5 s time runs again and the skill has taken 3 × 15 × 3 = 135 HP, and the button
		// is spent.
		Assert.Equal(hp - 3 * 15 * 3, YouXi.Boss.bossHP);
		Assert.False(YouXi.Shown("JiNeng_Button01"));
	}

	[Fact]
	public void Heroes_StrikeByTheirClass() {
		// The warrior plus heroes 2, 3 and 6.
		YouXi.LaoWanJia(2, 3, 6);
		long hp = YouXi.Boss.bossHP;
		YouXi.Hero(3).HitBoss();
		YouXi.Wait(0.25f);
		// Hero 3's strike lands only after a delay, hence the 0.25 s wait; 2 × 15 = 30.
		Assert.Equal(hp - 2 * 15, YouXi.Boss.bossHP);

		YouXi.Hero(2).HitBoss();
		// Hero 2 hits at once for 2, on top of the earlier 30.
		Assert.Equal(hp - 30 - 2, YouXi.Boss.bossHP);
		YouXi.Hero(1).HeroHP = 10;
		YouXi.Hero(2).HitBoss();
		// Hero 2's strike also heals the warrior by 10, from 10 to 20.
		Assert.Equal(20, YouXi.Hero(1).HeroHP);

		YouXi.Hero(6).HitBoss();
		// Hero 6 summons ShuiYuanSu01, which joins the boss's list of targets.
		Assert.True(YouXi.Shown("ShuiYuanSu01"));
		Assert.Contains(GameObject.Find("ShuiYuanSu01"), YouXi.Boss.herosList);
	}

	[Fact]
	public void ConfusedHero_AloneStrikesTheBossElseAnotherHeroNeverItself() {
		YouXi.LaoWanJia();
		HeroManager zhanShi = YouXi.Hero(1);
		// Kind 3 sets confusion; the first two arguments are 1 and 2 throughout these tests.
		zhanShi.Buf_KaiShi(1, 2, 3);
		Assert.True(zhanShi.heroIsHunLuan_Bool);
		zhanShi.HitBoss();
		// With no other hero on the field the confused warrior still strikes the boss for 5 and
		// never hurts itself.
		Assert.Equal(2995, YouXi.Boss.bossHP);
		Assert.Equal(100, zhanShi.HeroHP);

		YouXi.LaoWanJia(3, 4);
		zhanShi = YouXi.Hero(1);
		zhanShi.Buf_KaiShi(1, 2, 3);
		// With heroes 3 and 4 present, thirty confused strikes all go to them: the boss and the
		// warrior stay full while both others lose HP.
		for (int i = 0; i < 30; i++) zhanShi.HitBoss();
		Assert.Equal(100, zhanShi.HeroHP);
		Assert.Equal(3000, YouXi.Boss.bossHP);
		Assert.True(YouXi.Hero(3).HeroHP < 300);
		Assert.True(YouXi.Hero(4).HeroHP < 400);
	}

	[Fact]
	public void TapHero_HealsItUpToItsMax() {
		YouXi.LaoWanJia();
		HeroManager hero = YouXi.Hero(1);
		hero.HeroHP = 50;
		YouXi.Click("Hero01");
		// One tap heals 1 point, shown on the hero's HP bar and as a floating heal number.
		Assert.Equal(51, hero.HeroHP);
		Assert.Equal("51", YouXi.Text("Hero01/XueTiao/HP_Text"));
		Assert.Equal("1", YouXi.Text("TX_Text/HealText(Clone)"));
		hero.HeroHP = 100;
		YouXi.Click("Hero01");
		// At the 100 maximum a tap adds nothing.
		Assert.Equal(100, hero.HeroHP);
	}

	// Poison ticks every five seconds and ends after thirty; sleep stops the hero's attacks for thirty.
	[Fact]
	public void TimedDebuffs_StartTickAndEnd() {
		YouXi.LaoWanJia();
		HeroManager hero = YouXi.Hero(1);
		// Kind 1 is poison, marked by the Icon_Du icon.
		hero.Buf_KaiShi(1, 2, 1);
		Assert.True(YouXi.Shown("Hero01/Icon_Du"));
		YouXi.Wait(5.1f);
		// After 5.1 s the warrior has lost 7 HP in total.
		Assert.Equal(100 - 5 - 2, hero.HeroHP);
		YouXi.Wait(25f);
		// By 30.1 s poison has ended and its icon is gone.
		Assert.False(hero.heroIsZhongDu_Bool);
		Assert.False(YouXi.Shown("Hero01/Icon_Du"));

		YouXi.LaoWanJia();
		hero = YouXi.Hero(1);
		// Kind 2 is sleep: with only the warrior on the field the boss takes no damage for the
		// first 5 s.
		hero.Buf_KaiShi(1, 2, 2);
		YouXi.Wait(5f);
		Assert.Equal(3000, YouXi.Boss.bossHP);
		YouXi.Wait(25.2f);
		// Sleep is over by 30.2 s, and attacks resume within the next 2 s.
		Assert.False(hero.heroIsSleep_Bool);
		YouXi.Wait(2f);
		Assert.True(YouXi.Boss.bossHP < 3000);
	}

	// Five taps break the ice; twenty taps on the boss free a devoured hero.
	[Fact]
	public void TappedDebuffs_IceBrokenAndDevouredFreed() {
		YouXi.LaoWanJia();
		HeroManager hero = YouXi.Hero(1);
		hero.Buf_KaiShi(1, 2, 4);
		// Kind 4 freezes the hero; four taps leave it frozen, and the fifth frees it and removes
		// the icon.
		for (int i = 0; i < 4; i++) YouXi.Click("Hero01");
		Assert.True(hero.heroIsBingDong_Bool);
		YouXi.Click("Hero01");
		Assert.False(hero.heroIsBingDong_Bool);
		Assert.False(YouXi.Shown("Hero01/Icon_BingDong"));

		hero.Buf_KaiShi(1, 2, 5);
		// Kind 5 devours the hero; one frame later the hint asks for 20 taps.
		YouXi.Wait(0.05f);
		Assert.Contains("点击20次", YouXi.Text("Hero01/TunShi_TiShi/Text"));
		// The taps go to the boss image, not the hero: the 20th frees it and hides the hint.
		for (int i = 0; i < 19; i++) YouXi.Click("Demons_Image");
		Assert.True(hero.heroIsTunShi_Bool);
		YouXi.Click("Demons_Image");
		Assert.False(hero.heroIsTunShi_Bool);
		Assert.False(YouXi.Shown("Hero01/TunShi_TiShi"));
	}

	[Fact]
	public void DeadHero_RevivesByWatchingAnAd() {
		YouXi.LaoWanJia();
		HeroManager hero = YouXi.Hero(1);
		// 1000 damage kills a 100-HP hero, which leaves the boss's target list.
		hero.BossHitHero(1000);
		Assert.True(hero.heroIsDead_Bool);
		Assert.DoesNotContain(hero.gameObject, YouXi.Boss.herosList);

		// Tapping a dead hero opens the revive panel instead of healing.
		YouXi.Click("Hero01");
		Assert.True(YouXi.Shown("FuHuo_Panel"));
		// The ad revives at full HP, puts the hero back in the target list, closes panel and mask
		// and counts one playback in the save.
		YouXi.Click("Button_GuangGao");
		Assert.False(hero.heroIsDead_Bool);
		Assert.Equal(100, hero.HeroHP);
		Assert.Contains(hero.gameObject, YouXi.Boss.herosList);
		Assert.False(YouXi.Shown("FuHuo_Panel"));
		Assert.False(YouXi.Shown("GuangGaoZheZhao"));
		Assert.Equal(1, PlayerPrefs.GetInt("BoFangCiShu_Key"));
	}

	[Fact]
	public void DeadHero_RevivesByItselfAfterItsTime() {
		YouXi.LaoWanJia();
		HeroManager hero = YouXi.Hero(1);
		hero.Buf_KaiShi(1, 2, 1);
		// Poison then sleep, so the death below has to clear both.
		hero.Buf_KaiShi(1, 2, 2);
		hero.BossHitHero(1000);
		Assert.False(hero.heroIsZhongDu_Bool);	// death ends every debuff
		Assert.False(hero.heroIsSleep_Bool);
		// Still dead at 29 s and alive by 30.1 s, at full HP with no ad counted.
		YouXi.Wait(29f);
		Assert.True(hero.heroIsDead_Bool);
		YouXi.Wait(1.1f);
		Assert.False(hero.heroIsDead_Bool);
		Assert.Equal(100, hero.HeroHP);
		Assert.Equal(0, PlayerPrefs.GetInt("BoFangCiShu_Key"));
	}
}
