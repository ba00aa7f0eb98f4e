/*
 * Drives a story dialogue panel. Init finds the two Animators, the background and portrait Images,
 * the name and line Texts and the next Button by fixed child paths. DuiBaiChuXian fills these,
 * plays the entrance triggers and sets Time.timeScale to 0. DuiBaiHuanJiao swaps the speaker after
 * a 0.25 s delay, DuiBaiQieHuan replaces only the line, and DuiBaiXiaoShi plays the exit and sets
 * timeScale back to 1. Start must run before any public call, since the cached references are null
 * until then.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class DuiBaiManager : MonoBehaviour {

    private Animator duiBai_JiaoSe_Animator;
    private Animator duiBai_Kuang_Animator;

    private Image beiJing_Image;
    private Image jiaoSe_Image;
    private Text nameText;
    private Text duiHuaText;
    public bool isTake;
    public bool isOver;
    public Button nextButton;

    void Start () {
        Init();
	}

    /// <summary>
    /// Each path must match the panel's hierarchy; a missing child makes FindChild return null, and
    /// the GetComponent call then throws.
    /// </summary>
    private void Init() {

        isOver = false;

        duiBai_JiaoSe_Animator = gameObject.GetComponent<Animator>();
        duiBai_Kuang_Animator = gameObject.transform.FindChild("NeiRong").GetComponent<Animator>();

        jiaoSe_Image = gameObject.transform.FindChild("JiaoSe_Image").GetComponent<Image>();
        beiJing_Image = gameObject.transform.FindChild("BeiJing_Image").GetComponent<Image>();

        nameText = gameObject.transform.FindChild("NeiRong/Name_DuiBai/Name_Text").GetComponent<Text>();
        duiHuaText = gameObject.transform.FindChild("NeiRong/Kuang_DuiBai/DuiBai_Text").GetComponent<Text>();

        nextButton = gameObject.transform.FindChild("NeiRong/Button_Next").GetComponent<Button>();
    }

    /// <summary>
    /// 角色出现时,对话框的表示
    /// </summary>
    public void DuiBaiChuXian(Sprite beiJing, Sprite jiaoSe, string name, string neiRong) {
        // Pauses scaled time before anything else, so gameplay stops while the dialogue is open.
        setTimeScale(true);
        //1.背景图填入
        SetImage_BeiJing(beiJing);

        //2.角色图片填入
        SetImage_JiaoSe(jiaoSe);

        //3.名字填入
        SetName(name);

        //4.对话内容填入
        SetDuiBai(neiRong);

        // Triggers fire only after all content is set, so the entrance animation shows the new
        // sprites and text.
        DongHua_JiaoSe_ChuXian();
        DongHua_WenBenKuang_ChuXian();
    }

    /// <summary>
    /// 角色交换的对话
    /// </summary>
    public void DuiBaiHuanJiao(Sprite jiaoSeImage, string jiaoSeName, string neiRong) {
        //1.动画播放
        DongHua_JiaoSe_HuanJiao();
        // The content is replaced 0.25 s later in WaitAndPrint, so the old portrait and text stay
        // visible while the swap animation starts.
        DongHua_WenBenKuang_HuanJiao();

        //2.延时进行替换
        StartCoroutine(WaitAndPrint(0.25f, jiaoSeImage, jiaoSeName, neiRong));
    }

    /// <summary>
    /// The same speaker continues, so only the line changes, and it changes at once.
    /// </summary>
    public void DuiBaiQieHuan(string neiRong) {
        DongHua_WenBenKuang_QieHuan();
        SetDuiBai(neiRong);
    }

    public void DuiBaiXiaoShi() {
        DongHua_JiaoSe_XiaoShi();
        DongHua_WenBenKuang_XiaoShi();

        setTimeScale(false);
    }

    #region 动画
    /// <summary>
    /// Each trigger name must exist as a parameter in the Animator controller it targets.
    /// </summary>
    private void DongHua_JiaoSe_ChuXian() {
        duiBai_JiaoSe_Animator.SetTrigger("JiaoSe_ChuXian");
    }

    private void DongHua_JiaoSe_HuanJiao() {
        duiBai_JiaoSe_Animator.SetTrigger("JiaoSe_HuanJiao");
    }

    private void DongHua_JiaoSe_XiaoShi() {
        duiBai_JiaoSe_Animator.SetTrigger("JiaoSe_XiaoShi");
    }

    private void DongHua_WenBenKuang_ChuXian() {
        duiBai_Kuang_Animator.SetTrigger("WenBen_ChuXian");
    }

    private void DongHua_WenBenKuang_QieHuan() {
        duiBai_Kuang_Animator.SetTrigger("WenBen_QieHuan");
    }

    private void DongHua_WenBenKuang_HuanJiao() {
        duiBai_Kuang_Animator.SetTrigger("WenBen_HuanJiao");
    }

    private void DongHua_WenBenKuang_XiaoShi() {
        duiBai_Kuang_Animator.SetTrigger("WenBen_XiaoShi");
    }

    #endregion

    #region 输入内容

    private void SetName(string name) {
        nameText.text = name;
    }

    private void SetDuiBai(string neiRong) {
        duiHuaText.text = neiRong;
    }

    public void SetImage_JiaoSe(Sprite jiaoSe) {
        jiaoSe_Image.sprite = jiaoSe;
    }

    private void SetImage_BeiJing(Sprite beiJing) {
        beiJing_Image.sprite = beiJing;
    }
    #endregion

    /// <summary>
    /// When the isTake field is true, it polls Time.realtimeSinceStartup, which keeps advancing at
    /// timeScale 0. For example, starting at 10.0 with a waitTime of 0.25, it yields every frame
    /// until 10.25. Otherwise WaitForSeconds counts scaled time.
    /// </summary>
    private IEnumerator WaitAndPrint(float waitTime, Sprite jiaoSeImage, string jiaoSeName, string neiRong) {
        if (isTake) {
        float start = Time.realtimeSinceStartup;
        while (Time.realtimeSinceStartup < start + waitTime) {
            yield return null;
        }
    } else
        yield return new WaitForSeconds(waitTime);

        SetImage_JiaoSe(jiaoSeImage);
        SetName(jiaoSeName);
        SetDuiBai(neiRong);
    }

    /// <summary>
    /// The parameter chooses the value, and the isTake field is left unchanged: true gives 0, false
    /// gives 1.
    /// </summary>
    public void setTimeScale(bool isTake) {
        if (isTake)
            Time.timeScale = 0;
        else
            Time.timeScale = 1;
    }

    // Update is called once per frame
    void Update () {

    }
}
