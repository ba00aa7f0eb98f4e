/*
 * Drives the boss through the YouXi and Host helpers and checks the results. The PlayerPrefs keys
 * set between XinShiJie and KaiShi pick the starting state, while LaoWanJia starts from a
 * ready-made one. Each test then clicks the boss image, steps frames or waits, and reads boss HP,
 * hero HP, counters and UI text found by scene path.
 */
using UnityEngine;
using Xunit;

public class BossTests {
	[Fact]
	public void Tap_DamagesTheBossGivesExpCountsAndFloatsTheNumber() {
		YouXi.XinShiJie();
		PlayerPrefs.SetInt("Hero01Level_Key", 1);
		PlayerPrefs.SetInt("TapLevel_Key", 3);
		// With TapLevel 3 a tap deals 3 damage, so 3000 becomes 2997 and EXP grows by 3.
		YouXi.KaiShi();
		Vector3 c = GameObject.Find("Demons_Image").transform.position;
		// The offset (+100, -50) from the image centre lies inside the boss shape, so Click
		// reports a hit.
		Assert.True(Host.Click(GameObject.Find("Demons_Image"), new Vector2(c.x + 100, c.y - 50)));
		Host.Frame(YouXi.Step);
		Assert.Equal(2997, YouXi.Boss.bossHP);
		Assert.Equal("2997/3000", YouXi.Text("Demons/XueTiao/HP_Text"));
		Assert.Equal(3, YouXi.GM.EXP);
		Assert.Equal(1, YouXi.GM.TapCiShu);
		Assert.Equal("3", YouXi.Text("TX_Text/TapText(Clone)"));
		Vector3 p = GameObject.Find("TX_Text/TapText(Clone)").transform.position;	// where the boss was tapped, floating up
		Assert.Equal(c.x + 100, p.x, 0.5f);
		// After one frame the number has risen at most 5 units above the tap point.
		Assert.InRange(p.y, c.y - 50, c.y - 45);
		YouXi.Wait(1.1f);
		Assert.False(YouXi.Shown("TX_Text/TapText(Clone)"));
	}

	[Fact]
	public void Tap_OutsideTheBossShapeMisses() {
		YouXi.LaoWanJia();
		GameObject image = GameObject.Find("Demons_Image");
		Vector3 c = image.transform.position;
		// A click at (+190, +190) falls outside the shape and does no damage, while (+150, -50)
		// hits for 1.
		Assert.False(Host.Click(image, new Vector2(c.x + 190, c.y + 190)));
		Assert.Equal(3000, YouXi.Boss.bossHP);
		Assert.True(Host.Click(image, new Vector2(c.x + 150, c.y - 50)));
		Assert.Equal(2999, YouXi.Boss.bossHP);
	}

	[Fact]
	public void BossDeath_AddsAStageThenTheNextStrongerBossUpToTheLast() {
		YouXi.LaoWanJia();
		YouXi.Boss.bossHP = 1;
		YouXi.Click("Demons_Image");
		Assert.True(YouXi.Boss.isDead);
		Assert.Equal(2, YouXi.GM.Level);
		Assert.Equal(2, PlayerPrefs.GetInt("Level_Key"));
		// These two taps count only once in TapCiShu.
		YouXi.Click("Demons_Image");
		Assert.Equal(1, YouXi.GM.TapCiShu);

		YouXi.Wait(1.1f);
		Assert.False(YouXi.Boss.isDead);
		// The next boss has double the HP of stage 1 (6000 against 3000), and its strike deals 10
		// against stage 1's 5.
		Assert.Equal(6000, YouXi.Boss.bossHP);
		YouXi.Wait(3f);
		Assert.Equal(100 - 10, YouXi.Hero(1).HeroHP);

		PlayerPrefs.SetInt("Level_Key", 20);
		YouXi.ChongQi();
		Assert.Equal(1980000000, YouXi.Boss.bossHP);
	}

	[Fact]
	public void Boss_StrikesAHeroEveryInterval() {
		YouXi.LaoWanJia();
		// The first strike lands between 2.9 s and 3.1 s.
		YouXi.Wait(2.9f);
		Assert.Equal(100, YouXi.Hero(1).HeroHP);
		YouXi.Wait(0.2f);
		Assert.Equal(95, YouXi.Hero(1).HeroHP);
	}

	// Stage 16's boss knows every skill: the sweep strikes each hero, the triple strike one hero thrice, the rest cast debuffs.
	[Fact]
	public void Boss_CastsItsSkills() {
		YouXi.XinShiJie();
		PlayerPrefs.SetInt("Level_Key", 16);
		PlayerPrefs.SetInt("Hero01Level_Key", 300);
		PlayerPrefs.SetInt("Hero03Level_Key", 300);
		YouXi.KaiShi();
		// Seeding Random makes the skill rolls repeat from run to run.
		Random.InitState(7);
		HeroManager a = YouXi.Hero(1), b = YouXi.Hero(3);
		bool heng = false, sanLian = false, buf = false;
		for (int i = 0; i < 6000 && !(heng && sanLian && buf); i++) {
			long ha = a.HeroHP, hb = b.HeroHP;
			Host.Frame(YouXi.Step);
			long da = ha - a.HeroHP, db = hb - b.HeroHP;
			// The sweep shows as both heroes losing 75 in one frame, and the triple strike as one
			// hero losing 3 × 75 = 225.
			heng |= da == 75 && db == 75;
			sanLian |= da == 225 && db == 0 || da == 0 && db == 225;
			buf |= a.heroIsZhongDu_Bool || a.heroIsSleep_Bool || a.heroIsHunLuan_Bool || a.heroIsBingDong_Bool
				|| b.heroIsZhongDu_Bool || b.heroIsSleep_Bool || b.heroIsHunLuan_Bool || b.heroIsBingDong_Bool;
		}
		Assert.True(heng, "no sweep");
		Assert.True(sanLian, "no triple strike");
		Assert.True(buf, "no debuff");
	}

	// A hero's shield takes one strike or one debuff; a confused paladin's shield on the boss takes one tap.
	[Fact]
	public void Shields_BlockOnce() {
		YouXi.LaoWanJia();
		HeroManager hero = YouXi.Hero(1);
		hero.AddShengDun();
		// The shield absorbs this strike, so HP stays 100. The second shield takes the debuff, so
		// the following strike lands for 5.
		hero.BossHitHero(5);
		Assert.Equal(100, hero.HeroHP);
		Assert.Equal("抵挡", YouXi.Text("Hero01/TX_Buf/Text_Miss"));
		hero.AddShengDun();
		hero.Buf_KaiShi(1, 2, 1);
		Assert.False(hero.heroIsZhongDu_Bool);
		hero.BossHitHero(5);
		Assert.Equal(95, hero.HeroHP);

		YouXi.Boss.AddShengDun();
		// The boss's shield swallows this tap, and the next tap deals 1.
		YouXi.Click("Demons_Image");
		Assert.Equal(3000, YouXi.Boss.bossHP);
		Assert.Equal("抵挡", YouXi.Text("Demons/DiDang_Text"));
		YouXi.Click("Demons_Image");
		Assert.Equal(2999, YouXi.Boss.bossHP);
	}
}
