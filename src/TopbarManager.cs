/*
 * Drives the top bar: the money label with a floating delta animation, back and charge buttons,
 * offerwall buttons and social links. While enabled it listens to SaveData.ChangeMoney, activates
 * the language's grid and refreshes each social event marker. A social button opens a confirmation
 * popup. YES opens the page and, if that event isn't joined yet, sets a pending flag that is
 * turned into a StartUrlEvent when the app resumes. Any other answer marks the event joined and
 * refreshes its marker.
 */
using System;
using UnityEngine;

public class TopbarManager : MonoBehaviour
{
	public UILabel labelMoney;
	public GameObject MoneyAniParent;
	public GameObject MoneyAniPrefab;

	public GameObject FreeChargeObjs;
	/// <summary>
	/// Grid 0 is for English, grid 1 for Chinese Traditional, and grid 2 for Chinese, Chinese
	/// Simplified and Japanese. UpdateUI reads children 4 to 6 of grids 0 and 1.
	/// </summary>
	public GameObject[] OnOffGrids;

	/// <summary>
	/// The event is static, so listeners hear it from any TopbarManager and need no reference to
	/// the bar.
	/// </summary>
	public static event Action<ChargeEventType> StartUrlEvent;

	/// <summary>
	/// Each flag is set when YES was chosen for a not-yet-joined event, and is consumed on the next
	/// resume.
	/// </summary>
	private bool mSocialFacebookFlag;
	private bool mSocialTwitterFlag;
	private bool mSocialYoutubeFlag;
	private bool mSocialInstagramFlag;

	private void Start()
	{
		// A gap of 0 fills the label without spawning an animation.
		SetLabelMoney(0L);
		SetFreeChargeObjs();
	}

	private void SetFreeChargeObjs()
	{
	}

	private void OnEnable()
	{
		// Subscribing here and unsubscribing in OnDisable keeps a disabled bar from being updated
		// and avoids duplicate handlers.
		SaveData.ChangeMoney += SetLabelMoney;

		// Languages without a case leave every grid in its current state.
		switch (Singleton<BaseSingleton>.Instance.mLang)
		{
			case SystemLanguage.ChineseTraditional:
				GridOnOff (1);
				break;
			case SystemLanguage.English:
				GridOnOff (0);
				break;
			case SystemLanguage.ChineseSimplified:
			case SystemLanguage.Chinese:
			case SystemLanguage.Japanese:
				GridOnOff (2);
				break;
		}

		// Every ChargeEventType is passed through UpdateUI, which ignores types that have no case
		// for the current language.
		foreach (ChargeEventType type in Enum.GetValues(typeof(ChargeEventType))) {
			UpdateUI (type);
		}
	}

	private void OnDisable()
	{
		SaveData.ChangeMoney -= SetLabelMoney;
	}

	/// <summary>
	/// Resume (pause false) is when the player returns, for example from a page opened by
	/// Application.OpenURL.
	/// </summary>
	private void OnApplicationPause(bool pause)
	{
		if (pause) {
		} else {
			if (mSocialFacebookFlag) {
				// Each flag is cleared before raising, so one accepted popup raises at most one
				// event.
				mSocialFacebookFlag = false;
				// The null check skips raising when there are no listeners.
				if (StartUrlEvent != null) StartUrlEvent (ChargeEventType.FACEBOOKLIKE);
			}

			if (mSocialTwitterFlag) {
				mSocialTwitterFlag = false;
				if (StartUrlEvent != null) StartUrlEvent (ChargeEventType.TWITTERFOLLOW);
			}

			if (mSocialYoutubeFlag) {
				mSocialYoutubeFlag = false;
				if (StartUrlEvent != null) StartUrlEvent (ChargeEventType.YOUTUBE);
			}

			if (mSocialInstagramFlag) {
				mSocialInstagramFlag = false;
				if (StartUrlEvent != null) StartUrlEvent (ChargeEventType.INSTAGRAM);
			}
		}
	}

	private void GridOnOff(int idx)
	{
		// Exactly the grid at idx is active. GridOnOff(1) with three grids turns 0 off, 1 on and 2
		// off, and an out-of-range idx turns all of them off.
		for (int i = 0; i < OnOffGrids.Length; i++) {
			if (i == idx) {
				OnOffGrids[i].SetActive(true);
			} else {
				OnOffGrids[i].SetActive(false);
			}
		}
	}

	private void SetLabelMoney(Int64 _gap)
	{
		// The label always shows the saved total; the gap only decides whether an animation
		// appears.
		labelMoney.text = Singleton<SaveData>.Instance.money.ToString();

		// Negative gaps animate too; only zero is skipped.
		if (_gap != 0)
		{
			CreateMoneyAni(_gap);
		}
	}

	private void CreateMoneyAni(Int64 _gap)
	{
		GameObject obj = Instantiate(MoneyAniPrefab);
		// Setting transform.parent keeps the world pose, so position and scale are reset
		// afterwards to sit the instance at the parent's origin at unit scale.
		obj.transform.parent = MoneyAniParent.transform;
		obj.transform.localPosition = Vector3.zero;
		obj.transform.localScale = Vector3.one;
		obj.GetComponent<MoneyAni>().SetValue(_gap);
	}

