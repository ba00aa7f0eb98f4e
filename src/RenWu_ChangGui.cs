/*
 * Runs a tap-count task in which every 1000 taps can be claimed for one gem. Each frame, Update
 * takes GameManager.instance.TapCiShu, subtracts 1000 for each earlier claim, shows the remainder
 * as text and a fill, and swaps the button sprite once the remainder reaches 1000. A click claims
 * only at that point, and the number of claims is saved under ciShuKey.
 */
using UnityEngine;
using UnityEngine.UI;

public class RenWu_ChangGui : MonoBehaviour 
{
	long zongMuBiao;
	string neiRong;
	
	private Text neiRongText;
	
	long dangQian;
	
	private Image jinDuTiao;
	string jinSuString;
	
	private Text jinDuText;
	
	int renWuCiShu;
	string ciShuKey = "CiShu_Key";
	
	private Text jiangLiText;
	
	int jiangLi = 1;
	
	private Button myButton;
	
	public Sprite[] buttonSprite;
	private Image buttonImage;
	
	private Text buttonText;

	public GameObject gamemanagerGO;

	private GameManager gameManager;
	private GameGUI gameGUI;

	void Start () 
	{
		Init ();
	}
	
	private void Init(){

		gameManager = gamemanagerGO.GetComponent<GameManager> ();
		gameGUI = gamemanagerGO.GetComponent<GameGUI> ();

		jinDuTiao = transform.FindChild ("JinDu/WanCheng").GetComponent<Image> ();
		jinDuText = transform.FindChild ("JinDu/JinDuText").GetComponent<Text> ();
		jiangLiText = transform.FindChild ("JiangLi_Text/Text").GetComponent<Text> ();
		neiRongText = transform.FindChild ("NeiRong_Text").GetComponent<Text> ();
		myButton = transform.FindChild ("Button").GetComponent<Button> ();
		buttonText = transform.FindChild ("Button/Text").GetComponent<Text> ();
		buttonImage = transform.FindChild ("Button").GetComponent<Image> ();
		
		renWuCiShu = PlayerPrefs.GetInt (ciShuKey, 0);
	}

	public void OnClick(){

		LingQu ();
	}

	private void LingQu(){

		//已完成
		if (dangQian >= zongMuBiao) {
			renWuCiShu++;
			
			PlayerPrefs.SetInt (ciShuKey, renWuCiShu);
			gameManager.AddBaoShi (jiangLi);
			gameGUI.SetTiShi ("获得宝石+" + jiangLi + "颗", 0f);
		} 
		
	}
	
	// Update is called once per frame
	void Update () 
	{
		
		neiRongText.text = "每完成" + zongMuBiao  + "次点击";
		
		jiangLiText.text = jiangLi.ToString ();
		
		zongMuBiao = 1000;
		
		// Example: 2350 taps with renWuCiShu 2 gives 2350 - 2000 = 350.
		dangQian = GameManager.instance.TapCiShu - (zongMuBiao * renWuCiShu);
		
		jinDuText.text = dangQian + "/" + zongMuBiao;
		
		// The float cast keeps the fraction from truncating; 350 taps fills 0.35 of the bar.
		jinDuTiao.fillAmount = (float)dangQian / zongMuBiao;
		
		buttonImage.sprite = buttonSprite [0];
		buttonText.text = "未达成";
		//已完成
		if (dangQian >= zongMuBiao) {
			
			buttonImage.sprite = buttonSprite [1];
			buttonText.text = "领取";
		}
		
	}

}
