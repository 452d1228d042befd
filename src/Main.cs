/*
 * Drives the title screen: on start it runs the ad check, title music, bundle download, event and
 * offer popups, and loads a language-specific title image. Each menu button first passes
 * CheckLoadBundle, which blocks navigation until bundles are loaded and opens the download popup
 * when a newer resource version exists. New and Continue read the saved character in SaveData.who,
 * where CharacterList.ME means no character run is in progress. Enabling the object schedules the
 * attendance popup and subscribes to time-event rewards, and disabling it unsubscribes.
 */
using UnityEngine;
using System.Collections.Generic;
using SA.Common.Pattern;

public class Main : BCScene {

	/// <summary>
	/// Static, so it stays set after the title screen has started once, across later scene loads.
	/// </summary>
	public static bool mMainStartFlag =false;
	
    public PopupManager_Main popupManager;
    public GameObject cuponObj;
	public UI2DSprite image;

	/// <summary>
	/// Base name passed to GetImageNameForLanguage to pick the localized title sprite under
	/// Image/Common in Resources.
	/// </summary>
	private string imageName = "p00_title_2";

	void Start()
	{      
		mMainStartFlag = true;

		AdCheck();
		Singleton<BaseSingleton>.Instance.SoundPlay("bgm_main", SettingSoundType.BGM, true);

		LoadBundle();
		CheckGetReviewReward();
		IgaworksUnityAOS.IgaworksUnityPluginAOS.LiveOps.showPopUp("test");
		SetCuponObj();
		TimeEvent();
		ShowAdpopcornPopup();
		image.sprite2D = Resources.Load<Sprite>(string.Format("Image/Common/{0}", Singleton<BaseSingleton>.Instance.GetImageNameForLanguage(imageName)));
				
	}

	/// <summary>
	/// OnEnable runs before Start, so the reward handler is already subscribed when Start calls
	/// TimeEvent and CheckEvent.
	/// </summary>
	void OnEnable()
	{
		CheckAttend();
		TimeEventManager.Instance.OnHasEvent += TimeEventReward;
	}

	void OnDisable()
	{
		TimeEventManager.Instance.OnHasEvent -= TimeEventReward;
	}

	void TimeEvent()
    {
        TimeEventManager.Instance.CheckEvent(); 
    }

	/// <summary>
	/// Only rewards whose compIdx equals TimeEventType.Growth are granted: compCnt is added to
	/// money and shown in a toast, while other indices are only logged.
	/// </summary>
	void TimeEventReward(DataServerEvent eventData)
	{
		DataServerEvent.Reward[] rewards = eventData.compList;
		for(int i = 0; i < rewards.Length; i++)
		{
			int eventIndex = rewards[i].compIdx;
			
			Debug.LogError("TimeEventReward : " + eventIndex);

			if(eventIndex == (int)TimeEventType.Growth)
			{
				Singleton<SaveData>.Instance.money += rewards[i].compCnt;
				Singleton<BaseSingleton>.Instance.popupManager.CreateToastMessage(string.Format(Localization.Get("text96"),rewards[i].compCnt), 3f);
			}
		}
	}

	void ShowAdpopcornPopup()
	{
		Day7OfferwallAds.Instance.ShowPopup("sleepingdeliverygb");
	}

	void SetCuponObj()
	{
		cuponObj.SetActive(true);
	}

	/// <summary>
	/// When a character run is in progress, a warning naming that character asks for confirmation
	/// and CallbackNewGame starts the game; otherwise the game starts at once. The click sound
	/// plays in both cases, but not when the bundle check fails.
	/// </summary>
	public void OnClickBtNew()
    {	
		if(CheckLoadBundle() == false)
		{
			return;
		}

        if(Singleton<SaveData>.Instance.who != CharacterList.ME )
        {
            WarnSendData warnData = new WarnSendData();
            warnData.description = string.Format(Localization.Get("text16"), Singleton<Strings>.Instance.BoyNames[(int)Singleton<SaveData>.Instance.who]);
            warnData.tip = Localization.Get("text17");
            Singleton<BaseSingleton>.Instance.popupManager.OpenPopup(Singleton<BaseSingleton>.Instance.popupManager.popupWarnObj, CallbackNewGame, warnData);
        }
        else
        {
            StartNewGame();
        }        
		
        Singleton<BaseSingleton>.Instance.SoundPlay("se_mobile", SettingSoundType.EFFECT);                
    }

    /// <summary>
    /// Only YES discards the current character's scene data and resets who to ME before starting,
    /// so any other response keeps the saved run.
    /// </summary>
    private void CallbackNewGame(PopupRespond respond, object data)
    {
        if(respond == PopupRespond.YES)
        {
            Singleton<SaveData>.Instance.characterdata[Singleton<SaveData>.Instance.who].DeleteSceneData();
            Singleton<SaveData>.Instance.who = CharacterList.ME;
            StartNewGame();
        }
    }