	public void OnClickBtBack()
	{
		// Back ends the current scene through its BCScene component.
		BCSceneManager.Instance.CurrentScene().scene.GetComponent <BCScene>().EndScene();
	}

	public void OnClickBtMoney()
	{
		Singleton<BaseSingleton>.Instance.popupManager.OpenPopup(Singleton<BaseSingleton>.Instance.popupManager.popupChargeObj, null, null, false);
		Singleton<BaseSingleton>.Instance.SoundPlay("button", SettingSoundType.EFFECT);
	}

	/// <summary>
	/// For English, children 4, 5 and 6 of grid 0 mark Facebook, Twitter and YouTube. For Chinese
	/// Traditional, children 4, 5 and 6 of grid 1 mark Facebook, YouTube and Instagram. A marker is
	/// hidden once its event is joined, and any other language or type changes nothing.
	/// </summary>
	public void UpdateUI(ChargeEventType _type)
	{
		switch (Singleton<BaseSingleton>.Instance.mLang)
		{
			case SystemLanguage.ChineseTraditional:
				switch (_type)
				{
					case ChargeEventType.FACEBOOKLIKE:
						if (Singleton<SaveData>.Instance.GetIsJoinEvent (_type)) {
							OnOffGrids [1].transform.GetChild (4).gameObject.SetActive (false);
						} else {
							OnOffGrids [1].transform.GetChild (4).gameObject.SetActive (true);
						}
						break;
					case ChargeEventType.YOUTUBE:
						if (Singleton<SaveData>.Instance.GetIsJoinEvent (_type)) {
							OnOffGrids [1].transform.GetChild (5).gameObject.SetActive (false);
						} else {
							OnOffGrids [1].transform.GetChild (5).gameObject.SetActive (true);
						}
						break;
					case ChargeEventType.INSTAGRAM:
						if (Singleton<SaveData>.Instance.GetIsJoinEvent (_type)) {
							OnOffGrids [1].transform.GetChild (6).gameObject.SetActive (false);
						} else {
							OnOffGrids [1].transform.GetChild (6).gameObject.SetActive (true);
						}
						break;
				}
				break;
			case SystemLanguage.English:
				switch (_type)
				{
					case ChargeEventType.FACEBOOKLIKE:
						if (Singleton<SaveData>.Instance.GetIsJoinEvent (_type)) {
							OnOffGrids [0].transform.GetChild (4).gameObject.SetActive (false);
						} else {
							OnOffGrids [0].transform.GetChild (4).gameObject.SetActive (true);
						}
						break;
					case ChargeEventType.TWITTERFOLLOW:
						if (Singleton<SaveData>.Instance.GetIsJoinEvent (_type)) {
							OnOffGrids [0].transform.GetChild (5).gameObject.SetActive (false);
						} else {
							OnOffGrids [0].transform.GetChild (5).gameObject.SetActive (true);
						}
						break;
					case ChargeEventType.YOUTUBE:
						if (Singleton<SaveData>.Instance.GetIsJoinEvent (_type)) {
							OnOffGrids [0].transform.GetChild (6).gameObject.SetActive (false);
						} else {
							OnOffGrids [0].transform.GetChild (6).gameObject.SetActive (true);
						}
						break;
				}
				break;
		}
	}

	public void OnClickBtFreeCharge(FreeChargeLayout _layout)
	{
		// The layout's freeChargeType picks one of four offerwalls; other types only play the
		// click sound.
		switch (_layout.freeChargeType)
		{
		case FreeChargeType.FREECHARGE1:
			Day7OfferwallAds.Instance.ShowOfferwall1 ();
			break;
		case FreeChargeType.FREECHARGE2:
			Day7OfferwallAds.Instance.ShowOfferwall2 ();
			break;
		case FreeChargeType.FREECHARGE3:
			Day7OfferwallAds.Instance.ShowOfferwallNas ();
			break;
		case FreeChargeType.FREECHARGE4:
			Day7OfferwallAds.Instance.ShowOfferwallTapjoy ();
			break;
		}

		Singleton<BaseSingleton>.Instance.SoundPlay("button", SettingSoundType.EFFECT);
	}

