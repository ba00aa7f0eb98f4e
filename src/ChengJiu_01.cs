/*
 * Runs one three-tier achievement card that tracks the player's cumulative tap count. The current
 * tier is saved in PlayerPrefs under levelKey, and Start reads it back, using 1 when nothing is
 * saved. Each frame, Update rebuilds the whole card from gameManager.TapCiShu for that tier: icon,
 * stars, reward, progress text, bar and button look. OnClick goes to LingQu, which uses the
 * dangQian and zongMuBiao values Update last wrote to advance the tier and pay gems through
 * gameManager and gameGUI. After the third claim the tier is 4, and the card stays in its finished
 * state.
 */
using UnityEngine;
using UnityEngine.UI;
public class ChengJiu_01 : MonoBehaviour
{
    private Text nameText;
    public Sprite[] touXiangSprite;
    private Image touXiangImage;
    private string neiRong;
    private Text neiRongText;
    private long zongMuBiao;
    [SerializeField]
    private long zongMuBiao01;
    [SerializeField]
    private long zongMuBiao02;
    [SerializeField]
    private long zongMuBiao03;
    private long dangQian;
    private Image jinDuTiao;
    private string jinSuString;
    private Text jinDuText;
    /// <summary>
    /// Each achievement class has its own key, so each card keeps its own saved tier.
    /// </summary>
    private string levelKey = "CJ01_Level_Key";
    private int level;
    private Image xingXingImage01;
    private Image xingXingImage02;
    private Image xingXingImage03;
    public Sprite[] xingXingSprite;

    private int jiangLi;
    private Text jiangLiText;

