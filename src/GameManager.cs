/*
 * Keeps one persistent game-state object that loads the player's progress from PlayerPrefs at
 * start, holds it in fields, and writes each change back at once. Start calls Init to fetch the
 * six HeroManager components and the UI and game-center components, then reads levels, tap count,
 * EXP, gems and each hero's unlock, FuZhuang and ZhuangBei values. Hero levels decide which hero
 * objects are active, and SetZhanDouLi then sums tap damage and active hero damage into a power
 * score for the UI and the leaderboard. Every EXP change stamps the current time, and half a
 * second after start TimeSpan turns the time since that stamp into an offline EXP reward. Other
 * objects reach all of this through the static instance and the public properties and Add methods.
 */
using UnityEngine;
using System;
using System.Timers;
using UnityEngine.UI;

public class GameManager : MonoBehaviour
{

    /// <summary>
    /// Clips handed to MusicManager.instance.RandomizeSfx_PlayerHit when the offline EXP dialog is
    /// shown in TimeSpan.
    /// </summary>
    [Header("音效相关")]
    [SerializeField]
    private AudioClip[] playerSound_DuiBai;

    /// <summary>
    /// Holds the last saved time as text in "yyyy-MM-dd HH:mm:ss" form. GetTime writes it and
    /// TimeSpan reads it back from PlayerPrefs.
    /// </summary>
    [Header("存储本次游戏打开时间")]
    [SerializeField]
    private string time_BD;

    //Enabled before DemonsManager or DemonsManager will have an error because
    //GameManager.instance is null since its Awake function wont be called.
    public static GameManager instance = null;

    private MusicManager musicManager;

    /// <summary>
    /// Filled by Init from a component on this same GameObject.
    /// </summary>
    private DemonsManager demonsManager;

    /// <summary>
    /// Assigned in Init from gameCenterGO. It receives achievement progress from Start and
    /// AddTapCiShu, and scores from SetZhanDouLi.
    /// </summary>
    [Header("IOS游戏中心")]
    private GameCenterExample gameCenter;

    public GameObject gameCenterGO;

    /// <summary>
    /// This class only stores and returns this value through HeroFuHuoID.
    /// </summary>
    private int heroFuHuoID;


    /// <summary>
    /// Guide dialog object. Start shows it for new players and hides it once the player reaches 40
    /// taps or unlocks hero 1.
    /// </summary>
    [Header("引导对白01")]
    [SerializeField]
    private GameObject duiBai01GO;

    /// <summary>
    /// Button group that Start activates together with hiding the guide dialog.
    /// </summary>
    [Header("功能按钮组GO")]
    [SerializeField]
    private GameObject gongNengAnNiuGo;

    /// <summary>
    /// Index 0 to 5 maps to hero01 to hero06. Init and Start index all six directly, so the array
    /// needs at least six entries, each with a HeroManager component.
    /// </summary>
    [Header("英雄区域")]
    public GameObject[] heroGO;

    #region "Heroes"

    /*-------------------- Heroes --------------------*/

    private HeroManager hero01;
    private HeroManager hero02;
    private HeroManager hero03;
    private HeroManager hero04;
    private HeroManager hero05;
    private HeroManager hero06;

    //Level
    private int hero01Level;
    //升级增加攻击力和生命值数
    [SerializeField]
    private long hero01UpCost;

    //Base
    [SerializeField]
    private long hero01HP_JiBen;
    //Current + Base + Up
    [SerializeField]
    private long hero01HP;

    //Base
    [SerializeField]
    private long hero01Damage_JiBen;
    //Current + Base + Up
    [SerializeField]
    private long hero01Damage;

    //Zhuang Bei
    private int hero01FuZhuang;
    /// <summary>
    /// Equipment index passed to setHeroSprite by Hero01ZBFZ. Start overwrites it from PlayerPrefs
    /// only when hero 1 is unlocked.
    /// </summary>
    [SerializeField]
    private int hero01ZhuangBei;



    //Level
    private int hero02Level;
    //升级增加攻击力和生命值数
    [SerializeField]
    private long hero02UpCost;

    //Base
    [SerializeField]
    private long hero02HP_JiBen;
    //Current + Base + Up
    [SerializeField]
    private long hero02HP;

    //Base
    [SerializeField]
    private long hero02Damage_JiBen;
    //Current + Base + Up
    [SerializeField]
    private long hero02Damage;

    /// <summary>
    /// Count of FuZhuang purchases for hero 2. It is saved on every AddHero02FuZhuang and loaded in
    /// Start only when hero 2 is unlocked.
    /// </summary>
    private int hero02FuZhuang;
    [SerializeField]
    private int hero02ZhuangBei;

    private int hero03Level;
    [SerializeField]
    private long hero03UpCost;

    //Base
    [SerializeField]
    private long hero03HP_JiBen;
    //Current + Base + Up
    [SerializeField]
    private long hero03HP;

    //Base
    [SerializeField]
    private long hero03Damage_JiBen;
    //Current + Base + Up
    [SerializeField]
    private long hero03Damage;

    //Zhuang Bei
    private int hero03FuZhuang;
    [SerializeField]
    private int hero03ZhuangBei;



    private int hero04Level;
    [SerializeField]
    private long hero04UpCost;

    //Base
    [SerializeField]
    private long hero04HP_JiBen;
    //Current + Base + Up
    [SerializeField]
    private long hero04HP;

    //Base
    [SerializeField]
    private long hero04Damage_JiBen;
    //Current + Base + Up
    [SerializeField]
    private long hero04Damage;

