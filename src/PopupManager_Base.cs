/*
 * Scene popup manager that holds references to each popup object and to the toast prefab. Before
 * opening a popup, it refreshes currentScene from the scene manager, so layers register with
 * whichever scene is current. Each toast is instantiated fresh after EventCreateToastMessage is
 * raised.
 */
using System;
using System.Collections;
using UnityEngine;

public class PopupManager_Base : PopupManager
{
	public GameObject ToastMessageObj;
	public GameObject popupCardObj;
    public GameObject popupCardGuidObj;
    public GameObject popupLeakMoneyObj;
	public GameObject popupWarnObj;
	public GameObject popupLikeObj;
	public GameObject popupBuyLookChangeItem;
	public GameObject popupIsBuyPartyItem;
	public GameObject popupLevelUpMembership;
	public GameObject popupIsBuySpecialItemObj;
	public GameObject popupChargeObj;
	public GameObject popupChangeNameObj;
	public GameObject popupResourceDownloadObj;
	public GameObject popupCuponRewardObj;
	public GameObject popupAttendObj;
	public GameObject popupReviewObj;
	public GameObject popupPremiumCoinObj;
	public GameObject popupPremiumPajamaObj;

	public GameObject PopupFacebookOpenUrl;
    public GameObject PopupTwitterOpenUrl;
    public GameObject PopupInstagramOpenUrl;
    public GameObject PopupYoutubeOpenUrl;
    public GameObject PopupTwitterShare;

    public static event Action EventCreateToastMessage = null;

    public override void OpenPopup(GameObject popupObj, CALLBACK callback = null, object data = null, bool isWaitLayer = false, BCScene _currentScene = null)
	{
        currentScene = BCSceneManager.Instance.CurrentScene().scene.GetComponent<BCScene>();
        base.OpenPopup(popupObj, callback, data, isWaitLayer, _currentScene);
    }

    private IEnumerator waitOpenPopup(GameObject popupObj, CALLBACK callback = null, object data = null, bool isWaitLayer = false, BCScene _currentScene = null)
    {
        currentScene = BCSceneManager.Instance.CurrentScene().scene.GetComponent<BCScene>();

        // Delays the look-change purchase popup by one second when any layer is already active,
        // then opens it like any other popup.
        if (popupObj == popupBuyLookChangeItem && currentScene._activeLayers.Count > 0)
        {
            yield return new WaitForSeconds(1f);
        }

        base.OpenPopup(popupObj, callback, data, isWaitLayer, _currentScene);
    }

    /// <summary>
    /// Listeners are notified before the new toast exists. Each call creates a separate toast that
    /// lasts aniDuration, 3 seconds by default.
    /// </summary>
    public void CreateToastMessage(string _message, float aniDuration = 3f)
	{
        if (EventCreateToastMessage != null)
        {
            EventCreateToastMessage();
        }

        GameObject obj = CreatePopupPrefab(ToastMessageObj);

        obj.GetComponent<ToastMessage>().SetValue(_message, aniDuration);
	}
}
