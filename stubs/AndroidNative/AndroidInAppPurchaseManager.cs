// Stand-in for the Android native plugin's Google Play billing: a local store that answers on the next frame and, unless told to pay, leaves purchases unpaid.
using System;
using System.Collections.Generic;
using UnityEngine;

public class AndroidInAppPurchaseManager : MonoBehaviour
{
	public static event Action<BillingResult> ActionBillingSetupFinished;
	public static event Action<BillingResult> ActionRetrieveProducsFinished;
	public static event Action<BillingResult> ActionProductPurchased;
	public static event Action<BillingResult> ActionProductConsumed;

	static AndroidInAppPurchaseManager _instance;

	public static AndroidInAppPurchaseManager instance
	{
		get
		{
			if (_instance == null)
			{
				// A new store forgets the listeners of one that was destroyed.
				ActionBillingSetupFinished = null;
				ActionRetrieveProducsFinished = null;
				ActionProductPurchased = null;
				ActionProductConsumed = null;
				GameObject go = new GameObject("AndroidInAppPurchaseManager");
				DontDestroyOnLoad(go);
				_instance = go.AddComponent<AndroidInAppPurchaseManager>();
			}
			return _instance;
		}
	}

	public bool paysPurchases;
	public AndroidInventory inventory = new AndroidInventory();

	readonly List<Action> answers = new List<Action>();

	public void SetPrice(string sku, string price) { inventory.prices[sku] = price; }

	public void addProduct(string sku) { Log("addProduct " + sku); inventory.added.Add(sku); }

	/// <summary>
	/// The key is ignored here and setup always succeeds on the next frame, while real Google Play
	/// billing setup can fail, for example when the store is unavailable.
	/// </summary>
	public void loadStore(string key)
	{
		Log("loadStore");
		answers.Add(() => Raise(ActionBillingSetupFinished, new BillingResult { isSuccess = true }));
	}

	public void retrieveProducDetails()
	{
		Log("retrieveProducDetails");
		answers.Add(() => { inventory.retrieved = true; Raise(ActionRetrieveProducsFinished, new BillingResult { isSuccess = true }); });
	}

	public void purchase(string sku)
	{
		Log("purchase " + sku + (paysPurchases ? " (paid)" : " (unpaid)"));
		bool paid = paysPurchases;
		answers.Add(() =>
		{
			if (paid) inventory.owned.Add(sku);
			Raise(ActionProductPurchased, new BillingResult { isSuccess = paid, purchase = new GooglePurchaseTemplate { SKU = sku } });
		});
	}

	public void consume(string sku)
	{
		Log("consume " + sku);
		// Consuming succeeds here only for a SKU the stub itself marked owned.
		answers.Add(() => Raise(ActionProductConsumed, new BillingResult { isSuccess = inventory.owned.Remove(sku), purchase = new GooglePurchaseTemplate { SKU = sku } }));
	}

	void Update()
	{
		Action[] now = answers.ToArray();
		answers.Clear();
		foreach (Action a in now) a();
	}

	static void Raise(Action<BillingResult> e, BillingResult r) { if (e != null) e(r); }

	static void Log(string s) { Debug.Log("[Store] " + s); }
}

public class AndroidInventory
{
	internal readonly Dictionary<string, string> prices = new Dictionary<string, string>();
	internal readonly List<string> added = new List<string>();
	internal readonly HashSet<string> owned = new HashSet<string>();
	internal bool retrieved;

	public GoogleProductTemplate GetProductDetails(string id)
	{
		if (!retrieved || !added.Contains(id)) return null;
		string price;
		return new GoogleProductTemplate { SKU = id, price = prices.TryGetValue(id, out price) ? price : string.Empty };
	}

	public GooglePurchaseTemplate GetPurchaseDetails(string id)
	{
		return owned.Contains(id) ? new GooglePurchaseTemplate { SKU = id } : null;
	}
}

public class BillingResult
{
	public bool isSuccess;
	public GooglePurchaseTemplate purchase;
}

public class GoogleProductTemplate
{
	public string SKU;
	public string price;
}

public class GooglePurchaseTemplate
{
	public string SKU;
}