	public void OnClickSocial(GameObject obj)
	{
		// The button is matched by its GameObject's exact, case-sensitive name, and other names do
		// nothing.
		if ("facebook".Equals (obj.name))
		{
			Singleton<BaseSingleton>.Instance.popupManager.OpenPopup(Singleton<BaseSingleton>.Instance.popupManager.PopupFacebookOpenUrl, new PopupManager.CALLBACK(CallbackFacebookOpenUrl));
		}
		else if ("twitter".Equals (obj.name))
		{
			Singleton<BaseSingleton>.Instance.popupManager.OpenPopup(Singleton<BaseSingleton>.Instance.popupManager.PopupTwitterOpenUrl, new PopupManager.CALLBACK(CallbackTwitterOpenUrl));
		}
		else if ("youtube".Equals (obj.name))
		{
			Singleton<BaseSingleton>.Instance.popupManager.OpenPopup(Singleton<BaseSingleton>.Instance.popupManager.PopupYoutubeOpenUrl, new PopupManager.CALLBACK(CallbackYoutubeOpenUrl));
		}
		else if ("instagram".Equals (obj.name))
		{
			Singleton<BaseSingleton>.Instance.popupManager.OpenPopup(Singleton<BaseSingleton>.Instance.popupManager.PopupInstagramOpenUrl, new PopupManager.CALLBACK(CallbackInstagramOpenUrl));
		}
	}

	/// <summary>
	/// All four callbacks share this shape and differ only in event type and URL table.
	/// </summary>
	private void CallbackFacebookOpenUrl(PopupRespond respond, System.Object data)
	{
		if (respond == PopupRespond.YES) {
			// The flag is set only for events not yet joined, so a joined event never raises
			// StartUrlEvent again.
			if (!Singleton<SaveData>.Instance.GetIsJoinEvent (ChargeEventType.FACEBOOKLIKE)) {
				mSocialFacebookFlag = true;
			}
			string _str = "";
			// Languages without a case keep the empty string.
			switch (Singleton<BaseSingleton>.Instance.mLang)
			{
				case SystemLanguage.Japanese:
					_str = "https://www.facebook.com/examplegame.jp/";
					break;
				case SystemLanguage.ChineseTraditional:
				case SystemLanguage.Chinese:
					_str = "https://www.facebook.com/examplegame.tw/";
					break;
				case SystemLanguage.Korean:
				case SystemLanguage.ChineseSimplified:
				case SystemLanguage.English:
					_str = "https://www.facebook.com/examplegame.us/";
					break;
			}
			Application.OpenURL (_str);
		} else {
			// Any answer other than YES marks the event joined and hides its marker through
			// UpdateUI.
			Singleton<SaveData>.Instance.SetIsJoinEvent (ChargeEventType.FACEBOOKLIKE);
			UpdateUI(ChargeEventType.FACEBOOKLIKE);
		}
	}

	private void CallbackTwitterOpenUrl(PopupRespond respond, System.Object data)
	{
		if (respond == PopupRespond.YES) {
			if (!Singleton<SaveData>.Instance.GetIsJoinEvent (ChargeEventType.TWITTERFOLLOW)) {
				mSocialTwitterFlag = true;
			}
			string _str = "";
			// Only English and Korean get a Twitter address.
			switch (Singleton<BaseSingleton>.Instance.mLang)
			{
				case SystemLanguage.English:
				case SystemLanguage.Korean:
					_str = "https://twitter.com/examplegame_us";
					break;
			}
			Application.OpenURL(_str);
		} else {
			Singleton<SaveData>.Instance.SetIsJoinEvent (ChargeEventType.TWITTERFOLLOW);
			UpdateUI(ChargeEventType.TWITTERFOLLOW);
		}
	}

	private void CallbackYoutubeOpenUrl(PopupRespond respond, System.Object data)
	{
		if (respond == PopupRespond.YES) {
			if (!Singleton<SaveData>.Instance.GetIsJoinEvent (ChargeEventType.YOUTUBE)) {
				mSocialYoutubeFlag = true;
			}
			string _str = "";
			// Chinese and Chinese Traditional share one channel, and English and Korean share the
			// other.
			switch (Singleton<BaseSingleton>.Instance.mLang)
			{
				case SystemLanguage.Chinese:
				case SystemLanguage.ChineseTraditional:
					_str = "https://www.youtube.com/channel/EXAMPLE_CHANNEL_A";
					break;
				case SystemLanguage.English:
				case SystemLanguage.Korean:
					_str = "https://www.youtube.com/channel/EXAMPLE_CHANNEL_B";
					break;
			}
			Application.OpenURL(_str);
		} else {
			Singleton<SaveData>.Instance.SetIsJoinEvent (ChargeEventType.YOUTUBE);
			UpdateUI(ChargeEventType.YOUTUBE);
		}
	}

	private void CallbackInstagramOpenUrl(PopupRespond respond, System.Object data)
	{
		if (respond == PopupRespond.YES) {
			if (!Singleton<SaveData>.Instance.GetIsJoinEvent (ChargeEventType.INSTAGRAM)) {
				mSocialInstagramFlag = true;
			}
			string _str = "";
			// Only Chinese and Chinese Traditional get an Instagram address.
			switch (Singleton<BaseSingleton>.Instance.mLang)
			{
				case SystemLanguage.ChineseTraditional:
				case SystemLanguage.Chinese:
					_str = "https://www.instagram.com/examplegame_tw";
					break;
			}
			Application.OpenURL(_str);
		} else {
			Singleton<SaveData>.Instance.SetIsJoinEvent (ChargeEventType.INSTAGRAM);
			UpdateUI(ChargeEventType.INSTAGRAM);
		}
	}
}
