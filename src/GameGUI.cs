/*
 * The game screen's own UI, beside GameManager. SetTiShi and SetTiShi_01 show a line in the tip
 * bar or in the warning tip bar after a delay in scaled time, so a tip asked for while a dialogue
 * holds time shows once it closes; each tip stays tiShiTime seconds. OpenCloseUI opens a closed
 * panel and closes an open one. LiXianDuiBai shows the offline dialogue through the scene's
 * DuiBaiManager; the dialogue's next button closes it only while that dialogue shows, since the
 * same button drives the tutorial. Each frame the player's EXP (龙息) is shown.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class GameGUI : MonoBehaviour {

	public static GameGUI instance = null;

	public GameObject fuHuo;
	public GameObject GuangGaoZheZhaoGO;

	[SerializeField]
	private GameObject tiShiGO;
	[SerializeField]
	private GameObject tiShiGO_01;
	private Text tiShi_Text;
	private Text tiShi_Text_01;
	[SerializeField]
	private float tiShiTime;
	private float i_TiShi;
	private float i_TiShi_01;

	[SerializeField]
	private Text expText;

	[SerializeField]
	private GameObject duiBaiGO;
	private DuiBaiManager duiBaiManager;
	[SerializeField]
	private Sprite liXianBeiJing;
	[SerializeField]
	private Sprite liXianJiaoSe;
	private bool isLiXian;

	void Awake () {
		if (instance == null) {
			instance = this;
		}
	}

	void Start () {
		Init ();
	}

	private void Init () {
		tiShi_Text = tiShiGO.transform.FindChild ("Text").GetComponent<Text> ();
		tiShi_Text_01 = tiShiGO_01.transform.FindChild ("Text").GetComponent<Text> ();
		duiBaiManager = duiBaiGO.GetComponent<DuiBaiManager> ();
		duiBaiGO.transform.FindChild ("NeiRong/Button_Next").GetComponent<Button> ().onClick.AddListener (LiXianXiaoShi);
	}

	public void SetTiShi (string neiRong, float time) {
		StartCoroutine (XianShiTiShi (neiRong, time, false));
	}

	public void SetTiShi_01 (string neiRong, float time) {
		StartCoroutine (XianShiTiShi (neiRong, time, true));
	}

	private IEnumerator XianShiTiShi (string neiRong, float time, bool isJingGao) {
		yield return new WaitForSeconds (time);
		if (isJingGao) {
			tiShi_Text_01.text = neiRong;
			tiShiGO_01.SetActive (true);
			i_TiShi_01 = tiShiTime;
		} else {
			tiShi_Text.text = neiRong;
			tiShiGO.SetActive (true);
			i_TiShi = tiShiTime;
		}
	}

	public void OpenCloseUI (GameObject ui) {
		ui.SetActive (!ui.activeSelf);
	}

	/// <summary>
	/// 1 for an absence under a day, 2 for a day or more.
	/// </summary>
	public void LiXianDuiBai (int a) {
		if (a == 1) {
			duiBaiManager.DuiBaiChuXian (liXianBeiJing, liXianJiaoSe, "战士", "你终于回来了！你不在的时候我们一直在和怪物战斗，这是大家攒下的龙息。");
		} else {
			duiBaiManager.DuiBaiChuXian (liXianBeiJing, liXianJiaoSe, "战士", "你离开了一整天！我们守了一天一夜，这是大家攒下的龙息，快来看看吧。");
		}
		isLiXian = true;
	}

	private void LiXianXiaoShi () {
		if (isLiXian) {
			isLiXian = false;
			duiBaiManager.DuiBaiXiaoShi ();
		}
	}

	void Update () {
		expText.text = "龙息：" + GameManager.instance.EXP;

		if (tiShiGO.activeSelf) {
			i_TiShi -= Time.deltaTime;
			if (i_TiShi <= 0) {
				tiShiGO.SetActive (false);
			}
		}
		if (tiShiGO_01.activeSelf) {
			i_TiShi_01 -= Time.deltaTime;
			if (i_TiShi_01 <= 0) {
				tiShiGO_01.SetActive (false);
			}
		}
	}
}
