/*
 * Forwards transactions, events and screen names to Analytics.gua. Every public method returns
 * early when GameManager's isTest flag is set or when running in the editor.
 */
using UnityEngine;


public class AnalyticsManager : CustomUnitySingletonPersistent<AnalyticsManager> {
	public string unityAnalyticsAppId = string.Empty;

    void Start() {
        // Reading GameManager.Instance goes through the persistent singleton getter, which creates
        // a GameManager if none exists.
        if (CustomUnitySingletonPersistent<GameManager>.Instance.isTest || Application.isEditor) {
			return;
		}
    }

    public void Transaction(string productId, decimal amount, string currency, float shipping = 0.0f, float tax = 0.0f) {
        if (CustomUnitySingletonPersistent<GameManager>.Instance.isTest || Application.isEditor) {
			return;
		}
        print("Analytics Transaction: " + productId + " " + amount + " " + currency);
        // productId fills both of the first two arguments, and the decimal amount is narrowed to
        // float.
        Analytics.gua.sendTransactionHit(productId, productId, (float)amount, shipping, tax, currency);
    }

    public void SendEventHit(string category, string action, string label = "", int val = 1) {
        if (CustomUnitySingletonPersistent<GameManager>.Instance.isTest || Application.isEditor) {
			return;
		}
        Analytics.gua.sendEventHit(category, action, label, val);
    }

    public void changeScreen(string s) {
        if (CustomUnitySingletonPersistent<GameManager>.Instance.isTest || Application.isEditor) {
			return;
		}
		Analytics.gua.sendAppScreenHit(s);
    }
}