    //Zhuang Bei
    private int hero04FuZhuang;
    [SerializeField]
    private int hero04ZhuangBei;




    private int hero05Level;
    [SerializeField]
    private long hero05UpCost;

    //Base
    [SerializeField]
    private long hero05HP_JiBen;
    //Current + Base + Up
    [SerializeField]
    private long hero05HP;

    //Base
    [SerializeField]
    private long hero05Damage_JiBen;
    //Current + Base + Up
    [SerializeField]
    private long hero05Damage;

    //Zhuang Bei
    private int hero05FuZhuang;
    [SerializeField]
    private int hero05ZhuangBei;



    private int hero06Level;
    [SerializeField]
    private long hero06UpCost;

    //Base
    [SerializeField]
    private long hero06HP_JiBen;
    //Current + Base + Up
    [SerializeField]
    private long hero06HP;

    //Base
    [SerializeField]
    private long hero06Damage_JiBen;
    //Current + Base + Up
    [SerializeField]
    private long hero06Damage;

    //Zhuang Bei
    private int hero06FuZhuang;
    [SerializeField]
    private int hero06ZhuangBei;


    #endregion



    /// <summary>
    /// Player level, defaulting to 1. It scales the offline EXP reward and sets the progress sent
    /// for achievement 04.
    /// </summary>
    private int level;

    #region "Tap的相關參數"

    /// <summary>
    /// Loaded with a default of 1. Start also copies it into tapDamage.
    /// </summary>
    private int tapLevel;

    private long tapDamage;
    /// <summary>
    /// Reset to 1 in every Start and not saved.
    /// </summary>
    private long tapDamageBeiShu;

    //任務：總點擊次數
    private long tapCiShu;
    /// <summary>
    /// Text copy of tapCiShu. PlayerPrefs has no long setter, so the count is stored as a string.
    /// </summary>
    private string tapCiShu_String;






    #endregion

    #region "Healing的相關參數"

    private int healingLevel;
    /// <summary>
    /// Set equal to healingLevel in Start. AddHealingLevel does not update it.
    /// </summary>
    private long healingCost;

    #endregion

    #region "EXP的相關參數"

    //EXP表示玩家擁有當前的EXP
    private long Exp;

    /// <summary>
    /// String form of Exp, used for the same reason as tapCiShu_String.
    /// </summary>
    private string Exp_String;

    //PlayerExp表示玩家本次的EXP
    private long playerExp;
    //EXP當前的輸入倍數
    private int ExpBeiShu;

    #endregion

    #region "战斗力"

    /// <summary>
    /// Recomputed by SetZhanDouLi in Start, so any value set in the Inspector is overwritten.
    /// </summary>
    [SerializeField]
    private long zhanDouLi;
    
    [SerializeField]
    private GameObject zhanDouLiGO;
    private Text zhanDouLi_Text;

    #endregion

    #region "宝石"

    /// <summary>
    /// Gem count, saved as an int under baoShiKey.
    /// </summary>
    private int baoShi;

    private Text baoShiText;

    [SerializeField]
    private GameObject baoShiGo;

    #endregion

    #region "PlayerPrefs"

    /// <summary>
    /// PlayerPrefs looks values up by exact key. Renaming any key string below makes existing saves
    /// read back their default values.
    /// </summary>
    private string timeKey = "Time_Key";

    private string hero01LevelKey = "Hero01Level_Key";
    private string hero01FuZhuangKey = "Hero01FuZhuang_Key";
    private string hero01ZhuangBeiKey = "Hero01ZhuangBei_Key";

    private string hero02LevelKey = "Hero02Level_Key";
    private string hero02FuZhuangKey = "Hero02FuZhuang_Key";
    private string hero02ZhuangBeiKey = "Hero02ZhuangBei_Key";


    private string hero03LevelKey = "Hero03Level_Key";
    private string hero03FuZhuangKey = "Hero03FuZhuang_Key";
    private string hero03ZhuangBeiKey = "Hero03ZhuangBei_Key";


    private string hero04LevelKey = "Hero04Level_Key";
    private string hero04FuZhuangKey = "Hero04FuZhuang_Key";
    private string hero04ZhuangBeiKey = "Hero04ZhuangBei_Key";

    private string hero05LevelKey = "Hero05Level_Key";
    private string hero05FuZhuangKey = "Hero05FuZhuang_Key";
    private string hero05ZhuangBeiKey = "Hero05ZhuangBei_Key";


    private string hero06LevelKey = "Hero06Level_Key";
    private string hero06FuZhuangKey = "Hero06FuZhuang_Key";
    private string hero06ZhuangBeiKey = "Hero06ZhuangBei_Key";

    private string levelKey = "Level_Key";

    private string tapLevelKey = "TapLevel_Key";
    private string tapCiShuKey = "TapCiShu_Key";

    private string healingLevelKey = "HealingLevel_Key";

    private string ExpKey = "Exp_Key";

    private string baoShiKey = "BaoShi_Key";

    #endregion


    /*-------------------- Properties --------------------*/

    #region "OpenTime"

    void GetTime()
    {
        // The saved format must stay parseable by the Convert.ToDateTime call in TimeSpan.
        time_BD = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
        PlayerPrefs.SetString(timeKey, time_BD);
    }

