// Missions: the timed emergency mission (RenWu) and the 1000-tap gem task (RenWu_ChangGui).
using System;
using UnityEngine;
using Xunit;

public class RenWuTests {
	/// <summary>
	/// Looked up on each use, since each test loads a new scene.
	/// </summary>
	static RenWuManager RenWu => GameObject.Find("RenWu").GetComponent<RenWuManager>();

	/// <summary>
	/// Counts how often the RenWu animator was sent a trigger, which marks a mission's appearance,
	/// success and failure.
	/// </summary>
	static int TriggerCount(string trigger) => GameObject.Find("RenWu").GetComponent<Animator>().TriggerCount(trigger);

	[Fact]
	public void Mission_EmergencyDamageReachedInTimeGivesGems() {
		YouXi.LaoWanJia();
		// The first mission appears between 59.5 s and 60.5 s after start.
		YouXi.Wait(59.5f);
		Assert.Equal(0, TriggerCount("RW_ChuXian"));
		YouXi.Wait(1f);
		Assert.Equal(1, TriggerCount("RW_ChuXian"));
		Assert.Equal("紧急任务！！", YouXi.Text("TiShi/Text"));
		string jiangLi = YouXi.Text("RenWu/JinDu/JiangLiICON/ShuLiang_Text");
		// The reward is 1 to 3 gems.
		Assert.Matches("^\\+[123]$", jiangLi);
		int gems = int.Parse(jiangLi.Substring(1));
		Assert.Equal(gems == 1 ? 120f : 240f, RenWu.demonsMuBiaoHP);	// 20 s × combat power 6, doubled when harder
		Assert.Equal("紧急任务！20秒内造成" + RenWu.demonsMuBiaoHP + "伤害。", YouXi.Text("RenWu/NeiRong_Text"));

		YouXi.Boss.bossHP -= (long)RenWu.demonsMuBiaoHP;	// the damage of a burst of taps
		YouXi.Wait(0.1f);
		// Within 0.1 s the mission succeeds, pays its gems and counts one completed mission in
		// memory and in the save.
		Assert.Equal(1, TriggerCount("RW_ChengGong"));
		Assert.Equal(gems, YouXi.GM.BaoShi);
		Assert.Equal(1, RenWu.RenWuShuLiang);
		Assert.Equal(1, PlayerPrefs.GetInt("RenWuCiShu_Key"));
		YouXi.Wait(1f);
		// The gem tip follows a second later.
		Assert.Equal("获得宝石+" + gems + "颗", YouXi.Text("TiShi/Text"));
	}

	[Fact]
	public void Mission_FailsWhenTimeRunsOutOrOnGiveUp() {
		YouXi.LaoWanJia();
		YouXi.Wait(60.5f);
		Assert.Equal(1, TriggerCount("RW_ChuXian"));
		// The 20-second limit: no failure at 79.5 s, failure at 80.5 s.
		YouXi.Wait(19f);
		Assert.Equal(0, TriggerCount("RW_ShiBai"));
		YouXi.Wait(1f);
		Assert.Equal(1, TriggerCount("RW_ShiBai"));

		// A minute later the second mission appears; giving up fails it at once.
		YouXi.Wait(60f);
		Assert.Equal(2, TriggerCount("RW_ChuXian"));
		YouXi.Click("RenWu/Button_FangQi");
		Assert.Equal(2, TriggerCount("RW_ShiBai"));
		YouXi.Boss.bossHP -= (long)RenWu.demonsMuBiaoHP;	// too late: given up
		YouXi.Wait(1f);

		// The damage dealt after giving up earns no success, gems or count.
		Assert.Equal(0, TriggerCount("RW_ChengGong"));
		Assert.Equal(0, YouXi.GM.BaoShi);
		Assert.Equal(0, RenWu.RenWuShuLiang);
	}

	[Fact]
	public void Mission_ThousandTapTaskPaysOneGem() {
		YouXi.XinShiJie();
		PlayerPrefs.SetInt("Hero01Level_Key", 1);
		PlayerPrefs.SetString("TapCiShu_Key", "999");
		// Time_Key is now, so no offline reward interferes.
		PlayerPrefs.SetString("Time_Key", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
		YouXi.KaiShi();
		YouXi.Click("Button_RenWu");
		YouXi.Wait(0.1f);
		Assert.Equal("999/1000", YouXi.Text("RenWu_ChangGui/JinDu/JinDuText"));
		YouXi.Click("RenWu_ChangGui/Button");
		// Progress shows the saved taps out of 1000; claiming at 999 pays nothing.
		Assert.Equal(0, YouXi.GM.BaoShi);

		YouXi.Click("Demons_Image");
		// The 1000th tap turns the button to 领取.
		Assert.Equal("领取", YouXi.Text("RenWu_ChangGui/Button/Text"));
		YouXi.Click("RenWu_ChangGui/Button");
		// Claiming pays one gem, saves one completion and resets progress to 0, so a second click
		// pays nothing.
		Assert.Equal(1, YouXi.GM.BaoShi);
		Assert.Equal(1, PlayerPrefs.GetInt("CiShu_Key"));
		Assert.Equal("0/1000", YouXi.Text("RenWu_ChangGui/JinDu/JinDuText"));
		YouXi.Click("RenWu_ChangGui/Button");
		Assert.Equal(1, YouXi.GM.BaoShi);
	}
}
