/*
 * Runs one three-tier achievement card for completed tasks, read from renWuManager.RenWuShuLiang.
 * After Init binds the child widgets and the task and game components, Start restores the saved
 * tier from PlayerPrefs, falling back to 1. Update then rebuilds the card each frame, working out
 * how many tasks fall inside the current tier and whether its target is met. A button click
 * reaches LingQu, which relies on that frame's dangQian and zongMuBiao to advance, save and
 * reward. After the third claim, the default branch shows a finished card that can no longer be
 * claimed.
 */
using UnityEngine;
using UnityEngine.UI;
public class ChengJiu_03 : MonoBehaviour
{
    private Text nameText;
    public Sprite[] touXiangSprite;
    private Image touXiangImage;
    private string neiRong;
    private Text neiRongText;
    private int zongMuBiao;
    /// <summary>
    /// Per-tier inspector targets, each counted after the earlier tiers' targets. With 10, 30 and
    /// 60, the last tier completes at 100 total tasks.
    /// </summary>
    public int zongMuBiao01;
    public int zongMuBiao02;
    public int zongMuBiao03;
    private int dangQian;
    private Image jinDuTiao;
    private string jinSuString;
    private Text jinDuText;
    /// <summary>
    /// This key is unique to this card, so its saved tier is separate from the other achievement
    /// cards.
    /// </summary>
    private string levelKey = "CJ03_Level_Key";
    private int level;
    private Image xingXingImage01;
    private Image xingXingImage02;
    private Image xingXingImage03;
    public Sprite[] xingXingSprite;

    private int jiangLi;
    /// <summary>
    /// Inspector rewards for tiers 1 to 3. The active one is copied into jiangLi by Update and paid
    /// by LingQu.
    /// </summary>
    public int jiangLi01;
    public int jiangLi02;
    public int jiangLi03;
    private Text jiangLiText;

    private RenWuManager renWuManager;

    private GameManager gameManager;
    private GameGUI gameGUI;
    private Button myButton;
    public Sprite[] buttonSprite;
    private Image buttonImage;
    private Text buttonText;
    public GameObject renWuGO;
    public GameObject gameManagerGO;
    // Use this for initialization
    void Start()
    {
        // Init comes first because every widget Update writes to is resolved there. The saved tier
        // is read afterwards and decides which branch Update draws.
        Init();
        level = PlayerPrefs.GetInt(levelKey, 1);
    }
    public void OnClick()
    {
        LingQu();
    }
    private void Init()
    {
        touXiangImage = this.gameObject.transform.FindChild("Icon").GetComponent<Image>();
        // renWuGO and gameManagerGO must be assigned in the inspector and carry these components.
        // Otherwise Init throws and the card stays unset.
        renWuManager = renWuGO.GetComponent<RenWuManager>();
        gameManager = gameManagerGO.GetComponent<GameManager>();
        gameGUI = gameManagerGO.GetComponent<GameGUI>();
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
    void Update()
    {
        // The saved tier picks the branch. Each higher tier lights one more star with
        // xingXingSprite[1], uses the next icon and reward, and subtracts one more earlier target
        // from the task total.
        switch (level)
        {
            case 1:
                touXiangImage.sprite = touXiangSprite[0];
                nameText.text = "【任务新手】";
                neiRongText.text = "完成" + zongMuBiao + "次任务";
                xingXingImage01.sprite = xingXingSprite[0];
                xingXingImage02.sprite = xingXingSprite[0];
                xingXingImage03.sprite = xingXingSprite[0];
                jiangLi = jiangLi01;
                jiangLiText.text = jiangLi.ToString();
                dangQian = renWuManager.RenWuShuLiang;
                zongMuBiao = zongMuBiao01;
                jinDuText.text = dangQian + "/" + zongMuBiao;
                // The float cast keeps the fraction: 4 of 10 tasks fills the bar to 0.4, not 0.
                // Values above 1 are clamped by fillAmount.
                jinDuTiao.fillAmount = (float)dangQian / zongMuBiao;
                buttonImage.sprite = buttonSprite[0];
                buttonText.text = "未达成";
                // The button is reset to the unmet look every frame, then switched to
                // buttonSprite[1] with the claim label when the task count reaches the target.
                if (dangQian >= zongMuBiao)
                {

                    buttonImage.sprite = buttonSprite[1];
                    buttonText.text = "领取";
                }
                break;
            case 2:
                touXiangImage.sprite = touXiangSprite[1];
                nameText.text = "【任务高手】";
                neiRongText.text = "完成" + zongMuBiao02 + "次任务";
                xingXingImage01.sprite = xingXingSprite[1];
                xingXingImage02.sprite = xingXingSprite[0];
                xingXingImage03.sprite = xingXingSprite[0];
                jiangLi = jiangLi02;
                jiangLiText.text = jiangLi.ToString();
                // Tasks counted toward tier 2 exclude the first target. For example, with 10 and
                // 30 as targets and 25 tasks done, the card shows "15/30".
                dangQian = renWuManager.RenWuShuLiang - zongMuBiao01;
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
                nameText.text = "【任务达人】";
                neiRongText.text = "完成" + zongMuBiao03 + "次任务";
                xingXingImage01.sprite = xingXingSprite[1];
                xingXingImage02.sprite = xingXingSprite[1];
                xingXingImage03.sprite = xingXingSprite[0];
                jiangLi = jiangLi03;
                jiangLiText.text = jiangLi.ToString();
                // With targets 10, 30 and 60 and 70 tasks done, this gives 30 and the text
                // "30/60".
                dangQian = renWuManager.RenWuShuLiang - zongMuBiao01 - zongMuBiao02;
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
            // This branch applies for tier 4, reached by claiming tier 3, or any unexpected stored
            // value. All stars are lit and the button shows buttonSprite[2] with the finished
            // label. jiangLiText and zongMuBiao are left as they were.
            default:
                touXiangImage.sprite = touXiangSprite[2];
                nameText.text = "【任务达人】";
                neiRongText.text = "完成" + zongMuBiao03 + "次任务";
                xingXingImage01.sprite = xingXingSprite[1];
                xingXingImage02.sprite = xingXingSprite[1];
                xingXingImage03.sprite = xingXingSprite[1];
                jiangLi = jiangLi03;
                dangQian = renWuManager.RenWuShuLiang - zongMuBiao01 - zongMuBiao02;
                jinDuText.text = dangQian + "/" + zongMuBiao03;
                jinDuTiao.fillAmount = (float)dangQian / zongMuBiao03;
                buttonImage.sprite = buttonSprite[2];
                buttonText.text = "已达成";
                break;
        }

    }
    /// <summary>
    /// The claim is refused unless the tier is 3 or below and the last computed task progress meets
    /// the tier target. On success the tier is incremented and saved, gems are added, and a notice
    /// shows how many.
    /// </summary>
    private void LingQu()
    {

        if (level <= 3 && dangQian >= zongMuBiao)
        {
            level++;
            PlayerPrefs.SetInt(levelKey, level);
            gameManager.AddBaoShi(jiangLi);
            gameGUI.SetTiShi("获得宝石+" + jiangLi + "颗", 0);
        }
    }
}
