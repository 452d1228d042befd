/*
 * Attendance reward popup: it hides the main-scene ad icon while shown. On closing it adds
 * attendReward to money, stamps attendTime with the current time and shows a toast, on every
 * EndLayer call whatever the respond value.
 */
using UnityEngine;

public class PopupAttendManager : BCLayer {
	private void OnEnable()
	{
		if(BCSceneManager.Instance.CurrentScene().name == SceneList.Main.ToString())
		{
			Day7ADLib.Instance.HideADMainIcon();
		}
	}
	
	private void OnDisable()
	{
		if(BCSceneManager.Instance.CurrentScene().name == SceneList.Main.ToString())
		{
			Day7ADLib.Instance.ShowADMainIcon();
		}
	}

	public void OnClickBtOk()
	{
		EndLayer(PopupRespond.YES);
	}

	public override void EndLayer(PopupRespond respond = PopupRespond.CANCEL)
	{
		SaveData.Instance.money += BaseSingleton.attendReward;
		SaveData.Instance.attendTime = TimeManager.Instance.Now;
		BaseSingleton.Instance.popupManager.CreateToastMessage(string.Format(Localization.Get("text91"), BaseSingleton.attendReward));
		base.EndLayer(respond);	
    }
}
