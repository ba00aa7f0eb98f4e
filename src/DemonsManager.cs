/*
 * The boss. The current stage is GameManager.instance.Level; stage N's boss has the HP, the attack
 * and the skills that TuJian's boss page N lists, and past stage 16 the last boss stays. A tap
 * (OnClick, or AIDemonsTap for the auto-attack buff) deals TapDamage × TapDamageBeiShu, gives that
 * much EXP and counts a tap. HeroHitBoss refreshes the HP bar after every hit and, on the first
 * hit that empties it, marks the boss dead, adds a stage and brings the next boss after
 * xinBossTime. While it lives and has heroes to strike, every gongJiJianGe seconds it strikes one
 * random hero or, at times, casts one of its skills.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class DemonsManager : MonoBehaviour {

	public List<GameObject> herosList = new List<GameObject> ();

	public long bossHP;
	private long bossHPMax;
	private long bossGongJi;
	public bool isDead;
	private bool isShengDun;

	[SerializeField]
	private float gongJiJianGe;
	[SerializeField]
	private float xinBossTime;
	private float i_GJ;

	[SerializeField]
	private Sprite[] bossSprite;
	public AudioClip[] tapSound;
	public AudioClip bossSound;
	public GameObject TapText_GO;

	private Image demonsImage;
	private Image xueTiao_Image;
	private Text HPText;
	private Text diDangText;
	private GameObject FuJi;

	private long[] bossHPShuZu = { 3000, 6000, 10000, 50000, 100000, 500000, 1000000, 5000000, 10000000,
		30000000, 60000000, 120000000, 240000000, 480000000, 960000000, 1980000000 };
	private long[] bossGongJiShuZu = { 5, 10, 15, 20, 30, 35, 40, 45, 50, 55, 55, 60, 65, 65, 70, 75 };
	private string[][] bossJiNeng = {
		new string[]{ },
		new string[]{ "横扫", "释毒" },
		new string[]{ "横扫", "释毒", "睡眠" },
		new string[]{ "横扫", "三连击", "睡眠" },
		new string[]{ "混乱", "三连击", "释毒" },
		new string[]{ "火焰燃烧", "横扫", "三连击", "睡眠" },
		new string[]{ "火焰燃烧", "横扫", "三连击", "睡眠", "冰冻", "吞噬" },
		new string[]{ "火焰燃烧", "混乱", "三连击", "睡眠", "冰冻" },
		new string[]{ "火焰燃烧", "横扫", "三连击", "冰冻" },
		new string[]{ "混乱", "睡眠", "三连击", "释毒" },
		new string[]{ "横扫", "睡眠", "三连击", "火焰燃烧" },
		new string[]{ "释毒", "睡眠", "三连击", "冰冻" },
		new string[]{ "混乱", "三连击", "冰冻" },
		new string[]{ "释毒", "混乱", "三连击", "火焰燃烧" },
		new string[]{ "睡眠", "冰冻", "三连击", "火焰燃烧" },
		new string[]{ "睡眠", "冰冻", "三连击", "火焰燃烧", "释毒", "横扫", "混乱" } };

	void Start () {
		Init ();
		SetBoss ();
	}

	private void Init () {
		demonsImage = transform.FindChild ("Demons_Image").GetComponent<Image> ();
		xueTiao_Image = transform.FindChild ("XueTiao/HP").GetComponent<Image> ();
		HPText = transform.FindChild ("XueTiao/HP_Text").GetComponent<Text> ();
		diDangText = transform.FindChild ("DiDang_Text").GetComponent<Text> ();
	}

	// The stage's row in the tables; stages past 16 keep the last boss.
	private int BossID () {
		int level = GameManager.instance.Level;
		return level > bossHPShuZu.Length ? bossHPShuZu.Length - 1 : level - 1;
	}

	private void SetBoss () {
		int id = BossID ();
		bossHP = bossHPMax = bossHPShuZu [id];
		bossGongJi = bossGongJiShuZu [id];
		demonsImage.sprite = bossSprite [id];
		isDead = false;
		SetXueTiao ();
	}

	private void SetXueTiao () {
		xueTiao_Image.fillAmount = (float)bossHP / bossHPMax;
		HPText.text = bossHP + "/" + bossHPMax;
	}

	public void AddList (GameObject hero) {
		if (!herosList.Contains (hero)) {
			herosList.Add (hero);
		}
	}

	public void RemoveList (GameObject hero) {
		herosList.Remove (hero);
	}

	public void OnClick () {
		DianJi ();
	}

	public void AIDemonsTap () {
		DianJi ();
	}

	private void DianJi () {
		if (isDead) {
			return;
		}
		// A confused paladin's shield takes the whole tap.
		if (isShengDun) {
			isShengDun = false;
			diDangText.text = "抵挡";
			return;
		}
		diDangText.text = "";

		long damage = GameManager.instance.TapDamage * GameManager.instance.TapDamageBeiShu;
		bossHP -= damage;
		GameManager.instance.AddEXP (damage);
		GameManager.instance.AddTapCiShu ();
		MusicManager.instance.RandomizeSfx_01 (tapSound);

		FuJi = Instantiate (TapText_GO) as GameObject;
		FuJi.GetComponent<Damage_Text> ().demage = damage;
		FuJi.transform.SetParent (GameObject.Find ("TX_Text").transform, false);
		Vector2 localPoint;
		Canvas canvas = GameObject.Find ("Canvas").GetComponent<Canvas> ();
		RectTransformUtility.ScreenPointToLocalPointInRectangle (canvas.transform as RectTransform, Input.mousePosition, canvas.worldCamera, out localPoint);
		FuJi.GetComponent<RectTransform> ().localPosition = localPoint;

		HeroHitBoss ();
	}

	public void HeroHitBoss () {
		if (bossHP <= 0 && !isDead) {
			bossHP = 0;
			isDead = true;
			GameManager.instance.AddLevel ();
			Invoke ("SetBoss", xinBossTime);
		}
		SetXueTiao ();
	}

	public void AddHP (long a) {
		bossHP += a;
		if (bossHP > bossHPMax) {
			bossHP = bossHPMax;
		}
		SetXueTiao ();
	}

	public void AddShengDun () {
		isShengDun = true;
	}

	void Update () {
		if (isDead || herosList.Count == 0) {
			return;
		}
		i_GJ += Time.deltaTime;
		if (i_GJ >= gongJiJianGe) {
			i_GJ = 0;
			BossGongJi ();
		}
	}

	private HeroManager SuiJiHero () {
		return herosList [Random.Range (0, herosList.Count)].GetComponent<HeroManager> ();
	}

	private void BossGongJi () {
		MusicManager.instance.PlaySingle_Boss_01 (bossSound);
		string[] jiNeng = bossJiNeng [BossID ()];
		// One attack in three is a skill, for a boss that has any.
		if (jiNeng.Length == 0 || Random.Range (0, 3) != 0) {
			SuiJiHero ().BossHitHero (bossGongJi);
			return;
		}
		switch (jiNeng [Random.Range (0, jiNeng.Length)]) {
		case "横扫":
		case "火焰燃烧":
			// A copy, since a hero that dies leaves herosList.
			foreach (GameObject hero in new List<GameObject> (herosList)) {
				hero.GetComponent<HeroManager> ().BossHitHero (bossGongJi);
			}
			break;
		case "三连击":
			HeroManager heroManager = SuiJiHero ();
			heroManager.BossHitHero (bossGongJi);
			heroManager.BossHitHero (bossGongJi);
			heroManager.BossHitHero (bossGongJi);
			break;
		case "释毒":
			SuiJiHero ().Buf_KaiShi (1, 4, 1);
			break;
		case "睡眠":
			SuiJiHero ().Buf_KaiShi (1, 4, 2);
			break;
		case "混乱":
			SuiJiHero ().Buf_KaiShi (1, 4, 3);
			break;
		case "冰冻":
			SuiJiHero ().Buf_KaiShi (1, 4, 4);
			break;
		case "吞噬":
			SuiJiHero ().Buf_KaiShi (1, 4, 5);
			break;
		}
	}
}
