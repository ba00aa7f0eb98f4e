/*
 * Runs one party member in a battle against a boss. Each time the object is enabled, Init reads
 * this hero's level, HP and damage from GameManager.instance by heroID, caches child UI and
 * animators, and the object then joins DemonsManager's hero list. Update drives per-frame timers:
 * an attack bar that calls HitBoss, a NuQi bar that reveals the skill button, a revive countdown,
 * and status-effect durations. Taps go through OnClick to HeroHealing. Boss-side code calls
 * BossHitHero and Buf_KaiShi, and the skill button is expected to call ShiFangJiNeng, which
 * schedules hits through Invoke. Heroes reach each other through the heroGO array and
 * demonsManager.herosList.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class HeroManager : MonoBehaviour {

	private GameManager gameManager;
	private GameGUI gameGUI;
	private DemonsManager demonsManager;
	private MusicManager musicManager;
	private UnityAdsExample unityADS;
	/// <summary>
	/// Filled in Init from heroGO[0] to heroGO[5]. Hero02Hit reads their HP to pick whom to heal.
	/// </summary>
	private HeroManager hero01;
	private HeroManager hero02;
	private HeroManager hero03;
	private HeroManager hero04;
	private HeroManager hero05;
	private HeroManager hero06;

	/// <summary>
	/// Init indexes entries 0 to 5 and takes a HeroManager from each, so the array needs six such
	/// objects.
	/// </summary>
	public GameObject[] heroGO;

	private Button myButton;

	/// <summary>
	/// If left unassigned, Init finds it by the name "JiNeng_Button01". Init hides it, and Update
	/// shows it when the NuQi bar fills.
	/// </summary>
	[SerializeField]
	private GameObject jiNengButton01_GO;

	public AudioClip healingSound01;
	public AudioClip hitSound;
	public AudioClip JiNengSound;
	public AudioClip[] playSound_Hit;
	public AudioClip[] playSound_JiNeng;
	public AudioClip[] playSound_ShouShang;
	public AudioClip playSound_SiWang;

	/// <summary>
	/// Summon pool used when heroID is 6. ZhaoHuanShuiYuanSu activates the first entry that is
	/// inactive.
	/// </summary>
	[SerializeField]
	private GameObject[] shuiYuanSuGO;

	/// <summary>
	/// Selects the stat block in Init, the attack routine in HitBoss and the hit schedule in
	/// ShiFangJiNeng. Values 1 to 6 have their own branches; any other value takes the default
	/// branches.
	/// </summary>
	[SerializeField]
	int heroID;

	int heroLevel;

	/// <summary>
	/// Serialized, but Init overwrites it from GameManager data on every enable.
	/// </summary>
	[SerializeField]
	long heroDamage;
	long jiNengDamage;
	/// <summary>
	/// Set by Init to 1 or 2, depending on whether this hero's FuZhuang value is zero or positive.
	/// It multiplies max HP, every attack and skill damage.
	/// </summary>
	[SerializeField]
	long fuZhuangJiaCheng;

	long heroHPMax;
	[SerializeField]
	long heroHP;

	[SerializeField]
	int jiNengID;

	/// <summary>
	/// Base seconds between automatic attacks. Update multiplies it by damageCDBeiShu.
	/// </summary>
	[SerializeField]
	float heroDamageCD;
	/// <summary>
	/// Seconds of uninterrupted time needed to fill the NuQi bar and offer the skill button.
	/// </summary>
	[SerializeField]
	float heroNuQiCD;
	float heroNuQiTiao_Float;
	[SerializeField]
	GameObject icon_Du_GO;

	/// <summary>
	/// Damage per poison tick before Update multiplies it by GameManager.instance.Level.
	/// </summary>
	public long buf_Du_Damage;
	[SerializeField]
	GameObject TX_Du_GO;
	private Animator TX_Du_Animator;

	/// <summary>
	/// Damage dealt every second while the TunShi state lasts, also multiplied by
	/// GameManager.instance.Level.
	/// </summary>
	public long buf_TunShi_Damage;
	[SerializeField]
	GameObject tunShi_TiShi_GO;
	[SerializeField]
	Text tunShi_TiShi_Text;
	/// <summary>
	/// Tap count read from gameManager.TapCiShu. TunShi ends once this reaches tunShi_TapMuBiao,
	/// which is set to the count at onset plus tunShi_TapCiShu.
	/// </summary>
	private long tunShi_TapDangQian;
	private long tunShi_TapMuBiao;
	long tunShi_TapCiShu = 20;

	[SerializeField]
	GameObject TX_TunShi_GO;
	private Animator TX_TunShi_Animator;

	[SerializeField]
	GameObject icon_Sleep_GO;
	[SerializeField]
	GameObject TX_Sleep_GO;
	private Animator TX_Sleep_Animator;

	[SerializeField]
	GameObject icon_HunLuan_GO;
	[SerializeField]
	GameObject TX_HunLuan_GO;
	private Animator TX_HunLuan_Animator;

	[SerializeField]
	GameObject icon_BingDong_GO;
	[SerializeField]
	GameObject TX_BingDong_GO;
	private Animator TX_BingDong_Animator;
	/// <summary>
	/// Taps left to break the BingDong state. Each tap in HeroHealing lowers it by one, and
	/// Buf_JieShu(4) resets it to 5, so five taps free the hero.
	/// </summary>
	int bingDongHP = 5;

	[SerializeField]
	GameObject TX_Buf_GO;
	private Animator TX_Buf_Animator;
	private Text buf_Text;
	private Text buf_Miss_Text;

	/// <summary>
	/// These status flags are public so other objects can read them. Buf_KaiShi sets them,
	/// Buf_JieShu clears them, and Update reads them to pause attacking or run effect timers.
	/// </summary>
	public bool heroIsDead_Bool;
	public bool heroIsSleep_Bool;
	public bool heroIsZhongDu_Bool;
	public bool heroIsMiHuo_Bool;
	public bool heroIsHunLuan_Bool;
	public bool heroIsBingDong_Bool;
	public bool heroIsTunShi_Bool;

	/// <summary>
	/// Keeps Update from showing the skill button on every frame after NuQi fills. It is false
	/// while the button is offered, and becomes true again after a cast, a revive, a boss death, or
	/// the end of sleep, BingDong or TunShi.
	/// </summary>
	bool jiNengIsOver;

	/// <summary>
	/// Seconds a dead hero waits before Update calls NoADFuHuo for a free revive.
	/// </summary>
	[SerializeField]
	float fuHuoTime;
	public Image fuHuoQuan_Image;
	[SerializeField]
	private Button fuHuoButton;

	public bool isShengDun;
	public GameObject ShengDunGO;
	Animator shengDunAnimator;
	/// <summary>
	/// Lifetime of a granted ShengDun in seconds, measured by i_SD in Update.
	/// </summary>
	float shengDunTime;

	Sprite heroSprite;

	[SerializeField]
	Sprite[] heroImage;

	public GameObject teXieGO;
	Image teXieImage;
	Text JiNengName_Text;
	[SerializeField]
	string JiNengName;

	Image heroXueTiao_Image;
	Image heroGongJiTiao_Image;
	Image heroNuQiTiao_Image;
	Text levelText;

	Text damageText;
	Text zhiLiaoText;
	Text HPText;

	public GameObject TX_HuiFu;
	private Animator TX_HuiFu_Animator;

	public GameObject TX_PuTong;
	private Animator TX_PuTong_Animator;

	public GameObject TX_JiNeng;
	private Animator TX_JiNeng_Animator;

	public GameObject TX_ShouShang;
	private Animator TX_ShouShang_Animator;

	public GameObject TX_ZhiLiao;
	private Animator TX_ZhiLiao_Animator;

	public GameObject TX_BossHit_01;

	public GameObject heroNuQiKuang;

	GameObject FuJi;
	Animator hero_GongJi_Animator;
	Animator teXie_Animator_01;

	public GameObject demons;
	public GameObject Canvas_GO;
	public GameObject TapHealingText_GO;
	public GameObject BossHitText_GO;
	public GameObject Hero01HitText_GO;
	Canvas canvas;
	RectTransform rectTransform;

	/// <summary>
	/// Scratch lists rebuilt on every HunLuan attack: a copy of herosList with this hero removed.
	/// </summary>
	List<GameObject> PlayerList_01 = new List<GameObject> ();
	List<GameObject> PlayerList_03 = new List<GameObject> ();
	List<GameObject> PlayerList_04 = new List<GameObject> ();
	List<GameObject> PlayerList_05 = new List<GameObject> ();
	List<GameObject> PlayerList_06 = new List<GameObject> ();

	/// <summary>
	/// Scales the attack interval. For example, a heroDamageCD of 2 with a value of 0.5 gives an
	/// attack every 1 second.
	/// </summary>
	float damageCDBeiShu = 1.0f;

	/// <summary>
	/// Per-frame accumulators: attack bar, NuQi bar, ShengDun lifetime, revive countdown, poison
	/// total and poison tick, sleep, HunLuan and TunShi tick timers.
	/// </summary>
	float i_GJ,i_NQ,i_SD,i_FH,i_Buf_ZhongDu,a_Buf_ZhongDu,i_Buf_Sleep,i_Buf_HunLuan,i_Buf_TunShi;

	/// <summary>
	/// Next poison tick threshold on a_Buf_ZhongDu. It grows by 5 after each tick instead of the
	/// counter being reset, so ticks land near 5, 10, 15 and so on up to 30 seconds.
	/// </summary>
	[SerializeField]
	float buf_Du_JianGe = 5;

	public int HeroLevel{
		get{ return heroLevel;}
		set{ heroLevel = value;}
	}
	public long HeroDamage{
		get{ return heroDamage;}
		set{ heroDamage = value;}
	}
	public long FuZhuangJiaCheng{
		get{ return fuZhuangJiaCheng;}
		set{ fuZhuangJiaCheng = value;}
	}
	public long HeroHPMax {
		get{ return heroHPMax; }
		set{ heroHPMax = value; }
	}
	public long HeroHP {
		get{ return heroHP; }
		set{ heroHP = value; }
	}
	public float DamageCDBeiShu {
		get{ return damageCDBeiShu; }
		set{ damageCDBeiShu = value; }
	}
	public float HeroNuQiTiao_Float {
		get{ return heroNuQiTiao_Float; }
		set{ heroNuQiTiao_Float = value; }
	}
	public Sprite HeroSprite {
		get{ return heroSprite;}
	}
	/// <summary>
	/// Picks an entry of heroImage by index. This sprite appears in the skill portrait in
	/// ShiFangJiNeng.
	/// </summary>
	public void setHeroSprite(int a){
		heroSprite = heroImage [a];
	}


	/// <summary>
	/// Init must run before AddList because Init is what assigns demonsManager. Since this runs on
	/// every enable, re-enabling the object restores full HP and joins the list again.
	/// </summary>
	void OnEnable () {

		Init();

		demonsManager.AddList (this.gameObject);

		SetTexts ();
	
	}

	public void OnClick(){

		HeroHealing ();

	}

	/// <summary>
	/// Each case computes HP = (base HP + (level - 1) × UpCost) × multiplier. For example, base
	/// 100, level 3, UpCost 20 and FuZhuang &gt; 0 give (100 + 40) × 2 = 280. Damage uses the same
	/// growth without the multiplier, which is applied when attacking. A negative FuZhuang leaves
	/// fuZhuangJiaCheng at its previous value.
	/// </summary>
	void Init(){

		switch (heroID) {

		case 1:
			if (GameManager.instance.Hero01FuZhuang == 0) {
				fuZhuangJiaCheng = 1;
			} else if (GameManager.instance.Hero01FuZhuang > 0) {
				fuZhuangJiaCheng = 2;
			}
			heroLevel = GameManager.instance.Hero01Level;
			heroHP = heroHPMax = (GameManager.instance.Hero01HP_JiBen + (GameManager.instance.Hero01Level - 1) * GameManager.instance.Hero01UpCost) * fuZhuangJiaCheng;
			heroDamage = GameManager.instance.Hero01Damage_JiBen + (GameManager.instance.Hero01Level - 1) * GameManager.instance.Hero01UpCost;
			heroSprite = heroImage [GameManager.instance.Hero01ZhuangBei];
			break;
		case 2:
			if (GameManager.instance.Hero02FuZhuang == 0) {
				fuZhuangJiaCheng = 1;
			} else if (GameManager.instance.Hero02FuZhuang > 0) {
				fuZhuangJiaCheng = 2;
			}
			heroLevel = GameManager.instance.Hero02Level;
			heroHP = heroHPMax = (GameManager.instance.Hero02HP_JiBen + (GameManager.instance.Hero02Level - 1) * GameManager.instance.Hero02UpCost) * fuZhuangJiaCheng;
			heroDamage = GameManager.instance.Hero02Damage_JiBen + (GameManager.instance.Hero02Level - 1) * GameManager.instance.Hero02UpCost;
			heroSprite = heroImage [GameManager.instance.Hero02ZhuangBei];
			break;
		case 3:
			if (GameManager.instance.Hero03FuZhuang == 0) {
				fuZhuangJiaCheng = 1;
			} else if (GameManager.instance.Hero03FuZhuang > 0) {
				fuZhuangJiaCheng = 2;
			}
			heroLevel = GameManager.instance.Hero03Level;
			heroHP = heroHPMax = (GameManager.instance.Hero03HP_JiBen + (GameManager.instance.Hero03Level - 1) * GameManager.instance.Hero03UpCost) * fuZhuangJiaCheng;
			heroDamage = GameManager.instance.Hero03Damage_JiBen + (GameManager.instance.Hero03Level - 1) * GameManager.instance.Hero03UpCost;
			heroSprite = heroImage [GameManager.instance.Hero03ZhuangBei];
			break;
		case 4:
			if (GameManager.instance.Hero04FuZhuang == 0) {
				fuZhuangJiaCheng = 1;
			} else if (GameManager.instance.Hero04FuZhuang > 0) {
				fuZhuangJiaCheng = 2;
			}
			heroLevel = GameManager.instance.Hero04Level;
			heroHP = heroHPMax = (GameManager.instance.Hero04HP_JiBen + (GameManager.instance.Hero04Level - 1) * GameManager.instance.Hero04UpCost) * fuZhuangJiaCheng;
			heroDamage = GameManager.instance.Hero04Damage_JiBen + (GameManager.instance.Hero04Level - 1) * GameManager.instance.Hero04UpCost;
			heroSprite = heroImage [GameManager.instance.Hero04ZhuangBei];
			break;
		case 5:
			if (GameManager.instance.Hero05FuZhuang == 0) {
				fuZhuangJiaCheng = 1;
			} else if (GameManager.instance.Hero05FuZhuang > 0) {
				fuZhuangJiaCheng = 2;
			}
			heroLevel = GameManager.instance.Hero05Level;
			heroHP = heroHPMax = (GameManager.instance.Hero05HP_JiBen + (GameManager.instance.Hero05Level - 1) * GameManager.instance.Hero05UpCost) * fuZhuangJiaCheng;
			heroDamage = GameManager.instance.Hero05Damage_JiBen + (GameManager.instance.Hero05Level - 1) * GameManager.instance.Hero05UpCost;
			heroSprite = heroImage [GameManager.instance.Hero05ZhuangBei];
			break;
		case 6:
			if (GameManager.instance.Hero06FuZhuang == 0) {
				fuZhuangJiaCheng = 1;
			} else if (GameManager.instance.Hero06FuZhuang > 0) {
				fuZhuangJiaCheng = 2;
			}
			heroLevel = GameManager.instance.Hero06Level;
			heroHP = heroHPMax = (GameManager.instance.Hero06HP_JiBen + (GameManager.instance.Hero06Level - 1) * GameManager.instance.Hero06UpCost) * fuZhuangJiaCheng;
			heroDamage = GameManager.instance.Hero06Damage_JiBen + (GameManager.instance.Hero06Level - 1) * GameManager.instance.Hero06UpCost;
			heroSprite = heroImage [GameManager.instance.Hero06ZhuangBei];
			break;
		// The default case covers heroIDs outside 1 to 6 and uses the Hero06 level and FuZhuang.
		// For example, level 4 with multiplier 2 gives HP 8 and damage 80. heroSprite is not set
		// here.
		default:
			if (GameManager.instance.Hero06FuZhuang == 0) {
				fuZhuangJiaCheng = 1;
			} else if (GameManager.instance.Hero06FuZhuang > 0) {
				fuZhuangJiaCheng = 2;
			}
			heroLevel = GameManager.instance.Hero06Level;
			heroHP = heroHPMax = GameManager.instance.Hero06Level * fuZhuangJiaCheng;
			heroDamage = GameManager.instance.Hero06Level * 10 * fuZhuangJiaCheng;
			break;
		}

		heroIsDead_Bool = false;
		
		fuHuoQuan_Image = fuHuoQuan_Image.gameObject.GetComponent<Image> ();
	
		isShengDun = false;
		shengDunTime = 15.0f;
		jiNengIsOver = true;

		// The skill damage for one hit is damage × level × multiplier. ShiFangJiNeng and
		// HeroJiNeng recompute it, so level changes take effect.
		jiNengDamage = heroDamage * heroLevel * fuZhuangJiaCheng;

		// FindChild paths must match the prefab hierarchy exactly; a missing child makes
		// GetComponent run on null and throw.
		teXieImage = this.teXieGO.transform.FindChild ("JiaoSe_Image").GetComponent<Image> ();

		JiNengName_Text = this.teXieGO.transform.FindChild ("Text").GetComponent<Text> ();

		heroXueTiao_Image = this.transform.FindChild ("XueTiao/HP").GetComponent<Image> ();
		// Starts the bar full, which SetImageColor turns green.
		heroXueTiao_Image.fillAmount = 1.0f;
		SetImageColor (heroXueTiao_Image);

		heroGongJiTiao_Image = this.transform.FindChild ("GongJiTiao/GJ").GetComponent<Image> ();
		heroGongJiTiao_Image.fillAmount = 0.0f;

		heroNuQiTiao_Image = this.transform.FindChild ("NuQiTiao/NQ").GetComponent<Image> ();
		heroNuQiTiao_Image.fillAmount = 0.0f;

		TX_Buf_Animator = this.TX_Buf_GO.GetComponent<Animator> ();

		TX_Du_Animator = this.TX_Du_GO.GetComponent<Animator> ();
		
		TX_Sleep_Animator = this.TX_Sleep_GO.GetComponent<Animator> ();
		
		TX_HunLuan_Animator = this.TX_HunLuan_GO.GetComponent<Animator> ();

		TX_BingDong_Animator = this.TX_BingDong_GO.GetComponent<Animator> ();

		TX_TunShi_Animator = this.TX_TunShi_GO.GetComponent<Animator> ();
		
		buf_Text = this.TX_Buf_GO.transform.FindChild ("Text").GetComponent<Text> ();
		
		buf_Miss_Text = this.TX_Buf_GO.transform.FindChild ("Text_Miss").GetComponent<Text> ();

		// Falls back to the child "TouXiang/ShanGuang" only when the inspector field is empty.
		if (this.heroNuQiKuang == null) {
			this.heroNuQiKuang = this.transform.FindChild ("TouXiang/ShanGuang").gameObject;
		}
		this.heroNuQiKuang.SetActive (false);

		hero01 = heroGO [0].GetComponent<HeroManager> ();
		hero02 = heroGO [1].GetComponent<HeroManager> ();
		hero03 = heroGO [2].GetComponent<HeroManager> ();
		hero04 = heroGO [3].GetComponent<HeroManager> ();
		hero05 = heroGO [4].GetComponent<HeroManager> ();
		hero06 = heroGO [5].GetComponent<HeroManager> ();

		// Looks up scene objects by name only when no reference was assigned, so repeated enables
		// skip the search.
		if (this.gameManager == null) {
			this.gameManager = GameObject.Find ("GameManager").GetComponent<GameManager> ();
		}

		if (this.gameGUI == null) {
			this.gameGUI = GameObject.Find ("GameManager").GetComponent<GameGUI> ();
		}

		if (this.unityADS == null) {
			this.unityADS = GameObject.Find ("UnityADS").GetComponent<UnityAdsExample> ();
		}

		myButton = this.gameObject.GetComponent<Button> ();

		FindGameObject (ref Canvas_GO, "Canvas");
		
		FindGameObject (ref demons, "Demons");
			
		FindGameObject (ref jiNengButton01_GO, "JiNeng_Button01");

		this.jiNengButton01_GO.SetActive (false);
		
		demonsManager = demons.GetComponent<DemonsManager> ();
		
		canvas = Canvas_GO.GetComponent<Canvas> ();
		// Canvas transform reused by HeroHealing when converting tap positions.
		rectTransform = Canvas_GO.transform as RectTransform;
		
		hero_GongJi_Animator = this.gameObject.GetComponent<Animator> ();
		
		teXie_Animator_01 = teXieGO.GetComponent<Animator> ();
		
		TX_HuiFu_Animator = TX_HuiFu.GetComponent<Animator> ();
		
		TX_PuTong_Animator = TX_PuTong.GetComponent<Animator> ();
		
		TX_JiNeng_Animator = TX_JiNeng.GetComponent<Animator> ();
		
		TX_ShouShang_Animator = TX_ShouShang.GetComponent<Animator> ();
		
		TX_ZhiLiao_Animator = TX_ZhiLiao.GetComponent<Animator> ();
		
		shengDunAnimator = ShengDunGO.GetComponent<Animator> ();
		
		levelText = this.transform.FindChild ("TouXiang/Level_Text").GetComponent<Text> ();
		
		HPText = this.transform.FindChild ("XueTiao/HP_Text").GetComponent<Text> ();
		
		damageText = this.TX_ShouShang.transform.FindChild ("Text").GetComponent<Text> ();
		
		zhiLiaoText = this.TX_ZhiLiao.transform.FindChild ("Text").GetComponent<Text> ();

	}

	/// <summary>
	/// Maps the fill to a colour: 0.8 and above is green, above 0.3 and below 0.8 is orange, and
	/// 0.3 or less is red. For example, a fill of 0.5 shows orange.
	/// </summary>
	private void SetImageColor(Image image){
		if (image.fillAmount >= 0.8) {
			image.color = Color.green;
		} else if (image.fillAmount > 0.3 && image.fillAmount < 0.8) {
			image.color = new Color (1.0f, 0.5f, 0.0f, 1.0f);
		} else if (image.fillAmount <= 0.3) {
			image.color = Color.red;
		}
	}

	/// <summary>
	/// The ref parameter lets the caller's field receive the result. GameObject.Find only returns
	/// active objects, so an inactive target stays null.
	/// </summary>
	private void FindGameObject(ref GameObject gameObject,string name){
		if (gameObject == null) {
			gameObject = GameObject.Find(name);
		}
	}

	public void CloseFuHuo(){
	}

	/// <summary>
	/// Tap handler with three outcomes: a dead hero opens the revive UI, a frozen hero loses one
	/// BingDong step, and otherwise the tap heals.
	/// </summary>
	public void HeroHealing(){

		if (heroIsDead_Bool) {

			this.gameGUI.OpenCloseUI (gameGUI.fuHuo);

			// fuHuoButton is shared, so the stored ID decides which hero the listener revives.
			// Only the hero whose ID was stored last matches.
			GameManager.instance.HeroFuHuoID = heroID;

			fuHuoButton.onClick.AddListener (()=>{
				if(GameManager.instance.HeroFuHuoID == heroID){
					this.HeroFuHuo ();
				}else{
					return;
				}
			});

		}

		else if (heroIsBingDong_Bool) {
			bingDongHP--;
			// bingDongHP has already been decremented here, so 4 down to 0 map to the five crack
			// stages in order.
			switch (bingDongHP)
			{
			case 4:
				TX_BingDong_Animator.SetTrigger ("TX_PoBing_01");
				break;
			case 3:
				TX_BingDong_Animator.SetTrigger ("TX_PoBing_02");
				break;
			case 2:
				TX_BingDong_Animator.SetTrigger ("TX_PoBing_03");
				break;
			case 1:
				TX_BingDong_Animator.SetTrigger ("TX_PoBing_04");
				break;
			case 0:
				TX_BingDong_Animator.SetTrigger ("TX_PoBing_05");
				break;
			}
			if (bingDongHP <= 0) {
				this.Buf_JieShu (4);
			}
		} else {
			//-----------------------生成特效 开始--------------------//		
			Vector2 localPoint;
			// Converts the tap's screen position into canvas-local coordinates so the heal effect
			// and text appear under the finger.
			if(RectTransformUtility.ScreenPointToLocalPointInRectangle((canvas.transform as RectTransform), Input.mousePosition , 
			                                                           canvas.worldCamera, out localPoint))
			{
				rectTransform.anchoredPosition = localPoint;
			}
		
			Vector2 TXPos = localPoint;//将特效位置偏移到点击位置
			Vector3 VectorTXPos = TXPos;
			VectorTXPos.x += Random.Range(-10f, 10f);
			VectorTXPos.y += Random.Range(-10f, 10f);
			VectorTXPos.z -= 700f;//设置特效层级
			// Jitters the heal effect by up to 10 units around the tap so repeated taps don't
			// overlap exactly.
			TX_HuiFu.GetComponent<RectTransform>().localPosition = VectorTXPos;

			TX_HuiFu_Animator.SetTrigger ("TX_HuiFu");

			MusicManager.instance.PlaySingle_HuiFu_01 (healingSound01);
			
			Vector2 TextPos = localPoint;
			TextPos.y += 100;
			
			// A new floating number is spawned per tap and parented under "TX_Text" with
			// worldPositionStays false, so TextPos is read in that parent's local space.
			FuJi = Instantiate(TapHealingText_GO) as GameObject;
			
			Damage_Text _damageText = FuJi.GetComponent<Damage_Text> ();
			
			_damageText.demage = GameManager.instance.HealingCost * GameManager.instance.TapDamageBeiShu;
			
			FuJi.transform.SetParent(GameObject.Find("TX_Text").transform,false);
		
			FuJi.GetComponent<RectTransform>().localPosition = TextPos;

			// The heal is HealingCost × TapDamageBeiShu, clamped to max. For example, cost 10 and
			// multiplier 3 on 95/100 HP gives 125, clamped to 100.
			heroHP += GameManager.instance.HealingCost * GameManager.instance.TapDamageBeiShu;
			if(heroHP>this.heroHPMax){
				heroHP = this.heroHPMax;
			}
			HPText.text = heroHP.ToString();
			// Both values are cast to float before dividing; long division would give only 0 or 1
			// for the bar.
			float heroXueTiao_Max = this.heroHPMax;
			float heroXueTiao_Now = this.heroHP;
			heroXueTiao_Image.fillAmount = heroXueTiao_Now / heroXueTiao_Max;
			SetImageColor(heroXueTiao_Image);


		}
	}

	/// <summary>
	/// Heal that other heroes apply through Hero02Hit and AllHeroHP. It shows the amount, clamps to
	/// heroHPMax and recolours the bar.
	/// </summary>
	public void HeroAddHP(long a){

		MusicManager.instance.PlaySingle_HuiFu_01 (healingSound01);

		this.zhiLiaoText.text = a.ToString ();
		this.TX_ZhiLiao_Animator.SetTrigger ("TX_ZhiLiao");

		heroHP += a;
		if(heroHP>this.heroHPMax){
			heroHP = this.heroHPMax;
		}
		HPText.text = heroHP.ToString();
		float heroXueTiao_Max = this.heroHPMax;
		float heroXueTiao_Now = this.heroHP;
		heroXueTiao_Image.fillAmount = heroXueTiao_Now / heroXueTiao_Max;
		SetImageColor (heroXueTiao_Image);
		
	}

	/// <summary>
	/// Entry point for boss hits and for every indirect damage source: poison and TunShi ticks in
	/// Update, and HunLuan attacks from other heroes.
	/// </summary>
	public void BossHitHero(long damage){

		if (heroIsDead_Bool) {
			// A dead hero that is still targeted removes itself from the boss's hero list.
			this.demonsManager.RemoveList (this.gameObject);
		} else {

			if (isShengDun) {
				// An active ShengDun absorbs the whole hit regardless of size and is consumed.
				ShengDunPoSun ();
			} else {
				MusicManager.instance.RandomizeSfx_PlayerShouShang (playSound_ShouShang);

				// HP may drop below zero here; HeroIsDead then clamps it to 0 and runs the death
				// sequence once.
				heroHP -= damage;
				this.HPText.text = heroHP.ToString ();
				float heroXueTiao_Max = this.heroHPMax;
				float heroXueTiao_Now = this.heroHP;
				this.heroXueTiao_Image.fillAmount = heroXueTiao_Now / heroXueTiao_Max;
				SetImageColor (heroXueTiao_Image);

				this.damageText.text = damage.ToString ();
				TX_ShouShang_Animator.SetTrigger ("TX_ShouShang");

				HeroIsDead ();
			}

		}
	}

	/// <summary>
	/// The level label is refreshed in both branches; the HP label only while alive.
	/// </summary>
	public void SetTexts(){

		if (this.heroIsDead_Bool) {
			this.levelText.text = "LV:" + this.heroLevel.ToString ();
		} else {
			this.levelText.text = "LV:" + this.heroLevel.ToString ();
			this.HPText.text = this.heroHP.ToString ();
		}
	}

	void Update(){

		// The ShengDun lifetime runs before the boss check, so it keeps expiring even after the
		// boss dies.
		if (this.isShengDun) {
			i_SD += Time.deltaTime;
			if(i_SD >= shengDunTime){
				ShengDunXiaoShi();
				i_SD = 0;
			}
		}

		if (!demonsManager.isDead) {

			// Dead, sleeping, frozen and TunShi heroes can't build either bar. HunLuan does not
			// block attacks; it only redirects them in the Hero0xHit methods.
			if (this.heroIsDead_Bool || this.heroIsSleep_Bool || this.heroIsBingDong_Bool || this.heroIsTunShi_Bool) {
				this.heroGongJiTiao_Image.fillAmount = 0;
				i_GJ = 0;
				this.heroNuQiTiao_Image.fillAmount = 0;
				i_NQ = 0;
				this.heroNuQiKuang.SetActive (false);
				this.jiNengButton01_GO.SetActive (false);

			} else {
				i_GJ += Time.deltaTime;
				this.heroGongJiTiao_Image.fillAmount = i_GJ / (this.heroDamageCD * this.damageCDBeiShu);
				// NuQi only builds for heroIDs 1 to 6; other IDs attack but never get the skill
				// button.
				if (this.heroID <= 6) {
					i_NQ += Time.deltaTime;
					this.heroNuQiTiao_Float = i_NQ / this.heroNuQiCD;
					this.heroNuQiTiao_Image.fillAmount = i_NQ / this.heroNuQiCD;
				}

				// When both bars fill on the same frame, the attack wins and the skill button
				// appears on a later frame. i_NQ keeps growing past heroNuQiCD until ShiFangJiNeng
				// zeroes it.
				if (i_GJ >= (this.heroDamageCD * this.damageCDBeiShu)) {
					i_GJ = 0;
					this.heroGongJiTiao_Image.fillAmount = 0;
					HitBoss ();
				} else if (i_NQ >= heroNuQiCD && jiNengIsOver) {
					this.heroNuQiKuang.SetActive (true);
					this.jiNengButton01_GO.SetActive (true);
					this.jiNengIsOver = false;
				}

			}
		} else {
			// After the boss dies, both bars reset and jiNengIsOver returns to true so the button
			// can reappear in the next fight.
			this.heroGongJiTiao_Image.fillAmount = 0;
			i_GJ = 0;
			this.heroNuQiTiao_Image.fillAmount = 0;
			i_NQ = 0;
			this.jiNengIsOver = true;
			this.heroNuQiKuang.SetActive (false);
			this.jiNengButton01_GO.SetActive (false);
		}

		if (this.heroIsDead_Bool) {
			// Revive countdown: the circle fills as i_FH / fuHuoTime. When full, NoADFuHuo revives
			// the hero and zeroes i_FH.
			i_FH += Time.deltaTime;
			this.fuHuoQuan_Image.fillAmount = i_FH / fuHuoTime;
			if (i_FH >= fuHuoTime) {
				fuHuoQuan_Image.fillAmount = 1;
				this.NoADFuHuo ();
			}
		}

		if (heroIsZhongDu_Bool) {
			i_Buf_ZhongDu += Time.deltaTime;
			a_Buf_ZhongDu += Time.deltaTime;
			// Both poison counters advance together, so a tick fires when the elapsed time passes
			// 5, 10, …, 30. On the frame after 30, the tick check fails against 35 and the else
			// branch ends the poison, giving six ticks in total.
			if(a_Buf_ZhongDu >= buf_Du_JianGe){

				BossHitHero(buf_Du_Damage*GameManager.instance.Level);
				Debug.Log("角色中毒受伤！");
				buf_Du_JianGe +=5;

			}else if(i_Buf_ZhongDu >= 30){
				a_Buf_ZhongDu = 0;
				i_Buf_ZhongDu = 0;
				buf_Du_JianGe = 5;
				Buf_JieShu(1);
				Debug.Log("中毒消失");
			}
		}

		if (heroIsSleep_Bool) {
			i_Buf_Sleep += Time.deltaTime;
			// Sleep lasts 30 seconds unless something clears it earlier.
			if(i_Buf_Sleep >= 30){
				i_Buf_Sleep = 0;
				Buf_JieShu(2);
			}
		}
		if (heroIsHunLuan_Bool) {
			i_Buf_HunLuan += Time.deltaTime;
			// HunLuan also lasts 30 seconds.
			if(i_Buf_HunLuan >= 30){
				i_Buf_HunLuan = 0;
				Buf_JieShu(3);
			}
		} 
		if (heroIsTunShi_Bool) {
			i_Buf_TunShi += Time.deltaTime;
			// TunShi deals damage once per accumulated second, for as long as it lasts.
			if(i_Buf_TunShi >= 1){
				
				BossHitHero(buf_TunShi_Damage*GameManager.instance.Level);
				Debug.Log("吞噬受伤！");
				i_Buf_TunShi = 0;
				
			}
			
			tunShi_TapDangQian = gameManager.TapCiShu;
			// The prompt shows the taps still needed. For example, with a target of 140 and a
			// current count of 133, it asks for 7 more.
			tunShi_TiShi_Text.text = "你的队友被怪物吞噬，点击"+(this.tunShi_TapMuBiao - this.tunShi_TapDangQian).ToString()+"次怪物帮助他逃脱。";
			if(tunShi_TapDangQian >= tunShi_TapMuBiao){
				Buf_JieShu(5);
			}
		}
	}
	
	/// <summary>
	/// Picks the attack routine by heroID. IDs 1, 7 and any unlisted value share Hero01Hit.
	/// </summary>
	public void HitBoss(){

		switch (heroID) {
		case 1:
			Hero01Hit(heroDamage * fuZhuangJiaCheng,TX_PuTong);

			break;
		
		case 2:
			Hero02Hit(heroDamage * fuZhuangJiaCheng,TX_PuTong);

			break;
			
		case 3:
			Hero03Hit();
			
			break;

		case 4:
			// The int overload of Random.Range excludes the max, so this factor is 1 or 2.
			// Hero04Hit may then triple the result.
			Hero04Hit(heroDamage * fuZhuangJiaCheng * Random.Range(1,3),TX_PuTong);
			
			break;

		case 5:
			Hero05Hit(heroDamage * fuZhuangJiaCheng,TX_PuTong);
			
			break;
			
		case 6:
			ZhaoHuanShuiYuanSu ();
			
			break;
		case 7:
			Hero01Hit(heroDamage * fuZhuangJiaCheng,TX_PuTong);
			
			break;
		default:
			Hero01Hit(heroDamage * fuZhuangJiaCheng,TX_PuTong);
			
			break;
		}
	}

	/// <summary>
	/// Basic attack. Under HunLuan it copies herosList, removes itself, and hits a random teammate
	/// for half damage. If no teammate is left, it hits the boss as usual.
	/// </summary>
	private void Hero01Hit(long gongJiLi,GameObject teXiao){
		
		hero_GongJi_Animator.SetTrigger("GongJi");
		MusicManager.instance.RandomizeSfx_PlayerHit (playSound_Hit);
		MusicManager.instance.PlaySingle_Hit_01 (hitSound);
		if (heroIsHunLuan_Bool) {

			PlayerList_01.Clear ();

			for (int i = 0; i < demonsManager.herosList.Count; i++) {
				PlayerList_01.Add (demonsManager.herosList [i]);
			}
			
			this.PlayerList_01.Remove (this.gameObject);
			
			if (PlayerList_01.Count == 0) {
				demonsManager.bossHP -= gongJiLi;
				// EXP equals the damage dealt.
				this.gameManager.AddEXP(gongJiLi);

				// The effect is placed within about 100 units of "Demons_Image", and the damage
				// text 100 to 300 units above that.
				Vector3 teXiaoPos = GameObject.Find("Demons_Image").GetComponent<RectTransform>().localPosition;
				teXiaoPos.y += Random.Range(-100,100);
				teXiaoPos.x += Random.Range(-100,100);
				teXiaoPos.z -=1;
				teXiao.GetComponent<RectTransform>().localPosition = teXiaoPos;
				this.TX_PuTong_Animator.SetTrigger("TX_PuTong");

				Vector3 TextPos = teXiaoPos;//设置文字位置
				TextPos.y += Random.Range(100,300);
				TextPos.x += Random.Range(-100,100);
				TextPos.z -= 1;
				
				this.FuJi = Instantiate(Hero01HitText_GO) as GameObject;
				Damage_Text _damageText = FuJi.GetComponent<Damage_Text> ();
				_damageText.demage = gongJiLi;
				this.FuJi.transform.SetParent (GameObject.Find ("TX_Text").transform, false);	
				this.FuJi.GetComponent<RectTransform> ().localPosition = TextPos;

				// Each boss hit ends with HeroHitBoss on the demons manager.
				demonsManager.HeroHitBoss ();
			} else {
				PlayerList_01 [Random.Range (0, PlayerList_01.Count)].GetComponent<HeroManager> ().BossHitHero (gongJiLi / 2);
			}
		} else {
			demonsManager.bossHP -= gongJiLi;
			this.gameManager.AddEXP(gongJiLi);
			
			Vector3 teXiaoPos = GameObject.Find("Demons_Image").GetComponent<RectTransform>().localPosition;
			teXiaoPos.y += Random.Range(-100,100);
			teXiaoPos.x += Random.Range(-100,100);
			teXiaoPos.z -=1;
			teXiao.GetComponent<RectTransform>().localPosition = teXiaoPos;
			this.TX_PuTong_Animator.SetTrigger("TX_PuTong");
			
			Vector3 TextPos = teXiaoPos;//设置文字位置
			TextPos.y += Random.Range(100,300);
			TextPos.x += Random.Range(-100,100);
			TextPos.z -= 1;
			
			this.FuJi = Instantiate(Hero01HitText_GO) as GameObject;
			Damage_Text _damageText = FuJi.GetComponent<Damage_Text> ();
			_damageText.demage = gongJiLi;
			this.FuJi.transform.SetParent (GameObject.Find ("TX_Text").transform, false);	
			this.FuJi.GetComponent<RectTransform> ().localPosition = TextPos;
			
			demonsManager.HeroHitBoss ();
		}
	}

	/// <summary>
	/// Healer attack. Under HunLuan it restores the boss's HP instead of harming it.
	/// </summary>
	private void Hero02Hit(long gongJiLi,GameObject teXiao){

		hero_GongJi_Animator.SetTrigger("GongJi");
		MusicManager.instance.RandomizeSfx_PlayerHit (playSound_Hit);
		if (heroIsHunLuan_Bool) {
			
			demonsManager.AddHP (heroDamage * fuZhuangJiaCheng);

		
		} else {
			
			// The floats hold each of the six heroes' HP as a fraction of max; the float cast
			// keeps the division fractional.
			float a = (float)hero01.heroHP / hero01.heroHPMax;
			float b = (float)hero02.heroHP / hero02.heroHPMax;
			float c = (float)hero03.heroHP / hero03.heroHPMax;
			float d = (float)hero04.heroHP / hero04.heroHPMax;
			float e = (float)hero05.heroHP / hero05.heroHPMax;
			float f = (float)hero06.heroHP / hero06.heroHPMax;
			
			float[] heroHPs = new float[]{a,b,c,d,e,f};
			
			float tempHP = 1;
			int minID = 0;
			
			// Finds the lowest fraction strictly between 0 and 1: dead heroes at 0 and full heroes
			// at 1 are skipped. For example, fractions 1, 0.9, 0.5, 0, 1 and 0.65 select index 2.
			for (int i =0; i < heroHPs.Length; i++) {
				if (heroHPs [i] < tempHP && heroHPs [i] > 0) {
					tempHP = heroHPs [i];
					minID = i;
				}
			}
			// If nobody is found (tempHP stays 1) or the lowest is above 0.7, the hero attacks for
			// one fifth instead. For example, 100 damage deals 20.
			if(tempHP > 0.7f){
				
				MusicManager.instance.PlaySingle_Hit_02 (hitSound);

				demonsManager.bossHP -= gongJiLi/5;
				this.gameManager.AddEXP(gongJiLi/5);
				
				Vector3 teXiaoPos = GameObject.Find("Demons_Image").GetComponent<RectTransform>().localPosition;
				teXiaoPos.y += Random.Range(-100,100);
				teXiaoPos.x += Random.Range(-100,100);
				teXiaoPos.z -=1;
				teXiao.GetComponent<RectTransform>().localPosition = teXiaoPos;
				this.TX_PuTong_Animator.SetTrigger("TX_PuTong");
				
				Vector3 TextPos = teXiaoPos;//设置文字位置
				TextPos.y += Random.Range(100,300);
				TextPos.x += Random.Range(-100,100);
				TextPos.z -= 1;
				
				this.FuJi = Instantiate(Hero01HitText_GO) as GameObject;
				Damage_Text _damageText = FuJi.GetComponent<Damage_Text> ();
				_damageText.demage = gongJiLi/5;
				this.FuJi.transform.SetParent (GameObject.Find ("TX_Text").transform, false);	
				this.FuJi.GetComponent<RectTransform> ().localPosition = TextPos;
				
				demonsManager.HeroHitBoss ();
			}

			else{
				
				hero_GongJi_Animator.SetTrigger("GongJi");
				// Otherwise the chosen hero is healed by the full attack value.
				switch (minID)
				{
				case 0: //回复玩家1
					hero01.HeroAddHP(gongJiLi);
					break;
				case 1:
					hero02.HeroAddHP(gongJiLi);
					break;
				case 2:
					hero03.HeroAddHP(gongJiLi);
					break;
				case 3:
					hero04.HeroAddHP(gongJiLi);
					break;
				case 4:
					hero05.HeroAddHP(gongJiLi);
					break;
				case 5:
					hero06.HeroAddHP(gongJiLi);
					break;
				}
			}
			
		}
	}
	
	/// <summary>
	/// Fires two GongJianHit volleys, one now and one 0.2 seconds later. Under HunLuan with
	/// teammates present, it hits one of them once for half damage instead.
	/// </summary>
	private void Hero03Hit(){

		hero_GongJi_Animator.SetTrigger("GongJi");
		MusicManager.instance.RandomizeSfx_PlayerHit (playSound_Hit);
		if (heroIsHunLuan_Bool) {
			
			PlayerList_03.Clear ();
			
			for (int i = 0; i < demonsManager.herosList.Count; i++) {
				PlayerList_03.Add (demonsManager.herosList [i]);
			}
			
			this.PlayerList_03.Remove (this.gameObject);
			
			if (PlayerList_03.Count == 0) {
				GongJianHit();
				// Invoke finds the method by its string name, so renaming GongJianHit silently
				// stops the second volley.
				Invoke("GongJianHit",0.2f);
			} else {
				// Multiplication runs before the division. For example, 75 × 1 / 2 gives 37 after
				// long truncation.
				PlayerList_03 [Random.Range (0, PlayerList_03.Count)].GetComponent<HeroManager> ().BossHitHero (heroDamage * fuZhuangJiaCheng/2);
			}
		} else {
			GongJianHit();
			Invoke("GongJianHit",0.2f);
		}

	}

	/// <summary>
	/// Each volley deals the full heroDamage × multiplier and moves the shared TX_PuTong effect.
	/// </summary>
	private void GongJianHit(){

		MusicManager.instance.PlaySingle_Hit_03 (hitSound);

		demonsManager.bossHP -= heroDamage * fuZhuangJiaCheng;
		this.gameManager.AddEXP(heroDamage * fuZhuangJiaCheng);
		
		Vector3 teXiaoPos = GameObject.Find("Demons_Image").GetComponent<RectTransform>().localPosition;
		teXiaoPos.y += Random.Range(-100,100);
		teXiaoPos.x += Random.Range(-100,100);
		teXiaoPos.z -=1;
		this.TX_PuTong.GetComponent<RectTransform>().localPosition = teXiaoPos;
		this.TX_PuTong_Animator.SetTrigger("TX_PuTong");
		
		Vector3 TextPos = teXiaoPos;//设置文字位置
		TextPos.y += Random.Range(100,300);
		TextPos.x += Random.Range(-100,100);
		TextPos.z -= 1;
		
		this.FuJi = Instantiate(Hero01HitText_GO) as GameObject;
		Damage_Text _damageText = FuJi.GetComponent<Damage_Text> ();
		_damageText.demage = heroDamage * fuZhuangJiaCheng;
		this.FuJi.transform.SetParent (GameObject.Find ("TX_Text").transform, false);	
		this.FuJi.GetComponent<RectTransform> ().localPosition = TextPos;
		
		demonsManager.HeroHitBoss ();

	}

	private void Hero04Hit(long gongJiLi,GameObject teXiao){
		
		hero_GongJi_Animator.SetTrigger("GongJi");
		MusicManager.instance.RandomizeSfx_PlayerHit (playSound_Hit);
		MusicManager.instance.PlaySingle_Hit_04 (hitSound);

		// The int Random.Range(0, 3) returns 0, 1 or 2, so a one-in-three chance triples the hit.
		// Combined with HitBoss, the multiplier on base damage is 1, 2, 3 or 6.
		int a = Random.Range(0,3);
		if(a == 1){
			gongJiLi *= 3;
		}
		
		if (heroIsHunLuan_Bool) {
			
			PlayerList_04.Clear ();
			
			for (int i = 0; i < demonsManager.herosList.Count; i++) {
				PlayerList_04.Add (demonsManager.herosList [i]);
			}
			
			this.PlayerList_04.Remove (this.gameObject);
			
			if (PlayerList_04.Count == 0) {
				demonsManager.bossHP -= gongJiLi;
				this.gameManager.AddEXP(gongJiLi);
				
				Vector3 teXiaoPos = GameObject.Find("Demons_Image").GetComponent<RectTransform>().localPosition;
				teXiaoPos.y += Random.Range(-100,100);
				teXiaoPos.x += Random.Range(-100,100);
				teXiaoPos.z -=1;
				teXiao.GetComponent<RectTransform>().localPosition = teXiaoPos;
				this.TX_PuTong_Animator.SetTrigger("TX_PuTong");
				
				Vector3 TextPos = teXiaoPos;//设置文字位置
				TextPos.y += Random.Range(100,300);
				TextPos.x += Random.Range(-100,100);
				TextPos.z -= 1;
				
				this.FuJi = Instantiate(Hero01HitText_GO) as GameObject;
				Damage_Text _damageText = FuJi.GetComponent<Damage_Text> ();
				_damageText.demage = gongJiLi;
				this.FuJi.transform.SetParent (GameObject.Find ("TX_Text").transform, false);	
				this.FuJi.GetComponent<RectTransform> ().localPosition = TextPos;
				
				demonsManager.HeroHitBoss ();
			} else {
				// A HunLuan hit on a teammate deals one third of the possibly tripled value.
				PlayerList_04 [Random.Range (0, PlayerList_04.Count)].GetComponent<HeroManager> ().BossHitHero (gongJiLi/3);
			}
		} else {
			demonsManager.bossHP -= gongJiLi;
			this.gameManager.AddEXP(gongJiLi);
			
			Vector3 teXiaoPos = GameObject.Find("Demons_Image").GetComponent<RectTransform>().localPosition;
			teXiaoPos.y += Random.Range(-100,100);
			teXiaoPos.x += Random.Range(-100,100);
			teXiaoPos.z -=1;
			teXiao.GetComponent<RectTransform>().localPosition = teXiaoPos;
			this.TX_PuTong_Animator.SetTrigger("TX_PuTong");
			
			Vector3 TextPos = teXiaoPos;//设置文字位置
			TextPos.y += Random.Range(100,300);
			TextPos.x += Random.Range(-100,100);
			TextPos.z -= 1;
			
			this.FuJi = Instantiate(Hero01HitText_GO) as GameObject;
			Damage_Text _damageText = FuJi.GetComponent<Damage_Text> ();
			_damageText.demage = gongJiLi;
			this.FuJi.transform.SetParent (GameObject.Find ("TX_Text").transform, false);	
			this.FuJi.GetComponent<RectTransform> ().localPosition = TextPos;
			
			demonsManager.HeroHitBoss ();
		}
		
	}

	/// <summary>
	/// Each attack grants a ShengDun to a random hero in herosList, which may be this one. The
	/// effect object is not moved here; teXiaoPos only positions the text.
	/// </summary>
	private void Hero05Hit(long gongJiLi,GameObject teXiao){

		hero_GongJi_Animator.SetTrigger("GongJi");
		MusicManager.instance.RandomizeSfx_PlayerHit (playSound_Hit);
		MusicManager.instance.PlaySingle_Hit_05 (hitSound);

		if (heroIsHunLuan_Bool) {
			
			PlayerList_05.Clear ();
			
			for (int i = 0; i < demonsManager.herosList.Count; i++) {
				PlayerList_05.Add (demonsManager.herosList [i]);
			}
			
			this.PlayerList_05.Remove (this.gameObject);
			
			if (PlayerList_05.Count == 0) {

				int a = Random.Range(0,demonsManager.herosList.Count);
				demonsManager.herosList[a].GetComponent<HeroManager>().AddShengDun();

				demonsManager.bossHP -= gongJiLi;
				this.gameManager.AddEXP(gongJiLi);
				
				Vector3 teXiaoPos = GameObject.Find("Demons_Image").GetComponent<RectTransform>().localPosition;
				teXiaoPos.y += Random.Range(-100,100);
				teXiaoPos.x += Random.Range(-100,100);
				teXiaoPos.z -=1;

				this.TX_PuTong_Animator.SetTrigger("TX_PuTong");
				
				Vector3 TextPos = teXiaoPos;//设置文字位置
				TextPos.y += Random.Range(100,300);
				TextPos.x += Random.Range(-100,100);
				TextPos.z -= 1;
				
				this.FuJi = Instantiate(Hero01HitText_GO) as GameObject;
				Damage_Text _damageText = FuJi.GetComponent<Damage_Text> ();
				_damageText.demage = gongJiLi;
				this.FuJi.transform.SetParent (GameObject.Find ("TX_Text").transform, false);	
				this.FuJi.GetComponent<RectTransform> ().localPosition = TextPos;
				
				demonsManager.HeroHitBoss ();
			} else {
				// Under HunLuan the ShengDun goes to the boss side through demonsManager, and a
				// teammate takes one quarter of the damage.
				demonsManager.AddShengDun();
				PlayerList_05 [Random.Range (0, PlayerList_05.Count)].GetComponent<HeroManager> ().BossHitHero (gongJiLi/4);
			}
		} else {
			int a = Random.Range(0,demonsManager.herosList.Count);
			demonsManager.herosList[a].GetComponent<HeroManager>().AddShengDun();

			demonsManager.bossHP -= gongJiLi;
			this.gameManager.AddEXP(gongJiLi);
			
			Vector3 teXiaoPos = GameObject.Find("Demons_Image").GetComponent<RectTransform>().localPosition;
			teXiaoPos.y += Random.Range(-100,100);
			teXiaoPos.x += Random.Range(-100,100);
			teXiaoPos.z -=1;
			
			this.TX_PuTong_Animator.SetTrigger("TX_PuTong");
			
			Vector3 TextPos = teXiaoPos;//设置文字位置
			TextPos.y += Random.Range(100,300);
			TextPos.x += Random.Range(-100,100);
			TextPos.z -= 1;
			
			this.FuJi = Instantiate(Hero01HitText_GO) as GameObject;
			Damage_Text _damageText = FuJi.GetComponent<Damage_Text> ();
			_damageText.demage = gongJiLi;
			this.FuJi.transform.SetParent (GameObject.Find ("TX_Text").transform, false);	
			this.FuJi.GetComponent<RectTransform> ().localPosition = TextPos;
			
			demonsManager.HeroHitBoss ();
		}
	}

	/// <summary>
	/// Reached only through ZhaoHuanShuiYuanSu while HunLuan is active. A teammate takes one fifth
	/// of the damage.
	/// </summary>
	private void Hero06Hit(long gongJiLi,GameObject teXiao){
		
		hero_GongJi_Animator.SetTrigger("GongJi");
		MusicManager.instance.RandomizeSfx_PlayerHit (playSound_Hit);
		MusicManager.instance.PlaySingle_Hit_06 (hitSound);
		if (heroIsHunLuan_Bool) {
			
			PlayerList_06.Clear ();
			
			for (int i = 0; i < demonsManager.herosList.Count; i++) {
				PlayerList_06.Add (demonsManager.herosList [i]);
			}
			
			this.PlayerList_06.Remove (this.gameObject);
			
			if (PlayerList_06.Count == 0) {
				demonsManager.bossHP -= gongJiLi;
				this.gameManager.AddEXP(gongJiLi);
				
				Vector3 teXiaoPos = GameObject.Find("Demons_Image").GetComponent<RectTransform>().localPosition;
				teXiaoPos.y += Random.Range(-100,100);
				teXiaoPos.x += Random.Range(-100,100);
				teXiaoPos.z -=1;
				teXiao.GetComponent<RectTransform>().localPosition = teXiaoPos;
				this.TX_PuTong_Animator.SetTrigger("TX_PuTong");
				
				Vector3 TextPos = teXiaoPos;//设置文字位置
				TextPos.y += Random.Range(100,300);
				TextPos.x += Random.Range(-100,100);
				TextPos.z -= 1;
				
				this.FuJi = Instantiate(Hero01HitText_GO) as GameObject;
				Damage_Text _damageText = FuJi.GetComponent<Damage_Text> ();
				_damageText.demage = gongJiLi;
				this.FuJi.transform.SetParent (GameObject.Find ("TX_Text").transform, false);	
				this.FuJi.GetComponent<RectTransform> ().localPosition = TextPos;
				
				demonsManager.HeroHitBoss ();
			} else {
				PlayerList_06 [Random.Range (0, PlayerList_06.Count)].GetComponent<HeroManager> ().BossHitHero (gongJiLi/5);
			}
		} else {
			demonsManager.bossHP -= gongJiLi;
			this.gameManager.AddEXP(gongJiLi);

			Vector3 teXiaoPos = GameObject.Find("Demons_Image").GetComponent<RectTransform>().localPosition;
			teXiaoPos.y += Random.Range(-100,100);
			teXiaoPos.x += Random.Range(-100,100);
			teXiaoPos.z -=1;
			teXiao.GetComponent<RectTransform>().localPosition = teXiaoPos;

			this.TX_PuTong_Animator.SetTrigger("TX_PuTong");
			
			Vector3 TextPos = teXiaoPos;//设置文字位置
			TextPos.y += Random.Range(100,300);
			TextPos.x += Random.Range(-100,100);
			TextPos.z -= 1;
			
			this.FuJi = Instantiate(Hero01HitText_GO) as GameObject;
			Damage_Text _damageText = FuJi.GetComponent<Damage_Text> ();
			_damageText.demage = gongJiLi;
			this.FuJi.transform.SetParent (GameObject.Find ("TX_Text").transform, false);	
			this.FuJi.GetComponent<RectTransform> ().localPosition = TextPos;
			
			demonsManager.HeroHitBoss ();
		}
	}

	/// <summary>
	/// One skill hit, scheduled several times by ShiFangJiNeng. For example, heroDamage 40, level 5
	/// and multiplier 2 give 400 per call; heroID 1 schedules three calls, for 1200.
	/// </summary>
	public void HeroJiNeng(){

		jiNengDamage = heroDamage * heroLevel * fuZhuangJiaCheng;

		demonsManager.bossHP -= jiNengDamage;
		this.gameManager.AddEXP(jiNengDamage);

		Vector3 teXiaoPos = GameObject.Find("Demons_Image").GetComponent<RectTransform>().localPosition;
		Vector3 TextPos = teXiaoPos;//设置文字位置
		TextPos.x += Random.Range(-100f, 100f);
		TextPos.y += Random.Range(100f, 300f);
		TextPos.z -= 1;
		
		this.FuJi = Instantiate(Hero01HitText_GO) as GameObject;
		Damage_Text _damageText = FuJi.GetComponent<Damage_Text> ();
		_damageText.demage = jiNengDamage;
		this.FuJi.transform.SetParent (GameObject.Find ("TX_Text").transform, false);	
		this.FuJi.GetComponent<RectTransform> ().localPosition = TextPos;
		
		demonsManager.HeroHitBoss ();
	}

	/// <summary>
	/// Invoked by name from ShiFangJiNeng alongside the first skill hit.
	/// </summary>
	private void PlayTeXiao(){
		MusicManager.instance.PlaySingle_JiNeng_01 (JiNengSound);
		TX_JiNeng_Animator.SetTrigger ("TX_JiNeng");
	}

	/// <summary>
	/// Heals every hero currently in herosList by twice heroDamage, without the multiplier. Dead
	/// heroes have been removed from the list, so they get nothing.
	/// </summary>
	private void AllHeroHP(){
		for (int i = 0; i < demonsManager.herosList.Count; i++) {
			demonsManager.herosList [i].GetComponent<HeroManager> ().HeroAddHP (heroDamage * 2);
		}

	}

	/// <summary>
	/// Clears each active state through Buf_JieShu so timers, icons and counters reset too.
	/// HeroIsDead calls it, and so does AllHeroBuffJieChu.
	/// </summary>
	private void AllBufJieChu(){
		if (heroIsZhongDu_Bool) {
			
			Buf_JieShu(1);
		}
		if (heroIsSleep_Bool) {
			Buf_JieShu(2);
			
		}
		if (heroIsHunLuan_Bool) {
			
			Buf_JieShu(3);
		}
		if (heroIsBingDong_Bool) {
			
			Buf_JieShu(4);
		}
		if (heroIsTunShi_Bool) {
			
			Buf_JieShu(5);
		}
	}

	/// <summary>
	/// Applies AllBufJieChu to every hero in herosList. It is the second half of heroID 2's skill.
	/// </summary>
	public void AllHeroBuffJieChu(){

		for (int i = 0; i < demonsManager.herosList.Count; i++) {
			demonsManager.herosList[i].GetComponent<HeroManager>().AllBufJieChu();
		}

	}

	private void HeroIsDead(){

		// The dead-flag guard keeps the sequence to once per death, even though BossHitHero may
		// call it repeatedly.
		if (heroHP <= 0 && !heroIsDead_Bool) {
			demonsManager.RemoveList (this.gameObject);

			heroIsDead_Bool = true;

			AllBufJieChu();

			heroHP = 0;
			HPText.text = heroHP.ToString();
			hero_GongJi_Animator.SetTrigger("SiWang");
			MusicManager.instance.PlaySingle_Player_SiWang (playSound_SiWang);

		}
	}

	/// <summary>
	/// Disables this object. The next activation runs OnEnable and Init again.
	/// </summary>
	public void ShuiYuanSuDead(){
		this.gameObject.SetActive (false);
	}

	/// <summary>
	/// Revive with an ad: it shows the overlay and the ad, then restores full HP. The dead-flag
	/// guard makes repeated calls do nothing after the first revive.
	/// </summary>
	public void HeroFuHuo(){
		if (heroIsDead_Bool) {
			demonsManager.AddList (this.gameObject);
			i_FH = 0;

			GameGUI.instance.GuangGaoZheZhaoGO.SetActive(true);
			unityADS.ShowAd();

			heroHP = heroHPMax;
			HPText.text = heroHP.ToString();
			heroXueTiao_Image.fillAmount = 1;
			SetImageColor(heroXueTiao_Image);
			heroIsDead_Bool = false;
			jiNengIsOver = true;

			hero_GongJi_Animator.SetTrigger("FuHuo");
		}
	}

	/// <summary>
	/// Free revive after the countdown. It has no dead check of its own; Update only calls it while
	/// heroIsDead_Bool is set.
	/// </summary>
	private void NoADFuHuo(){
		demonsManager.AddList (this.gameObject);
		i_FH = 0;
		
		heroHP = heroHPMax;
		HPText.text = heroHP.ToString();
		heroXueTiao_Image.fillAmount = 1;
		SetImageColor(heroXueTiao_Image);
		heroIsDead_Bool = false;
		jiNengIsOver = true;
		
		hero_GongJi_Animator.SetTrigger("FuHuo");
	}

	/// <summary>
	/// Consumes the full NuQi bar, hides the button and plays the portrait, then schedules hits by
	/// heroID. ID 1 gets 3 hits, 3 gets 5, 4 and 5 get 7, and 6 gets 10. ID 2 heals and cleanses
	/// instead. Other IDs only get the portrait.
	/// </summary>
	public void ShiFangJiNeng(){
		jiNengDamage = heroDamage * heroLevel * fuZhuangJiaCheng;
		i_NQ = 0;
		jiNengIsOver = true;
		teXieImage.sprite = heroSprite;
		
		JiNengName_Text.text = JiNengName;
		
		teXie_Animator_01.SetTrigger ("TeXie_01");
		
		MusicManager.instance.RandomizeSfx_PlayerJiNeng (playSound_JiNeng);
		
		this.heroNuQiKuang.SetActive (false);
		this.jiNengButton01_GO.SetActive (false);
		switch (heroID)
		{
		case 1:
			// Invoke uses method-name strings; each scheduled call runs independently even if the
			// boss dies in between.
			Invoke("PlayTeXiao",0.1f);
			Invoke("HeroJiNeng",0.1f);
			Invoke("HeroJiNeng",0.3f);
			Invoke("HeroJiNeng",0.5f);
			break;
		case 2:
			Invoke("PlayTeXiao",0.1f);
			Invoke("AllHeroHP",0.1f);
			Invoke("AllHeroBuffJieChu",0.1f);
			break;
		case 3:
			Invoke("PlayTeXiao",0.1f);
			Invoke("HeroJiNeng",0.1f);
			Invoke("HeroJiNeng",0.3f);
			Invoke("HeroJiNeng",0.4f);
			Invoke("HeroJiNeng",0.7f);
			Invoke("HeroJiNeng",0.9f);
			break;
		case 4:
			Invoke("PlayTeXiao",0.1f);
			Invoke("HeroJiNeng",0.1f);
			Invoke("HeroJiNeng",0.3f);
			Invoke("HeroJiNeng",0.5f);
			Invoke("HeroJiNeng",0.7f);
			Invoke("HeroJiNeng",0.9f);
			Invoke("HeroJiNeng",1.1f);
			Invoke("HeroJiNeng",1.3f);
			break;
		case 5:
			Invoke("PlayTeXiao",0.1f);
			Invoke("HeroJiNeng",0.1f);
			Invoke("HeroJiNeng",0.3f);
			Invoke("HeroJiNeng",0.5f);
			Invoke("HeroJiNeng",0.7f);
			Invoke("HeroJiNeng",0.9f);
			Invoke("HeroJiNeng",1.1f);
			Invoke("HeroJiNeng",1.3f);
			break;
		case 6:
			Invoke("PlayTeXiao",0.1f);
			Invoke("HeroJiNeng",0.1f);
			Invoke("HeroJiNeng",0.3f);
			Invoke("HeroJiNeng",0.5f);
			Invoke("HeroJiNeng",0.7f);
			Invoke("HeroJiNeng",0.9f);
			Invoke("HeroJiNeng",1.1f);
			Invoke("HeroJiNeng",1.3f);
			Invoke("HeroJiNeng",1.5f);
			Invoke("HeroJiNeng",1.7f);
			Invoke("HeroJiNeng",1.9f);
			break;
		}
	}

	/// <summary>
	/// Activates at most one pool member per attack. When all members are active, the turn does
	/// nothing and no attack animation plays.
	/// </summary>
	private void ZhaoHuanShuiYuanSu(){
		if (heroIsHunLuan_Bool) {

			Hero06Hit(heroDamage * fuZhuangJiaCheng,TX_PuTong);

		} else {
			for (int i = 0; i < this.shuiYuanSuGO.Length; i++) {
				if(!this.shuiYuanSuGO[i].gameObject.activeSelf){
					hero_GongJi_Animator.SetTrigger("GongJi");
					this.shuiYuanSuGO[i].gameObject.SetActive(true);
					return;
				}
			}
		}
	}

	/// <summary>
	/// i_SD is not reset here, so a ShengDun regranted mid-life keeps the old timer. For example,
	/// one granted at 0 seconds and regranted at 10 still expires at 15.
	/// </summary>
	public void AddShengDun(){
		this.shengDunAnimator.SetTrigger ("ChuXian");
		isShengDun = true;
	}
	
	private void ShengDunXiaoShi(){
		this.shengDunAnimator.SetTrigger ("XiaoShi");
		isShengDun = false;
	}
	
	/// <summary>
	/// Resets the lifetime timer so the next ShengDun starts from zero, and shows the block text.
	/// </summary>
	private void ShengDunPoSun(){
		i_SD = 0;
		this.shengDunAnimator.SetTrigger ("PoSun");
		isShengDun = false;

		buf_Miss_Text.text = "抵挡";
		TX_Buf_Animator.SetTrigger ("TX_Miss");
	}

	/// <summary>
	/// Random.Range(min, max) picks n from min to max − 1, then Random.Range(1, n) must return 1.
	/// For example, with min 2 and max 5, n = 2 always hits, n = 3 hits half the time and n = 4 a
	/// third of the time. An active ShengDun blocks any state and is consumed.
	/// </summary>
	public void Buf_KaiShi(int min,int max,int bufID){
		if (Random.Range(1,Random.Range(min,max)) == 1) {

			switch(bufID){
			case 1:
				if(isShengDun){
					ShengDunPoSun();
				}else{
					buf_Text.text = "中毒";
					TX_Buf_Animator.SetTrigger ("TX_Zhong");
					heroIsZhongDu_Bool = true;
					icon_Du_GO.SetActive(true);
					TX_Du_Animator.SetTrigger("TX_Du");
				}
				break;
			case 2:
				if(isShengDun){
					ShengDunPoSun();
				}else{
					TX_Buf_Animator.SetTrigger ("TX_Zhong");
					heroIsSleep_Bool = true;
					buf_Text.text = "睡眠";
					icon_Sleep_GO.SetActive(true);
					TX_Sleep_Animator.SetTrigger("TX_Sleep");
				}
				break;
			case 3:
				if(isShengDun){
					ShengDunPoSun();
				}else{
					TX_Buf_Animator.SetTrigger ("TX_Zhong");
					heroIsHunLuan_Bool = true;
					buf_Text.text = "混乱";
					icon_HunLuan_GO.SetActive(true);
					TX_HunLuan_Animator.SetTrigger("TX_HunLuan");
				}
				break;
			case 4:
				if(isShengDun){
					ShengDunPoSun();
				}else{
					TX_Buf_Animator.SetTrigger ("TX_Zhong");
					heroIsBingDong_Bool = true;
					buf_Text.text = "结冰";
					icon_BingDong_GO.SetActive(true);
					TX_BingDong_Animator.SetTrigger("TX_DongZhu");
				}
				break;
			case 5:
				if(isShengDun){
					ShengDunPoSun();
				}else{
					TX_Buf_Animator.SetTrigger ("TX_Zhong");
					heroIsTunShi_Bool = true;
					// Reapplying TunShi sets a new target of 20 taps from the current count.
					tunShi_TapDangQian = gameManager.TapCiShu;
					tunShi_TapMuBiao = gameManager.TapCiShu + tunShi_TapCiShu;
					buf_Text.text = "吞噬";
					tunShi_TiShi_GO.SetActive(true);
					TX_TunShi_Animator.SetTrigger("TX_TunShi");
				}
				break;
			}
		
		} else {
			buf_Miss_Text.text = "miss";
			TX_Buf_Animator.SetTrigger ("TX_Miss");
		}
	}

	/// <summary>
	/// Cases 2, 4 and 5 set jiNengIsOver because Update zeroed NuQi while those states lasted.
	/// Poison and HunLuan never stopped the bars, so they leave it alone.
	/// </summary>
	public void Buf_JieShu(int bufID){
		switch (bufID) {
		case 1:
			TX_Du_Animator.SetTrigger("TX_XiaoChu");
			a_Buf_ZhongDu = 0;
			i_Buf_ZhongDu = 0;
			buf_Du_JianGe = 5;
			heroIsZhongDu_Bool = false;
			icon_Du_GO.SetActive(false);
			break;
		case 2:
			TX_Sleep_Animator.SetTrigger("TX_XiaoChu");
			i_Buf_Sleep = 0;
			heroIsSleep_Bool = false;
			icon_Sleep_GO.SetActive(false);
			jiNengIsOver = true;
			break;
		case 3:
			TX_HunLuan_Animator.SetTrigger("TX_XiaoChu");
			i_Buf_HunLuan = 0;
			heroIsHunLuan_Bool = false;
			icon_HunLuan_GO.SetActive(false);
			break;
		case 4:
			TX_BingDong_Animator.SetTrigger("TX_JieDong");
			heroIsBingDong_Bool = false;
			icon_BingDong_GO.SetActive(false);
			bingDongHP = 5;
			jiNengIsOver = true;
			break;
		case 5:
			TX_TunShi_Animator.SetTrigger("TX_XiaoChu");
			heroIsTunShi_Bool = false;
			tunShi_TiShi_GO.SetActive(false);
			jiNengIsOver = true;
			break;
		}
	}
	
}
