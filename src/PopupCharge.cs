/*
 * Drives a charge popup that offers offerwalls, a rewarded coin video, in-app coin purchases and
 * social-follow events, and keeps its labels and event buttons in step with saved data. OnEnable
 * subscribes to the money, video and reward events, refreshes every label and button, and hides
 * social buttons by language; OnDisable removes the same subscriptions. Each click handler sets
 * isAction, which EndLayer reads when the popup closes. On a social event's first visit a
 * confirmation popup runs, and its YES callback sets a flag that OnApplicationPause turns into one
 * StartUrlEvent when the app resumes.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Collections;

/// <summary>
/// Popup charge.
/// </summary>
public class PopupCharge : BCLayer {

	/// <summary>
	/// Raised from OnApplicationPause on resume, once for each social event whose flag was set by a
	/// YES confirmation, and from FacebookLikeCallback; OnApplicationPause checks it for null
	/// before raising it.
	/// </summary>
	public static event Action<ChargeEventType> StartUrlEvent;

	#region UI control
	/// <summary>
	/// Shows today's watched-video count as "n/5", written by SetLabelNumberOfVideo.
	/// </summary>
	public UILabel labelNumberOfVideo;

	/// <summary>
	/// Indexed by the event enum value minus one, so array order must follow the ChargeEventType
	/// numbering from 1; labels uses the same index.
	/// </summary>
	public UIButton[] eventBts;
	public UILabel[] labels;
	public UILabel labelMoney;

	public GameObject FreeChargeObjs;	//무료충전소 major
	/// <summary>
	/// Hidden by fixed index per language in OnEnable, then laid out again through socialGrid.
	/// </summary>
	public GameObject[] socialObjs;
	public UIGrid socialGrid;

	#endregion

	/// <summary>
	/// Set true by any free-charge, in-app or event click during the current opening, reset in
	/// OnEnable, and read by EndLayer.
	/// </summary>
	private bool isAction = false;

	/// <summary>
	/// ==========팝업시작시==========<br/>
	/// ==============끝=============<br/>
	/// </summary>
	void OnEnable() {
		// OnDisable removes each subscription made here, so the handlers only run while the popup
		// is active.
		Base.ChangeNumberOfVideoOfGetCoin += VideoFinished;
		Base.EventGetReward += SetEventBts;
		SaveData.ChangeMoney += ChangeMoney;

		SetLabelNumberOfVideo();

		//케릭터아이콘들 활성화
		for(int i = 0;i < eventBts.Length;i++) {
			// Walks every event button through its enum value, i + 1, to restore its joined or
			// not-joined look from saved data, after a wait cut short by closing the popup.
			eventBts[i].enabled = true;
			SetEventBts((ChargeEventType)(i + 1));
		}

		// The argument is ignored; ChangeMoney always shows the saved money total.
		ChangeMoney(0);

		// Each opening starts with no action taken, so EndLayer's offerwall check depends only on
		// clicks made since this OnEnable.
		isAction = false;

		SetFreeChargeObjs();

		//버튼 위치 조정
		switch(BaseSingleton.Instance.mLang) {
		// Languages not listed keep every social button; these cases hide index 3, index 1, or all
		// of them.
		case SystemLanguage.ChineseTraditional:
			socialObjs[3].SetActive(false);
			break;
		case SystemLanguage.English:
			socialObjs[1].SetActive(false);
			break;
		case SystemLanguage.ChineseSimplified:
		case SystemLanguage.Chinese:
		case SystemLanguage.Japanese:
			for(int i = 0; i < socialObjs.Length; i ++) {
				socialObjs[i].SetActive(false);
			}
			break;
		}

		// Lays the grid out again after the hides above.
		socialGrid.Reposition();
	}


	/// <summary>
	/// Runs each physics step while the popup is enabled and hides the main ad icon again whenever
	/// the current scene is Main; OnDisable shows it again there.
	/// </summary>
	void FixedUpdate() {
		if(BCSceneManager.Instance.CurrentScene().name == SceneList.Main.ToString()) {
			Day7ADLib.Instance.HideADMainIcon();
		}
	}
	#region 애드립에서 팝업창 Flag 활용 =========== START
	void OnDisable() {
		Base.ChangeNumberOfVideoOfGetCoin -= VideoFinished;
		Base.EventGetReward -= SetEventBts;
		SaveData.ChangeMoney -= ChangeMoney;

		if(BCSceneManager.Instance.CurrentScene().name == SceneList.Main.ToString()) {
			Day7ADLib.Instance.ShowADMainIcon();
		}
	}
	/// <summary>
	/// Set by a confirmation callback's YES only while that event is not yet joined, and consumed
	/// on the next resume.
	/// </summary>
	bool mSocialFacebookFlag = false;
	bool mSocialTwitterFlag = false;
	bool mSocialYoutubeFlag = false;
	bool mSocialInstagramFlag = false;

	/// <summary>
	/// Acts only on resume (pause false); each set flag is cleared before its event fires, so a
	/// later resume does not raise it again.
	/// </summary>
	void OnApplicationPause(bool pause) {
		if(pause) {

		}
		else {
			//페이스북
			if(mSocialFacebookFlag) {
				mSocialFacebookFlag = false;

				if(StartUrlEvent != null) {
					StartUrlEvent(ChargeEventType.FACEBOOKLIKE);
				}
			}

			//트위터
			if(mSocialTwitterFlag) {
				mSocialTwitterFlag = false;

				if(StartUrlEvent != null) {
					StartUrlEvent(ChargeEventType.TWITTERFOLLOW);
				}
			}

			//유튜브
			if(mSocialYoutubeFlag) {
				mSocialYoutubeFlag = false;

				if(StartUrlEvent != null) {
					StartUrlEvent(ChargeEventType.YOUTUBE);
				}
			}

			//인스타그램
			if(mSocialInstagramFlag) {
				mSocialInstagramFlag = false;

				if(StartUrlEvent != null) {
					StartUrlEvent(ChargeEventType.INSTAGRAM);
				}
			}
		}
	}
	#endregion

	#region 사용하지 않음
	private void SetFreeChargeObjs() {
	}
	#endregion

	//======충전소안에 사용되는 버튼들======
	//======충전소안에 사용되는 버튼들======
	//======충전소안에 사용되는 버튼들======
	/// <summary>
	/// 무료충전소 키 설정
	/// </summary>
	/// <param name="_layout">Layout.</param>
	public void OnClickBtFreeCharge(FreeChargeLayout _layout) {
		Debug.LogError("무료충전소버튼 : " + _layout.freeChargeType);
		// Each free-charge type opens its own offerwall; any other type does nothing here but
		// still plays the click sound and sets isAction.
		switch(_layout.freeChargeType) {
		case FreeChargeType.FREECHARGE1:
			Day7OfferwallAds.Instance.ShowOfferwall1();
			break;
		case FreeChargeType.FREECHARGE2:
			Day7OfferwallAds.Instance.ShowOfferwall2();
			break;
		case FreeChargeType.FREECHARGE3:
			Day7OfferwallAds.Instance.ShowOfferwallNas();
			break;
		case FreeChargeType.FREECHARGE4:
			Day7OfferwallAds.Instance.ShowOfferwallTapjoy();
			break;
		case FreeChargeType.FREECHARGEVIDEO:
			// videoType is set to GETCOIN before the ad so VideoFinished refreshes the count and
			// money afterwards; when no video may be shown, a 3-second toast with text84 appears
			// instead.
			if(Singleton<SaveData>.Instance.IsCanShowVideo()) {
				Singleton<BaseSingleton>.Instance.videoType = VideoType.GETCOIN;
				Singleton<Day7VideoAdManager>.Instance.ShowVideoAd();
			}
			else {
				Singleton<BaseSingleton>.Instance.popupManager.CreateToastMessage(Localization.Get("text84"), 3f);
			}
			break;
		default:
			break;
		}

		PlaySoundEffectButton();
		isAction = true;
	}

	/// <summary>
	/// 인앱결제 키 설정
	/// </summary>
	/// <param name="_type">Type.</param>
	public void OnClickBtInApp(ChargeInAppType _type) {
		Debug.LogError("인앱버튼 : " + _type);

		string productId = string.Empty;

		// Maps each in-app button to the store product id passed to the purchase call below.
		switch(_type) {
		case ChargeInAppType.INAPP1:
			productId = "sp_g_silver_1100";
			break;
		case ChargeInAppType.INAPP2:
			productId = "sp_g_silver_3300";
			break;
		case ChargeInAppType.INAPP3:
			productId = "sp_g_silver_5500";
			break;
		case ChargeInAppType.INAPP4:
			productId = "sp_g_silver_11000";
			break;
		}

		Singleton<Day7InappManager>.Instance.InappPurchase (productId);
		
		PlaySoundEffectButton();
		isAction = true;
	}

	/// <summary>
	/// 이벤트 보상 키 설정
	/// </summary>
	/// <param name="_type">Type.</param>
	public void OnClickBtEvent(ChargeEventType _type) {
		Debug.LogError("이벤트버튼 : " + _type);
		switch(_type) {
		case ChargeEventType.TWITTERSHARE:
			// The share type is set before posting, then the image is picked by language suffix.
			Singleton<BaseSingleton>.Instance.currentShareType = SnsShareType.COMMEND;
			string topnameTexture = "";
			// For example Japanese loads "sns_app_jp", while a language with no case here, such as
			// Korean, loads "sns_app" with no suffix.
			switch(BaseSingleton.Instance.mLang) {
			case SystemLanguage.ChineseSimplified:
				topnameTexture = "_ch";
				break;
			case SystemLanguage.ChineseTraditional:
			case SystemLanguage.Chinese:
				topnameTexture = "_tw";
				break;
			case SystemLanguage.English:
				topnameTexture = "_en";
				break;
			case SystemLanguage.Japanese:
				topnameTexture = "_jp";
				break;
			}

			string textureName = string.Format("sns_app{0}", topnameTexture);
			Texture2D mTex = (Texture2D)Singleton<AssetBundleManager>.Instance.getObject(textureName, typeof(Texture2D));

			// The post text is text274, the review link and text221, separated by spaces.
			string message = Localization.Get("text274")+" " + Singleton<Strings>.Instance.REVIE_LINK_BOTH  +" "+ Localization.Get("text221");
			Singleton<TwitterManager>.Instance.TwitterPostSend(message, mTex);
			break;
		case ChargeEventType.YELLOWFRIEND:
			// Each URL-opening event starts waitBtActive first, locking its button for 1.5 seconds
			// against repeated taps.
			StartCoroutine(waitBtActive(_type));
			Application.OpenURL("http://plus.kakao.com/home/@examplestudio");
			break;
		case ChargeEventType.FACEBOOKLIKE:
			StartCoroutine(waitBtActive(_type));
			//최초 클릭시 보상
			if(!Singleton<SaveData>.Instance.GetIsJoinEvent(ChargeEventType.FACEBOOKLIKE)) {
				// Until the event is joined, the confirmation popup and CallbackFacebookOpenUrl
				// decide whether the page opens and the reward flag is set; once joined, the page
				// opens directly. The Twitter, YouTube and Instagram cases below follow the same
				// pattern.
				Singleton<BaseSingleton>.Instance.popupManager.OpenPopup(
					Singleton<BaseSingleton>.Instance.popupManager.PopupFacebookOpenUrl,
					CallbackFacebookOpenUrl
				);
			}
			else {
				string url = string.Empty;
				// Chooses the same page per language as CallbackFacebookOpenUrl, so both paths
				// open the same page.
				switch(BaseSingleton.Instance.mLang) {
				case SystemLanguage.Japanese:
					url = "https://www.facebook.com/examplestudio.jp/";
					break;
				case SystemLanguage.ChineseTraditional:
				case SystemLanguage.Chinese:
					url = "https://www.facebook.com/examplestudio.tw/";
					break;
				case SystemLanguage.Korean:
				case SystemLanguage.ChineseSimplified:
				case SystemLanguage.English:
					url = "https://www.facebook.com/examplestudio.us/";
					break;
				}
				Application.OpenURL(url);
			}
			break;
		case ChargeEventType.TWITTERFOLLOW:
			StartCoroutine(waitBtActive(_type));
			//최초 클릭시 보상
			if(!Singleton<SaveData>.Instance.GetIsJoinEvent(ChargeEventType.TWITTERFOLLOW)) {
				Singleton<BaseSingleton>.Instance.popupManager.OpenPopup(
					Singleton<BaseSingleton>.Instance.popupManager.PopupTwitterOpenUrl,
					CallbackTwitterOpenUrl
				);
			}
			else {
				string url = string.Empty;
				switch(BaseSingleton.Instance.mLang) {
				case SystemLanguage.English:
				case SystemLanguage.Korean:
					url = "https://twitter.com/examplestudio_us";
					break;
				}
				Application.OpenURL(url);
			}
			break;
		case ChargeEventType.YOUTUBE:
			StartCoroutine(waitBtActive(_type));
			//최초 클릭시 보상
			if(!Singleton<SaveData>.Instance.GetIsJoinEvent(ChargeEventType.YOUTUBE)) {
				Singleton<BaseSingleton>.Instance.popupManager.OpenPopup(
					Singleton<BaseSingleton>.Instance.popupManager.PopupYoutubeOpenUrl,
					CallbackYoutubeOpenUrl
				);
			}
			else {
				string url = string.Empty;
				switch(BaseSingleton.Instance.mLang) {
				case SystemLanguage.Chinese:
				case SystemLanguage.ChineseTraditional:
					url = "https://www.youtube.com/channel/EXAMPLE_CHANNEL_TW";
					break;
				case SystemLanguage.English:
				case SystemLanguage.Korean:
					url = "https://www.youtube.com/channel/EXAMPLE_CHANNEL_US";
					break;
				}
				Application.OpenURL(url);
			}
			break;
		case ChargeEventType.INSTAGRAM:
			StartCoroutine(waitBtActive(_type));
			//최초 클릭시 보상
			if(!Singleton<SaveData>.Instance.GetIsJoinEvent(ChargeEventType.INSTAGRAM)) {
				Singleton<BaseSingleton>.Instance.popupManager.OpenPopup(
					Singleton<BaseSingleton>.Instance.popupManager.PopupInstagramOpenUrl,
					CallbackInstagramOpenUrl
				);
			}
			else {
				string url = string.Empty;
				switch(BaseSingleton.Instance.mLang) {
				case SystemLanguage.ChineseTraditional:
				case SystemLanguage.Chinese:
					url = "https://www.instagram.com/examplestudio_tw";
					break;
				default:
					break;
				}
				Application.OpenURL(url);
			}
			break;
		default:
			break;
		}

		// Runs for every event type, including the default case.
		PlaySoundEffectButton();
		isAction = true;
	}

	/// <summary>
	/// 팝업:페이스북 좋아요 인터넷게이트
	/// </summary>
	/// <param name="data">Data.</param>
	private void CallbackFacebookOpenUrl(PopupRespond respond, object data) {
		// YES sets the resume flag only while the event is not joined, then opens the page; any
		// other response marks the event as joined in saved data and refreshes its button, so the
		// first-visit popup is not shown again.
		if(respond == PopupRespond.YES) {
			if(!Singleton<SaveData>.Instance.GetIsJoinEvent(ChargeEventType.FACEBOOKLIKE)) {
				mSocialFacebookFlag = true;
			}

			string url = string.Empty;
			switch(BaseSingleton.Instance.mLang) {
			case SystemLanguage.Japanese:
				url = "https://www.facebook.com/examplestudio.jp/";
				break;
			case SystemLanguage.ChineseTraditional:
			case SystemLanguage.Chinese:
				url = "https://www.facebook.com/examplestudio.tw/";
				break;
			case SystemLanguage.Korean:
			case SystemLanguage.ChineseSimplified:
			case SystemLanguage.English:
				url = "https://www.facebook.com/examplestudio.us/";
				break;
			}
			Application.OpenURL(url);
		}
		else {
			Singleton<SaveData>.Instance.SetIsJoinEvent(ChargeEventType.FACEBOOKLIKE);
			SetEventBts(ChargeEventType.FACEBOOKLIKE);
		}
	}

	/// <summary>
	/// 팝업:트위터 좋아요 인터넷게이트
	/// </summary>
	/// <param name="data">Data.</param>
	private void CallbackTwitterOpenUrl(PopupRespond respond, object data) {
		// Same flow as CallbackFacebookOpenUrl, for the Twitter follow event and its flag.
		if(respond == PopupRespond.YES) {
			if(!Singleton<SaveData>.Instance.GetIsJoinEvent(ChargeEventType.TWITTERFOLLOW)) {
				mSocialTwitterFlag = true;
			}

			string url = string.Empty;
			switch(BaseSingleton.Instance.mLang) {
			case SystemLanguage.English:
			case SystemLanguage.Korean:
				url = "https://twitter.com/examplestudio_us";
				break;
			}
			Application.OpenURL(url);
		}
		else {
			Singleton<SaveData>.Instance.SetIsJoinEvent(ChargeEventType.TWITTERFOLLOW);
			SetEventBts(ChargeEventType.TWITTERFOLLOW);
		}
	}

	/// <summary>
	/// 팝업:유튜브 좋아요 인터넷게이트
	/// </summary>
	/// <param name="data">Data.</param>
	private void CallbackYoutubeOpenUrl(PopupRespond respond, object data) {
		// Same flow as CallbackFacebookOpenUrl, for the YouTube event and its flag.
		if(respond == PopupRespond.YES) {
			if(!Singleton<SaveData>.Instance.GetIsJoinEvent(ChargeEventType.YOUTUBE)) {
				mSocialYoutubeFlag = true;
			}

			string url = string.Empty;
			switch(BaseSingleton.Instance.mLang) {
			case SystemLanguage.Chinese:
			case SystemLanguage.ChineseTraditional:
				url = "https://www.youtube.com/channel/EXAMPLE_CHANNEL_TW";
				break;
			case SystemLanguage.English:
			case SystemLanguage.Korean:
				url = "https://www.youtube.com/channel/EXAMPLE_CHANNEL_US";
				break;
			}
			Application.OpenURL(url);
		}
		else {
			Singleton<SaveData>.Instance.SetIsJoinEvent(ChargeEventType.YOUTUBE);
			SetEventBts(ChargeEventType.YOUTUBE);
		}
	}

	/// <summary>
	/// 팝업:인스타그램 좋아요 인터넷게이트
	/// </summary>
	/// <param name="data">Data.</param>
	private void CallbackInstagramOpenUrl(PopupRespond respond, object data) {
		// Same flow as CallbackFacebookOpenUrl, for the Instagram event and its flag.
		if(respond == PopupRespond.YES) {
			if(!Singleton<SaveData>.Instance.GetIsJoinEvent(ChargeEventType.INSTAGRAM)) {
				mSocialInstagramFlag = true;
			}

			string url = string.Empty;
			switch(BaseSingleton.Instance.mLang) {
			case SystemLanguage.ChineseTraditional:
			case SystemLanguage.Chinese:
				url = "https://www.instagram.com/examplestudio_tw";
				break;
			default:
				break;
			}
			Application.OpenURL(url);
		}
		else {
			Singleton<SaveData>.Instance.SetIsJoinEvent(ChargeEventType.INSTAGRAM);
			SetEventBts(ChargeEventType.INSTAGRAM);
		}
	}

	/// <summary>
	/// 버튼 다시사용 가능하게 1.5초 후 처리
	/// </summary>
	/// <returns>The bt active.</returns>
	/// <param name="_type">Type.</param>
	private IEnumerator waitBtActive(ChargeEventType _type) {
		// Enum value minus one gives the button slot; for example, value 3 locks eventBts[2].
		// Disabling the UIButton component stops clicks until it is enabled again.
		int index = (int)_type - 1;
		eventBts[index].enabled = false;
		// If the popup is disabled during the wait, Unity stops the coroutine; OnEnable enables
		// the button again.
		yield return new WaitForSeconds(1.5f);
		eventBts[index].enabled = true;
	}

	/// <summary>
	/// 효과음 재생 (캐릭터와 무관한 공통 버튼)
	/// </summary>
	private void PlaySoundEffectButton() {
		//0024	SE: Click1 (버튼 눌리는 소리)	se_button.ogg --> button.ogg
		Singleton<BaseSingleton>.Instance.SoundPlay("button", SettingSoundType.EFFECT);
	}

	private void VideoFinished() {
		Debug.LogError("들어옴~~" + Singleton<BaseSingleton>.Instance.videoType);
		// Only GETCOIN videos refresh the count and money; other video types reaching this shared
		// event are ignored.
		switch(Singleton<BaseSingleton>.Instance.videoType) {
		case VideoType.GETCOIN:
			//비디오 시청후 숫자 갱신
			SetLabelNumberOfVideo();
			ChangeMoney(0);
			break;
		}
	}

	#region 세팅
	/// <summary>
	/// 일일 광고 시청수 라벨 설정
	/// </summary>
	private void SetLabelNumberOfVideo() {
		// For example, numberOfVideo 3 shows "3/5"; the 5 is fixed text here.
		string text = string.Format("{0}/5", Singleton<SaveData>.Instance.numberOfVideo);
		labelNumberOfVideo.text = text;
	}
	#endregion

	#region 리셋
	/// <summary>
	/// 리셋
	/// </summary>
	/// <param name="_type">_type.</param>
	public void SetEventBts(ChargeEventType _type) {
		// Also called through Base.EventGetReward and after a confirmation is declined. For
		// TWITTERSHARE, the joined state switches the sprite, disables the button, changes the
		// label outline color and hides the parent's child 1, and the not-joined state restores
		// all four. Other types only toggle the parent's child 1, so the button's parent needs at
		// least two children.
		int index = (int)_type - 1;
		//각각의 이네이블 처리
		if(_type == ChargeEventType.TWITTERSHARE) {
			//공유버튼은 중복처리
			if(Singleton<SaveData>.Instance.GetIsJoinEvent(_type)) {
				//버튼의 스프라이트 교체 후 일시정지
				eventBts[index].normalSprite = "btn_b_x";
				eventBts[index].enabled = false;

				//버튼의 텍스트와 아이콘 회색처리
				labels[index].effectColor = new Color(125f / 255f, 142f / 255f, 160f / 255f);
				eventBts[index].transform.parent.GetChild(1).gameObject.SetActive(false);
			}
			else {
				//버튼의 스프라이트 교체 후 일시정지
				eventBts[index].normalSprite = "btn_b";
				eventBts[index].enabled = true;

				//버튼의 텍스트와 아이콘 회색처리
				labels[index].effectColor = new Color(146f / 255f, 98f / 255f, 200f / 255f);
				eventBts[index].transform.parent.GetChild(1).gameObject.SetActive(true);
			}
		}
		else {
			//나머지 버튼은 갯수만큼만
			if(Singleton<SaveData>.Instance.GetIsJoinEvent(_type)) {
				//버튼의 텍스트와 아이콘 회색처리 및 가이드문구 비노출
				eventBts[index].transform.parent.GetChild(1).gameObject.SetActive(false);
			}
			else {
				//버튼의 텍스트와 아이콘 원래 색상 및 가이드문구 노출
				eventBts[index].transform.parent.GetChild(1).gameObject.SetActive(true);
			}
		}
	}

	private void ChangeMoney(long value) {
		labelMoney.text = Singleton<SaveData>.Instance.money.ToString();
	}
	#endregion

	#region 게임종료후 추가 처리
	/// <summary>
	/// 게임종료후 추가 처리..
	/// </summary>
	/// <param name="respond">Respond.</param>
	public override void EndLayer(PopupRespond respond = PopupRespond.CANCEL) {
		// A plain close with no action opens offerwall 1 when Alsavio ads are on, then closes the
		// layer.
		if(!isAction && Day7ADLib.Instance.isUseDay7Ad()) {
			Day7OfferwallAds.Instance.ShowOfferwall1();
		}
		base.EndLayer(respond);
	}
	#endregion

	#region 어댑프로모 FB Like 링크 클릭시 결과값 Callback
	/// <summary>
	/// Facebooks the like call back.
	/// </summary>
	private void FacebookLikeCallback() {
		StartUrlEvent(ChargeEventType.FACEBOOKLIKE);
	}
	#endregion
}
