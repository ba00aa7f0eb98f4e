/*
 * Drives one achievement row for one hero. At start it reads the claimed tier for heroID from
 * PlayerPrefs, and every frame it refreshes the row's icon, title, stars, reward, progress bar and
 * button from the hero's level and the current tier's target. OnClick calls LingQu, which checks
 * that the target is met, raises the tier, saves it under that hero's key, adds the tier's reward
 * through GameManager and shows a GameGUI notice. LingQu relies on dangQian, zongMuBiao and
 * jiangLi as last written by Update, so the display and the claim check share those fields.
 */
using UnityEngine;  


using UnityEngine.UI;

public class ChengJiu_05 : MonoBehaviour

{



    private Text nameText;



    public int heroID;



    public Sprite[] touXiangSprite;

    private Image touXiangImage;



    private int heroLevel;



    /// <summary>
    /// There is one PlayerPrefs key per heroID from 1 to 6. The same key is read in Start and
    /// written in LingQu, so both switches must map IDs the same way.
    /// </summary>
    private string levelKey01 = "HeroCJ01_Key";

    private string levelKey02 = "HeroCJ02_Key";

    private string levelKey03 = "HeroCJ03_Key";

    private string levelKey04 = "HeroCJ04_Key";

    private string levelKey05 = "HeroCJ05_Key";

    private string levelKey06 = "HeroCJ06_Key";



    private string neiRong;

    private Text neiRongText;



    /// <summary>
    /// Target hero level for the current tier, taken from zongMuBiao01..03 in Update. The default
    /// branch does not reassign it, so there it keeps the last tier's value.
    /// </summary>
    private int zongMuBiao;

    public int zongMuBiao01;

    public int zongMuBiao02;

    public int zongMuBiao03;



    /// <summary>
    /// Hero level read from heroManager each frame. It feeds both the progress bar and the claim
    /// check in LingQu.
    /// </summary>
    private int dangQian;

    private Image jinDuTiao;

    private string jinSuString;

    private Text jinDuText;



    /// <summary>
    /// Claimed tier, 1 to 3 while a tier is open. Any other value, including 0 when heroID is
    /// outside 1 to 6, falls to the default finished display.
    /// </summary>
    private int level;



    private Image xingXingImage01, xingXingImage02, xingXingImage03;

    public Sprite[] xingXingSprite;



    private int jiangLi;

    public int jiangLi01;

    public int jiangLi02;

    public int jiangLi03;

    private Text jiangLiText;



    private GameManager gameManager;

    private HeroManager heroManager;

    private GameGUI gameGUI;



    private Button myButton;

    public Sprite[] buttonSprite;

    private Image buttonImage;

    private Text buttonText;



    public GameObject gameManagerGO;

    public GameObject heroGO;

    void Start()

    {

        Init();

        // The tier defaults to 1 when nothing has been saved, so a new hero starts at the first
        // tier. An heroID outside 1 to 6 matches no case and leaves level at 0.
        switch (heroID)

        {

            case 1:

                level = PlayerPrefs.GetInt(levelKey01, 1);

                break;

            case 2:

                level = PlayerPrefs.GetInt(levelKey02, 1);

                break;

            case 3:

                level = PlayerPrefs.GetInt(levelKey03, 1);

                break;

            case 4:

                level = PlayerPrefs.GetInt(levelKey04, 1);

                break;

            case 5:

                level = PlayerPrefs.GetInt(levelKey05, 1);

                break;

            case 6:

                level = PlayerPrefs.GetInt(levelKey06, 1);

                break;

        }
    }



    public void OnClick()

    {

        LingQu();

    }



    /// <summary>
    /// Caches components from the two referenced objects and from named children of this row. Every
    /// child path below must exist in the row's hierarchy, and Start calls this before the first
    /// Update uses these fields.
    /// </summary>
    void Init()

    {

        gameManager = gameManagerGO.GetComponent<GameManager>();

        heroManager = heroGO.GetComponent<HeroManager>();

        gameGUI = gameManagerGO.GetComponent<GameGUI>();



        touXiangImage = gameObject.transform.FindChild("Icon").GetComponent<Image>();

        jinDuTiao = gameObject.transform.FindChild("JinDu/WanCheng").GetComponent<Image>();

        jinDuText = gameObject.transform.FindChild("JinDu/JinDuText").GetComponent<Text>();

        nameText = gameObject.transform.FindChild("Name_Text").GetComponent<Text>();



        xingXingImage01 = gameObject.transform.FindChild("Icon/XingXing01").GetComponent<Image>();

        xingXingImage02 = gameObject.transform.FindChild("Icon/XingXing02").GetComponent<Image>();

        xingXingImage03 = gameObject.transform.FindChild("Icon/XingXing03").GetComponent<Image>();



        jiangLiText = gameObject.transform.FindChild("JiangLi_Text/Text").GetComponent<Text>();

        neiRongText = gameObject.transform.FindChild("NeiRong_Text").GetComponent<Text>();



        myButton = gameObject.transform.FindChild("Button").GetComponent<Button>();

        buttonText = gameObject.transform.FindChild("Button/Text").GetComponent<Text>();

        buttonImage = gameObject.transform.FindChild("Button").GetComponent<Image>();

    }



    void Update()