    public void TimeSpan()
    {
        // The literal is only the fallback used when no timestamp has been saved yet.
        time_BD = PlayerPrefs.GetString(timeKey, "2017-5-16 23:36:34");

        // Convert.ToDateTime parses with the current culture's rules.
        DateTime timeEnd = Convert.ToDateTime(time_BD);
        DateTime timeNow = DateTime.Now;


        TimeSpan ts1 = new TimeSpan(timeEnd.Ticks);
        TimeSpan ts2 = new TimeSpan(timeNow.Ticks);
        // Duration makes the span non-negative, so a saved time later than now still yields a
        // positive gap.
        TimeSpan ts = ts1.Subtract(ts2).Duration();


        Debug.Log("Time  Span" + ts.Days +"  "+ ts.Hours + "  "+ ts.Minutes);


        // A gap with no days, no hours and at most 1 whole minute gives no reward. For example 0d
        // 0h 1m 59s returns here, because Minutes is 1.
        if (ts.Days == 0 && ts.Hours == 0 && ts.Minutes <= 1)
        {
            return;
        }
        else
        {
            long a;
            // From one day on, the reward is capped at a full day of 24*60 minutes. For example,
            // level 2 gives 1440*2*100 = 288000.
            if (ts.Days > 0)
            {
                a = 24 * 60 * level * 100;
                MusicManager.instance.RandomizeSfx_PlayerHit(playerSound_DuiBai);
                // Argument 2 picks the dialog for the capped case, and 1 the dialog for the
                // uncapped case below.
                GameGUI.instance.LiXianDuiBai(2);

            }
            else {

                // Counts the whole minutes in the gap. For example, 2h 30m at level 3 gives
                // (120+30)*3*100 = 45000.
                a = (ts.Hours * 60 + ts.Minutes) * level * 100;
                MusicManager.instance.RandomizeSfx_PlayerHit(playerSound_DuiBai);
                GameGUI.instance.LiXianDuiBai(1);
            }
            // The hint shows a before AddEXP multiplies it by ExpBeiShu.
            GameGUI.instance.SetTiShi("获得离线经验+" + a.ToString(), 0.1f);

            // AddEXP also calls GetTime, so the next launch measures its gap from this moment.
            this.AddEXP(a);
        }


    }

    #endregion


    #region "HeroFuHuo"

    public int HeroFuHuoID
    {
        get
        {
            return heroFuHuoID;
        }

        set
        {
             heroFuHuoID = value;
        }
    }

    #endregion


    #region "Hero01"

    /// <summary>
    /// Read-only. It changes only through AddHeroLevel, which also saves it.
    /// </summary>
    public int Hero01Level
    {
        get
        {
            return hero01Level;
        }
    }

    /// <summary>
    /// Per-level increment added to both HP and damage in AddHeroLevel and JiSuanShuXing.
    /// </summary>
    public long Hero01UpCost
    {
        get
        {
            return hero01UpCost;
        }
    }

    public long Hero01HP_JiBen
    {
        get
        {
            return hero01HP_JiBen;
        }
    }

    public long Hero01HP
    {
        get
        {
            return hero01HP;
        }
        set
        {
            hero01HP = value;
        }
    }

    public long Hero01Damage_JiBen
    {
        get
        {
            return hero01Damage_JiBen;
        }
    }

    public long Hero01Damage
    {
        get
        {
            return hero01Damage;
        }
        set
        {
            hero01Damage = value;
        }
    }


    public int Hero01FuZhuang
    {
        get
        {
            return hero01FuZhuang;
        }
    }

    /// <summary>
    /// Buys one FuZhuang for hero 1. It saves the new count, sets the HeroManager multiplier to 2,
    /// scales that hero's HP, refreshes its text and the power score.
    /// </summary>
    public void AddHero01FuZhuang()
    {
        hero01FuZhuang++;
        PlayerPrefs.SetInt(hero01FuZhuangKey, hero01FuZhuang);

        //伙伴加成
        hero01.FuZhuangJiaCheng = 2;
        //将当前HP除以加成前的Max,然后再乘以加成后的值达成等比例提高
        hero01.HeroHPMax *= hero01.FuZhuangJiaCheng;
        // Max HP and current HP are both multiplied by the same factor, so their ratio is kept:
        // 50/100 becomes 100/200. The multiplier is assigned, not accumulated, but each call
        // doubles both HP values again.
        hero01.HeroHP *= hero01.FuZhuangJiaCheng;


        //更新伙伴数值Text
        hero01.SetTexts();

        //戰鬥力
        SetZhanDouLi();

    }

    public int Hero01ZhuangBei
    {
        get
        {
            return hero01ZhuangBei;
        }
    }

    /// <summary>
    /// Saves equipment index a for hero 1 and asks the HeroManager to show the matching sprite. No
    /// range check is made on a here.
    /// </summary>
    public void Hero01ZBFZ(int a)
    {
        hero01ZhuangBei = a;
        PlayerPrefs.SetInt(hero01ZhuangBeiKey, hero01ZhuangBei);

        hero01.setHeroSprite(a);
    }

    #endregion



    #region "Hero02"

    public int Hero02Level
    {
        get
        {
            return hero02Level;
        }
    }

    public long Hero02UpCost
    {
        get
        {
            return hero02UpCost;
        }
    }

    public long Hero02HP_JiBen
    {
        get
        {
            return hero02HP_JiBen;
        }
    }

    public long Hero02HP
    {
        get
        {
            return hero02HP;
        }
        set
        {
            hero02HP = value;
        }
    }

    public long Hero02Damage_JiBen
    {
        get
        {
            return hero02Damage_JiBen;
        }
    }

    public long Hero02Damage
    {
        get
        {
            return hero02Damage;
        }
        set
        {
            hero02Damage = value;
        }
    }


    public int Hero02FuZhuang
    {
        get
        {
            return hero02FuZhuang;
        }
    }

