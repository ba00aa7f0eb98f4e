/*
 * Plays a fresh save's tutorial step by step: dialogues pause the game until their Next button is
 * clicked through, set tap counts on the boss bring further dialogues, the warrior then joins, and
 * the heal and skill prompts follow on timers.
 */
using UnityEngine;
using Xunit;

public class YinDaoTests {
	static void Next(int times) {
		for (int i = 0; i < times; i++) {
			YouXi.Click("NeiRong/Button_Next");
			// The 0.3 s between clicks lets the next dialogue line come up.
			YouXi.Wait(0.3f);
		}
	}

	static void Tap(int times) {
		for (int i = 0; i < times; i++) YouXi.Click("Demons_Image");
		YouXi.Wait(0.1f);
	}

	[Fact]
	public void Tutorial_DialoguesArmPromptWarriorJoinsHealAndSkillPrompts() {
		YouXi.XinShiJie();
		YouXi.KaiShi();
		Assert.False(YouXi.Shown("GongNengAnNiu"));
		YouXi.Wait(1.1f);
		Assert.Equal(0f, Time.timeScale);
		Assert.Equal("皮皮虾怪", YouXi.Text("Name_Text"));
		Next(6);
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal("点击怪物，进行攻击！", YouXi.Text("WenBenTiShi/Text_TiShi"));

		// Fifteen taps bring the next paused dialogue, after which the function buttons show.
		Tap(15);
		Assert.Equal(0f, Time.timeScale);
		Next(2);
		Assert.True(YouXi.Shown("GongNengAnNiu"));
		Assert.StartsWith("点击升级按钮", YouXi.Text("WenBenTiShi/Text_TiShi"));

		// Twenty-five more taps lead to the dialogue that recruits the warrior.
		Tap(25);
		Assert.Equal(0f, Time.timeScale);
		Next(3);
		Assert.Equal(1, YouXi.GM.Hero01Level);
		Assert.True(YouXi.Shown("Hero01"));
		YouXi.Wait(1.1f);
		Assert.Equal("战士 加入队伍中。", YouXi.Text("TiShi/Text"));

		YouXi.Wait(3f);
		Assert.Equal(0f, Time.timeScale);
		Next(1);
		Assert.Equal("点击英雄头像，给她加血。", YouXi.Text("WenBenTiShi/Text_TiShi"));

		// About 13 s later the game pauses again for the skill prompt.
		YouXi.Wait(13f);
		Assert.Equal(0f, Time.timeScale);
		Next(1);
		Assert.StartsWith("点击屏幕左上边的蓝色技能图标", YouXi.Text("WenBenTiShi/Text_TiShi"));
	}
}
