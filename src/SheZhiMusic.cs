/*
 * Settings button that shows MusicManager's mute flag and flips it. Start picks the label and
 * sprite from IsJingYin, and a click calls HuiFuMusic or JingYinMusic and swaps them. Sprite 0 is
 * shown while muted and sprite 1 while sound is on.
 */
using UnityEngine;
using UnityEngine.UI;

public class SheZhiMusic : MonoBehaviour {

	public Sprite[] anNiuSprite;
	private Image anNiuImage;

	public Text anNiuText;

	// Use this for initialization
	void Start () 
	{
		// Init must run first because the branches below write to anNiuImage.
		Init ();
		if (MusicManager.instance.IsJingYin == 1) {
			anNiuText.text = "开启声音";
			anNiuImage.sprite = anNiuSprite [0];
		}else if(MusicManager.instance.IsJingYin == 0){
			anNiuText.text = "关闭声音";
			anNiuImage.sprite = anNiuSprite [1];
		}
	}
	private void Init(){
		anNiuImage = gameObject.GetComponent <Image>();
	}

	public void OnClick(){
		if (MusicManager.instance.IsJingYin == 1) {
			MusicManager.instance.HuiFuMusic ();
			anNiuText.text = "关闭声音";
			anNiuImage.sprite = anNiuSprite [1];
		} else if (MusicManager.instance.IsJingYin == 0) {
			MusicManager.instance.JingYinMusic ();
			anNiuText.text = "开启声音";
			anNiuImage.sprite = anNiuSprite [0];
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
