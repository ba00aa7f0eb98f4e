/*
 * Shows a rewarded ad through Unity Ads. A finished ad counts one more view, saved in PlayerPrefs
 * and read by the ad achievement; whatever the result, the mask laid over the game while the ad
 * plays is taken away.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class UnityAdsExample : MonoBehaviour {

	private int boFangCiShu;
	private string boFangCiShuKey = "BoFangCiShu_Key";

	public int BoFangCiShu {
		get{ return boFangCiShu; }
	}

	void Start () {
		boFangCiShu = PlayerPrefs.GetInt (boFangCiShuKey, 0);
	}

	public void ShowAd () {
		ShowOptions options = new ShowOptions ();
		options.resultCallback = HandleShowResult;
		Advertisement.Show ("rewardedVideo", options);
	}

	private void HandleShowResult (ShowResult result) {
		if (result == ShowResult.Finished) {
			boFangCiShu++;
			PlayerPrefs.SetInt (boFangCiShuKey, boFangCiShu);
		}
		GameGUI.instance.GuangGaoZheZhaoGO.SetActive (false);
	}
}
