/*
 * Sets a draw order once at Start. UI objects get a Canvas, added if missing, with overrideSorting
 * on and sortingOrder set to order. Otherwise every Renderer on this object and its children gets
 * order; renderers added later keep their own.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;
using DG.Tweening;
using Vectrosity;

public class UIDepth : MonoBehaviour
{
	
	public int order;
	public bool isUI = true;
	
	void Start ()
	{
		if (isUI) {
			Canvas canvas = GetComponent<Canvas>();
			if(canvas == null){
				//如果物体上还没有画布组件，就需要添加一个画布组件。不然无法使用sorting。
				canvas = gameObject.AddComponent<Canvas>();
			}
			canvas.overrideSorting = true;//打开Override Sorting选项
			canvas.sortingOrder = order;
		} else {
			//获取本物体及其子物体所有渲染组件
			Renderer[] renderers = GetComponentsInChildren<Renderer>();
			foreach (Renderer r in renderers) {
				r.sortingOrder = order;
			}
		}
	}
}
