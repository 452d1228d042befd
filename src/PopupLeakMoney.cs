/*
 * Opens the second offerwall, then closes the popup with YES.
 */
using UnityEngine;

public class PopupLeakMoney : BCLayer
{
	public void OnClickBtYes()
	{
		Day7OfferwallAds.Instance.ShowOfferwall2 ();

		EndLayer (PopupRespond.YES);
	}
}
