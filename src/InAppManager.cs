/*
 * Loads the StoreKit store through the payment manager and caches the GameManager, GameGUI and two
 * Button components from the objects assigned in the Inspector. When the store finishes
 * initializing, the callback either counts the products marked available and logs that number, or
 * logs the error code and message.
 */
using UnityEngine;
using SA.IOSNative.StoreKit;
using UnityEngine.UI;

public class InAppManager : MonoBehaviour
{
	private bool IsStoreLoaded = PaymentManager.Instance.IsStoreLoaded;
	private bool IsWaitingLoadResult = PaymentManager.Instance.IsWaitingLoadResult;
	private bool IsInAppPurchasesEnabled = PaymentManager.Instance.IsInAppPurchasesEnabled;

	public GameObject gameManagerGO;

	private GameManager gameManager;
	private GameGUI gameGUI;

	public GameObject buttonGO_01;
	public GameObject buttonGO_02;

	private Button neiGouButton_01;
	private Button neiGouButton_02;

	// Use this for initialization
	void Start () 
	{
		Init ();
	}
	
	private void Init(){
		// The handler is attached before LoadStore is called, so a completion raised during that
		// call still reaches it.
		PaymentManager.OnStoreKitInitComplete += OnStoreKitInitComplete;
		PaymentManager.Instance.LoadStore (false);

		PaymentManagerExample.init ();

		gameManager = gameManagerGO.GetComponent<GameManager> ();
		gameGUI = gameManagerGO.GetComponent<GameGUI> ();

		neiGouButton_01 = buttonGO_01.GetComponent<Button> ();
		neiGouButton_02 = buttonGO_02.GetComponent<Button> ();
	}

	private void OnStoreKitInitComplete(SA.Common.Models.Result result) {
		if(result.IsSucceeded) {
			int availableProductsCount = 0;
			// Products that exist but are not available are skipped, so the logged count can be
			// lower than the product list.
			foreach(Product p in PaymentManager.Instance.Products) {
				if(p.IsAvailable) {
					availableProductsCount++;
				}
			}

			Debug.Log("Init Succeeded Available products count: " + availableProductsCount);
		} else {
			Debug.Log("Init Failed:" + result.Error.Code + " / " + result.Error.Message);
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
}
