// Stand-in for the in-app billing plugin. It answers unpaid: nothing is owned and no purchase
// completes. It prints each call.
using UnityEngine;

public class GoogleIAB {
	public static void init (string publicKey) {
		Engine.Print ("billing: init");
	}

	public static void queryInventory (string[] skus) {
		Engine.Print ("billing: query inventory " + string.Join (",", skus) + " -> nothing owned");
	}

	public static bool areSubscriptionsSupported () {
		return true;
	}

	public static void purchaseProduct (string sku, string developerPayload) {
		Engine.Print ("billing: purchase " + sku + " for " + developerPayload + " -> not completed");
	}
}
