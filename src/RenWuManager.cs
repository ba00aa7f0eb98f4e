/*
 * Runs a repeating timed damage mission against the boss. While idle, a cooldown counts up; once
 * it reaches CD_RenWu and the boss is alive, a mission starts with a random difficulty and a
 * damage target. During the mission, progress is the boss HP lost since the start divided by the
 * target, shown as a fill with the whole seconds left. Reaching the target in time counts a
 * success, saves the count, reports an achievement and grants gems; running out of time or the
 * boss dying fails the mission. Animator triggers play the start and the outcome.
 */
using UnityEngine;
using UnityEngine.UI;

public class RenWuManager : MonoBehaviour {

	private GameManager gameManager;
	private DemonsManager demonsManager;
	private GameGUI gameGUI;

	private HeroManager hero01;
	private HeroManager hero02;
	private HeroManager hero03;
	private HeroManager hero04;
	private HeroManager hero05;
	private HeroManager hero06;

	private GameCenterExample gameCenter;

	public GameObject gameCenterGO;

	private Animator animator;

	public GameObject gameManagerGo;
	public GameObject demonsManagerGo;
	public GameObject hero01Go;
	public GameObject hero02Go;
	public GameObject hero03Go;
	public GameObject hero04Go;
	public GameObject hero05Go;
	public GameObject hero06Go;

	[SerializeField] private float CD_RenWu;
	private int nanDu;
	/// <summary>
	/// Mission length in seconds, also used as the multiplier in the damage target.
	/// </summary>
	private float time_RenWu = 20f;
	private float timeOver_RenWu;
	public float muBiao_RenWu;
	private long dangQian_RenWu;

	public float demonsHP;
	public float demonsMuBiaoHP;

	public float jinDu;

	[SerializeField] private int renWuShuLiang;
	private string renWuCiShuKey = "RenWuCiShu_Key";

	private Image jinDu_Image;

	private Text neiRong_Text;
	private Text shengYuTime_Text;
	private Text baoShi_Text;

	private int jiangLi;

	private bool isStart;

	private Button jieShu_Button;
	// Use this for initialization
	void Start () 
	{
		Init ();
		
	}
	
	private void Init(){
		// Successful missions counted across sessions; 0 on first run.
		renWuShuLiang = PlayerPrefs.GetInt (renWuCiShuKey, 0);
		gameManager = gameManagerGo.GetComponent<GameManager> ();
		gameGUI = gameManagerGo.GetComponent<GameGUI> ();
		demonsManager = demonsManagerGo.GetComponent<DemonsManager> ();
		gameCenter = gameCenterGO.GetComponent<GameCenterExample> ();

		hero01 = hero01Go.GetComponent<HeroManager> ();
		hero02 = hero02Go.GetComponent<HeroManager> ();
		hero03 = hero03Go.GetComponent<HeroManager> ();
		hero04 = hero04Go.GetComponent<HeroManager> ();
		hero05 = hero05Go.GetComponent<HeroManager> ();
		hero06 = hero06Go.GetComponent<HeroManager> ();

		neiRong_Text = gameObject.transform.FindChild ("NeiRong_Text").GetComponent<Text> ();
		shengYuTime_Text = gameObject.transform.FindChild ("Button_FangQi/Time_Text").GetComponent <Text>();
		baoShi_Text = gameObject.transform.FindChild ("JinDu/JiangLiICON/ShuLiang_Text").GetComponent<Text> ();
		animator = gameObject.GetComponent<Animator> ();
		jieShu_Button = gameObject.transform.FindChild ("Button_FangQi").GetComponent<Button> ();
		jinDu_Image = gameObject.transform.FindChild ("JinDu/MuBiao_Image").GetComponent<Image> ();
		isStart = false;
	}

	public int RenWuShuLiang{
		get{ 
			return renWuShuLiang;
		}
	}

