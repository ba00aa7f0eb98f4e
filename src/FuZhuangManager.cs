/*
 * A single detail panel shared by every outfit slot and filled by whichever slot was clicked. Init
 * finds the texts, the portrait Image and the equip Button by child path. SetBuyContent,
 * SetContent and WeiJieSuo each hide every buy button and then show the for-sale, owned or locked
 * view. All three store the slot number in xuanZeID, which each slot reads every frame to tell
 * whether it is the selected one.
 */
using UnityEngine;
using UnityEngine.UI;

public class FuZhuangManager : MonoBehaviour {

    private Text heroName_Text;
    private Text name_Text;
    private Text neiRong_Text;
    private Image fuZhuang_Image;
    [SerializeField]
    private Button[] buyButtonShuZu;
    private Button zhuangBeiButton;
    private Text button_Text;

    public GameObject yiZhuangBeiGO;

    public int xuanZeID;
    private bool isBuy;
    private bool isEquip;

    void Start () {
        Init();
    }

    private void Init() {
        heroName_Text = transform.FindChild("Hero_Name/Text").GetComponent<Text>();
        name_Text = transform.FindChild("NeiRong/Name_Text").GetComponent<Text>();
        neiRong_Text = transform.FindChild("NeiRong/NeiRong_Text").GetComponent<Text>();
        fuZhuang_Image = transform.FindChild("ZB_JiaoSe").GetComponent<Image>();
        zhuangBeiButton = transform.FindChild("Button_ZhuangBei").GetComponent<Button>();
    }

    public void SetBuyContent( string heroName, string name, string neiRong, Sprite image,int jiaGe ,int ID, int buttonID) {
        isBuy = false;
        // Hiding every buy button first leaves only the chosen one active.
        for (int i = 0; i < buyButtonShuZu.Length;i++) {
            buyButtonShuZu[i].gameObject.SetActive(false);
        }
        buyButtonShuZu[buttonID - 1].gameObject.SetActive(true);
        zhuangBeiButton.gameObject.SetActive(false);
        yiZhuangBeiGO.SetActive(false);


        heroName_Text.text = heroName;
        name_Text.text = name;
        neiRong_Text.text = neiRong;

        // The price label is looked up under the chosen buy button on each call, because each
        // button carries its own label.
        button_Text = buyButtonShuZu[buttonID - 1].gameObject.transform.FindChild("ZB_JiaGe/Text").GetComponent<Text>();
        button_Text.text = jiaGe.ToString();
        fuZhuang_Image.sprite = image;
        fuZhuang_Image.color = Color.white;
        xuanZeID = ID;
        
    }
    public void SetContent(string heroName, string name, string neiRong, Sprite image,int ID ,bool zhuangBei) {

        for (int i = 0; i < buyButtonShuZu.Length; i++) {
            buyButtonShuZu[i].gameObject.SetActive(false);
        }
        

        heroName_Text.text = heroName;
        name_Text.text = name;
        neiRong_Text.text = neiRong;
        fuZhuang_Image.sprite = image;
        // Resets to white because WeiJieSuo tints this image black.
        fuZhuang_Image.color = Color.white;
        xuanZeID = ID;
        if (zhuangBei) {
            yiZhuangBeiGO.SetActive(true);
            zhuangBeiButton.gameObject.SetActive(false);
        }
        else  {
            yiZhuangBeiGO.SetActive(false);
            zhuangBeiButton.gameObject.SetActive(true);
        }
    }

    public void WeiJieSuo( Sprite image, int ID) {
        isBuy = false;

        for (int i = 0; i < buyButtonShuZu.Length; i++) {
            buyButtonShuZu[i].gameObject.SetActive(false);
        }
        zhuangBeiButton.gameObject.SetActive(false);
        yiZhuangBeiGO.SetActive(false);

        heroName_Text.text = "???";
        name_Text.text = "???";
        neiRong_Text.text = "未解锁";
        fuZhuang_Image.sprite = image;
        // The black tint turns the outfit sprite into a silhouette, while the texts show
        // placeholders.
        fuZhuang_Image.color = Color.black;
        xuanZeID = ID;
    }

    void Update () {
        
    }
}
