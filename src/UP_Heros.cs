/*
 * One row of the upgrade panel, paid with EXP (龙息). heroID 0 is the player's tap (麒麟臂), 1 to 6
 * a hero and 7 the healing. The next level of the tap or the healing costs (level + 1) × 10, a
 * hero's (level + 1) × 50 × heroID. A hero still at level 0 is recruited instead, once the stage
 * has reached its heroID. Init shows the level, the cost and, for a hero not yet recruited, whether
 * it can be recruited.
 */
using UnityEngine;
using UnityEngine.UI;

public class UP_Heros : MonoBehaviour {

	[SerializeField]
	private int heroID;
	[SerializeField]
	private GameObject heroGO;

	private Text levelText;
	private Text costText;
	private Text buttonText;

	private int level;
	private long cost;

	void OnEnable () {
		Init ();
	}

	public void Init () {
		levelText = transform.FindChild ("Level_Text").GetComponent<Text> ();
		costText = transform.FindChild ("Cost_Text").GetComponent<Text> ();
		buttonText = transform.FindChild ("Button/Text").GetComponent<Text> ();

		level = DangQianLevel ();
		if (heroID == 0 || heroID == 7) {
			cost = (level + 1) * 10;
		} else {
			cost = (level + 1) * 50 * heroID;
		}

		levelText.text = "LV:" + level;
		costText.text = cost.ToString ();
		if (level > 0) {
			buttonText.text = "升级";
		} else if (GameManager.instance.Level >= heroID) {
			buttonText.text = "招募";
		} else {
			buttonText.text = "第" + heroID + "关解锁";
		}
	}

	private int DangQianLevel () {
		switch (heroID) {
		case 0:
			return GameManager.instance.TapLevel;
		case 1:
			return GameManager.instance.Hero01Level;
		case 2:
			return GameManager.instance.Hero02Level;
		case 3:
			return GameManager.instance.Hero03Level;
		case 4:
			return GameManager.instance.Hero04Level;
		case 5:
			return GameManager.instance.Hero05Level;
		case 6:
			return GameManager.instance.Hero06Level;
		default:
			return GameManager.instance.HealingLevel;
		}
	}

	public void OnClick () {
		Init ();
		if (level == 0 && GameManager.instance.Level < heroID) {
			GameGUI.instance.SetTiShi_01 ("第" + heroID + "关解锁", 0);
			return;
		}
		if (GameManager.instance.EXP < cost) {
			GameGUI.instance.SetTiShi_01 ("龙息不足", 0);
			return;
		}
		GameManager.instance.AddEXP (-cost);

		if (heroID == 0) {
			GameManager.instance.AddTapLevel ();
			GameManager.instance.TapDamage = GameManager.instance.TapLevel;
		} else if (heroID == 7) {
			GameManager.instance.AddHealingLevel ();
			GameManager.instance.HealingCost = GameManager.instance.HealingLevel;
		} else if (level == 0) {
			// HeroManager.OnEnable takes the new hero's stats from GameManager.
			GameManager.instance.AddHeroLevel (heroID);
			heroGO.SetActive (true);
		} else {
			GameManager.instance.AddHeroLevel (heroID);
			ShengJi (heroGO.GetComponent<HeroManager> ());
		}

		GameManager.instance.SetZhanDouLi ();
		Init ();
	}

	// The live hero takes the new level, HP and damage that AddHeroLevel worked out.
	private void ShengJi (HeroManager heroManager) {
		long hp = 0;
		long damage = 0;
		switch (heroID) {
		case 1:
			hp = GameManager.instance.Hero01HP;
			damage = GameManager.instance.Hero01Damage;
			break;
		case 2:
			hp = GameManager.instance.Hero02HP;
			damage = GameManager.instance.Hero02Damage;
			break;
		case 3:
			hp = GameManager.instance.Hero03HP;
			damage = GameManager.instance.Hero03Damage;
			break;
		case 4:
			hp = GameManager.instance.Hero04HP;
			damage = GameManager.instance.Hero04Damage;
			break;
		case 5:
			hp = GameManager.instance.Hero05HP;
			damage = GameManager.instance.Hero05Damage;
			break;
		case 6:
			hp = GameManager.instance.Hero06HP;
			damage = GameManager.instance.Hero06Damage;
			break;
		}
		hp *= heroManager.FuZhuangJiaCheng;
		heroManager.HeroLevel = DangQianLevel ();
		heroManager.HeroHP += hp - heroManager.HeroHPMax;
		heroManager.HeroHPMax = hp;
		heroManager.HeroDamage = damage;
		heroManager.SetTexts ();
	}
}
