/*
 * Wraps Google Play in-app billing for one subscription product. Awake keeps the object across
 * scene loads and stores it as the static instance that GetInstance returns, and Start initialises
 * billing and queries inventory. Subscription and Restore set requesting and isRestore before
 * issuing a purchase or inventory query; neither reads a result here.
 */
using UnityEngine;

public class PurchaseAPI : MonoBehaviour {
	public bool isRestore;
	public bool requesting;
	private string key = "YOUR_GOOGLE_PLAY_LICENSE_KEY";
	private string productId = "sujiasobidora_subscription_month_1";
	private static PurchaseAPI instance = null;
	
	public static PurchaseAPI GetInstance()
	{
		return instance;
	}
	
	// Use this for initialization
	
	 void Awake() {
		DontDestroyOnLoad (gameObject);
		instance = this;
	}
	
	void Start () {
		this.isRestore = false;
		this.requesting = false;
		GoogleIAB.init(key);
		string[] skus = {productId};
		GoogleIAB.queryInventory(skus);
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	public void Subscription()
	{
		this.isRestore = false;
		this.requesting = true;
		bool isSupported = GoogleIAB.areSubscriptionsSupported();
		Debug.Log("Subscription() : " + isSupported);

		GoogleIAB.purchaseProduct(productId, SELib.Instance().GetUserId());
	}
	
	public void Restore(bool _isRestore)
	{
		this.isRestore = _isRestore;
		this.requesting = true;
		string[] skus = {productId};
		GoogleIAB.queryInventory(skus);
	}
}
