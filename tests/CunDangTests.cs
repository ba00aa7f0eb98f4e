/*
 * After twenty taps, a tap upgrade and a ChongQi restart, the tap count, tap damage and Hero01
 * level come back from their saved keys, and EXP stays spent.
 */
using UnityEngine;
using Xunit;

public class CunDangTests {
	[Fact]
	public void Progress_IsSavedAndLoadedAcrossStarts() {
		YouXi.LaoWanJia();
		for (int i = 0; i < 20; i++) YouXi.Click("Demons_Image");
		YouXi.Click("Button_ShengJi");
		YouXi.Click("UP_Tap/Button");
		Assert.Equal(2, YouXi.GM.TapLevel);

		YouXi.ChongQi();
		Assert.Equal(20, YouXi.GM.TapCiShu);
		Assert.Equal(0, YouXi.GM.EXP);
		Assert.Equal(2, YouXi.GM.TapDamage);
		Assert.Equal(1, YouXi.GM.Hero01Level);
		Assert.True(YouXi.Shown("Hero01"));
		YouXi.Click("Demons_Image");
		Assert.Equal(2, YouXi.GM.EXP);
	}
}
