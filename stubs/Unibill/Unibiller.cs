// Stand-in for the Unibill billing service: the store answers every purchase unpaid; only a test completes one.
using System;
using System.Collections.Generic;
using Unibill.Impl;

public enum UnibillState {
	SUCCESS,
	SUCCESS_WITH_ERRORS,
	CRITICAL_ERROR
}

public class PurchasableItem {
	public string Id { get; private set; }
	public string localizedTitle { get { return Id; } }
	// Known once the store has charged for the item.
	public decimal priceInLocalCurrency { get; internal set; }
	public string isoCurrencySymbol { get; internal set; }

	internal PurchasableItem(string id) {
		Id = id;
		isoCurrencySymbol = string.Empty;
	}
}

public static class Unibiller {
	public static Action<UnibillState> onBillerReady;
	public static Action<PurchasableItem> onPurchaseComplete;
	public static Action<PurchasableItem> onPurchaseFailed;
	public static Action<PurchasableItem> onPurchaseCancelled;
	public static Action<PurchasableItem> onPurchaseDeferred;
	public static Action<PurchasableItem> onPurchaseRefunded;
	public static Action<bool> onTransactionsRestored;

	static readonly Dictionary<string, PurchasableItem> items = new Dictionary<string, PurchasableItem>();

	public static BillingPlatform BillingPlatform { get { return BillingPlatform.GooglePlay; } }

	// The catalogue is made of the ids the game asks for; runtime products are not used.
	public static void Initialise(object runtimeProducts) {
		if (onBillerReady != null)
			onBillerReady(UnibillState.SUCCESS);
	}

	static PurchasableItem item(string id) {
		PurchasableItem it;
		if (!items.TryGetValue(id, out it))
			items[id] = it = new PurchasableItem(id);
		return it;
	}

	// No payment is ever made here: the purchase fails.
	public static void initiatePurchase(string id, string developerPayload) {
		PurchasableItem it = item(id);
		if (onPurchaseFailed != null)
			onPurchaseFailed(it);
	}

	public static void restoreTransactions() {
		if (onTransactionsRestored != null)
			onTransactionsRestored(true);
	}

	// For tests only: the store reports the item of that id paid at that price.
	public static void CompletePurchaseForTest(string id, decimal price, string isoCurrencySymbol) {
		PurchasableItem it = item(id);
		it.priceInLocalCurrency = price;
		it.isoCurrencySymbol = isoCurrencySymbol;
		if (onPurchaseComplete != null)
			onPurchaseComplete(it);
	}
}

namespace Unibill.Impl {
	public enum BillingPlatform {
		GooglePlay,
		AmazonAppstore,
		AppleAppStore
	}
}
