/*
 * Runs one timed buff. SetBuff applies the effect chosen by buffID and restarts the timer. Update
 * shows the remaining seconds, and once buffCD seconds have passed it undoes the effect and
 * deactivates the object. buffID 1 sets TapDamageBeiShu to 2, 2 sets each hero's DamageCDBeiShu to
 * 0.5, 3 turns on automatic taps and 4 sets EXPBeiShu to 2.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UIBuff : MonoBehaviour {
	public GameManager gameManager;
	public DemonsManager demonsManager;
	private HeroManager heroManager01;
	private HeroManager heroManager02;
	private HeroManager heroManager03;
	private HeroManager heroManager04;
	private HeroManager heroManager05;
	private HeroManager heroManager06;

	public GameObject hero01GO;
	public GameObject hero02GO;
	public GameObject hero03GO;
	public GameObject hero04GO;
	public GameObject hero05GO;
	public GameObject hero06GO;

	public int buffID;
	public float buffCD;
	private Text text;
	private Animator animator;

	/// <summary>
	/// Seconds since SetBuff; inside the for loops, i is the local counter, not this timer.
	/// </summary>
	private float i;

	private List<GameObject> gameObjectList = new List<GameObject>();
	
	private float i_ziDong;
	private float ziDongTime;
	public bool isZiDongGongJi;
	// Use this for initialization

	void Start () {
		Init();
	}

	/// <summary>
	/// Replaces the inspector references with the objects found by the names GameManager and
	/// Demons.
	/// </summary>
	private void Init(){
		text = transform.FindChild("Text").GetComponent<Text>();
		gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();
		demonsManager = GameObject.Find("Demons").GetComponent<DemonsManager>();
		if(buffID == 2){
			heroManager01 = hero01GO.GetComponent<HeroManager>();
			heroManager02 = hero02GO.GetComponent<HeroManager>();
			heroManager03 = hero03GO.GetComponent<HeroManager>();
			heroManager04 = hero04GO.GetComponent<HeroManager>();
			heroManager05 = hero05GO.GetComponent<HeroManager>();
			heroManager06 = hero06GO.GetComponent<HeroManager>();
		}
		animator = this.gameObject.GetComponent<Animator>();
	}

	public void SetBuff(){
		i = 0;
		switch(buffID){
		case 1:
			GameManager.instance.TapDamageBeiShu = 2;
			break;
		case 2:
			// Copies herosList, so the restore at expiry reaches the same heroes even if the list
			// changes meanwhile.
			gameObjectList = new List<GameObject>(demonsManager.herosList);
			for(int i = 0;i < gameObjectList.Count;i++){
				gameObjectList[i].GetComponent<HeroManager>().DamageCDBeiShu = 0.5f;
			}
			break;
		case 3:
			isZiDongGongJi = true;
			i_ziDong = 0;
			ziDongTime = 0;
			break;
		case 4:
			gameManager.EXPBeiShu = 2;
			break;
		default: break;
		}
	}

	// Update is called once per frame
	void Update () {
		SetText();
		i += Time.deltaTime;
		i_ziDong += Time.deltaTime;
		//自动攻击
		while(isZiDongGongJi){
			if(i_ziDong >= ziDongTime && !demonsManager.isDead){
				ziDongTime += 0.3f;
				demonsManager.AIDemonsTap();
			}else{
				break;
			}
		}

		// Expires once i reaches buffCD.
		if(i >= buffCD-5 && i >= buffCD ){
			i = 0;
			switch(buffID){
			case 1:
				GameManager.instance.TapDamageBeiShu = 1;
				break;
			case 2:
				for(int i = 0;i < gameObjectList.Count;i++){
					gameObjectList[i].GetComponent<HeroManager>().DamageCDBeiShu = 1;
				}
				break;
			case 3:
				isZiDongGongJi = false;
				break;
			case 4:
				gameManager.EXPBeiShu = 1;
				break;
			default:break;
			}
			this.gameObject.SetActive(false);
		}
	}
	private void SetText(){
		// Truncates to whole seconds: buffCD 30 and i 12.7 show "17秒".
		text.text = ((int)(buffCD - i)).ToString() + "秒";
	}
}
