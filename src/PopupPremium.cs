/*
 * Popup whose check mark shows whether its popupPremiumType is in SaveData's IsNViewToday set; the
 * button toggles that entry, then redraws the check.
 */
using UnityEngine;

public class PopupPremium : BCLayer
{
	public PopupPremiumType popupPremiumType;
	public GameObject checkObj;

	private void OnEnable()
	{
		SetViewCheck();
	}

	private void SetViewCheck()
	{
		checkObj.SetActive(Singleton<SaveData>.Instance.IsNViewToday(popupPremiumType));
	}

	public void OnClickBtNView()
	{
		if (!Singleton<SaveData>.Instance.IsNViewToday(popupPremiumType))
		{
			Singleton<SaveData>.Instance.AddIsNViewToday(popupPremiumType);
		}
		else
		{
			Singleton<SaveData>.Instance.RemoveIsNViewToday(popupPremiumType);
		}

		SetViewCheck();
	}
}