    private GameManager gameManager;
    private GameGUI gameGUI;
    private Button myButton;
    public Sprite[] buttonSprite;
    private Image buttonImage;
    private Text buttonText;
    public GameObject gamemanagerGO;
    // Use this for initialization
    void Start()
    {
        // Init has to run before Update touches any widget. Start runs before the first Update, so
        // the references are set in time.
        Init();
        level = PlayerPrefs.GetInt(levelKey,1);
	}
    public void OnClick()
    {
        LingQu();
    }
    private void Init()
    {
        // Children are found by fixed paths, so the prefab must keep this hierarchy. If a child is
        // missing, FindChild returns null and the GetComponent call on it throws.
        touXiangImage = this.gameObject.transform.FindChild("Icon").GetComponent<Image>();
        gameManager = gamemanagerGO.GetComponent<GameManager>();
        gameGUI = gamemanagerGO.GetComponent<GameGUI>();
        jinDuTiao = this.gameObject.transform.FindChild("JinDu/WanCheng").GetComponent<Image>();
        jinDuText = this.gameObject.transform.FindChild("JinDu/JinDuText").GetComponent<Text>();
        nameText = this.gameObject.transform.FindChild("Name_Text").GetComponent<Text>();
        xingXingImage01 = this.gameObject.transform.FindChild("Icon/XingXing01").GetComponent<Image>();
        xingXingImage02 = this.gameObject.transform.FindChild("Icon/XingXing02").GetComponent<Image>();
        xingXingImage03 = this.gameObject.transform.FindChild("Icon/XingXing03").GetComponent<Image>();
        jiangLiText = this.gameObject.transform.FindChild("JiangLi_Text/Text").GetComponent<Text>();
        neiRongText = this.gameObject.transform.FindChild("NeiRong_Text").GetComponent<Text>();
        myButton = this.gameObject.transform.FindChild("Button").GetComponent<Button>();
        buttonText = this.gameObject.transform.FindChild("Button/Text").GetComponent<Text>();
        buttonImage = this.gameObject.transform.FindChild("Button").GetComponent<Image>();
    }
	// Update is called once per frame
	void Update () {
        // The tier picks the icon, the reward and where this tier's share of the running tap total
        // begins. The number of stars given xingXingSprite[1] grows from none at tier 1 to all
        // three in the finished state.
        switch (level)
        {
            case 1:
                touXiangImage.sprite = touXiangSprite[0];
                nameText.text = "【初级麒麟臂】";
                neiRongText.text = "累计点击"+zongMuBiao+"次";
                xingXingImage01.sprite = xingXingSprite[0];
                xingXingImage02.sprite = xingXingSprite[0];
                xingXingImage03.sprite = xingXingSprite[0];
                jiangLi = 2;
                jiangLiText.text = jiangLi.ToString();
                dangQian = gameManager.TapCiShu;
                zongMuBiao = zongMuBiao01;
                jinDuText.text = dangQian +"/"+ zongMuBiao;
                // The cast makes the division fractional; long division would give 0 until the
                // goal is met. For example, 40 taps against a target of 100 gives 0.4.
                // Image.fillAmount clamps to 0..1, so an overshoot shows a full bar.
                jinDuTiao.fillAmount = (float)dangQian / zongMuBiao;
                buttonImage.sprite = buttonSprite[0];
                buttonText.text = "未达成";
                // The unmet look is set every frame and only overwritten here. That keeps the
                // button correct whichever way the count moved since the last frame.
                if (dangQian >= zongMuBiao)
                {

                    buttonImage.sprite = buttonSprite[1];
                    buttonText.text = "领取";
                }
                break;
            case 2:
                touXiangImage.sprite = touXiangSprite[1];
                nameText.text = "【进阶麒麟臂】";
                neiRongText.text = "累计点击" + zongMuBiao02 + "次";
                xingXingImage01.sprite = xingXingSprite[1];
                xingXingImage02.sprite = xingXingSprite[0];
                xingXingImage03.sprite = xingXingSprite[0];
                jiangLi = 10;
                jiangLiText.text = jiangLi.ToString();
                // Progress counts only the taps after tier 1's target. For example, zongMuBiao01 =
                // 100, zongMuBiao02 = 500 and 350 total taps give dangQian = 250 and the text
                // "250/500".
                dangQian = gameManager.TapCiShu-zongMuBiao01;
                zongMuBiao = zongMuBiao02;
                jinDuText.text = dangQian + "/" + zongMuBiao;
                jinDuTiao.fillAmount = (float)dangQian / zongMuBiao;
                buttonImage.sprite = buttonSprite[0];
                buttonText.text = "未达成";
                if (dangQian >= zongMuBiao)
                {
                    buttonImage.sprite = buttonSprite[1];
                    buttonText.text = "领取";
                }
                break;
            case 3:
                touXiangImage.sprite = touXiangSprite[2];
                nameText.text = "【终极麒麟臂】";
                neiRongText.text = "累计点击" + zongMuBiao03 + "次";
                xingXingImage01.sprite = xingXingSprite[1];
                xingXingImage02.sprite = xingXingSprite[1];
                xingXingImage03.sprite = xingXingSprite[0];
                jiangLi = 100;
                jiangLiText.text = jiangLi.ToString();
                // Both earlier targets are taken off the running total. With 100 and 500 as
                // earlier targets and 900 taps, this tier shows 300.
                dangQian = gameManager.TapCiShu - zongMuBiao01 - zongMuBiao02;
                zongMuBiao = zongMuBiao03;
                jinDuText.text = dangQian + "/" + zongMuBiao;
                jinDuTiao.fillAmount = (float)dangQian / zongMuBiao;
                buttonImage.sprite = buttonSprite[0];
                buttonText.text = "未达成";
                if (dangQian >= zongMuBiao)
                {
                    buttonImage.sprite = buttonSprite[1];
                    buttonText.text = "领取";
                }
                break;
            // Reached once tier 3 has been claimed (tier 4), or for any other saved value. It
            // shows all three stars lit and buttonSprite[2] with the finished label. zongMuBiao is
            // not reassigned here, and jiangLiText keeps its previous text.
            default:
                touXiangImage.sprite = touXiangSprite[2];
                nameText.text = "【终极麒麟臂】";
                neiRongText.text = "累计点击" + zongMuBiao03 + "次";
                xingXingImage01.sprite = xingXingSprite[1];
                xingXingImage02.sprite = xingXingSprite[1];
                xingXingImage03.sprite = xingXingSprite[1];
                jiangLi = 100;
                dangQian = gameManager.TapCiShu - zongMuBiao01 - zongMuBiao02;
                jinDuText.text = dangQian + "/" + zongMuBiao03;
                jinDuTiao.fillAmount = (float)dangQian / zongMuBiao03;
                buttonImage.sprite = buttonSprite[2];
                buttonText.text = "已达成";
                break;
        }
                
	}
    /// <summary>
    /// A claim works only at tiers 1 to 3, and only when the progress Update last computed has
    /// reached the tier target; any other click does nothing. The tier is raised and saved before
    /// the gems are paid, and the next Update redraws the card for the new tier.
    /// </summary>
    private void LingQu()
    {

        if (level <= 3 && dangQian >= zongMuBiao)
        {
            level++;
            PlayerPrefs.SetInt(levelKey,level);
            gameManager.AddBaoShi(jiangLi);
            gameGUI.SetTiShi("获得宝石+" + jiangLi + "颗", 0);
        }
    }
}
