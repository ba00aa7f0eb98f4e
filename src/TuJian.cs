/*
 * Shows a paged catalogue. tuJianID 1 lists six heroes, each unlocked when its
 * GameManager.instance level is at least 1. tuJianID 2 lists monsters, unlocked up to
 * gameManager.Level. dangQianYe is the 1-based page. PanDuanImage fills the name and description
 * and tints the image white when unlocked, or black with placeholder text when locked. The buttons
 * and Start set the sprite and the "page/total" counter, with sprite.Length as the page count.
 */
using UnityEngine;
using UnityEngine.UI;

public class TuJian : MonoBehaviour {

	public GameObject hero01;
	public GameObject hero02;
	public GameObject hero03;
	public GameObject hero04;
	public GameObject hero05;
	public GameObject hero06;

	public GameObject gameManagerGO;
	private GameManager gameManager;

	public Button button_l;
	public Button button_r;

	/// <summary>
	/// 1 selects the hero catalogue and 2 the monster catalogue; any other value leaves the texts
	/// unchanged.
	/// </summary>
	public int tuJianID;
	public Text nameText;
	private string neiRong;
	public Text neiRongText;
	public Sprite[] sprite;
	public Image image;

	/// <summary>
	/// Current page, counted from 1; sprite[dangQianYe-1] is its picture.
	/// </summary>
	private int dangQianYe;
	public Text dangQianText;

	/// <summary>
	/// Needs at least one sprite, since it reads sprite[0]; with 16 sprites the counter starts at
	/// "1/16".
	/// </summary>
	void Start () {
		Init();

		dangQianYe = 1;
		PanDuanImage();
		image.sprite = sprite[dangQianYe-1];
		dangQianText.text = dangQianYe.ToString()+"/"+ sprite.Length.ToString();
	}
	/// <summary>
	/// OnEnable runs before Start, so on the first enable dangQianYe is still 0 and Start's refresh
	/// is what shows page 1. On later enables the last page is kept and its unlock state is checked
	/// again.
	/// </summary>
	void OnEnable(){
		Init();
		PanDuanImage();
	}

	/// <summary>
	/// The monster catalogue reads Level from this cached instance, while the hero catalogue reads
	/// GameManager.instance.
	/// </summary>
	void Init(){
		gameManager = gameManagerGO.GetComponent<GameManager>();
	}

