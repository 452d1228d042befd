/*
 * Holds game-wide helpers: it picks the display language on wake, checks money against saved data,
 * maps a day number to a story type and to reached endings, routes sound playback, and posts to
 * Twitter. Sound playback attaches a clip to an existing audio item before playing it. The clip
 * comes from the asset bundle or from Resources, depending on scene, category and ID. Voice start
 * and end events lower the BGM category volume and restore it once no voice is playing. Twitter
 * posting stores the message and the pending post kind, authenticates if needed, and lets
 * OnTwitterAuth finish the post, with a four-second block between posts.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using SA.Common.Pattern;
using UnityEngine;

public class BaseSingleton : Singleton<BaseSingleton>
{
	/// <summary>
	/// IsEnoughMoney opens the shortage popup through this manager, and popup layers use it to show
	/// toast messages.
	/// </summary>
	public PopupManager_Base popupManager;
    
    public const int pajamaIndex = 1; //잠옷
	public const int uniformIndex = 2; //교복
	public const int suitIndex = 3;
    /// <summary>
    /// Reward amounts: PopupAttendManager adds attendReward to SaveData.Instance.money, and
    /// PopupLevelUpMembership displays membershipLevelupReward as the share reward.
    /// </summary>
    public const int attendReward = 300; //출석
	public const int reviewReward = 500;	//리뷰어
	public const int lookChangeReward = 300;	//코디
	public const int membershipLevelupReward = 300;	//멤버십
    public const int commendReward = 300;	//강력추천
    public const int illustReward = 200;	//일러스트감상
    public const int videoReward = 300;	//동영상감상
    public const int urlEventReward = 300;	//이벤트URL

	public string illustNm_Share = string.Empty;
	public SnsShareType currentShareType;

	/// <summary>
	/// Holds the BGM last started by SoundPlay, so a repeat request with the same name does not
	/// restart it; StopAudioCategory nulls it for BGM so the next request plays again.
	/// </summary>
	public string currentBgmName = string.Empty;
	public string audioIdForPreview = string.Empty;
	public int depthOfToastMessage = 100;
	public int depthOfLevelUpMembership = 20;
	/// <summary>
	/// Each enabled PopupLevelUpMembership takes this as its panel depth and increments it, so each
	/// newly shown one sits above the earlier ones, e.g. 25, then 26.
	/// </summary>
	public int newDepthOfLevelUpMembership = 25;
	/// <summary>
	/// Ceiling for the BGM volume while a voice plays; a BGM volume already at or below 0.3 is left
	/// as it is.
	/// </summary>
	private float tempDownVolume = 0.3f;
	/// <summary>
	/// BGM volume saved when the first voice starts; EndAudioOfCategory restores it once the voice
	/// category has nothing playing.
	/// </summary>
	private float tempBgmVolume;
	/// <summary>
	/// Set by LoadCompleteOfBundle when AssetBundleManager raises downloadComplete; this class only
	/// ever sets it to true.
	/// </summary>
	public bool bundleLoadComplete;
	public VideoType videoType;

	public bool isFirstMain = true;

	public string shareKeyLookChange;
    
    /// <summary>
    /// Defaults to Korean, and Awake overrides it only for English, Japanese and the Chinese
    /// variants, so any other system language falls back to Korean naming in the Get…ForLanguage
    /// methods.
    /// </summary>
    public SystemLanguage mLang = SystemLanguage.Korean;


    void Awake()
    {
        // Generic Chinese is mapped to Traditional, so a device reporting SystemLanguage.Chinese
        // gets the "tw" image suffix.
        switch(Application.systemLanguage)
        {
            case SystemLanguage.English:
            case SystemLanguage.Japanese:
            case SystemLanguage.ChineseSimplified:
            case  SystemLanguage.ChineseTraditional: 
                mLang = Application.systemLanguage;
                break;
            case SystemLanguage.Chinese:
                mLang = SystemLanguage.ChineseTraditional;
                break;
        }
    }

	private void Start()
	{	
	}

	
	/// <summary>
	/// Each subscription here is removed in OnDisable, so the handlers do not stay attached while
	/// the object is disabled.
	/// </summary>
	private void OnEnable()
	{
		// A voice start lowers the BGM, and end events from both AudioObject and AudioController
		// restore it and run the detach step.
		AudioController.StartAudioOfCategory += DownVolumeOfBgmDuringPlayVoice;
		AudioObject.EndAudioOfCategory += EndAudioOfCategory;
		AudioController.EndAudioOfCategory += EndAudioOfCategory;

		AssetBundleManager.Instance.downloadComplete += LoadCompleteOfBundle;

		// Lets a pending TwitterPost or TwitterScreenShotSend complete once authentication
		// finishes.
		SA.Common.Pattern.Singleton<SPTwitter>.Instance.OnAuthComplete += OnTwitterAuth;
    }

	private void OnDisable()
	{
		AudioController.StartAudioOfCategory -= DownVolumeOfBgmDuringPlayVoice;
		AudioObject.EndAudioOfCategory -= EndAudioOfCategory;
		AudioController.EndAudioOfCategory -= EndAudioOfCategory;	

		AssetBundleManager.Instance.downloadComplete -= LoadCompleteOfBundle;

		SA.Common.Pattern.Singleton<SPTwitter>.Instance.OnAuthComplete -= OnTwitterAuth;
    }

	private void LoadCompleteOfBundle()
	{
		bundleLoadComplete = true;
    }

	/// <summary>
	/// Compares stored money with price inclusively, so money 300 against price 300 returns true.
	/// On a shortfall it opens the shortage popup unless isPopupLeakMoney is false. It never
	/// deducts money.
	/// </summary>
	public bool IsEnoughMoney( long price, bool isPopupLeakMoney = true)
	{
		if(SaveData.Instance.money >= price)
		{
			return true;
		}
		else
		{	
			if(isPopupLeakMoney)
				popupManager.OpenPopup(popupManager.popupLeakMoneyObj); 
			
			return false;
        }
    }

	public bool isBuyLookChangeItem(CharacterList who, int ItemIndex)
	{
		return Singleton<SaveData>.Instance.characterdata[who].IsBuyItemData(ItemIndex);
    }

    /// <summary>
    /// Days without a case stay COMMON, e.g. day 6 gives PARTY1 and day 7 gives COMMON. Day 1 is
    /// INTRODUCE only while the character's isIntroduce flag is false; after that it is COMMON too.
    /// </summary>
    public StoryType GetStoryType(int _day, CharacterList who)
    {
        //디폴트
        StoryType whatType = StoryType.COMMON;

        if (_day == 1 )
        {
            if (SaveData.Instance.characterdata[who].isIntroduce == false)
            {
                whatType = StoryType.INTRODUCE;
            }
        }
        else if (_day == 4 )
        {
            whatType = StoryType.DATE1;
        }
        else if (_day == 8)
        {
            whatType = StoryType.DATE2;
        }
        else if (_day == 6)
        {
            whatType = StoryType.PARTY1;
        }
        else if (_day == 11)
        {
            whatType = StoryType.PARTY2;
        }
        else if (_day == 13)
        {
            whatType = StoryType.SPECIALDATE;
        }
        else if (_day == 15)
        {
            whatType = StoryType.ENDING;
        }

        return whatType;     
    }

    /// <summary>
    /// NORMAL is always included. SAD is added at sadPoint 15 or more, unless a SAD ending is
    /// already saved. HAPPY is added when happy plus buff points reach the limit for this
    /// character, which is indexed by the enum value of who. E.g. sadPoint 15 with no saved SAD and
    /// points below the limit gives NORMAL and SAD.
    /// </summary>
    public List<EndingType> GetAchievedEndingTypes(CharacterList who)
    {
        List<EndingType> endingList = new List<EndingType>();
        CharacterType ct = SaveData.Instance.characterdata[who];
        endingList.Add(EndingType.NORMAL);
        if (ct.sadPoint >= 15)
        {
            if (!ct.IsHasEndingSaveData(EndingType.SAD))    //Save 되어있는지 체크
            {
                endingList.Add(EndingType.SAD);
            }
        }

        if (ct.GetHappyAndBuffPoint() >= GetXmlData.Instance.listHappyEndingLimitData[(int)who].limitPoint)
        {
            endingList.Add(EndingType.HAPPY);
        }

        return endingList;
    }

	/// <summary>
	/// Wraps a StorySendDataType under Strings.Instance.key_storySendDataType, with the story type
	/// derived from the day through GetStoryType; endingType defaults to NONE.
	/// </summary>
	public Dictionary<string, object> GetStorySendData(CharacterList who, int day, EndingType endingType = EndingType.NONE)
	{
        Dictionary<string, object> data = new Dictionary<string, object>();
        StorySendDataType sendData = new StorySendDataType();
        sendData.who = who;
        sendData.day = day;
        sendData.storyType = Singleton<BaseSingleton>.Instance.GetStoryType(day, who);
        sendData.endingType = endingType;
        data.Add(Strings.Instance.key_storySendDataType, sendData);
        return data;
	}

    /// <summary>
    /// An ID missing from the audio prefab returns before its clip is attached, so
    /// ControlAttachAudioItem only looks up items that exist.
    /// </summary>
    public void SoundPlay(string _name, SettingSoundType _type, bool mobileBgmPlay = false)
    {
        if (AudioController.GetAudioItem(_name) == null)     //오디오 아이템이 프리팹 상에 명기되어있는지 체크.
        {
            return;
        }
        // Attaching comes before both branches so that the item already has a clip when Play is
        // called on it.
        ControlAttachAudioItem(_name, _type.ToString(), true);

        if (_type == SettingSoundType.BGM)  //BGM은 하나의 카테고리에 한번에 한 개만 플레이되어야 한다. (배경음)
        {
            // A request with the same name leaves the running BGM untouched, while a new name
            // stops the whole BGM category with no fade before playing.
            if (currentBgmName != _name)
            {
                currentBgmName = _name;
                AudioController.StopCategory(SettingSoundType.BGM.ToString(), 0f);
                AudioController.Play(_name);
            }

			// This runs whether or not the main BGM changed: bgm_mobile is started when
			// mobileBgmPlay is true and stopped otherwise, alongside the main BGM.
			if(mobileBgmPlay)	//모바일 인막에서 소리 플레이될 때
			{
				if(!AudioController.IsPlaying("bgm_mobile"))
					AudioController.Play("bgm_mobile");
			}
			else	//모바일 인막에서 소리 끝날 때
			{
				if(AudioController.IsPlaying("bgm_mobile"))
					AudioController.Stop("bgm_mobile");
			}
        }
        else    //VOICE, EFFECT
        {
			// For voice and effect sounds, setAudioClip may add a new item to the category when no
			// item has the clip's name yet; then the named item is played.
			setAudioClip(_type.ToString(), _name);
            AudioController.Play(_name);
        }
    }

	private IEnumerator waitAndPlay(string _name)
	{		
		yield return new WaitForEndOfFrame();
		Debug.LogError("오디오 클립 : " + AudioController.GetAudioItem(_name).subItems[0].Clip.length);
		AudioController.Play(_name);
	}

    /// <summary>
    /// Stops everything in the category with no fade. For BGM the name is cleared, so the next
    /// SoundPlay of any BGM, including the same one, starts it again.
    /// </summary>
    public void StopAudioCategory(SettingSoundType _type)
    {
        AudioController.StopCategory(_type.ToString(), 0f);

        if(_type == SettingSoundType.BGM)
            currentBgmName = null;
    }

	/// <summary>
	/// The BGM volume is saved only when the starting voice is the only one playing, so a second
	/// voice does not save the already lowered 0.3.
	/// </summary>
	private void DownVolumeOfBgmDuringPlayVoice(AudioCategory _category, string audioID)
	{
		if(_category == SingletonMonoBehaviour<AudioController>.Instance._GetCategory(SettingSoundType.VOICE.ToString()))
		{			
			float volumeBgm = SingletonMonoBehaviour<AudioController>.Instance._GetCategory(SettingSoundType.BGM.ToString()).Volume;
			if(AudioController.GetPlayingAudioObjectsInCategory(SettingSoundType.VOICE.ToString()).Count <= 1)
				tempBgmVolume = volumeBgm;

			// Only ever lowers the volume: a BGM volume of 0.2 stays 0.2, while 0.8 becomes 0.3.
			if(volumeBgm > tempDownVolume)
				SingletonMonoBehaviour<AudioController>.Instance._GetCategory(SettingSoundType.BGM.ToString()).Volume = tempDownVolume;
		}
	}

	/// <summary>
	/// Restores the saved BGM volume only when the ending audio is a voice and no voice object is
	/// still playing; the detach step runs for every category.
	/// </summary>
	public void EndAudioOfCategory(string _audioID, AudioCategory _category)
	{	
		if(_category == SingletonMonoBehaviour<AudioController>.Instance._GetCategory(SettingSoundType.VOICE.ToString()))
		{	
			if(AudioController.GetPlayingAudioObjectsInCategory(SettingSoundType.VOICE.ToString()).Count <= 0)
				SingletonMonoBehaviour<AudioController>.Instance._GetCategory(SettingSoundType.BGM.ToString()).Volume = tempBgmVolume;
		}
		ControlAttachAudioItem(_audioID, _category.ToString(), false);	
	}

    /// <summary>
    /// Outside Main the clip comes from the asset bundle; in Main it is loaded from Resources under
    /// Audio/Voice, whatever categoryName is. A clip is added only if no item in the category has
    /// that name, so repeated calls do not duplicate items.
    /// </summary>
    public void setAudioClip(string categoryName, string audioClipName)
	{
		AudioClip clip = null;
		
		if(BCSceneManager.Instance.CurrentScene().name != SceneList.Main.ToString())
		{
			clip = findAudioClip(audioClipName);
		}
		else
		{
 			clip = Resources.Load<AudioClip>(string.Format("Audio/Voice/{0}", audioClipName));
		}

		if(clip != null)
		{
			AudioCategory category = AudioController.GetCategory(categoryName);
			if(findSoundName(category, audioClipName) == false)
			{	
				addAudioClip(clip, category);
			}
		}
	}

	private bool findSoundName(AudioCategory category, string audioClipName)
	{
		// Linear scan with case-sensitive exact name comparison; the first match ends the search.
		for(int i=0; i<category.AudioItems.Length; i++)
		{
			if(category.AudioItems[i].Name.Equals(audioClipName))
			{
				return true;
			}
		}

		return false;
	}

	private void addAudioClip(AudioClip audioClip, AudioCategory category)
	{
		// The item is named after the clip's own name, not the requested name, and carries exactly
		// one subitem.
		AudioItem audioItem = new AudioItem();
		audioItem.Name = audioClip.name; 
		
        // Only a category whose name is exactly "Bgm" gets LoopSubitem; every other category keeps
        // the default loop mode.
        if ("Bgm".Equals(category.Name))
        {
            audioItem.Loop = AudioItem.LoopMode.LoopSubitem;	//BGM일 때 오디오 리플레이 되도록 설정.
        }

		audioItem.subItems = new AudioSubItem[1];
		AudioSubItem audioSubItem = new AudioSubItem();
		audioSubItem.Clip = audioClip;
		audioItem.subItems[0] = audioSubItem;
		AudioController.AddToCategory(category, audioItem);	
	}

	/// <summary>
	/// Attaching loads a clip and sets it on the item's first subitem only if that subitem has no
	/// clip yet, so an already attached clip is kept. Outside Main, and for voices in any scene,
	/// IsAudioClipFromBundle chooses the source; otherwise the clip comes from Resources at
	/// Audio/&lt;category&gt;/&lt;id&gt;. E.g. the effect "button" in Main loads
	/// Audio/EFFECT/button.
	/// </summary>
	public void ControlAttachAudioItem(string _audioID, string _category, bool isAttach)
	{
		if(isAttach)
		{
			AudioClip clip = null;
			if(BCSceneManager.Instance.CurrentScene().name != SceneList.Main.ToString() || _category == SettingSoundType.VOICE.ToString())
			{
				if(IsAudioClipFromBundle(_audioID))
				{
					clip = AssetBundleManager.Instance.getObject(_audioID, typeof(AudioClip)) as AudioClip;
				}
				else
				{
					clip = Resources.Load<AudioClip>(string.Format("Audio/{0}/{1}", _category, _audioID));
				}
			}
			else
			{
				clip = Resources.Load<AudioClip>(string.Format("Audio/{0}/{1}", _category, _audioID));
			}

			if(clip != null)
			{
				if(SingletonMonoBehaviour<AudioController>.Instance._GetAudioItem(_audioID).subItems[0].Clip == null)
					AudioController.GetAudioItem(_audioID).subItems[0].Clip = clip;
			}
		}
		else
		{
			if(IsAudioClipFromBundle(_audioID))
			{
			}
		}
	}

	/// <summary>
	/// Defaults to the bundle. Effects, voice IDs containing "RESOURCE", and bgm_main or bgm_mobile
	/// come from Resources instead. E.g. the voice "BOY1_LEVELUP" loads from the bundle.
	/// </summary>
	private bool IsAudioClipFromBundle(string _audioID)
	{
        bool isBundle = true;

        Debug.Log("Sound: " + _audioID);

		if(AudioController.GetAudioItem(_audioID).category.Name == SettingSoundType.EFFECT.ToString())		//SE는 유니티 리소스로
		{
			isBundle = false;
		}
		else if(AudioController.GetAudioItem(_audioID).category.Name == SettingSoundType.VOICE.ToString())	//VOICE - DIALOGUE or RESOURCE ( DIALOGUE는 번들에서 불러와서 재생, RESOURCE 지하실 오디오는 유니티 리소스에서 불러와서 재생 )
		{
            if (_audioID.Contains("RESOURCE"))
            {
				isBundle = false;
			}
		}
		else if(_audioID == "bgm_main" || _audioID == "bgm_mobile")
		{
			isBundle = false;
		}

		return isBundle;
	}

	/// <summary>
	/// The name is trimmed first, so a blank or whitespace-only name returns null without asking
	/// the bundle. A loaded object that is not a Sprite also yields null through the as cast.
	/// </summary>
	public Sprite GetImageFromBundle( string _imageName )
	{
        _imageName = _imageName.Trim();
        if (_imageName == string.Empty)
        {
            return null;
        }

		Sprite image = AssetBundleManager.Instance.getObject(_imageName, typeof(Sprite)) as Sprite;
        return image;
    }

	public AudioClip findAudioClip(string audioClipName)
	{
		AudioClip audioClip = AssetBundleManager.Instance.getObject(audioClipName, typeof(AudioClip)) as AudioClip;
		return audioClip;
	}

	public void ClosedAdFrontDel()
	{
		bool isMainScene = false;
		if(BCSceneManager.Instance.CurrentScene().name == SceneList.Main.ToString())
		{
			isMainScene = true;
		}

		if(isMainScene)
		{
		}
	}

	#region SNS_SHARE

	/// <summary>
	/// Kept across authentication so that OnTwitterAuth can post the same message and image after
	/// login completes.
	/// </summary>
	private string mTwitterMessage;
	private Texture2D mTwitterImage;

	/// <summary>
	/// Static, so this state is shared by every instance for the process lifetime; only a
	/// successful OnTwitterAuth sets IsTwitterAuthenticated.
	/// </summary>
	private static bool IsAuthenticated = false;
	private static bool IsTwitterAuthenticated = false;
	private static bool isCheckTwitterAuth = false;



	/// <summary>
	/// Stays true for four seconds after a post; CheckBlockPost drops posts while it is set and
	/// does not queue them.
	/// </summary>
	private bool m_isTwitterBlock;

	/// <summary>
	/// Records which post OnTwitterAuth should finish; it is set only on the unauthenticated paths.
	/// </summary>
	private TwitterType _twitterType;

	private void OnTwitterInit(TWResult res) 
	{
		Debug.Log("OnTwitterInit : " + res.IsSucceeded);
		if(res.IsSucceeded) 
		{
			IsAuthenticated = true;
		}
	}

	/// <summary>
	/// On success it finishes the pending post of the kind saved in _twitterType; a failure posts
	/// nothing. The MESSAGE kind calls Post directly, outside the four-second block.
	/// </summary>
	private void OnTwitterAuth(TWResult res) 
	{
		Debug.Log("OnTwitterAuth : " + res.IsSucceeded);
		isCheckTwitterAuth = true;
		if(res.IsSucceeded) 
		{
			IsTwitterAuthenticated = true;

			if(_twitterType == TwitterType.MESSAGE)
			{
				SA.Common.Pattern.Singleton<SPTwitter>.Instance.Post(mTwitterMessage);
			}
			else if(_twitterType == TwitterType.IMAGE)
			{
				CheckBlockPost(mTwitterMessage, mTwitterImage);
			}
			else if(_twitterType == TwitterType.CAPTURE)
			{
				// Rerunning the coroutine now takes its authenticated branch and captures the
				// screen.
				StartCoroutine(TwitterScreenShotSend(mTwitterMessage));
			}
		}
	}
	
	/// <summary>
	/// Runs only when started as a coroutine. An unauthenticated call only starts login here, and
	/// the post is made later in OnTwitterAuth.
	/// </summary>
	public IEnumerator TwitterPost(string message)
	{
        mTwitterMessage = message;

		if(!IsTwitterAuthenticated)
		{
			_twitterType = TwitterType.MESSAGE;
			SA.Common.Pattern.Singleton<SPTwitter>.Instance.AuthenticateUser();	//OnTwitterAuth ---> 여기선 트위터 로그인인지, 인증인지 구분이 안감.
			yield return new WaitForEndOfFrame();
		}
		else
		{
			CheckBlockPost(mTwitterMessage);
		}
		
	}

	/// <summary>
	/// Works like the message-only overload, but also stores the image so OnTwitterAuth can send
	/// both through the blocked post.
	/// </summary>
	public IEnumerator TwitterPost ( string message, Texture2D image  )
	{
        mTwitterMessage = message;
		mTwitterImage = image;

		if(!IsTwitterAuthenticated)
		{
			_twitterType = TwitterType.IMAGE;
			SA.Common.Pattern.Singleton<SPTwitter>.Instance.AuthenticateUser();	//OnTwitterAuth -----> 여기선 트위터 로그인인지, 인증인지 구분이 안감.
			yield return new WaitForEndOfFrame();
		}
		else
		{
			CheckBlockPost(mTwitterMessage, mTwitterImage);
		}
	}

	/// <summary>
	/// Without authentication it only starts login, and OnTwitterAuth restarts this coroutine. With
	/// authentication it captures the full screen into an RGB24 texture, posts it and destroys it.
	/// </summary>
	public IEnumerator TwitterScreenShotSend(string message)
	{
        mTwitterMessage = message;

        if (!IsTwitterAuthenticated)
		{
            _twitterType = TwitterType.CAPTURE;
            SA.Common.Pattern.Singleton<SPTwitter>.Instance.AuthenticateUser();	//OnTwitterAuth -----> 여기선 트위터 로그인인지, 인증인지 구분이 안감.
        }
		else
		{
            // Screen pixels can be read only after the frame has rendered, so ReadPixels waits for
            // the end of the frame.
            yield return new WaitForEndOfFrame();

            int width = Screen.width;
			int height = Screen.height;
			Texture2D tex = new Texture2D( width, height, TextureFormat.RGB24, false );

            tex.ReadPixels(new Rect(0,0,width,height),0,0);
			tex.Apply();
			tex.name = string.Format("{0}_{1}", tex.name, TimeManager.Instance.Now);

                CheckBlockPost(message, tex);

            // The texture is destroyed right after Post returns, so nothing here keeps it.
            Destroy(tex);
		}
	}
	
	private IEnumerator TwitterSendBlock()
	{
        m_isTwitterBlock = true;

		yield return new WaitForSeconds(4f);	//여러번 보낼 수 없도록 블록.

		m_isTwitterBlock = false;
	}
	
	/// <summary>
	/// Posts only when the block flag is clear, then starts the four-second block.
	/// </summary>
	private void CheckBlockPost(string status, Texture2D texture )
	{
		if(!m_isTwitterBlock)
		{
			SA.Common.Pattern.Singleton<SPTwitter>.Instance.Post(status, texture);
            StartCoroutine("TwitterSendBlock");
		}
	}
	
	private void CheckBlockPost(string status)
	{
		if(!m_isTwitterBlock)
		{
			SA.Common.Pattern.Singleton<SPTwitter>.Instance.Post(status);
			StartCoroutine("TwitterSendBlock");
		}
	}

	#endregion
    
    //Texture2D 확장
    public Texture2D TextureFromSprite(Sprite sprite)
    {
        // Only sprites smaller than their texture are copied out; a sprite covering the whole
        // texture returns the texture itself.
        if(sprite.rect.width != sprite.texture.width || sprite.rect.height != sprite.texture.height)
        {
            // GetPixels reads the sprite's textureRect, so only its region of a shared texture is
            // copied. E.g. a 64x64 sprite in a 512x512 texture yields a new 64x64 texture, while a
            // 512x512 sprite returns the original texture object itself.
            Texture2D texture = new Texture2D((int)sprite.rect.width, (int)sprite.rect.height);
            Color[] colors = sprite.texture.GetPixels((int) sprite.textureRect.x, 
                                                    (int) sprite.textureRect.y, 
                                                    (int) sprite.textureRect.width, 
                                                    (int) sprite.textureRect.height );
            texture.SetPixels(colors);
            texture.Apply();
            return texture;
        }
        return sprite.texture;
    }



	//언어별 이미지 이름 받아옴
	public string GetImageNameForLanguage(string _baseImageName)
	{
		// E.g. base "title" becomes "title_jp" for Japanese and "title_tw" for Traditional
		// Chinese, while Korean keeps "title".
		string language = null;
		switch(mLang)
		{
			case SystemLanguage.Japanese:		language = "jp";		break;
			case SystemLanguage.English:		language = "en";		break;
			case SystemLanguage.ChineseSimplified:		language = "ch";		break;
			case SystemLanguage.ChineseTraditional:		language = "tw";		break;
		}

		string imageName = null;
		if(language != null)	
		{
			imageName = string.Format("{0}_{1}", _baseImageName, language);
		}
		else	//한국어이면 기본 이름으로 사용.(언어 표시 없음)
		{
			imageName = _baseImageName;
		}
		return imageName;
	}

	//권한 이미지 
	public string DV_GetPermissionImageNameForLanguage(string _ImageNum)
	{
		// Builds a folder-qualified name from a language prefix and the number; Simplified Chinese
		// shares the TW path with Traditional. E.g. English with "1" gives
		// "EN/privacypolicy_txt_en01", and Korean gives "KR/privacypolicy_txt_kr01".
		string language = null;
		switch(mLang)
		{
            
			case SystemLanguage.Japanese:		language = "JP/privacypolicy_txt_jp0";		break;
			case SystemLanguage.English:		language = "EN/privacypolicy_txt_en0";		break;
			case SystemLanguage.ChineseSimplified:		language = "TW/privacypolicy_txt_tw0";		break;
			case SystemLanguage.ChineseTraditional:		language = "TW/privacypolicy_txt_tw0";		break;
		}

		string imageName = null;
		if(language != null)	
		{
			imageName = string.Format("{0}{1}", language, _ImageNum);
		}
		else	//한국어이면 기본 이름으로 사용.(언어 표시 없음)
		{
			imageName = string.Format("{0}{1}", "KR/privacypolicy_txt_kr0", _ImageNum);
		}
		return imageName;
	}
}
