/*
 * Freezes or restores game time by setting Time.timeScale to 0 or 1.
 */
using UnityEngine;

public class TeXie : MonoBehaviour {

	void TimeJingZhi(){
		Time.timeScale = 0;
	}

	void TimeHuiFu(){
		Time.timeScale = 1;
	}
}
