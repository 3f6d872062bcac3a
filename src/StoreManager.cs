/*
 * Sells diamond packs through StoreUtil. The product id is the game's bundle id plus ".diamond"
 * and the pack index. On completion the pack's diamond value is added to saved data, purchase
 * handling runs and the ads flag is cleared. On failure the failed-transaction panel opens.
 */
using UnityEngine;
using System;

public class StoreManager : CustomUnitySingletonPersistent<StoreManager>
{
    private readonly StoreUtil storeUtil = new StoreUtil();
    internal string DiamondsPacksName;
    protected override void CustomAwake()
    {
        base.CustomAwake();
        storeUtil.initialize();
		DiamondsPacksName = CustomUnitySingletonPersistent<GameManager>.Instance.bundleId + ".diamond";
    }

    public void onTransactionsRestored(bool result)
    {
        if (!result)
            return;
    }

	public void buyDiamondPack(int index, int value)
	{
        // The hit is sent before the purchase starts, so it counts attempts, including ones
        // StoreUtil drops before the biller is ready; for value 500 the label is
        // HitPurchaseHitDiamonds500.
        CustomUnitySingletonPersistent<AnalyticsManager>.Instance.SendEventHit("HitPurchaseHitDiamonds", "HitPurchaseHitDiamonds"+value, "HitPurchaseHitDiamonds"+value, 1);
        // For index 2 the product id is the bundle id followed by ".diamond2".
        storeUtil.initiatePurchaseAction(DiamondsPacksName+index, delegate (PurchasableItem purchasableItem)
		{
            CustomUnitySingletonPersistent<AnalyticsManager>.Instance.Transaction("PurchaseCoins", purchasableItem.priceInLocalCurrency, purchasableItem.isoCurrencySymbol, 0, 0);
            CustomUnitySingletonPersistent<DataManager>.Instance.persistentObject.diamonds += value;
			CustomUnitySingletonPersistent<DataManager>.Instance.onPurchase();

			CustomUnitySingletonPersistent<DataManager>.Instance.persistentObject.isShowingAds = false;

        },delegate(PurchasableItem a){
            CustomUnitySingleton<UserInterface>.Instance.goToPanel(CustomUnitySingleton<UserInterface>.Instance.failedTransaction);
    
        },null,null);
	}
}