    /// <summary>
    /// Same steps as AddHero01FuZhuang, applied to hero02 and its key.
    /// </summary>
    public void AddHero02FuZhuang()
    {
        hero02FuZhuang++;
        PlayerPrefs.SetInt(hero02FuZhuangKey, hero02FuZhuang);

        //伙伴加成
        hero02.FuZhuangJiaCheng = 2;

        //将当前HP除以加成前的Max,然后再乘以加成后的值达成等比例提高
        hero02.HeroHPMax *= hero02.FuZhuangJiaCheng;
        hero02.HeroHP *= hero02.FuZhuangJiaCheng;


        //更新伙伴数值Text
        hero02.SetTexts();

        //戰鬥力
        SetZhanDouLi();

    }

    public int Hero02ZhuangBei
    {
        get
        {
            return hero02ZhuangBei;
        }
    }

    /// <summary>
    /// Same as Hero01ZBFZ for hero 2.
    /// </summary>
    public void Hero02ZBFZ(int a)
    {
        hero02ZhuangBei = a;
        PlayerPrefs.SetInt(hero02ZhuangBeiKey, hero02ZhuangBei);

        hero02.setHeroSprite(a);
    }

    #endregion



    #region "Hero03"

    public int Hero03Level
    {
        get
        {
            return hero03Level;
        }
    }

    public long Hero03UpCost
    {
        get
        {
            return hero03UpCost;
        }
    }

    public long Hero03HP_JiBen
    {
        get
        {
            return hero03HP_JiBen;
        }
    }

    public long Hero03HP
    {
        get
        {
            return hero03HP;
        }
        set
        {
            hero03HP = value;
        }
    }

    public long Hero03Damage_JiBen
    {
        get
        {
            return hero03Damage_JiBen;
        }
    }

    public long Hero03Damage
    {
        get
        {
            return hero03Damage;
        }
        set
        {
            hero03Damage = value;
        }
    }


    public int Hero03FuZhuang
    {
        get
        {
            return hero03FuZhuang;
        }
    }

    /// <summary>
    /// Same steps as AddHero01FuZhuang, for hero03.
    /// </summary>
    public void AddHero03FuZhuang()
    {
        hero03FuZhuang++;
        PlayerPrefs.SetInt(hero03FuZhuangKey, hero03FuZhuang);

        //伙伴加成
        hero03.FuZhuangJiaCheng = 2;

        //将当前HP除以加成前的Max,然后再乘以加成后的值达成等比例提高
        hero03.HeroHPMax *= hero03.FuZhuangJiaCheng;
        hero03.HeroHP *= hero03.FuZhuangJiaCheng;


        //更新伙伴数值Text
        hero03.SetTexts();

        //戰鬥力
        SetZhanDouLi();

    }

    public int Hero03ZhuangBei
    {
        get
        {
            return hero03ZhuangBei;
        }
    }

    /// <summary>
    /// Same as Hero01ZBFZ for hero 3.
    /// </summary>
    public void Hero03ZBFZ(int a)
    {
        hero03ZhuangBei = a;
        PlayerPrefs.SetInt(hero03ZhuangBeiKey, hero03ZhuangBei);

        hero03.setHeroSprite(a);
    }

    #endregion


    #region "Hero04"

    public int Hero04Level
    {
        get
        {
            return hero04Level;
        }
    }

    public long Hero04UpCost
    {
        get
        {
            return hero04UpCost;
        }
    }

    public long Hero04HP_JiBen
    {
        get
        {
            return hero04HP_JiBen;
        }
    }

    public long Hero04HP
    {
        get
        {
            return hero04HP;
        }
        set
        {
            hero04HP = value;
        }
    }

    public long Hero04Damage_JiBen
    {
        get
        {
            return hero04Damage_JiBen;
        }
    }

    public long Hero04Damage
    {
        get
        {
            return hero04Damage;
        }
        set
        {
            hero04Damage = value;
        }
    }


    public int Hero04FuZhuang
    {
        get
        {
            return hero04FuZhuang;
        }
    }

    /// <summary>
    /// Same steps as AddHero01FuZhuang, for hero04.
    /// </summary>
    public void AddHero04FuZhuang()
    {
        hero04FuZhuang++;
        PlayerPrefs.SetInt(hero04FuZhuangKey, hero04FuZhuang);

        //伙伴加成
        hero04.FuZhuangJiaCheng = 2;

        //将当前HP除以加成前的Max,然后再乘以加成后的值达成等比例提高
        hero04.HeroHPMax *= hero04.FuZhuangJiaCheng;
        hero04.HeroHP *= hero04.FuZhuangJiaCheng;


        //更新伙伴数值Text
        hero04.SetTexts();

        //戰鬥力
        SetZhanDouLi();

    }

    public int Hero04ZhuangBei
    {
        get
        {
            return hero04ZhuangBei;
        }
    }

    /// <summary>
    /// Same as Hero01ZBFZ for hero 4.
    /// </summary>
    public void Hero04ZBFZ(int a)
    {
        hero04ZhuangBei = a;
        PlayerPrefs.SetInt(hero04ZhuangBeiKey, hero04ZhuangBei);

        hero04.setHeroSprite(a);
    }

    #endregion


    #region "Hero05"

    public int Hero05Level
    {
        get
        {
            return hero05Level;
        }
    }

    public long Hero05UpCost
    {
        get
        {
            return hero05UpCost;
        }
    }

    public long Hero05HP_JiBen
    {
        get
        {
            return hero05HP_JiBen;
        }
    }

    public long Hero05HP
    {
        get
        {
            return hero05HP;
        }
        set
        {
            hero05HP = value;
        }
    }