	/// <summary>
	/// Sets only tint and texts; callers set the sprite and counter. Hero pages outside 1 to 6
	/// match no case and keep the previous text.
	/// </summary>
	void PanDuanImage(){
		switch(tuJianID){
		case 1:
			switch(dangQianYe){
			case 1:
				if(GameManager.instance.Hero01Level >= 1){
					image.color = Color.white;
					nameText.text = "战士";
					neiRongText.text = "【攻击】砍击 【技能】剑舞  擅长近身肉搏，攻击速度快，素质比较平庸。";
				}else{
					image.color = Color.black;
					nameText.text = "？？？";
					neiRongText.text = "？？？？？？";
				}
				break;
			case 2:
				if(GameManager.instance.Hero02Level >= 1){
					image.color = Color.white;
					nameText.text = "牧师";
					neiRongText.text = "【攻击】恢复单体 【技能】全体恢复，并移除buff  人人都需要医生，在你需要的时候奶你一口。";
				}else{
					image.color = Color.black;
					nameText.text = "？？？";
					neiRongText.text = "？？？？？？";
				}
				break;
			case 3:
				if(GameManager.instance.Hero03Level >= 1){
					image.color = Color.white;
					nameText.text = "弓箭手";
					neiRongText.text = "【攻击】二连矢 【技能】箭雨  在猎人的视野内没有谁能顺利逃走，恶魔也不例外。";
				}else{
					image.color = Color.black;
					nameText.text = "？？？";
					neiRongText.text = "？？？？？？";
				}
				break;
			case 4:
				if(GameManager.instance.Hero04Level >= 1){
					image.color = Color.white;
					nameText.text = "拳击手";
					neiRongText.text = "【攻击】重拳 【技能】龙卷风  一个马步向前，一记左钩拳，右钩拳，一句惹毛我的人有危险。";
				}else{
					image.color = Color.black;
					nameText.text = "？？？";
					neiRongText.text = "？？？？？？";
				}
				break;
			case 5:
				if(GameManager.instance.Hero05Level >= 1){
					image.color = Color.white;
					nameText.text = "圣骑士";
					neiRongText.text = "【攻击】圣盾 【技能】天神下凡  挡在胸前的盔甲 保护着我 让我心疼。像骑士的忠贞，不畏惧邪恶的眼神。";
				}else{
					image.color = Color.black;
					nameText.text = "？？？";
					neiRongText.text = "？？？？？？";
				}
				break;
			case 6:
				if(GameManager.instance.Hero06Level >= 1){
					image.color = Color.white;
					nameText.text = "法师";
					neiRongText.text = "【攻击】召唤水元素 【技能】落雷  请不要与我四目相对，因为你可能会被电焦。";
				}else{
					image.color = Color.black;
					nameText.text = "？？？";
					neiRongText.text = "？？？？？？";
				}
				break;
			}
			break;
		case 2:
			// Monster page n unlocks when Level is at least n. With Level 3, pages 1 to 3 show
			// their entry and page 4 shows the black placeholder. An unlocked page above 16 gets
			// the placeholder text with a white tint.
			if(gameManager.Level >= dangQianYe){
				image.color = Color.white;
				switch(dangQianYe){
					case 1:
						nameText.text = "皮皮虾怪";
						neiRongText.text = "【血量】3000 【攻击】单体5 【技能】无  我知道作者做游戏不易，但是为了蹭热点把我画成这样真的好吗？况且你做游戏这么慢，等游戏发布了，这个热点已经不热了好吗？";
						break;
					case 2:
						nameText.text = "黄鳝恶魔";
						neiRongText.text = "【血量】6000 【攻击】单体10 【技能】横扫、释毒  隔壁的兄弟你莫埋怨，你我同病相怜啊。我骑着的黄鳝会让你中毒！！。";
						break;
					case 3:
						nameText.text = "大舌头";
						neiRongText.text = "【血量】10000 【攻击】单体15 【技能】横扫、释毒、睡眠  沼泽里的淤泥成了精，它腐烂的舌头看着就恶心，如果不慎被舔到！！会被麻痹。";
						break;
					case 4:
						nameText.text = "石头怪";
						neiRongText.text = "【血量】50000 【攻击】单体20 【技能】横扫、三连击、睡眠  巨大的石头巨人，全身毫无破绽，弱点在于眼睛。它用力挥动拳头轻松可以将你打飞。";
						break;
					case 5:
						nameText.text = "大眼怪";
						neiRongText.text = "【血量】100000 【攻击】单体30 【技能】混乱、三连击、释毒  充满血丝的眼神注视着你，不要与他对视，否则你会被他控制。";
						break;
					case 6:
						nameText.text = "绿角兽";
						neiRongText.text = "【血量】500000 【攻击】单体35 【技能】火焰燃烧、横扫、三连击、睡眠  野蛮的熟人他们擅长战斗，会使用各种技能。";
						break;
					case 7:
						nameText.text = "大嘴蛙";
						neiRongText.text = "【血量】1000000 【攻击】单体40 【技能】火焰燃烧、横扫、三连击、睡眠、冰冻  张开大嘴想吃掉面前的一切，注意抱住身边的大树，小心他把你吸进嘴里。";
						break;
					case 8:
						nameText.text = "蜥翼";
						neiRongText.text = "【血量】5000000 【攻击】单体45 【技能】火焰燃烧、混乱、三连击、睡眠、冰冻  非常灵巧的身躯，让你很难捕捉到它的位置。";
						break;
					case 9:
						nameText.text = "双头狮";
						neiRongText.text = "【血量】10000000 【攻击】单体50 【技能】火焰燃烧、横扫、三连击、冰冻  具有两个头的狮子，擅长发动二次攻击。";
						break;
					case 10:
						nameText.text = "骷髅女";
						neiRongText.text = "【血量】30000000 【攻击】单体55 【技能】混乱、睡眠、三连击、释毒  从骷髅中爬出来的女子，擅长诱惑。";
						break;
					case 11:
						nameText.text = "哥布林";
						neiRongText.text = "【血量】60000000 【攻击】单体55 【技能】横扫、睡眠、三连击、燃烧火焰  邪恶的哥布林，它手中拿着锤子好像正在找坚果。";
						break;
					case 12:
						nameText.text = "阿拉丁";
						neiRongText.text = "【血量】120000000 【攻击】单体60 【技能】释毒、睡眠、三连击、冰冻  阿拉丁神灯也背叛革命了？看我来制裁你！！！";
						break;
					case 13:
						nameText.text = "魔角兽";
						neiRongText.text = "【血量】240000000 【攻击】单体65 【技能】混乱、三连击、冰冻  被激怒后会四处乱撞的家伙，小心躲避。";
						break;
					case 14:
						nameText.text = "疯犬";
						neiRongText.text = "【血量】480000000 【攻击】单体65 【技能】释毒、混乱、三连击、燃烧火焰  发疯的恶魔猎犬挣脱了锁链，谁能拦住它？";
						break;
					case 15:
						nameText.text = "六翼恶魔";
						neiRongText.text = "【血量】960000000 【攻击】单体70 【技能】睡眠、冰冻、三连击、燃烧火焰  恶魔军团队长，整个军团都听它的号令";
						break;
					case 16:
						nameText.text = "邪恶火龙";
						neiRongText.text = "【血量】1980000000 【攻击】单体75 【技能】睡眠、冰冻、三连击、燃烧火焰、释毒、横扫、混乱  来自地狱的邪恶火龙终于出现了，干掉它吧。";
						break;
					default:
						nameText.text = "？？？";
						neiRongText.text = "？？？？？？";
						break;
				}

			}else{
				image.color = Color.black;
				nameText.text = "？？？";
				neiRongText.text = "？？？？？？";
			}
			break;
		}
	}

	/// <summary>
	/// Steps back one page, stopping at 1; on page 1 the page is only redrawn.
	/// </summary>
	public void ButtonLife(){
		if(dangQianYe > 1){
			dangQianYe--;
			PanDuanImage();
		}else{
			dangQianYe = 1;
			PanDuanImage();
		}
		image.sprite = sprite[dangQianYe-1];
		dangQianText.text = dangQianYe.ToString()+"/"+ sprite.Length.ToString();
	}

	/// <summary>
	/// Steps forward one page, stopping at sprite.Length; with 6 sprites, pressing on page 6 keeps
	/// "6/6".
	/// </summary>
	public void ButtonRight(){
		if(dangQianYe < sprite.Length){
			dangQianYe++;
			PanDuanImage();
		}else{
			dangQianYe = sprite.Length;
			PanDuanImage();
		}
		image.sprite = sprite[dangQianYe-1];
		dangQianText.text = dangQianYe.ToString()+"/"+ sprite.Length.ToString();
	}

	
	// Update is called once per frame
	void Update () {
		
	}
}
