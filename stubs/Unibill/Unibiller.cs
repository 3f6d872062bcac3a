// Stand-in for the Unibill billing service: the store answers every purchase unpaid; only a test's own call, made
// before the purchase, lets one complete.
using System;
using System.Collections.Generic;
using Unibill.Impl;

public enum UnibillState {
	SUCCESS,
	SUCCESS_WITH_ERRORS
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
	static PurchasableItem paid;   // the price and currency of the next purchase, when a test has set it to complete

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

	// No payment is made here: the purchase fails, unless a test has set the next one to complete.
	public static void initiatePurchase(string id, string developerPayload) {
		PurchasableItem it = item(id);
		if (paid == null) {
			if (onPurchaseFailed != null)
				onPurchaseFailed(it);
			return;
		}
		it.priceInLocalCurrency = paid.priceInLocalCurrency;
		it.isoCurrencySymbol = paid.isoCurrencySymbol;
		paid = null;
		if (onPurchaseComplete != null)
			onPurchaseComplete(it);
	}

	public static void restoreTransactions() {
		if (onTransactionsRestored != null)
			onTransactionsRestored(true);
	}

	// For tests only: the next purchase completes, paid at that price.
	public static void CompleteNextPurchaseForTest(decimal price, string isoCurrencySymbol) {
		paid = new PurchasableItem(null) { priceInLocalCurrency = price, isoCurrencySymbol = isoCurrencySymbol };
	}
}

namespace Unibill.Impl {
	public enum BillingPlatform {
		GooglePlay,
		AmazonAppstore,
		AppleAppStore
	}
}