    public long Hero05Damage_JiBen
    {
        get
        {
            return hero05Damage_JiBen;
        }
    }

    public long Hero05Damage
    {
        get
        {
            return hero05Damage;
        }
        set
        {
            hero05Damage = value;
        }
    }


    public int Hero05FuZhuang
    {
        get
        {
            return hero05FuZhuang;
        }
    }

    /// <summary>
    /// Same steps as AddHero01FuZhuang, for hero05.
    /// </summary>
    public void AddHero05FuZhuang()
    {
        hero05FuZhuang++;
        PlayerPrefs.SetInt(hero05FuZhuangKey, hero05FuZhuang);

        //伙伴加成
        hero05.FuZhuangJiaCheng = 2;

        //将当前HP除以加成前的Max,然后再乘以加成后的值达成等比例提高
        hero05.HeroHPMax *= hero05.FuZhuangJiaCheng;
        hero05.HeroHP *= hero05.FuZhuangJiaCheng;


        //更新伙伴数值Text
        hero05.SetTexts();

        //戰鬥力
        SetZhanDouLi();

    }

    public int Hero05ZhuangBei
    {
        get
        {
            return hero05ZhuangBei;
        }
    }

    /// <summary>
    /// Same as Hero01ZBFZ for hero 5.
    /// </summary>
    public void Hero05ZBFZ(int a)
    {
        hero05ZhuangBei = a;
        PlayerPrefs.SetInt(hero05ZhuangBeiKey, hero05ZhuangBei);

        hero05.setHeroSprite(a);
    }

    #endregion


    #region "Hero06"

    public int Hero06Level
    {
        get
        {
            return hero06Level;
        }
    }

    public long Hero06UpCost
    {
        get
        {
            return hero06UpCost;
        }
    }

    public long Hero06HP_JiBen
    {
        get
        {
            return hero06HP_JiBen;
        }
    }

    public long Hero06HP
    {
        get
        {
            return hero06HP;
        }
        set
        {
            hero06HP = value;
        }
    }

    public long Hero06Damage_JiBen
    {
        get
        {
            return hero06Damage_JiBen;
        }
    }

    public long Hero06Damage
    {
        get
        {
            return hero06Damage;
        }
        set
        {
            hero06Damage = value;
        }
    }


    public int Hero06FuZhuang
    {
        get
        {
            return hero06FuZhuang;
        }
    }

    /// <summary>
    /// Same steps as AddHero01FuZhuang, for hero06.
    /// </summary>
    public void AddHero06FuZhuang()
    {
        hero06FuZhuang++;
        PlayerPrefs.SetInt(hero06FuZhuangKey, hero06FuZhuang);

        //伙伴加成
        hero06.FuZhuangJiaCheng = 2;

        //将当前HP除以加成前的Max,然后再乘以加成后的值达成等比例提高
        hero06.HeroHPMax *= hero06.FuZhuangJiaCheng;
        hero06.HeroHP *= hero06.FuZhuangJiaCheng;


        //更新伙伴数值Text
        hero06.SetTexts();

        //戰鬥力
        SetZhanDouLi();

    }

    public int Hero06ZhuangBei
    {
        get
        {
            return hero06ZhuangBei;
        }
    }

    /// <summary>
    /// Same as Hero01ZBFZ for hero 6.
    /// </summary>
    public void Hero06ZBFZ(int a)
    {
        hero06ZhuangBei = a;
        PlayerPrefs.SetInt(hero06ZhuangBeiKey, hero06ZhuangBei);

        hero06.setHeroSprite(a);
    }

    #endregion



    /// <summary>
    /// Raises the level of hero a, where 1 to 6 maps to hero01 to hero06. It saves the new level
    /// and recomputes HP and damage as base + (level - 1) * UpCost. Only this class's fields
    /// change, not the HeroManager component.
    /// </summary>
    public void AddHeroLevel(int a)
    {
        switch (a)
        {

            case 1:
                {
                    hero01Level++;
                    PlayerPrefs.SetInt(hero01LevelKey, hero01Level);

                    //刷新数值
                    hero01HP = (hero01HP_JiBen + (hero01Level - 1) * hero01UpCost);
                    // Example: base 100, UpCost 20 and new level 3 give 100 + 2*20 = 140. At level
                    // 1 the value equals the base.
                    hero01Damage = (hero01Damage_JiBen + (hero01Level - 1) * hero01UpCost);

                    break;
                }
            case 2:
                {
                    hero02Level++;
                    PlayerPrefs.SetInt(hero02LevelKey, hero02Level);

                    //刷新数值
                    hero02HP = (hero02HP_JiBen + (hero02Level - 1) * hero02UpCost);
                    hero02Damage = (hero02Damage_JiBen + (hero02Level - 1) * hero02UpCost);

                    break;
                }
            case 3:
                {
                    hero03Level++;
                    PlayerPrefs.SetInt(hero03LevelKey, hero03Level);

                    //刷新数值
                    hero03HP = (hero03HP_JiBen + (hero03Level - 1) * hero03UpCost);
                    hero03Damage = (hero03Damage_JiBen + (hero03Level - 1) * hero03UpCost);

                    break;
                }
            case 4:
                {
                    hero04Level++;
                    PlayerPrefs.SetInt(hero04LevelKey, hero04Level);

                    //刷新数值
                    hero04HP = (hero04HP_JiBen + (hero04Level - 1) * hero04UpCost);
                    hero04Damage = (hero04Damage_JiBen + (hero04Level - 1) * hero04UpCost);

                    break;
                }
            case 5:
                {
                    hero05Level++;
                    PlayerPrefs.SetInt(hero05LevelKey, hero05Level);

                    //刷新数值
                    hero05HP = (hero05HP_JiBen + (hero05Level - 1) * hero05UpCost);
                    hero05Damage = (hero05Damage_JiBen + (hero05Level - 1) * hero05UpCost);

                    break;
                }
            case 6:
                {
                    hero06Level++;
                    PlayerPrefs.SetInt(hero06LevelKey, hero06Level);

                    //刷新数值
                    hero06HP = (hero06HP_JiBen + (hero06Level - 1) * hero06UpCost);
                    hero06Damage = (hero06Damage_JiBen + (hero06Level - 1) * hero06UpCost);

                    break;
                }

            // Any other value of a changes nothing and saves nothing.
            default:
                break;

        }
    }