    /// <summary>
    /// A player who has seen the prologue goes straight to character choice; otherwise Story is
    /// pushed with a PROLOGUE payload under key_storySendDataType.
    /// </summary>
    void StartNewGame()
    {   
		Day7ADLib.Instance.HideADMainIcon();
        if(Singleton<SaveData>.Instance.isWatchedPrologue == true )
        {   
            BCSceneManager.Instance.Action(BCSceneManager.ACTION.ACTION_PUSH, SceneList.Choice.ToString(),null);
        }
        else
        {
            var datas = new Dictionary<string, object>();
            StorySendDataType data =  new StorySendDataType();
            data.storyType = StoryType.PROLOGUE;
            datas.Add(Singleton<Strings>.Instance.key_storySendDataType, data);            
            BCSceneManager.Instance.Action(BCSceneManager.ACTION.ACTION_PUSH, SceneList.Story.ToString(), datas);   
        }
		
    }

    /// <summary>
    /// With a run in progress it resumes at the scene from GetNextScene_Init, and Story also needs
    /// the send data for the saved day with no ending. Without a run it only shows a toast whose
    /// text depends on waitChangeCharacterAfterEnding.
    /// </summary>
    public void OnClickBtContinue()
    {
		if(CheckLoadBundle() == false)
		{
			return;
		}

		if(Singleton<SaveData>.Instance.who != CharacterList.ME )
		{   
			SceneList nextScene = GetNextScene_Init();

			if(nextScene == SceneList.Story)
			{				
				CharacterList characterList = Singleton<SaveData>.Instance.who;
				CharacterType characterData = Singleton<SaveData>.Instance.characterdata[characterList];
				SceneData sceneData = characterData.GetSceneData();
				BCSceneManager.Instance.Action(BCSceneManager.ACTION.ACTION_PUSH, SceneList.Story.ToString(), Singleton<BaseSingleton>.Instance.GetStorySendData(Singleton<SaveData>.Instance.who, sceneData.day, EndingType.NONE));	
			}
			else
			{
				BCSceneManager.Instance.Action(BCSceneManager.ACTION.ACTION_PUSH, nextScene.ToString(),null);
			}
			Day7ADLib.Instance.HideADMainIcon();
		}
		else
		{
			string text = string.Empty;
			if(Singleton<SaveData>.Instance.waitChangeCharacterAfterEnding == false)
			{
				text = Localization.Get("text97");	
			}
			else
			{
				text = Localization.Get("text98");
				Singleton<SaveData>.Instance.waitChangeCharacterAfterEnding = true;
			}
			
			Singleton<BaseSingleton>.Instance.popupManager.CreateToastMessage(text, 3.0f);
		}
		Singleton<BaseSingleton>.Instance.SoundPlay("se_mobile", SettingSoundType.EFFECT);		
    }

    public void OnClickBtCollection()
    {
		if(CheckLoadBundle() == false)
		{
			return;
		}
        BCSceneManager.Instance.Action(BCSceneManager.ACTION.ACTION_PUSH, SceneList.Collection.ToString(), null);
        Singleton<BaseSingleton>.Instance.SoundPlay("se_mobile", SettingSoundType.EFFECT);
		Day7ADLib.Instance.HideADMainIcon();
    }

    
    public void OnClickBtCoin()
    {
		if(CheckLoadBundle() == false)
		{
			return;
		}
        Singleton<BaseSingleton>.Instance.popupManager.OpenPopup(Singleton<BaseSingleton>.Instance.popupManager.popupChargeObj, null, null);
    }

    public void OnClickBtCupon()
    {
		if(CheckLoadBundle() == false)
		{
			return;
		}
        
        popupManager.OpenPopup(popupManager.PopupCupon, null, null);
    }

    public void OnClickBtSetting()
    {
		if(CheckLoadBundle() == false)
		{
			return;
		}
        popupManager.OpenPopup(popupManager.PopupSettingObj, null, null);
    }

