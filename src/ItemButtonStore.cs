/*
 * Stores a store item's index and fills its currency and local price labels, leaving a label
 * unchanged when the text given for it is null or empty.
 */
using UnityEngine;

public class ItemButtonStore : MonoBehaviour {
	
    public UILabel currencyLabel;
    public UILabel localPriceLabel;
	
	internal int index;
	
	public void setButton(int idx, string currency, string localPrice) {
		index = idx;
		if(!string.IsNullOrEmpty(currency)) {
			currencyLabel.text = currency;
		}
		if(!string.IsNullOrEmpty(localPrice)) {
	    		localPriceLabel.text = localPrice;
		}
	}	
	
}
