// Stand-in for the Google Universal Analytics plug-in (Analytics.gua): prints each hit with its values.
using System;
using System.Globalization;

/// <summary>
/// Prints each hit as one console line in invariant culture rather than sending it.
/// </summary>
public class Analytics {
	public static readonly Analytics gua = new Analytics();

	Analytics() {
	}

	static void Hit(string kind, params object[] values) {
		string line = "Analytics: " + kind;
		foreach (object v in values)
			line += " " + Convert.ToString(v, CultureInfo.InvariantCulture);
		Console.WriteLine(line);
	}

	public void sendAppScreenHit(string screenName) {
		Hit("screenview", screenName);
	}

	public void sendEventHit(string category, string action, string label, int value) {
		Hit("event", category, action, label, value);
	}

	public void sendTransactionHit(string transactionID, string affiliation, float revenue, float shipping, float tax, string currencyCode) {
		Hit("transaction", transactionID, affiliation, revenue, shipping, tax, currencyCode);
	}
}
