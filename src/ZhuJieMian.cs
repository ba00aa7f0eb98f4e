/*
 * Sets up the opening screen: Start keeps the display awake, mutes BGM when the stored
 * "JingYin_Key" is 1, and hides the skip button. If the stored "TapCiShu_Key" value is positive,
 * the button appears after six seconds. TiaoGuoJuQing fires the skip trigger on the Canvas
 * animator, and StartGame loads "Level_Loading".
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class ZhuJieMian : MonoBehaviour
{
   

    [SerializeField]
    GameObject tiaoGuoButtonGO;
    [SerializeField]
    GameObject CanvasGO;
    Animator dongHua_Animator;
    long dianJiCiShu;

    int isJingYin;
    [SerializeField]
    AudioSource BGM;
    void Start()
    {
        Screen.sleepTimeout = SleepTimeout.NeverSleep;//让屏幕忙碌 不要休眠


        isJingYin = PlayerPrefs.GetInt("JingYin_Key", 0);
        if (isJingYin==1)
        {
            BGM.mute = true;
        }
        else
        {
            BGM.mute = false;
        }
        tiaoGuoButtonGO.SetActive(false);

        dongHua_Animator = CanvasGO.GetComponent<Animator>();
        // The value is stored as a string, so it is parsed here; a missing key yields "0" and the
        // button stays hidden.
        dianJiCiShu = Convert.ToInt64(PlayerPrefs.GetString("TapCiShu_Key", "0"));

        if (dianJiCiShu > 0)
        {
            // Invoke looks the method up by its name, so renaming XianShiAnNiu stops the button
            // from appearing without any error.
            Invoke("XianShiAnNiu", 6);
        }


    }







    public void TiaoGuoJuQing()
    {
        dongHua_Animator.SetTrigger("DongHua_TiaoGuo");
        tiaoGuoButtonGO.SetActive(false);
    }

    private void XianShiAnNiu()
    {
        tiaoGuoButtonGO.SetActive(true);
    }

    public void YinCangAnNiu()
    {
        tiaoGuoButtonGO.SetActive(false);
    }

    public void StartGame()
    {
        Application.LoadLevel("Level_Loading");
    }


    private void Update()
    {
       
    }
    
}
