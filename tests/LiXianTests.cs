/*
 * Checks the offline EXP reward on start: the absence is read from Time_Key and paid as minutes ×
 * stage × 100, capped at one day, with a dialogue that pauses the game.
 */
using System;
using UnityEngine;
using Xunit;

public class LiXianTests {
	static void Away(TimeSpan away, int level) {
		YouXi.XinShiJie();
		PlayerPrefs.SetInt("Hero01Level_Key", 1);
		PlayerPrefs.SetInt("Level_Key", level);
		PlayerPrefs.SetString("TapCiShu_Key", "50");
		// Time_Key holds the last-seen local time as text in this format, so backdating it sets
		// the absence.
		PlayerPrefs.SetString("Time_Key", (DateTime.Now - away).ToString("yyyy-MM-dd HH:mm:ss"));
		YouXi.KaiShi();
		YouXi.Wait(0.6f);
	}

	[Fact]
	public void Offline_MinutesAwayTimesLevelTimesHundredWithDialogueAndTip() {
		Away(TimeSpan.FromMinutes(10), 2);
		// 10 minutes × stage 2 × 100 = 2000.
		Assert.Equal(2000, YouXi.GM.EXP);
		Assert.Equal(0f, Time.timeScale);
		Assert.Contains("你终于回来了", YouXi.Text("DuiBai_Text"));

		YouXi.Click("NeiRong/Button_Next");
		Assert.Equal(1f, Time.timeScale);
		YouXi.Wait(0.2f);
		Assert.Equal("获得离线经验+2000", YouXi.Text("TiShi/Text"));
	}

	[Fact]
	public void Offline_UnderAMinuteGivesNothingADayOrMoreGivesOneDay() {
		// Under a minute pays nothing and shows no paused dialogue.
		Away(TimeSpan.FromSeconds(30), 2);
		Assert.Equal(0, YouXi.GM.EXP);
		Assert.Equal(1f, Time.timeScale);

		Away(TimeSpan.FromDays(3), 3);
		// Three days count as 1440 minutes: 1440 × stage 3 × 100 = 432000.
		Assert.Equal(24 * 60 * 3 * 100, YouXi.GM.EXP);
		Assert.Contains("一整天", YouXi.Text("DuiBai_Text"));
	}
}
