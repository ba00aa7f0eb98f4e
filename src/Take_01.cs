/*
 * Runs a one-time tutorial as a stage machine. Update watches the state of the current takeLevel
 * stage (elapsed time, experience, hero health, rage bar, hero level) and opens a dialogue through
 * DuiBaiManager. Each press of nextButton calls OnClick, which shows the next neiRong line or, at
 * a stage's last line, closes the dialogue and shows a hint. The two paths share index and
 * takeLevel: Update moves index past the line it opens, and OnClick's cases are keyed to the index
 * values that follow. takeIsStart stops Update from reopening a dialogue until OnClick closes it.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;
using DG.Tweening;
using Vectrosity;

public class Take_01 : MonoBehaviour {
	private GameManager gameManager;
	private GameGUI gameGUI;
	private DuiBaiManager duiBaiManager;
	[SerializeField]GameObject UPHero01GO;
	private UP_Heros UPHero01;
	public AudioClip[] playerSound_DuiBai;
	public AudioClip[] bossSound_DuiBai;
	public AudioClip playerSound_ShouShang;
	private int takeLevel;
	public Sprite[] image_BeiJing;
	public Sprite[] image_JiangSe;
	public Sprite[] image_Damons;
	public GameObject nextButtonGO;
	public GameObject hero01;
	public GameObject GongNengAnNiu;
	public GameObject wenBenTiShiGO;
	private Text wenBenTiShi_Text;
	private HeroManager heroManager;
	private Button nextButton;
	private bool takeIsStart;
	/// <summary>
	/// name[0] is the monster's speaker name and name[1] the player's; name[1] is swapped for a
	/// placeholder when the first dialogue opens and restored at index 3.
	/// </summary>
	private string[] name = { "皮皮虾怪", "战士" };
	/// <summary>
	/// Read by index; entries 6, 9, 13, 15 and 17 are never displayed, because OnClick closes the
	/// dialogue at those index values instead of showing a line.
	/// </summary>
	private string[] neiRong = new string[]{ "哇哈哈哈～～愚蠢的人类，你竟敢挑战我？ （怪物仔细打量着你。。。） 哼！！骨瘦如柴，我对牙签不感兴趣。趁我肚子不饿赶紧逃吧。",
											 "区区一个皮皮虾竟如此嚣张！！！ （语音仅供参考，请以文字为准。。。）",
											 "哎呦～这个妹子不错。 皮皮虾？睁大你的双眼！ 我的坐骑是只螃蟹！！",
											 "嗨～你好，我的一名战士。 看得出你是个新手，就让我来调教调教你吧！",
											 "看你的身体状态确实不适合出来走走， 更不是什么练武奇才。不过左臂还是蛮健壮的嘛。 啊！！！难。。。难道这是传说中的 麒！ 麟！ 臂！！！ ？",
											 "快！！！让我见识下！！！（点击怪物进行攻击。）",
											 "...",
											 "哦呦～～你的小拳拳捶的我好舒服啊。 继续！！再靠下点。。。",
											 "呃～～确实没有想象中强啊。。。这么长时间都白练了吗？看来你需要加强训练！！升级你的麒麟臂让他变得更强吧 （每次攻击怪物都会获得经验。收集经验可以对你的麒麟臂进行升级）。",
											 "...",
											 "嗯～～变强了那么一丢丢，不过要想吃到你面前的皮皮虾，火候太小了。 让我加入你的队伍，与你并肩作战！",
											 "战斗力不足5的渣渣们～ 踩扁你们就跟踩扁蚂蚁一样容易。",
											 "少废话，看剑！！",
											 "...",
											 "啊～～我被怪物弄伤了！！！这样下去我会死的， 如果你不忍心这样的话，快戳我给我疗伤。",
											 "...",
											 "喝啊～～我现在浑身充满的力量，感觉马上就要爆发出来了。 快点击左上角蓝色技能按钮释放我的技能。",
											 "...",
											 "看来你已经熟练掌握要领了， 以后就靠你了，请多关照。",
											 "去死吧！！ 虫砸啊！！！" };
	/// <summary>
	/// Starts at 1 because Update opens stage 0 with neiRong[0], so the first click shows
	/// neiRong[1].
	/// </summary>
	public int index = 1;

	private Canvas canvas;
	public GameObject Canvas_GO;
	private RectTransform rectTransform;
	private Vector2 pos;
	/// <summary>
	/// Loaded from PlayerPrefs key DuiBai_Key with default 0; a value of 1 makes Update skip the
	/// tutorial.
	/// </summary>
	private int duiBai;
	/// <summary>
	/// Seconds accumulated toward a stage's delay, reset to 0 whenever a dialogue opens.
	/// </summary>
	private float time;

	void Start () {
		Init();
		duiBai = PlayerPrefs.GetInt("DuiBai_Key",0);
		nextButton.onClick.AddListener(()=>{OnClick();});

	}
	
	/// <summary>
	/// Each showing case displays neiRong[index] and increments index. The closing cases (6, 9, 13,
	/// 15, 17, 20) leave index as it is, clear isTake and takeIsStart, and advance takeLevel so
	/// Update waits for the next trigger. Example: stage 1 opens neiRong[7] and leaves index at 8,
	/// so the next click shows neiRong[8] and the one after closes the stage at 9.
	/// </summary>
	public void OnClick(){
		switch(index){
		case 1:
			MusicManager.instance. RandomizeSfx_PlayerHit (playerSound_DuiBai); 
			duiBaiManager.DuiBaiHuanJiao(image_JiangSe[0], name[1], neiRong[index]);
			index++;
			break;
		case 2:
			MusicManager.instance. RandomizeSfx_PlayerHit (bossSound_DuiBai); 
			duiBaiManager.DuiBaiHuanJiao(image_Damons[0], name[0], neiRong[index]);
			index++;
			break;
		case 3:
			// Restores the player's name replaced by the placeholder in stage 0, so this line and
			// later player lines carry it.
			name [1] = "战士";
			MusicManager.instance. RandomizeSfx_PlayerHit (playerSound_DuiBai); 
			duiBaiManager.DuiBaiHuanJiao(image_JiangSe[0], name[1], neiRong[index]);
			index++;
			break;
		case 4:
			MusicManager.instance. RandomizeSfx_PlayerHit (playerSound_DuiBai); 
			duiBaiManager.DuiBaiQieHuan(neiRong[index]);
			index++;
			break;
		case 5:
			MusicManager.instance. RandomizeSfx_PlayerHit (playerSound_DuiBai); 
			duiBaiManager.DuiBaiQieHuan(neiRong[index]);
			index++;
			break;
		case 6:
			duiBaiManager.DuiBaiXiaoShi();
			duiBaiManager.isTake = false;
			takeIsStart = false;
			takeLevel++;
			wenBenTiShi_Text.text = "点击怪物，进行攻击！";
			// pos is shared scratch space for the hint's anchored position; this stage puts it at
			// (0, 195), and the stage closed at index 15 uses y 533.
			pos.x = 0;
			pos.y = 195;
			wenBenTiShiGO.GetComponent<RectTransform>().anchoredPosition = pos;
			wenBenTiShiGO.SetActive(true);

			break;
		case 8:
			MusicManager.instance. RandomizeSfx_PlayerHit (playerSound_DuiBai); 
			duiBaiManager.DuiBaiHuanJiao(image_JiangSe[0], name[1], neiRong[index]);
			index++;
			break;
		case 9:
			duiBaiManager.DuiBaiXiaoShi();
			duiBaiManager.isTake = false;
			takeIsStart = false;
			takeLevel++;
			GongNengAnNiu.SetActive(true);
			wenBenTiShi_Text.text = "点击升级按钮，并提升《麒麟臂》的等级，让你变得更强！";
			wenBenTiShiGO.SetActive(true);
			break;
		case 11:
			MusicManager.instance. RandomizeSfx_PlayerHit (bossSound_DuiBai); 
			duiBaiManager.DuiBaiHuanJiao(image_Damons[0], name[0], neiRong[index]);
			index++;
			break;
		case 12:
			MusicManager.instance. RandomizeSfx_PlayerHit (playerSound_DuiBai); 
			duiBaiManager.DuiBaiHuanJiao(image_JiangSe[0], name[1], neiRong[index]);
			index++;
			break;
		case 13:
			duiBaiManager.DuiBaiXiaoShi();
			duiBaiManager.isTake = false;
			takeIsStart = false;
			takeLevel++;
			wenBenTiShiGO.SetActive(false);
			// Closing stage 2 hides the hint and brings hero01 into play; stage 3 then watches
			// this hero's health through heroManager.
			GameManager.instance.AddHeroLevel(1);
			UPHero01.Init();
			hero01.SetActive(true);
			gameGUI.SetTiShi("战士 加入队伍中。", 1);

			break;
		case 15:
			duiBaiManager.DuiBaiXiaoShi();
			duiBaiManager.isTake = false;
			takeIsStart = false;
			takeLevel++;
			wenBenTiShi_Text.text = "点击英雄头像，给她加血。";
			pos.x = 0;
			pos.y = 533;
			wenBenTiShiGO.GetComponent<RectTransform>().anchoredPosition = pos;
			wenBenTiShiGO.SetActive(true);
			break;
		case 17:
			duiBaiManager.DuiBaiXiaoShi();
			duiBaiManager.isTake = false;
			takeIsStart = false;
			takeLevel++;
			wenBenTiShi_Text.text = "点击屏幕左上边的蓝色技能图标，释放英雄技能！并让你的英雄升到3级。";
			wenBenTiShiGO.SetActive(true);
			break;	
		case 19:
			MusicManager.instance. RandomizeSfx_PlayerHit (bossSound_DuiBai); 
			duiBaiManager.DuiBaiHuanJiao(image_Damons[0], name[0], neiRong[index]);
			index++;
			break;
		case 20:
			duiBaiManager.DuiBaiXiaoShi();
			duiBaiManager.isTake = false;
			takeIsStart = false;
			takeLevel++;
			wenBenTiShiGO.SetActive(false);
			// The last close sets takeLevel to 6, which Update's default case ignores, so no
			// further dialogue opens.
			break;
		}
	}

	/// <summary>
	/// Finds the managers by the object names GameManager and DuiBai; the hint object needs a child
	/// named Text_TiShi. takeLevel restarts at 0.
	/// </summary>
	void Init(){
		takeLevel = 0;
		gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();
		gameGUI = GameObject.Find("GameManager").GetComponent<GameGUI>();
		duiBaiManager = GameObject.Find("DuiBai").GetComponent<DuiBaiManager>();
		nextButton = nextButtonGO.GetComponent<Button>();
		heroManager = hero01.GetComponent<HeroManager>();
		UPHero01 = UPHero01GO.GetComponent<UP_Heros>();
		wenBenTiShi_Text = wenBenTiShiGO.transform.FindChild("Text_TiShi").GetComponent<Text>();

		canvas = Canvas_GO.GetComponent<Canvas> ();
		rectTransform = Canvas_GO.transform as RectTransform;
	}
	void Update () {
		// With the saved flag at 1, the tutorial's end state is applied at once (hero and
		// GongNengAnNiu shown) and this object is destroyed.
		if(duiBai == 1){
			hero01.SetActive(true);
			GongNengAnNiu.SetActive(true);
			Destroy(this.gameObject);
		}else{
			switch(takeLevel){
			case 0:
				// Stage 0 opens the monster's first line after 1 second; name[1] becomes a
				// placeholder until OnClick case 3.
				time += Time.deltaTime;
				if(time >= 1 && !takeIsStart){
					MusicManager.instance. RandomizeSfx_PlayerHit (bossSound_DuiBai); 	
					duiBaiManager.isTake = true;
					name[1] = "???";
					duiBaiManager.DuiBaiChuXian(image_BeiJing[0], image_Damons[0], name[0], neiRong[0]);
					takeIsStart = true;
					time = 0;
				}
				break;
			case 1:
				// Stage 1 waits for 15 experience; index goes from 6 to 7 for the shown line, then
				// to 8 for OnClick.
				if(gameManager.EXP >= 15 && !takeIsStart){
					MusicManager.instance. RandomizeSfx_PlayerHit (bossSound_DuiBai); 
					duiBaiManager.isTake = true;
					index++;
					duiBaiManager.DuiBaiChuXian(image_BeiJing[0], image_Damons[0], name[0], neiRong[index]);
					takeIsStart = true;
					index++;
				}
				break;

			case 2:
				// Stage 2 waits for 40 experience; index goes from 9 to 10 for the shown line,
				// then to 11.
				if(gameManager.EXP >= 40 && !takeIsStart){
					MusicManager.instance. RandomizeSfx_PlayerHit (playerSound_DuiBai); 
					duiBaiManager.isTake = true;
					index++;
					duiBaiManager.DuiBaiChuXian(image_BeiJing[0], image_JiangSe[0], name[1], neiRong[index]);
					takeIsStart = true;
					index++;
				}
				break;
			case 3:
				// time only grows while the hero is below full health, so the dialogue opens after
				// 1 second of such frames; index goes from 13 to 14, then to 15.
				if(heroManager.HeroHP < heroManager.HeroHPMax && !takeIsStart){
					time += Time.deltaTime;
					if(time >= 1 && !takeIsStart){
						MusicManager.instance. RandomizeSfx_PlayerHit (playerSound_ShouShang); 
						duiBaiManager.isTake = true;
						index++;
						duiBaiManager.DuiBaiChuXian(image_BeiJing[0], image_JiangSe[0], name[1], neiRong[index]);
						takeIsStart = true;
						index++;
						time = 0;
					}
				}
				break;
			case 4:
				// Stage 4 needs a full rage bar for 0.5 seconds; index goes from 15 to 16, then to
				// 17.
				if(heroManager.HeroNuQiTiao_Float >= 1 && !takeIsStart){
					time += Time.deltaTime;
					if(time >= 0.5 && !takeIsStart){
						MusicManager.instance. RandomizeSfx_PlayerHit (playerSound_DuiBai); 
						duiBaiManager.isTake = true;
						index++;
						duiBaiManager.DuiBaiChuXian(image_BeiJing[0], image_JiangSe[0], name[1], neiRong[index]);
						takeIsStart = true;
						index++;
						time = 0;
					}

				}
				break;
			case 5:
				// Stage 5 needs hero level 3 for 1 second; index goes from 17 to 18, then to 19,
				// and OnClick cases 19 and 20 finish.
				if(heroManager.HeroLevel >= 3 && !takeIsStart){
					time += Time.deltaTime;
					if(time >= 1 && !takeIsStart){
						MusicManager.instance. RandomizeSfx_PlayerHit (playerSound_DuiBai); 
						duiBaiManager.isTake = true;
						index++;
						duiBaiManager.DuiBaiChuXian(image_BeiJing[0], image_JiangSe[0], name[1], neiRong[index]);
						takeIsStart = true;
						index++;
						time = 0;
					}

				}
				break;
			default:break;
			
			}

		}
	}
	
}