    public int Level
    {
        get
        {
            return level;
        }
    }

    /// <summary>
    /// Saves the new level. In this class, achievement 04 progress is only submitted from Start.
    /// </summary>
    public void AddLevel()
    {
        level++;
        PlayerPrefs.SetInt(levelKey, level);
    }

    #region "Tap伤害有关"

    public int TapLevel
    {
        get
        {
            return tapLevel;
        }

        set
        {
            tapLevel = value;
        }
    }

    /// <summary>
    /// Only the level changes here. tapDamage is set from tapLevel in Start or through the
    /// TapDamage setter.
    /// </summary>
    public void AddTapLevel()
    {
        tapLevel++;

        PlayerPrefs.SetInt(tapLevelKey, tapLevel);

    }


    public long TapDamage
    {
        get
        {
            return tapDamage;
        }

        set
        {
            tapDamage = value;
        }
    }

    public long TapDamageBeiShu
    {
        get
        {
            return tapDamageBeiShu;
        }

        set
        {
            tapDamageBeiShu = value;
        }
    }


    public long TapCiShu
    {
        get
        {
            return tapCiShu;
        }
    }

    /// <summary>
    /// Counts one tap, reports achievement progress and saves the total as a string.
    /// </summary>
    public void AddTapCiShu()
    {
        
        //任务：总击点击次数
        tapCiShu++;

        // The float cast keeps the fraction, so progress is a percentage of 111000 taps. For
        // example, 55500 taps gives 50.
        gameCenter.SubmitAchievements01(((float)tapCiShu / 111000) * 100);
        
        tapCiShu_String = tapCiShu.ToString();
        PlayerPrefs.SetString(tapCiShuKey, tapCiShu_String);

    }


    #endregion


    #region "Healing等级有关"

    public int HealingLevel
    {
        get
        {
            return healingLevel;
        }

        set
        {
            healingLevel = value;
        }
    }


    public long HealingCost
    {
        get
        {
            return healingCost;
        }

        set
        {
            healingCost = value;
        }
    }


    /// <summary>
    /// Saves the raised level. healingCost keeps its old value until it is set elsewhere.
    /// </summary>
    public void AddHealingLevel()
    {
        healingLevel++;
        PlayerPrefs.SetInt(healingLevelKey, healingLevel);
    }



    #endregion


    #region "龙息"

    public long EXP
    {
        get
        {
            return Exp;
        }
    }

    public long PlayerExp
    {
        get
        {
            return playerExp;
        }
    }

    public int EXPBeiShu
    {
        get
        {
            return ExpBeiShu;
        }

        set
        {
            ExpBeiShu = value;
        }
    }

    /// <summary>
    /// Negative amounts are added unscaled, which lets callers spend EXP. Positive amounts are
    /// multiplied by ExpBeiShu. For example, 100 at multiplier 2 adds 200, while -50 subtracts
    /// exactly 50.
    /// </summary>
    public void AddEXP(Int64 exp)
    {
        if (exp < 0)
        {
            Exp += exp;//负数+负数
        }
        else
        {
            Exp += exp * ExpBeiShu;//这是为了时间一到，就可以increment
        }

        // Saved as a string because PlayerPrefs cannot hold a long.
        Exp_String = Exp.ToString();
        PlayerPrefs.SetString(ExpKey, Exp_String);

        // Each EXP change, including spending, stamps the current time that TimeSpan later
        // measures from.
        GetTime();

    }
    #endregion


    #region "战斗力"

    public long ZhanDouLi
    {
        get
        {
            return zhanDouLi;
        }

        set
        {
            zhanDouLi = value;
        }
    }

#endregion

    #region "宝石有关"

        public int BaoShi
        {
            get
            {
                return baoShi;
            }
        }

        /// <summary>
        /// Adds a, which can be negative, then updates the label and saves. It relies on
        /// baoShiText, which Start assigns.
        /// </summary>
        public void AddBaoShi(int a)
        {
            baoShi += a;
            baoShiText.text = baoShi.ToString();
            PlayerPrefs.SetInt(baoShiKey, baoShi);

        }

    #endregion



    /*-------------------- Unity functions --------------------*/

    //Awake is always called before any Start functions
    void Awake()
    {
        //Check if instance already exists
        if (instance == null)
        {

            //if not, set instance to this
            instance = this;

        }
        //If instance already exists and it's not this:
        else if (instance != this)
        {

            //Then destroy this. This enforces our singleton pattern, meaning there can only ever be one instance of a GameManager.
            Destroy(gameObject);
        }

        //Sets this to not be destroyed when reloading scene
        DontDestroyOnLoad(gameObject);

    }


