/*
 * Controls one outfit slot in the costume shop. Update runs every frame. It reads whether the hero
 * object is active, plus the HeroManager's current sprite and FuZhuangJiaCheng. From these it
 * refreshes the unlocked, equipped and bought flags, the equipped marker, the price tag and the
 * background sprite. A click (DianJi) shows this slot's selection frame and fills the shared
 * FuZhuangManager with one of three views: owned details with an equip button, a buy view with the
 * price, or a locked silhouette. GouMai spends gems through GameManager, and ZhuangBei equips the
 * outfit for the hero chosen by heroID.
 */
using UnityEngine;
using UnityEngine.UI;

public class FuZhuangAnNiu : MonoBehaviour {

    public GameObject fuZhuangGO;
    private FuZhuangManager fuZhuangManager;
    public GameObject heroGO;
    private HeroManager heroManager;

    [SerializeField]
    private GameObject E_GO;

    [SerializeField]
    private string name;
    [SerializeField]
    private string neiRong;
    [SerializeField]
    private Sprite image;
    [SerializeField]
    private int fuZhuangId;
    [SerializeField]
    private int bianHaoID;
    [SerializeField]
    private int heroID;
    [SerializeField]
    private int gouMaiButtonID;
    [SerializeField]
    private string heroName;
    [SerializeField]
    private GameObject xuanZeKuang;
    [SerializeField]
    private int jiaGe;
    private Text jiaGe_Text;
    [SerializeField]
    private GameObject jiaGeGO;

    private bool isBuy;
    private bool isZhuangBei;
    private bool isJieSuo;

    private Button myButton;
    private Image buttonImage;
    public Sprite[] buttonSprite;
    public Button gouMaiButton;
    public Button zhuangBeiButton;

    // Use this for initialization
    void Start () {
        Init();
        SetJiaGe();
        // Only the slot numbered 1 selects itself, so the panel opens on that outfit.
        if (bianHaoID == 1)
            DianJi();
        SetDiSe();
    }

    public void OnClick() {
        DianJi();
    }

    private void Init() {
        fuZhuangManager = fuZhuangGO.GetComponent<FuZhuangManager>();
        heroManager = heroGO.GetComponent<HeroManager>();
        myButton = gameObject.GetComponent<Button>();
        buttonImage = gameObject.GetComponent<Image>();

        jiaGe_Text = jiaGeGO.transform.FindChild("Text").GetComponent<Text>();
    }

    private void DianJi() {

        xuanZeKuang.SetActive(true);
        // An inactive hero object means the hero is locked.
        if (heroGO.activeSelf) {

            // A price of 0 makes the outfit free, so it is handled like a bought one.
            if (isBuy || jiaGe == 0) {
                //只更改文字说明，不出来"购买"按钮
                fuZhuangManager.SetContent(heroName, name, neiRong, image, bianHaoID, isZhuangBei);
                jiaGeGO.SetActive(false);
                if (isZhuangBei) {
                } else {
                    // Clicking an owned slot swaps the shared equip button's listener for its own.
                    // This check, made at click time, lets it act only while its bianHaoID equals
                    // xuanZeID, and only if its hero is unlocked.
                    zhuangBeiButton.onClick.RemoveAllListeners();
                    zhuangBeiButton.onClick.AddListener(() => {
                        if (fuZhuangManager.xuanZeID == bianHaoID&&isJieSuo) {
                            ZhuangBei();
                        } else {
                            return;
                        }
                    });
                }
            }
            //如果没有购买，则显示购买按钮
            else {
                fuZhuangManager.SetBuyContent(heroName, name, neiRong, image, jiaGe, bianHaoID, gouMaiButtonID);
                jiaGeGO.SetActive(true);
            }
        }
        //英雄没解锁时
        else {
            fuZhuangManager.WeiJieSuo(image, bianHaoID);
            return;
        }
    }

    void Update() {
        if (heroGO.activeSelf)
            isJieSuo = true;
        else
            isJieSuo = false;

        // Every slot except the one last selected hides its frame, so at most one frame stays
        // visible.
        if (fuZhuangManager.xuanZeID != bianHaoID) {
            xuanZeKuang.SetActive(false);
        }

        // Equipped state comes from comparing sprites, so equipping another outfit clears this
        // slot's marker on the next frame.
        if (heroManager.HeroSprite != image) {
            isZhuangBei = false;
            E_GO.SetActive(false);
        }
        else {
            isZhuangBei = true;
            E_GO.SetActive(true);
        }

        // Slots whose fuZhuangId is below FuZhuangJiaCheng count as bought. For example, with a
        // value of 2, ids 0 and 1 are bought and id 2 keeps its price.
        if (heroManager.FuZhuangJiaCheng > fuZhuangId) {
            jiaGeGO.SetActive(false);
            isBuy = true;
        }

        SetDiSe();
    }

    private void SetJiaGe() {
        jiaGe_Text.text = jiaGe.ToString();
    }

    /// <summary>
    /// buttonSprite needs at least two entries: index 1 for owned or free, index 0 for for sale.
    /// </summary>
    private void SetDiSe() {
        if (isBuy || jiaGe == 0) {
            buttonImage.sprite = buttonSprite[1];
            jiaGeGO.SetActive(false);
        }
        else {
            buttonImage.sprite = buttonSprite[0];
            jiaGeGO.SetActive(true);
        }
    }

    public void GouMai() {
        // Needs enough gems and an unlocked hero; otherwise it only shows a message and spends
        // nothing.
        if (GameManager.instance.BaoShi >= jiaGe && isJieSuo) {
            isBuy = true;
            GameManager.instance.AddBaoShi(-jiaGe);
            // heroID values 1 to 6 pick the per-hero purchase call; other values record no
            // purchase.
            switch (heroID) {

                case 1:
                    GameManager.instance.AddHero01FuZhuang();
                    break;
                case 2:
                    GameManager.instance.AddHero02FuZhuang();
                    break;
                case 3:
                    GameManager.instance.AddHero03FuZhuang();
                    break;
                case 4:
                    GameManager.instance.AddHero04FuZhuang();
                    break;
                case 5:
                    GameManager.instance.AddHero05FuZhuang();
                    break;
                case 6:
                    GameManager.instance.AddHero06FuZhuang();
                    break;
                default:
                    break;
            }
            // Calling DianJi again switches the panel to the owned view, because isBuy is now
            // true.
            DianJi();
        }
        else {
            GameGUI.instance.SetTiShi_01("钻石不足" ,0);
        }
    }

    private void ZhuangBei() {

        // Uses the same heroID mapping as GouMai and passes fuZhuangId as the outfit to equip.
        switch (heroID) {

            case 1:
                GameManager.instance.Hero01ZBFZ(fuZhuangId);
                break;
            case 2:
                GameManager.instance.Hero02ZBFZ(fuZhuangId);
                break;
            case 3:
                GameManager.instance.Hero03ZBFZ(fuZhuangId);
                break;
            case 4:
                GameManager.instance.Hero04ZBFZ(fuZhuangId);
                break;
            case 5:
                GameManager.instance.Hero05ZBFZ(fuZhuangId);
                break;
            case 6:
                GameManager.instance.Hero06ZBFZ(fuZhuangId);
                break;
            default:
                break;
        }

        isZhuangBei = true;

        // Refreshes the panel at once with isZhuangBei true, so it shows the equipped marker
        // instead of the equip button.
        fuZhuangManager.SetContent( heroName, name, neiRong, image, bianHaoID, isZhuangBei);
    }
}
