/*
 * Shows a floating damage number. It displays demage, which must be set before Start runs, rises
 * at speed units per second and destroys itself lifeTime seconds after Start.
 */
using UnityEngine;


using UnityEngine.UI;



public class Damage_Text : MonoBehaviour {



    private Text damageText;



    private GameManager gamemanager;



    public float lifeTime;

    public float speed;

    public long demage;



    private Animator damageAnimator;



    void Start ()

    {

        Init();

        Invoke("DeleteText", lifeTime);

	}



    private void Init()

    {

        damageAnimator = gameObject.GetComponent<Animator>();

        gamemanager = GameObject.Find("GameManager").GetComponent<GameManager>();

        damageText = GetComponent<Text>();

        damageText.text = demage.ToString();

    }



    void DeleteText()

    {

        Destroy(gameObject);

    }

	

	void Update () {

        // The trigger is set again every frame, not only once.
        damageAnimator.SetTrigger("SuoFangDongHua");



        transform.Translate(Vector3.up * speed * Time.deltaTime);

	}

}