    // Use this for initialization
    void Start()
    {
        // Must run first, because SetZhanDouLi and the achievement call below use the components
        // Init fetches.
        Init();

        // A fresh save starts at level 1.
        level = PlayerPrefs.GetInt(levelKey, 1);


        #region "Tap"

        tapLevel = PlayerPrefs.GetInt(tapLevelKey, 1);
        tapDamage = tapLevel;
        tapDamageBeiShu = 1;
        //任务:总击点击次数
        tapCiShu_String = PlayerPrefs.GetString(tapCiShuKey, 0.ToString());
        // Convert.ToInt64 throws FormatException if the stored string is not a number.
        tapCiShu = Convert.ToInt64(tapCiShu_String);

        #endregion


        #region "Healing"
        healingLevel = PlayerPrefs.GetInt(healingLevelKey, 1);
        healingCost = healingLevel;
        #endregion


        #region "EXP"
        Exp_String = PlayerPrefs.GetString(ExpKey, 0.ToString());
        Exp = Convert.ToInt64(Exp_String);

        // The EXP multiplier is not saved and returns to 1 on every launch.
        ExpBeiShu = 1;
        #endregion


        #region "宝石有关"
        baoShi = PlayerPrefs.GetInt(baoShiKey, 0);
        baoShiText = baoShiGo.GetComponent<Text>();
        baoShiText.text = baoShi.ToString();
        #endregion


        #region "Hero01有关"
        // Level 0 means locked: the hero object is hidden and its FuZhuang and ZhuangBei keep
        // their current field values.
        hero01Level = PlayerPrefs.GetInt(hero01LevelKey, 0);
        if (hero01Level == 0)
        {
            heroGO[0].SetActive(false);
        }
        else
        {
            hero01FuZhuang = PlayerPrefs.GetInt(hero01FuZhuangKey, 0);
            hero01ZhuangBei = PlayerPrefs.GetInt(hero01ZhuangBeiKey, 0);
            heroGO[0].SetActive(true);
        }
        #endregion

        #region "Hero02有关"
        hero02Level = PlayerPrefs.GetInt(hero02LevelKey, 0);
        if (hero02Level == 0)
        {
            heroGO[1].SetActive(false);
        }
        else
        {
            hero02FuZhuang = PlayerPrefs.GetInt(hero02FuZhuangKey, 0);
            hero02ZhuangBei = PlayerPrefs.GetInt(hero02ZhuangBeiKey, 0);
            heroGO[1].SetActive(true);
        }
        #endregion


        #region "Hero03有关"
        hero03Level = PlayerPrefs.GetInt(hero03LevelKey, 0);
        if (hero03Level == 0)
        {
            heroGO[2].SetActive(false);
        }
        else
        {
            hero03FuZhuang = PlayerPrefs.GetInt(hero03FuZhuangKey, 0);
            hero03ZhuangBei = PlayerPrefs.GetInt(hero03ZhuangBeiKey, 0);
            heroGO[2].SetActive(true);
        }
        #endregion

        #region "Hero04有关"
        hero04Level = PlayerPrefs.GetInt(hero04LevelKey, 0);
        if (hero04Level == 0)
        {
            heroGO[3].SetActive(false);
        }
        else
        {
            hero04FuZhuang = PlayerPrefs.GetInt(hero04FuZhuangKey, 0);
            hero04ZhuangBei = PlayerPrefs.GetInt(hero04ZhuangBeiKey, 0);
            heroGO[3].SetActive(true);
        }
        #endregion

        #region "Hero05有关"
        hero05Level = PlayerPrefs.GetInt(hero05LevelKey, 0);
        if (hero05Level == 0)
        {
            heroGO[4].SetActive(false);
        }
        else
        {
            hero05FuZhuang = PlayerPrefs.GetInt(hero05FuZhuangKey, 0);
            hero05ZhuangBei = PlayerPrefs.GetInt(hero05ZhuangBeiKey, 0);
            heroGO[4].SetActive(true);
        }
        #endregion


        #region "Hero06有关"
        hero06Level = PlayerPrefs.GetInt(hero06LevelKey, 0);
        if (hero06Level == 0)
        {
            heroGO[5].SetActive(false);
        }
        else
        {
            hero06FuZhuang = PlayerPrefs.GetInt(hero06FuZhuangKey, 0);
            hero06ZhuangBei = PlayerPrefs.GetInt(hero06ZhuangBeiKey, 0);
            heroGO[5].SetActive(true);
        }
        #endregion


        // The guide dialog is skipped for a returning player who has 40 or more taps or has
        // unlocked hero 1. Otherwise the dialog is shown and the button group is left as it is in
        // the scene.
        if (tapCiShu >= 40 || hero01Level > 0)
        {
            duiBai01GO.SetActive(false);

            gongNengAnNiuGo.SetActive(true);
            Debug.Log("已经开启按钮了！！！");
        }

        else
        {
        duiBai01GO.SetActive(true);
        }


        //战斗力
        SetZhanDouLi();
        // Progress is the level as a percentage of 16. For example, level 8 sends 50.
        gameCenter.SubmitAchievements04(((float)level / 16) * 100);


        // Offline EXP is only granted to players who have tapped at least once. Invoke calls
        // TimeSpan by name string after 0.5 seconds.
        if (tapCiShu > 0)
        {
            Invoke("TimeSpan", 0.5f);
        }

    }


