/*
 * Wraps Unibill events. initialize subscribes logging handlers and starts the biller, and
 * onInitialised records whether it became ready. Until then initiatePurchaseAction is ignored.
 * Once ready, it attaches one-shot handlers for complete, failed, cancelled and deferred that
 * unsubscribe themselves when fired and pass the item to the caller's callbacks, then starts the
 * purchase. Restored-transaction results are passed on to StoreManager.
 */
using System;
using UnityEngine;

public class StoreUtil
{
    private bool isInitialized;
    /// <summary>
    /// Guards initialize so the subscriptions and Initialise run only once per instance, however
    /// often initialize is called.
    /// </summary>
    private bool addCallbacks;

	public void initialize()
	{
        if(!addCallbacks)
        {
            addCallbacks = true;
            
            Unibiller.onPurchaseCancelled += onPurchaseCancelled;
            Unibiller.onPurchaseComplete += onPurchaseComplete;
            Unibiller.onPurchaseFailed += onPurchaseFailed;
            Unibiller.onPurchaseRefunded += onPurchaseRefunded;
            Unibiller.onTransactionsRestored += onTransactionsRestored;
            Unibiller.onBillerReady += onInitialised;
            Unibiller.onPurchaseDeferred += onPurchaseDeferred;
            Unibiller.Initialise(null);
        }
    }
	
	private void onInitialised(UnibillState result)
    {
        // Both SUCCESS and SUCCESS_WITH_ERRORS count as ready; any other state sets the flag
        // false.
        isInitialized = result == UnibillState.SUCCESS_WITH_ERRORS || result == UnibillState.SUCCESS;
    }
	
    #region PurchaseCallbacks

    private void onPurchaseCancelled(PurchasableItem purchasableItem)
    {
        Debug.Log("Custom Purchase Event: onPurchaseCancelled " + purchasableItem.Id);
    }

    private void onPurchaseComplete(PurchasableItem purchasableItem)
    {
        Debug.Log("Custom Purchase Event: onPurchaseComplete " + purchasableItem.Id);
    }

    private void onPurchaseFailed(PurchasableItem purchasableItem)
    {
        Debug.Log("Custom Purchase Event: onPurchaseFailed " + purchasableItem.Id);
    }

    private void onPurchaseRefunded(PurchasableItem purchasableItem)
    {
        Debug.Log("Custom Purchase Event: onPurchaseRefunded " + purchasableItem.Id);
    }

    private void onPurchaseDeferred(PurchasableItem purchasableItem)
    {
        Debug.Log("Custom Purchase Event: onPurchaseDeferred " + purchasableItem.Id);
    }
    #endregion

    #region PurchaseMethods

    public void initiatePurchaseAction(string purchasableId, Action<PurchasableItem> complete,
                                       Action<PurchasableItem> failed,
                                       Action<PurchasableItem> canceled = null,
                                       Action<PurchasableItem> deferred = null)
    {
        // Before the biller reports ready, the request is dropped silently and no callback runs.
        if (!isInitialized)
            return;
	    
        Debug.Log("Custom Purchase Event: initiatePurchaseAction " + purchasableId);
        
        // Declared as null first so the anonymous method can refer to itself and remove only its
        // own subscription when it fires.
        Action<PurchasableItem> onPurchaseComplete = null;
        onPurchaseComplete = delegate(PurchasableItem purchasableItem)
        {
            Debug.Log("Active Purchase Event: onPurchaseComplete " + purchasableItem.Id + " " + onPurchaseComplete);
            Unibiller.onPurchaseComplete -= onPurchaseComplete;
            complete(purchasableItem);
        };
        Unibiller.onPurchaseComplete += onPurchaseComplete;

        Action<PurchasableItem> onPurchaseFailed = null;
        onPurchaseFailed = delegate(PurchasableItem purchasableItem)
        {
            Debug.Log("Active Purchase Event: onPurchaseFailed " + purchasableItem.Id);

            Unibiller.onPurchaseFailed -= onPurchaseFailed;
            failed(purchasableItem);

        };
        Unibiller.onPurchaseFailed += onPurchaseFailed;

        Action<PurchasableItem> onPurchaseCancelled = null;
        onPurchaseCancelled = delegate(PurchasableItem purchasableItem)
        {
            Debug.Log("Active Purchase Event: onPurchaseCancelled " + purchasableItem.Id);
            Unibiller.onPurchaseCancelled -= onPurchaseCancelled;
            // The cancelled and deferred callbacks are optional, so they are null-checked;
            // complete and failed are invoked without a check.
            if(canceled != null)
                canceled(purchasableItem);
        };
        Unibiller.onPurchaseCancelled += onPurchaseCancelled;

        Action<PurchasableItem> onPurchaseDeferred = null;
        onPurchaseDeferred = delegate(PurchasableItem purchasableItem)
        {
            Debug.Log("Active Purchase Event: onPurchaseDeferred " + purchasableItem.Id);
            Unibiller.onPurchaseDeferred -= onPurchaseDeferred;
            if(deferred != null)
                deferred(purchasableItem);
            Debug.Log(purchasableItem.localizedTitle + " is waiting approval");
        };
        Unibiller.onPurchaseDeferred += onPurchaseDeferred;

        // All handlers are subscribed before the purchase starts, so an event raised during this
        // call is still handled.
        Unibiller.initiatePurchase(purchasableId, string.Empty);
    }
    
    private void onTransactionsRestored(bool result)
    {
        Debug.Log("Custom Purchase Event: onTransactionsRestored " + result);
        // StoreManager's handler takes no action for either result.
        CustomUnitySingletonPersistent<StoreManager>.Instance.onTransactionsRestored(result);
    }
    #endregion
}
