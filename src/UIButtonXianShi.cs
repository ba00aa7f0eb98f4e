/*
 * Tints this button white when child is the last sibling under fuJi, and grey otherwise, checking
 * again every frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIButtonXianShi : MonoBehaviour {
	public GameObject fuJi;//当前物体的父级
	public GameObject child;
	public int cengShu;//当前物体在子级中的层数
	public int childShu;//子级的数量
	private Button myButton;
	private Image image;

	// Use this for initialization
	void Start () {
		childShu = fuJi.transform.GetChildCount();
		myButton = GetComponent<Button>();
		image = GetComponent<Image>();
		SetColor();
	}
	
	void Update () {
		SetColor();
	}

	private void SetColor(){
		// childShu is counted once at Start. With 3 children, sibling index 2 gives cengShu 3, so
		// white. If cengShu later exceeds childShu, the colour stays as it was.
		cengShu = child.transform.GetSiblingIndex() + 1;
		if(cengShu == childShu){
			image.color = new Color(1,1,1,1);
		}else if(cengShu<childShu){
			image.color = new Color(0.8f,0.8f,0.8f,1);
		}
	}
}
