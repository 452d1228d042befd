/*
 * Closes the popup with YES; the caller's callback acts on it.
 */
using UnityEngine;

public class PopupOpenUrl : BCLayer
{
	public void OnClickBtYes()
	{
		EndLayer (PopupRespond.YES);
	}
}