    {

        // The unlock check reads the level held by GameManager.instance, while progress reads
        // heroManager. An heroID outside 1 to 6 leaves heroLevel at 0, which shows the locked
        // view.
        switch (heroID)

        {

            case 1:

                heroLevel = GameManager.instance.Hero01Level;

                break;

            case 2:

                heroLevel = GameManager.instance.Hero02Level;

                break;

            case 3:

                heroLevel = GameManager.instance.Hero03Level;

                break;

            case 4:

                heroLevel = GameManager.instance.Hero04Level;

                break;

            case 5:

                heroLevel = GameManager.instance.Hero05Level;

                break;

            case 6:

                heroLevel = GameManager.instance.Hero06Level;

                break;

        }



        if (heroLevel > 0)

        {

            touXiangImage.sprite = touXiangSprite[1];



            // The tier picks the title, target, reward and how many stars use sprite 1: none at
            // tier 1, one at tier 2, two at tier 3 and all three in default.
            switch (level)

            {

                case 1:

                    nameText.text = "【弱鸡】";

                    neiRongText.text = "英雄等级提升到" + zongMuBiao01 + "级";



                    xingXingImage01.sprite = xingXingSprite[0];

                    xingXingImage02.sprite = xingXingSprite[0];

                    xingXingImage03.sprite = xingXingSprite[0];



                    jiangLi = jiangLi01;

                    jiangLiText.text = jiangLi.ToString();



                    dangQian = heroManager.HeroLevel;

                    zongMuBiao = zongMuBiao01;

                    jinDuText.text = dangQian + "/" + zongMuBiao;

                    // The cast to float avoids integer division. For example, HeroLevel 7 with
                    // target 10 gives the text "7/10" and a fill of 0.7.
                    jinDuTiao.fillAmount = (float)dangQian / zongMuBiao;



                    // The button is reset to sprite 0 and "未达成" every frame. It switches to sprite
                    // 1 and "领取" only when dangQian has reached the target.
                    buttonImage.sprite = buttonSprite[0];

                    buttonText.text = "未达成";



                    if (dangQian >= zongMuBiao)

                    {

                        buttonImage.sprite = buttonSprite[1];

                        buttonText.text = "领取";

                    }



                    break;

                case 2:

                    nameText.text = "【菜鸟】";

                    neiRongText.text = "英雄等级提升到" + zongMuBiao02 + "级";



                    xingXingImage01.sprite = xingXingSprite[1];

                    xingXingImage02.sprite = xingXingSprite[0];

                    xingXingImage03.sprite = xingXingSprite[0];



                    jiangLi = jiangLi02;

                    jiangLiText.text = jiangLi.ToString();



                    dangQian = heroManager.HeroLevel;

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

                    nameText.text = "【强者】";

                    neiRongText.text = "英雄等级提升到" + zongMuBiao03 + "级";



                    xingXingImage01.sprite = xingXingSprite[1];

                    xingXingImage02.sprite = xingXingSprite[1];

                    xingXingImage03.sprite = xingXingSprite[0];



                    jiangLi = jiangLi03;

                    jiangLiText.text = jiangLi.ToString();



                    dangQian = heroManager.HeroLevel;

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

                // Reached after the third tier has been claimed (level 4) or with level 0. Here
                // zongMuBiao03 is used directly, and the button shows sprite 2 and "已达成".
                default:

                    nameText.text = "【强者】";

                    neiRongText.text = "英雄等级提升到" + zongMuBiao03 + "级";



                    xingXingImage01.sprite = xingXingSprite[1];

                    xingXingImage02.sprite = xingXingSprite[1];

                    xingXingImage03.sprite = xingXingSprite[1];



                    jiangLi = jiangLi03;

                    jiangLiText.text = jiangLi.ToString();



                    dangQian = heroManager.HeroLevel;



                    jinDuText.text = dangQian + "/" + zongMuBiao03;

                    jinDuTiao.fillAmount = (float)dangQian / zongMuBiao03;



                    buttonImage.sprite = buttonSprite[2];

                    buttonText.text = "已达成";

                    break;

            }

        }

        else

        {

            // Locked hero: placeholders, all stars on sprite 0 and an empty bar. dangQian and
            // zongMuBiao keep their old values, but LingQu still refuses because heroLevel is not
            // above 0.
            nameText.text = "???";

            touXiangImage.sprite = touXiangSprite[0];

            neiRongText.text = "????";



            xingXingImage01.sprite = xingXingSprite[0];

            xingXingImage02.sprite = xingXingSprite[0];

            xingXingImage03.sprite = xingXingSprite[0];



            jiangLiText.text = "???";

            jinDuTiao.fillAmount = 0f;



            buttonImage.sprite = buttonSprite[0];

            buttonText.text = "未解锁";

        }



    }



    /// <summary>
    /// Claims the current tier. level &lt;= 3 stops claims after the last tier. heroLevel &gt; 0
    /// blocks locked heroes, and also blocks a click before Update has read a level, when dangQian
    /// and zongMuBiao are both still 0. For example, at tier 2 with HeroLevel at the target, level
    /// becomes 3, is saved, and jiangLi02 gems are added.
    /// </summary>
    private void LingQu()

    {

        if (level <= 3 && dangQian >= zongMuBiao && heroLevel > 0)

        {

            // The tier is raised before saving, so the stored value is the next tier to claim. The
            // next Update then shows that tier's target and reward.
            level++;

            switch (heroID)

            {

                case 1:

                    PlayerPrefs.SetInt(levelKey01, level);

                    break;

                case 2:

                    PlayerPrefs.SetInt(levelKey02, level);

                    break;

                case 3:

                    PlayerPrefs.SetInt(levelKey03, level);

                    break;

                case 4:

                    PlayerPrefs.SetInt(levelKey04, level);

                    break;

                case 5:

                    PlayerPrefs.SetInt(levelKey05, level);

                    break;

                case 6:

                    PlayerPrefs.SetInt(levelKey06, level);

                    break;

            }

            gameManager.AddBaoShi(jiangLi);



            gameGUI.SetTiShi("获得宝石+" + jiangLi + "颗", 0f);

        }

    }

}