    /// <summary>
    /// Works out where a saved run resumes, defaulting to Choice when there is no scene data. After
    /// sleeping, the story type of the saved day picks the room, and types not listed keep Choice;
    /// a selection without sleeping means RoomNight. isDoEnterStory then turns any result except
    /// RoomNight into Story: after sleeping on a DATE1 day, RoomDate becomes Story, while a COMMON
    /// day stays RoomNight.
    /// </summary>
    private SceneList GetNextScene_Init()
    {        
        CharacterList characterList = Singleton<SaveData>.Instance.who;
        CharacterType characterData = Singleton<SaveData>.Instance.characterdata[characterList];
        SceneData sceneData = characterData.GetSceneData();
        SceneList nextScene = SceneList.Choice;
        Debug.Log("데이터 있나? " + sceneData);
        if(sceneData != null)
        {
            StoryType storyType = Singleton<BaseSingleton>.Instance.GetStoryType(sceneData.day, characterList);
            if(sceneData.isDoSleep == true)
            {
                switch(storyType)
                {
                    case StoryType.COMMON:
                            nextScene = SceneList.RoomNight;
                            break;
                        
                    case StoryType.DATE1 :
                    case StoryType.DATE2:
                    case StoryType.SPECIALDATE:
                            nextScene = SceneList.RoomDate;
                            break;

                    case StoryType.PARTY1 :
                    case StoryType.PARTY2 :
                            nextScene = SceneList.RoomParty;
                            break;

                    case StoryType.ENDING:
                            nextScene = SceneList.SelEnding;
                            break;
                }
            }
            else if (sceneData.isDoSelect == true )
            {
                nextScene = SceneList.RoomNight;
            }
            else
            {
                nextScene = SceneList.Choice;
            }

            if(sceneData.isDoEnterStory == true && nextScene != SceneList.RoomNight )
            {
                nextScene = SceneList.Story;
            }


        }

        return nextScene;
    }

	
    // 아시번들 로딩
	bool CheckLoadBundle()
	{
		// The flag is read before any load starts, so the result reflects the state at the moment
		// of the call. It is false while bundles are still loading, which makes every caller
		// return without acting.
		bool bundleComplete = Singleton<BaseSingleton>.Instance.bundleLoadComplete;
		
		// An outdated resource version opens the download popup through the YES path of
		// CallbackPopupWarnDownload; otherwise LoadBundle is started again.
		if(Singleton<SaveData>.Instance.resourceDownloadVersion != Singleton<SaveData>.Instance.resourceDownloadVersion_Last ) // Last Version DownLoad Check
		{
			CallbackPopupWarnDownload(PopupRespond.YES, new object());
		}
		else
		{
			LoadBundle();	
		}
		return bundleComplete;
	}


    /// <summary>
    /// Requests the eight bundles only when the saved resource version is the latest. Each URL is
    /// URL_ASSETBUNDLE followed by the file name, and the latest version value is passed to the
    /// request coroutine, which runs on this component.
    /// </summary>
    void LoadBundle()
    {
        if(Singleton<SaveData>.Instance.resourceDownloadVersion == Singleton<SaveData>.Instance.resourceDownloadVersion_Last)
        {
			// 번들 수정시 리스트에 번들에 추가 필요.
            string[] downloadList = { "Background.assetBundle", "BGM.assetBundle", "BOOK.assetBundle", "SONG.assetBundle", "ETCVOICE.assetBundle"
                                , "Illust.assetBundle", "LookChange.assetBundle", "Share.assetBundle"};
            string[] url = new string[downloadList.Length];
            for (int i = 0 ; i < url.Length; i++)
            {
                url[i] = string.Format("{0}{1}",Singleton<Strings>.Instance.URL_ASSETBUNDLE, downloadList[i]);
            }
            
            StartCoroutine(Singleton<AssetBundleManager>.Instance.assetBundleRequestArray(url, Singleton<SaveData>.Instance.resourceDownloadVersion_Last));
        }
    }

	void CallbackPopupWarnDownload(PopupRespond respond, object data)
	{
		if(respond == PopupRespond.YES)
		{
			Singleton<BaseSingleton>.Instance.popupManager.OpenPopup(Singleton<BaseSingleton>.Instance.popupManager.popupResourceDownloadObj, null, null);
		}
	}

	void CheckAttend()
	{
		// WaitAndOpenPopupAttend is called by name through Invoke, so renaming it breaks this call
		// without a compile error; the one-second delay is scheduled on each enable.
		Invoke("WaitAndOpenPopupAttend", 1f);
	}

	void WaitAndOpenPopupAttend()
	{
		// The attendance popup appears only on the first visit of the day, and ResetIsNViewToday
		// runs right after it opens.
		if(Singleton<SaveData>.Instance.isFirstAttendToday() == true)
		{
			Singleton<BaseSingleton>.Instance.popupManager.OpenPopup(Singleton<BaseSingleton>.Instance.popupManager.popupAttendObj, null,null, true);
			Singleton<SaveData>.Instance.ResetIsNViewToday();
		}
	}

	void AdCheck()
	{   
		Debug.Log("애드체크 : " + Day7ADLib.Instance.isInitSuccess);

		// Nothing ad-related happens unless the ad library finished initializing. The first check
		// with isFrontAd false only sets the flag and skips one front ad, and later checks show it
		// with a scale animation. The main icon is shown in both cases.
		if(Day7ADLib.Instance.isInitSuccess == true)
        {
            if(Singleton<SaveData>.Instance.isFrontAd == false) // 게임시작시 전광고 1번 무시하기
            {
                Singleton<SaveData>.Instance.isFrontAd = true;
            }
            else    
            {
                Day7ADLib.Instance.ShowADFront(Day7ADLib.AniType.scale);
            }
			Day7ADLib.Instance.ShowADMainIcon();
        }
	}

	void CheckGetReviewReward()
	{
	}
}
