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
		bool _bool = Singleton<SaveData>.Instance.IsNViewToday(popupPremiumType);

		checkObj.SetActive(_bool);
	}

	/// <summary>
	/// Toggles this type's don't-show-today mark and redraws the check to match SaveData.
	/// </summary>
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