    //进入游戏时拿之前的数值来算攻击力和血量---Hero
    private void JiSuanShuXing()
    {
        // The branches form an else-if chain, so only the first hero in order 01 to 06 with level
        // 1 or more is recomputed, using the same formula as AddHeroLevel.
        if (hero01Level >= 1)
        {
            hero01HP = (hero01HP_JiBen + (hero01Level - 1) * hero01UpCost);
            hero01Damage = (hero01Damage_JiBen + (hero01Level - 1) * hero01UpCost);
        }

        else if (hero02Level >= 1)
        {
            hero02HP = (hero02HP_JiBen + (hero02Level - 1) * hero02UpCost);
            hero02Damage = (hero02Damage_JiBen + (hero02Level - 1) * hero02UpCost);
        }

        else if (hero03Level >= 1)
        {
            hero03HP = (hero03HP_JiBen + (hero03Level - 1) * hero03UpCost);
            hero03Damage = (hero03Damage_JiBen + (hero03Level - 1) * hero03UpCost);
        }

        else if (hero04Level >= 1)
        {
            hero04HP = (hero04HP_JiBen + (hero04Level - 1) * hero04UpCost);
            hero04Damage = (hero04Damage_JiBen + (hero04Level - 1) * hero04UpCost);
        }

        else if (hero05Level >= 1)
        {
            hero05HP = (hero05HP_JiBen + (hero05Level - 1) * hero05UpCost);
            hero05Damage = (hero05Damage_JiBen + (hero05Level - 1) * hero05UpCost);
        }

        else if (hero06Level >= 1)
        {
            hero06HP = (hero06HP_JiBen + (hero06Level - 1) * hero06UpCost);
            hero06Damage = (hero06Damage_JiBen + (hero06Level - 1) * hero06UpCost);

        }

    }

    #region "清除PlayerPerfs用"

    /// <summary>
    /// DeleteAll clears every PlayerPrefs key of the application, not only this class's keys.
    /// Fields already in memory keep their values.
    /// </summary>
    public void XiaoChuCunDang()
    {
            PlayerPrefs.DeleteAll();
    }
        #endregion


    //初始化，这样每一次玩家购买的时候直接拿数据来算就行
    private void Init()
    {
        // heroGO needs six entries, each with a HeroManager component. A missing one leaves that
        // hero field null.
        hero01 = heroGO[0].GetComponent<HeroManager>();
        hero02 = heroGO[1].GetComponent<HeroManager>();
        hero03 = heroGO[2].GetComponent<HeroManager>();
        hero04 = heroGO[3].GetComponent<HeroManager>();
        hero05 = heroGO[4].GetComponent<HeroManager>();
        hero06 = heroGO[5].GetComponent<HeroManager>();

        zhanDouLi_Text = zhanDouLiGO.GetComponent<Text>();

        gameCenter = gameCenterGO.GetComponent<GameCenterExample>();

        // DemonsManager must be on the same GameObject as this component to be found here.
        demonsManager = gameObject.GetComponent<DemonsManager>();


    }

    /// <summary>
    /// Parses a decimal string into a long. Convert.ToInt64 returns 0 for null and throws on text
    /// that is not a number.
    /// </summary>
    public long ZhuanHuan(string a)
    {
        return Convert.ToInt64(a);
    }


    /// <summary>
    /// Power equals tap damage plus, for each hero whose GameObject is active,
    /// HeroManager.HeroDamage times its FuZhuangJiaCheng. Inactive heroes add 0. The value comes
    /// from the HeroManager components, not this class's hero damage fields.
    /// </summary>
    public void SetZhanDouLi()
    {

        long tapZhanDouLi = tapDamage;

        long hero01ZhanDouLi;
        if (heroGO[0].activeSelf)
        {
            hero01ZhanDouLi = hero01.HeroDamage * hero01.FuZhuangJiaCheng;
        }
        else
        {
            hero01ZhanDouLi = 0;
        }

        long hero02ZhanDouLi;
        if (heroGO[1].activeSelf)
        {
            // Hero 2 counts one fifth of its damage, with integer division done first. For
            // example, damage 23 and multiplier 2 give (23/5)*2 = 8.
            hero02ZhanDouLi = (hero02.HeroDamage / 5) * hero02.FuZhuangJiaCheng;
        }
        else
        {
            hero02ZhanDouLi = 0;
        }

        //大天使计算
        long hero03ZhanDouLi;
        if (heroGO[2].activeSelf)
        {
            hero03ZhanDouLi = (hero03.HeroDamage) * hero03.FuZhuangJiaCheng;
        }
        else
        {
            hero03ZhanDouLi = 0;
        }

        long hero04ZhanDouLi;
        if (heroGO[3].activeSelf)
        {
            hero04ZhanDouLi = (hero04.HeroDamage) * hero04.FuZhuangJiaCheng;
        }
        else
        {
            hero04ZhanDouLi = 0;
        }

        long hero05ZhanDouLi;
        if (heroGO[4].activeSelf)
        {
            hero05ZhanDouLi = (hero05.HeroDamage) * hero05.FuZhuangJiaCheng;
        }
        else
        {
            hero05ZhanDouLi = 0;
        }

        long hero06ZhanDouLi;
        if (heroGO[5].activeSelf)
        {
            hero06ZhanDouLi = (hero06.HeroDamage) * hero06.FuZhuangJiaCheng;
        }
        else
        {
            hero06ZhanDouLi = 0;
        }

        // Example: tap damage 5 plus hero 1 at 40*1 plus hero 2 at 8 gives 53.
        zhanDouLi = tapZhanDouLi + hero01ZhanDouLi + hero02ZhanDouLi + hero03ZhanDouLi
            + hero04ZhanDouLi + hero05ZhanDouLi + hero06ZhanDouLi;

        zhanDouLi_Text.text = "战力：" + zhanDouLi.ToString();

        // Every recomputation is also reported as a score to the game center.
        gameCenter.ReportScores(zhanDouLi);


    }


}
