/*
 * Keeps one character's saved progress: points, gallery and skinship unlocks, outfits, days
 * already seen, cut-scene and ending collections, and the current scene and stored-story state.
 * The constructor loads every value through MD5Prefs, and each setter or Add method writes its
 * value straight back under a key that GetKey prefixes with the character. When a story finishes,
 * AddListMetDay hands out rewards through EventSetValue and unlocks skinship through SetSkinShip,
 * then records the day, which reports statistics once per day. An ending also calls
 * DeleteSceneData, which resets the run but keeps the collections. The three small classes at the
 * end hold the look-change rows that the outfit methods read from GetXmlData.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;
using SaveDataType;

public class CharacterType
{
	/// <summary>
	/// The character is fixed per instance, and every later read and write is scoped to it; each
	/// list falls back to empty and each flag or number to false or 0 when nothing is stored yet.
	/// </summary>
	public CharacterType(CharacterList _who)
	{
		// This must come before any load, because GetKey puts who into every key and would
		// otherwise format the default enum value.
		who = _who;
		
		_happyPoint = MD5Prefs.mGetInt(GetKey(key_happyPoint), 0);
		_sadPoint = MD5Prefs.mGetInt(GetKey(key_sadPoint), 0);
		_isBuyHint = MD5Prefs.mGetBool(GetKey(key_isBuyHint), false);

		_listBook = MD5Prefs.mGetList<int>(GetKey(key_listBook), new List<int>() {});
		_listSong = MD5Prefs.mGetList<int>(GetKey(key_listSing), new List<int>() {});

		_listSkinship = MD5Prefs.mGetList<int>(GetKey(key_listSkinship), new List<int>() {});

		_wearItemData = MD5Prefs.mGetInt(GetKey(key_wearItemData), 0);
		_listBuyItemData = MD5Prefs.mGetList<int>(GetKey(key_listBuyItem), new List<int>() {});

		_isIntroduce = MD5Prefs.mGetBool(GetKey(key_isIntroduce), false);
		_isMetIntroduce = MD5Prefs.mGetBool(GetKey(key_isMetIntroduce), false);

		_sceneData.load(GetKey(key_SceneData), new SceneData());
		_currentStoredStory.load(GetKey(key_currentStoredStory), new StoreDialogueDataType());

		_buffPoint = MD5Prefs.mGetInt(GetKey(key_buffPoint), 0);

		_listCutSaveData = MD5Prefs.mGetList<int>(GetKey(key_cutSaveData), new List<int>() {});

		_listEndingSaveData = MD5Prefs.mGetList<int>(GetKey(key_endingSaveData), new List<int>() {});

		_listMetDay = MD5Prefs.mGetList<string>(GetKey(key_listMetDay), new List<string>() {});

		_isWatchEnding = MD5Prefs.mGetList<string>(GetKey(key_isWatchEnding), new List<string>() {});
	}

	public CharacterList who;

	const string key_buyItemData = "key_buyItemData";
	const string key_listIlust = "key_listIlust";
	const string key_listIndexOfStoredStory = "key_listIndexOfStoredStory";
	const string key_isMembershipReward = "key_isMembershipReward";
	
	//해피포인트
	const string key_happyPoint = "happyPoint";
	int _happyPoint;
	public int happyPoint
	{
		get { return _happyPoint; }
		set
		{
			_happyPoint = value;
			MD5Prefs.mSetInt(GetKey(key_happyPoint), _happyPoint);
		}
	}
	
	/// <summary>
	/// The sum is computed on each call, and only _happyPoint is stored here; for example happy 20
	/// plus buff 5 plus two owned outfit sets worth 3 each gives 31.
	/// </summary>
	public int GetHappyAndBuffPoint()
	{
		Debug.Log("해피포인트:" + _happyPoint + " ," + "버프포인트:" + buffPoint);
		return _happyPoint + buffPoint + clothesBuffPoint;
	}
	
	const string key_buffPoint = "key_buffPoint";
	int _buffPoint;
	public int buffPoint
	{
		get { return _buffPoint; }
		set 
		{ 
			_buffPoint = value;
			MD5Prefs.mSetInt(GetKey(key_buffPoint), _buffPoint);
		}
	}

	int _clothesBuffPoint;
	/// <summary>
	/// Recomputed on every read from owned outfits rather than stored: it walks set ids 1, 2 and 3
	/// for this character and adds the happyPoint of each set that is in the bought list, so set 0
	/// and ids above 3 never count.
	/// </summary>
	public int clothesBuffPoint
	{
		get
		{
			int _value = 0;
			for(int i=1; i < 4; i++)
			{
				LookChangeSetData _setData = Singleton<GetXmlData>.Instance.dicLookChangeSetData[who][i];
				if(IsBuyItemData(_setData.id))
				{
					_value += _setData.happyPoint;
				}
			}
			
			return _value;
		}
	}
	
	//새드포인트
	const string key_sadPoint = "sadPoint";
	int _sadPoint;
	public int sadPoint
	{
		get { return _sadPoint; }
		set
		{
			_sadPoint = value;
			MD5Prefs.mSetInt(GetKey(key_sadPoint), _sadPoint);
		}
	}
	
	//hint 구매여부 , 구매 후 체크
	const string key_isBuyHint = "isBuyHint";
	bool _isBuyHint;
	public bool isBuyHint
	{
		get { return _isBuyHint; }
		set
		{
			_isBuyHint = value;
			MD5Prefs.mSetBool(GetKey(key_isBuyHint), _isBuyHint);
		}
	}
	
	//사진 리스트
	const string key_listBook = "listBook";
	List<int> _listBook = new List<int>();
	public List<int> listBook
	{
		get
		{
			// The getter puts id 0 into the live backing list when it is missing, so callers
			// always see entry 0; the added 0 is written to storage only on the next set.
			if(!_listBook.Contains(0))
			{
				_listBook.Add(0);
			}
			return _listBook;
		}
		set
		{
			_listBook = value;
			MD5Prefs.mSetList<int>(GetKey(key_listBook), _listBook);
		}
	}
	
	//음성 리스트
	const string key_listSing = "listSing";
	List<int> _listSong = new List<int>();
	public List<int> listSong
	{
		get
		{
			if(!_listSong.Contains(0))
			{
				_listSong.Add(0);
			}
			return _listSong;
		}
		set
		{
			_listSong = value;
			MD5Prefs.mSetList<int>(GetKey(key_listSing), _listSong);
		}
	}
	
	//갤러리 따로 추가....
	public void AddListAudioData(ItemType _type, int value)
	{
		switch(_type)
		{
		case ItemType.BOOK:
			_listBook.Add(value);
			listBook = _listBook;
			break;
		case ItemType.SONG:
			_listSong.Add(value);
			listSong = _listSong;
			break;	
		}
	}

	//스킨쉽
	List<int> _listSkinship = new List<int>();
	const string key_listSkinship = "listSkinship";
	public List<int> GetListSkinshipData()
	{
		
		return _listSkinship;
	}
	/// <summary>
	/// Stores the enum's integer value and saves only when it is new, so repeating an unlock costs
	/// no write.
	/// </summary>
	public void AddListSkinshipData(SkinshipType _type)
	{
		int _value = (int)_type;
		if(!_listSkinship.Contains(_value)) 
		{
			_listSkinship.Add(_value);
			MD5Prefs.mSetList<int>(GetKey(key_listSkinship), _listSkinship);
		}
	}

	//Met day
	List<string> _listMetDay = new List<string>();
	const string key_listMetDay = "key_listMetDay";
	public bool IsMetDay(string value)
	{
		bool _value = false;
		if(_listMetDay != null)
		{
			_value = _listMetDay.Contains(value);
		}
		return _value;
	}
	/// <summary>
	/// Entry point when a story step is shown: a prologue only sets the global flag, while other
	/// types record skinship and the met day every time. Rewards, the intro flag and ending
	/// handling run only when isEnd is true and the Collection scene is not loaded. The who
	/// parameter hides the field: it picks the SaveData entry for the intro flag, while everything
	/// else acts on this instance.
	/// </summary>
	public void AddListMetDay(int day, StoryType _storyType, EndingType _endingType, string value, CharacterList who, bool isEnd, bool isChargeFile)
	{
		if(_storyType == StoryType.PROLOGUE)
		{
			Singleton<SaveData>.Instance.isWatchedPrologue = true;
		}
		else
		{
			if(isEnd)
			{
				if(!BCSceneManager.Instance.IsContainsScene(SceneList.Collection.ToString()))
				{
					EventSetValue(_storyType, _endingType, isChargeFile);
					
					switch(_storyType)
					{
					case StoryType.INTRODUCE:
						Singleton<SaveData>.Instance.characterdata[who].isIntroduce = true;
						break;
					case StoryType.ENDING:
						// The ending is recorded before DeleteSceneData, which resets the run but
						// leaves the ending and cut collections in place.
						AddEndingSaveData(_endingType);
						DeleteSceneData();
						break;
					}
				}
			}
			
			SetSkinShip(day, _storyType);
			AddListMetDay(value, who, day, _storyType);

			if(isEnd)
			{
				CheckMidAd(day);
				CheckAdbrix(day, _storyType);
			}
		}
	}
	
	/// <summary>
	/// Same flow as AddListMetDay, but a finished step does not go through CheckMidAd.
	/// </summary>
	public void AddListMetDay_WO_CheckMid(int day, StoryType _storyType, EndingType _endingType, string value, CharacterList who, bool isEnd, bool isChargeFile)
	{
		if(_storyType == StoryType.PROLOGUE)
		{
			Singleton<SaveData>.Instance.isWatchedPrologue = true;
		}
		else
		{
			if(isEnd)
			{
				if(!BCSceneManager.Instance.IsContainsScene(SceneList.Collection.ToString()))
				{
					EventSetValue(_storyType, _endingType, isChargeFile);
					
					switch(_storyType)
					{
					case StoryType.INTRODUCE:
						Singleton<SaveData>.Instance.characterdata[who].isIntroduce = true;
						break;
					case StoryType.ENDING:
						AddEndingSaveData(_endingType);
						DeleteSceneData();
						break;
					}
				}
			}
			
			SetSkinShip(day, _storyType);
			AddListMetDay(value, who, day, _storyType);

			if(isEnd)
			{
				CheckAdbrix(day, _storyType);
			}
		}
	}

	/// <summary>
	/// Only days 3, 6, 9, 12 and 15 trigger the mid ad; any other day does nothing.
	/// </summary>
	void CheckMidAd(int _day) //마지막데이 15일은 엔딩아님
	{
		switch(_day)
		{
		case 3:
		case 6:
		case 9:
		case 12:
		case 15:
			Day7ADLib.Instance.ShowADMid(Day7ADLib.AniType.none);
			break;
		}
	}


	/// <summary>
	/// Builds an event name from a day-numbered prefix, and for date, party, special-date and
	/// ending stories it appends the enum name, so day 5 with PARTY1 ends in "_PARTY1"; other types
	/// send only the prefix.
	/// </summary>
	void CheckAdbrix(int _day, StoryType _type) 
	{
		string _value = string.Format("유저이탈체크_{0}DAY", _day);

		switch(_type)
		{
		case StoryType.DATE1:
		case StoryType.DATE2:
		case StoryType.PARTY1:
		case StoryType.PARTY2:
		case StoryType.SPECIALDATE:
		case StoryType.ENDING:
			_value = string.Format("{0}_{1}", _value, _type);
			break;
		default : 
			break;
		}

		Day7OfferwallAds.Instance.SendFirstTimeExperience(_value);
	}

	/// <summary>
	/// The statistics call sits inside the duplicate check, so replaying a day that is already
	/// recorded saves nothing and reports nothing.
	/// </summary>
	public void AddListMetDay(string _value, CharacterList _who, int _day, StoryType _storyType)
	{
		if(!_listMetDay.Contains(_value))
		{	
			_listMetDay.Add(_value);
			MD5Prefs.mSetList<string>(GetKey(key_listMetDay), _listMetDay);
			
			Singleton<StatisticsManager>.Instance.ThroughDay(_who, _day, _storyType);
		}
	}


	/// <summary>
	/// Maps a day to the skinship actions it unlocks: day 1 unlocks two, days 4, 6, 8, 10, 11, 13
	/// and 15 unlock one each, and all other days or an INTRODUCE story unlock none.
	/// </summary>
	void SetSkinShip(int day, StoryType _storyType)
	{
		if(_storyType == StoryType.INTRODUCE)
			return;
		
		List<SkinshipType> _skinShipList = new List<SkinshipType>();
		switch(day)
		{
		case 1:
			_skinShipList.Add(SkinshipType.TOUCHHEAD);
			_skinShipList.Add(SkinshipType.TOUCHHAND);
			break;
		case 4:
			_skinShipList.Add(SkinshipType.TOUCHHIP);
			break;
		case 6:
			_skinShipList.Add(SkinshipType.HOLDHAND);
			break;
		case 8:
			_skinShipList.Add(SkinshipType.KNEEPILLOW);
			break;
		case 10:
			_skinShipList.Add(SkinshipType.ARMPILLOW);
			break;
		case 11:
			_skinShipList.Add(SkinshipType.LEAN);
			break;
		case 13:
			_skinShipList.Add(SkinshipType.HUG);
			break;
		case 15:
			_skinShipList.Add(SkinshipType.BIRDKISS);
			break;
		}
		
		for(int i=0; i<_skinShipList.Count; i++)
		{
			AddListSkinshipData(_skinShipList[i]);
		}
	}
	
	//EVENT
	void EventSetValue(StoryType _storyType, EndingType _endingType, bool isChargeFile)
	{
		int _happyPoint = 0;
		int _membershipPoint = 0;
		List<CutSaveType> _listCutSaveType = new List<CutSaveType>();
		switch(_storyType)
		{
		case StoryType.DATE1:
			Debug.Log("isChargeFile : " + isChargeFile);
			if(isChargeFile) _listCutSaveType.Add(CutSaveType.DATE1);
			break;
		case StoryType.DATE2:
			Debug.Log("isChargeFile : " + isChargeFile);
			if(isChargeFile) _listCutSaveType.Add(CutSaveType.DATE2);
			break;
		case StoryType.SPECIALDATE:
			if(isChargeFile)
			{
				_happyPoint = 10;

				_listCutSaveType.Add(CutSaveType.SPECIALDATE);
			}
			break;
		case StoryType.PARTY1:
				_happyPoint = 10;//파티 종료 : + 10
			break;
		case StoryType.PARTY2:
				_happyPoint = 10;//파티 종료 : + 10 	
			break;
		case StoryType.ENDING:
			switch(_endingType)
			{
			case EndingType.SAD:
					_membershipPoint += 10;//새드 엔딩 종료 : + 10
				break;
			case EndingType.HAPPY:
				_membershipPoint += 15;//해피 엔딩 종료 : + 15
				_listCutSaveType.Add(CutSaveType.HAPPYENDING);
				_listCutSaveType.Add(CutSaveType.SLEEP);
				break;
			case EndingType.NORMAL:
					_membershipPoint += 5;//노멀 엔딩 종료 : + 5
				_listCutSaveType.Add(CutSaveType.SLEEP);
				break;
			}
			break;
		}
		
		if(_happyPoint != 0)
		{
			happyPoint += _happyPoint;
		}
		if(_membershipPoint != 0)
		{
			Singleton<SaveData>.Instance.membershipPoint += _membershipPoint;
		}
		
		if(_listCutSaveType.Count > 0)
		{
			for(int i=0; i < _listCutSaveType.Count; i++)
			{
				AddCutSaveData(_listCutSaveType[i]);
			}
		}
	}

	//LookChange
	//옷
	const string key_wearItemData = "key_WearItemData";
	int _wearItemData;
	public int wearItemData
	{
		get { return _wearItemData; }
		set 
		{ 
			_wearItemData = value;
			MD5Prefs.mSetInt(GetKey(key_wearItemData), _wearItemData);
		}
	}
	
	/// <summary>
	/// EYEBROW and FACE always come from the character's defaults. Other types read a part id from
	/// an outfit set: the currently worn set when _setId is negative (the default), otherwise the
	/// given set. A type not in the switch returns 0.
	/// </summary>
	public int GetLookChangeItemValue(LookChangeItemType _itemType, int _setId = -1)
	{
		int data = 0;
		if(_itemType == LookChangeItemType.EYEBROW || _itemType == LookChangeItemType.FACE)
		{
			data = GetDefaultId(_itemType);
		}
		else
		{
			LookChangeSetData _setData;
			if(_setId < 0)
			{
				_setData = Singleton<GetXmlData>.Instance.dicLookChangeSetData[who][wearItemData];
			}
			else
			{
				_setData = Singleton<GetXmlData>.Instance.dicLookChangeSetData[who][_setId];
			}
			
			switch(_itemType)
			{
			case LookChangeItemType.BODY:
				data = _setData.bodyId;
				break;
			case LookChangeItemType.HAIR:
				data = _setData.hairId;
				break;
			case LookChangeItemType.ACC:
				data = _setData.accId;
				break;
			case LookChangeItemType.ACC2:
				data = _setData.acc2Id;
				break;
			}
		}
		
		return data;
	}

	/// <summary>
	/// Choosing the set already worn takes it off (back to set 0). Choosing any other set wears it,
	/// and the first time it is chosen it counts as bought: the membership reward is granted, then
	/// the id is saved to the bought list. Example: wearing 2 and choosing 3, not owned, adds set
	/// 3's membershipPoint, stores [3] and wears 3.
	/// </summary>
	public void ChangeItemData(int _index)
	{
		if(wearItemData == _index)
		{
			wearItemData = 0;
		}
		else
		{
			if(!_listBuyItemData.Contains(_index))
			{
				//구매한다 싶을 때 
				GetPointForBuyItem(_index);

				_listBuyItemData.Add(_index);
				MD5Prefs.mSetList<int>(GetKey(key_listBuyItem), _listBuyItemData);
			}
			wearItemData = _index;
		}

		if(Main.mMainStartFlag)
		{
			Singleton<BaseSingleton>.Instance.SoundPlay("change", SettingSoundType.EFFECT, false);
		}
	}
	/// <summary>
	/// The amount comes from the set's membershipPoint in the XML data and is added to the global
	/// SaveData total.
	/// </summary>
	void GetPointForBuyItem(int _index)//멤버십 포인트 주는 코드
	{
		LookChangeSetData _setData = Singleton<GetXmlData>.Instance.dicLookChangeSetData[who][_index];
		Singleton<SaveData>.Instance.membershipPoint += _setData.membershipPoint;

		Debug.LogError( "해피포인트 : " + happyPoint + "  , 멤버십 : " + Singleton<SaveData>.Instance.membershipPoint);
	}
	public bool IsBuyItemData(int _index)
	{
		bool _value = false;
		if(_listBuyItemData.Contains(_index))
		{
			_value = true;
		}
		return _value;
	}
	
	//default
	int GetDefaultId(LookChangeItemType _itemType)
	{
		int _value = 0;
		
		LookDefaultData _defaultData = Singleton<GetXmlData>.Instance.listLookDefaultData[(int)who];
		
		switch(_itemType)
		{
		case LookChangeItemType.HAIR:
			_value = _defaultData.hair;
			break;
		case LookChangeItemType.FACE:
			_value = _defaultData.face;
			break;
		case LookChangeItemType.EYEBROW:
			_value = _defaultData.eyebrow;
			break;
		case LookChangeItemType.BODY:
			_value = _defaultData.body;
			break;
		case LookChangeItemType.ACC:
			_value = _defaultData.acc;
			break;
		}
		return _value;
	}

	const string key_listBuyItem = "key_listBuyItem";
	List<int> _listBuyItemData = new List<int>();
	
	public StoreDialogueDataType GetCurrentStoredStory()
	{
		return _currentStoredStory.getClass();
	}
	const string key_currentStoredStory = "key_currentStoredStory";
	SaveDataType.mClass<StoreDialogueDataType> _currentStoredStory = new SaveDataType.mClass<StoreDialogueDataType>();
	/// <summary>
	/// Edits the object returned by getClass and then saves it through setClass. A null bgm or
	/// bgImg keeps the previously stored value, so the music and background carry over to the next
	/// save point.
	/// </summary>
	public void SetCurrentStoredStory(string _fileName, int _day, int _choiceType, int _storyIdx, string _bgm, string _bgImg)
	{
		StoreDialogueDataType _data = GetCurrentStoredStory();
		_data.fileName = _fileName;
		_data.day = _day;
		_data.choiceType = _choiceType;
		_data.storyIdx = _storyIdx;
		if(_bgm != null)
		{
			_data.bgm = _bgm;
		}
		if(_bgImg != null)
		{
			_data.bgImg = _bgImg;
		}
		
		_currentStoredStory.setClass(_data, GetKey(key_currentStoredStory));
	
	}
	void DeleteStoredStory()
	{
		_currentStoredStory.setClass(new StoreDialogueDataType(), GetKey(key_currentStoredStory));
	}
	
	//Intro
	const string key_isIntroduce = "key_isIntroduce";
	bool _isIntroduce;
	public bool isIntroduce
	{
		get
		{
			return _isIntroduce;
		}
		// Setting either value also marks isMetIntroduce true, and nothing in this class sets it
		// back to false.
		set
		{
			_isIntroduce = value;
			MD5Prefs.mSetBool(GetKey(key_isIntroduce), _isIntroduce);
			if(!isMetIntroduce)
			{
				isMetIntroduce = true;
			}
		}
	}
	const string key_isMetIntroduce = "key_isMetIntroduce";
	bool _isMetIntroduce;
	public bool isMetIntroduce
	{
		get { return _isMetIntroduce; }
		set
		{
			_isMetIntroduce = value;
			MD5Prefs.mSetBool(GetKey(key_isMetIntroduce), _isMetIntroduce);
		}
	}
	//current and newly all day data
	const string key_SceneData = "SceneData";
	SaveDataType.mClass<SceneData> _sceneData = new SaveDataType.mClass<SceneData>();
	public SceneData GetSceneData()
	{
		// A zero who is taken to mean the data was never set up, so the character id is filled in
		// and saved; a character whose CharacterList value is 0 re-saves on every call.
		if(_sceneData.getClass().who == 0) //처음 초기화 됬을 때
		{
			SceneData _data = _sceneData.getClass();
			_data.who = (int)who;
			_sceneData.setClass(_data, GetKey(key_SceneData));
		}
		
		return _sceneData.getClass();
	}
	
	//_isChangeDoSelect : 선택지를 골라서 씬에 들어감 (해피포인트 누적)
	//_isChangeDoSleep : 잠을 잠
	//_isDoEnterStory : 씬에 들어감
	public void ChangeSceneData(bool _isDayPlus = false, bool _isChangeDoSelect = false, bool _isChangeDoSleep = false, bool _isDoEnterStory = false)
	{
		SceneData _data = GetSceneData();

		if(_isChangeDoSelect)
		{
			_data.isDoSelect = true;
		}
		if(_isChangeDoSleep) //Wake에서 isDoEnterStory = true로 되돌림 초기화 필요
		{
			_data.isDoSleep = true;
		}
		_data.isDoEnterStory = _isDoEnterStory; //Open에서만 진입 Wake에서 진입 초기화

		if(_isDayPlus)
		{
			_data.day += 1;
			_data.isDoSelect = false;
			_data.isDoSleep = false;
			_data.isDoEnterStory = false;
		}
		
		_sceneData.setClass(_data, GetKey(key_SceneData));
		
	}
	
	//엔딩을 확인 UI 표시여부
	const string key_isWatchEnding = "key_isWatchEnding";
	List<string> _isWatchEnding = new List<string>();
	public bool IsWatchEnding(string value)
	{
		return _isWatchEnding.Contains(value);
	}
	/// <summary>
	/// The list is saved only when the value is new.
	/// </summary>
	public void AddIsWatchEnding(string value)
	{
		if(!_isWatchEnding.Contains(value))
		{
			_isWatchEnding.Add(value);
			MD5Prefs.mSetList<string>(GetKey(key_isWatchEnding), _isWatchEnding);
		}
	}

	//_isDelete : 리셋을 눌렀을 때
	public void DeleteSceneData()
	{
		_sceneData.setClass(new SceneData(), GetKey(key_SceneData));
		Singleton<SaveData>.Instance.characterdata[who].isIntroduce = false; //리셋 누를 시 false
		
		Singleton<SaveData>.Instance.who = CharacterList.ME;
		Singleton<SaveData>.Instance.isWatchedPrologue = false;
		happyPoint = 0;
		
		DeleteStoredStory();

		//리셋 후 현재 케릭터와 게임에 들어갈 캐릭터가 다른 경우 
		Singleton<SaveData>.Instance.waitChangeCharacterAfterEnding = true;
	}

	//회상 컨텐츠 저장 데이타
	const string key_cutSaveData = "key_cutSaveData";
	List<int> _listCutSaveData = new List<int>();
	/// <summary>
	/// The enum is stored as its integer value, and the list is saved only when a new value is
	/// added.
	/// </summary>
	public void AddCutSaveData(CutSaveType value)
	{
		if(!_listCutSaveData.Contains((int)value))
		{
			_listCutSaveData.Add((int)value);
			MD5Prefs.mSetList<int>(GetKey(key_cutSaveData), _listCutSaveData);
		}
	}

	public bool IsHasCutData(CutSaveType value)
	{
		return _listCutSaveData.Contains((int)value);
	}

	//엔딩 모음용
	const string key_endingSaveData = "key_endingSaveData";
	List<int> _listEndingSaveData = new List<int>();
	public void AddEndingSaveData(EndingType value)
	{
		if(!_listEndingSaveData.Contains((int)value))
		{
			_listEndingSaveData.Add((int)value);
			MD5Prefs.mSetList<int>(GetKey(key_endingSaveData), _listEndingSaveData);
		}
	}

	public bool IsHasEndingSaveData(EndingType value)
	{
		return _listEndingSaveData.Contains((int)value);
	}
	/// <summary>
	/// Counts distinct ending types, because AddEndingSaveData skips duplicates.
	/// </summary>
	public int CountEndingSaveData()
	{
		return _listEndingSaveData.Count;
	}
	
	/// <summary>
	/// Makes storage keys unique per character using the enum name, so with who set to ME the
	/// happy-point key is "CharacterType_ME_happyPoint".
	/// </summary>
	string GetKey(string key)
	{
		return string.Format("CharacterType_{0}_{1}", who, key);
	}

	public string savePath = string.Empty;
}public class LookChangeData
{
	public LookChangeItemType type;
	
	public int id = -1;
	public string name = string.Empty;
	public string imageName = string.Empty;
	
	public CharacterList character;
	public bool isSet;
	public bool isDefault;
	
	public float posX;
	public float posY;
}
	
/// <summary>
/// One outfit set row: happyPoint feeds clothesBuffPoint, membershipPoint is granted the first time
/// the set is chosen, and the part ids are what GetLookChangeItemValue returns.
/// </summary>
public class LookChangeSetData
{
	public int id = -1;
	public string name = string.Empty;
	public long price;
	public int happyPoint;
	public int membershipPoint;
	public string iconImageName;
	
	public int bodyId = -1;
	public int hairId = -1;
	public int accId = -1;
	public int acc2Id = -1;
	
	public CharacterList who;
}

/// <summary>
/// Default look for one character, found by position in listLookDefaultData rather than by its
/// character field.
/// </summary>
public class LookDefaultData
{
	public CharacterList character;
	
	public int hair;
	public int face;
	public int eyebrow;
	public int body;
	public int acc;
}
