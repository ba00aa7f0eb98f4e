/*
 * Shows one randomly chosen tip string and one random sprite, then loads the Level_01 scene one
 * second later through a delayed Invoke.
 */
using UnityEngine;
using UnityEngine.UI;

public class Loading : MonoBehaviour {

	[SerializeField] private Text tiShi_Text;
	[SerializeField] private string[] neiRong;

	[SerializeField] private Sprite[] imageSprite;
	[SerializeField] private Image tuPian_Image;

	// Use this for initialization
	void Start () 
	{
		// The integer Random.Range excludes its upper bound, so with 4 tips the index is 0 to 3.
		tiShi_Text.text = neiRong[Random.Range(0, neiRong.Length)];
		tuPian_Image.sprite = imageSprite[Random.Range(0, imageSprite.Length)];
		Invoke("JinRuYouXi", 1f);
	}

	void JinRuYouXi(){
		Application.LoadLevel ("Level_01");
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
}