	/// <summary>
	/// Each timer is reset while the other branch runs, so every mission gets the full 20 seconds
	/// and the cooldown restarts from zero after a mission ends.
	/// </summary>
	private float i_CD;
	private float i_JinDu;
	// Update is called once per frame
	void Update () 
	{
		if (isStart) {
			i_CD = 0;
			i_JinDu += Time.deltaTime;
			// Example: start HP 5000, current 3800, target 2400 gives (5000 - 3800) / 2400 = 0.5,
			// a half-filled bar.
			jinDu = (demonsHP - demonsManager.bossHP) / demonsMuBiaoHP ;
			jinDu_Image.fillAmount = jinDu;

			timeOver_RenWu = time_RenWu - i_JinDu;

			// The cast truncates, so 3.7 seconds left shows as 3.
			int time = (int)timeOver_RenWu;
			shengYuTime_Text.text = time.ToString () + "秒结束";

			// Success is checked first, so if the target is reached on the same frame the boss
			// dies, success wins as long as time remains.
			if(timeOver_RenWu > 0f && jinDu >= 1f){

				RenWuChengGong();
			}

			else if (timeOver_RenWu <= 0f || demonsManager.isDead){

				
				RenWuShiBai();
			}
			
		}
		else {
			i_JinDu = 0f;
			i_CD += Time.deltaTime;


				if (i_CD >= CD_RenWu && !demonsManager.isDead) {
	
					// Runs just before RenWuKaiShi reads gameManager.ZhanDouLi for the target.
					GameManager.instance.SetZhanDouLi();

					RenWuKaiShi ();
				}
	
		}

	}

	void RenWuKaiShi(){
		gameGUI.SetTiShi ("紧急任务！！", 0f);

		// The integer range excludes 4, so difficulty is 1 to 3 and the gem reward equals it.
		nanDu = UnityEngine.Random.Range (1, 4);
		jiangLi = nanDu;
		baoShi_Text.text = "+" + jiangLi;

		long zhanDouLi;

		// Difficulty 1 uses ZhanDouLi and difficulties 2 and 3 use double that, e.g. ZhanDouLi 150
		// gives a target of 3000 or 6000; with the range above the default case never runs.
		switch (nanDu) {
		case 1: 
			zhanDouLi = gameManager.ZhanDouLi;

			muBiao_RenWu = zhanDouLi * time_RenWu;
			break;
			
		case 2:

			zhanDouLi = gameManager.ZhanDouLi * 2;

			muBiao_RenWu = zhanDouLi * time_RenWu;
			break;
		case 3: 
			zhanDouLi = gameManager.ZhanDouLi * 2;

			muBiao_RenWu = zhanDouLi * time_RenWu;
			break;
			
		default: 

			zhanDouLi = gameManager.ZhanDouLi * 2;

			muBiao_RenWu = zhanDouLi * time_RenWu;
			break;
		}

		Debug.Log (muBiao_RenWu);
		// Boss HP at the start is the baseline that progress is measured from.
		demonsHP = demonsManager.bossHP;
		demonsMuBiaoHP = muBiao_RenWu;
		neiRong_Text.text = "紧急任务！" + time_RenWu + "秒内造成" + muBiao_RenWu + "伤害。";
		animator.SetTrigger ("RW_ChuXian");
		isStart = true;
	}
	void RenWuChengGong(){
		renWuShuLiang++;
		PlayerPrefs.SetInt (renWuCiShuKey, renWuShuLiang);
		// The float cast keeps the division from truncating to 0; e.g. 111 successes reports 10.
		gameCenter.SubmitAchievements03 ( (float)renWuShuLiang/1110*100);
		isStart = false;
		animator.SetTrigger ("RW_ChengGong");
		gameGUI.SetTiShi ("获得宝石+" + jiangLi + "颗", 1f);
		gameManager.AddBaoShi (jiangLi);
	}

	/// <summary>
	/// Ends the mission without a reward and without touching the success count.
	/// </summary>
	public void RenWuShiBai(){
		isStart = false;
		animator.SetTrigger ("RW_ShiBai");
	}
}
