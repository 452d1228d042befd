/*
 * Keeps the player's saved state in one singleton: the chosen character, looks, membership points
 * and grade, user name, money, sound volumes, prologue and video counters, event, attendance,
 * review, share, premium and ad flags. Most values live in a private backing field that Init fills
 * from SaveDataType.MD5Prefs; each setter updates the field and writes it straight back under its
 * own key. Money is the exception: it is never cached and is read from and written to prefs on
 * every access. Init must run before the other members, because until then the fields hold
 * defaults and the volume list is empty. Money and membership-grade changes are announced through
 * two static events.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public class SaveData : Singleton<SaveData>
{
    public SaveData()
    {
    }

    #region 알람 관련
    /// <summary>
    /// Raised about 0.3 seconds after money changes, with the signed difference between the new and
    /// old amounts.
    /// </summary>
    public static event Action<long> ChangeMoney;
    /// <summary>
    /// Raised by the membershipGrade setter with the new grade, before that grade is written to
    /// prefs.
    /// </summary>
    public static event Action<MembershipGrade> ChangeMembership;
    #endregion
    #region 선택한 캐릭터 정보
    const string key_Who = "key_Who";

    private CharacterList _who;

    /// <summary>
    /// The setter saves the enum as an int; Init reads it back into the field without going through
    /// this setter.
    /// </summary>
    public CharacterList who
    {
        get { return _who; }
        set
        {
            _who = value;
            SaveDataType.MD5Prefs.mSetInt(key_Who, (int)_who);
        }
    }

    /// <summary>
    /// Filled by Init with one CharacterType for each CharacterList value 1 to 6.
    /// </summary>
    public Dictionary<CharacterList, CharacterType> characterdata = new Dictionary<CharacterList, CharacterType>();
    #endregion

    #region 게임 재무 관련
    const string key_SceneData = "SceneData";
    const string key_DialogueStoreData = "DialogueStoreData";

    const string key_Money = "Money";

    private List<string> _lookChangeData = new List<string>();

    const string key_LookChangeData = "LookChangeData";

    /// <summary>
    /// The getter returns the live list of the singleton instance, so adding to it changes memory
    /// only; prefs are written only when a whole list is assigned.
    /// </summary>
    public List<string> lookChangeData
    {
        get { return Singleton<SaveData>.Instance._lookChangeData; }
        set
        {
            _lookChangeData = value;
            SaveDataType.MD5Prefs.mSetList(key_LookChangeData, _lookChangeData);
        }
    }
    #endregion

    #region 멤버쉽 포인트
    const string key_MembershipPoint = "MembershipPoint";

    private long _membershipPoint;

    /// <summary>
    /// Persisted as a decimal string under key_MembershipPoint and parsed back by Init.
    /// </summary>
    public long membershipPoint
    {
        get
        {
            return _membershipPoint;
        }
        set
        {
            // maxGrade is the index of the last MembershipGrade value; with four enum values it is
            // 3, and listMembershipGradeLimitData must hold at least that many plus one entries.
            int maxGrade = Enum.GetValues(typeof(MembershipGrade)).Length-1;
            // The assignment is silently dropped unless the current grade is below the last one
            // and the stored point, before the new value is taken, does not exceed the last
            // grade's limit.
            if ((maxGrade > (int)membershipGrade) && (Singleton<GetXmlData>.Instance.listMembershipGradeLimitData[maxGrade].limitPoint >= _membershipPoint))
            {
                _membershipPoint = value;
                SaveDataType.MD5Prefs.mSetString(key_MembershipPoint, _membershipPoint.ToString());
                CalculationMembershipGrade(_membershipPoint);
            }
        }
    }

    /// <summary>
    /// Walks every limit entry and keeps the grade of the last one whose limitPoint is at or below
    /// point, starting from GREEN. With limits 0, 100 and 500 and point 250, the entry at 100 wins,
    /// because the entry at 500 is not reached.
    /// </summary>
    void CalculationMembershipGrade(long point)
    {
        MembershipGrade newGrade = MembershipGrade.GREEN;
        for (int i = 0; i < Singleton<GetXmlData>.Instance.listMembershipGradeLimitData.Count; i++)
        {
            if(Singleton<GetXmlData>.Instance.listMembershipGradeLimitData[i].limitPoint <= point)
            {
                newGrade = Singleton<GetXmlData>.Instance.listMembershipGradeLimitData[i].grade;
            }
        }
        // Goes through the property, so a changed grade sets the reward flag, raises
        // ChangeMembership and saves the grade.
        this.membershipGrade = newGrade;
    }

    const string key_StoredStoryData = "StoredStoryData";
    #endregion

    #region 멤버쉽 관리
    private MembershipGrade _membershipGrade;

    const string key_membershipGrade = "key_membershipGrade";

    public MembershipGrade membershipGrade
    {
        get
        {
            return _membershipGrade;
        }
        set
        {
            // Nothing happens when the grade is unchanged or ranks above VIP by enum value, so the
            // event fires only on a real change.
            if (_membershipGrade != value && (int)value <= (int)MembershipGrade.VIP)
            {
                _membershipGrade = value;
                // Each grade change sets this flag to true and saves it.
                this.isDontGetMembershipReward = true;
                var tmpDelegate = ChangeMembership;
                if (tmpDelegate != null) {
                    tmpDelegate(this._membershipGrade);
                }
                // Saved as the enum name; Init parses it with Enum.Parse, whose default of "0"
                // maps to the first enum value.
                SaveDataType.MD5Prefs.mSetString(key_membershipGrade, _membershipGrade.ToString());
            }
        }
    }

    private bool _isDontGetMembershipReward;
    const string key_isDontGetMembership = "key_isDontGetMembership";

    public bool isDontGetMembershipReward
    {
        get { return _isDontGetMembershipReward; }
        set
        {
            _isDontGetMembershipReward = value;
            SaveDataType.MD5Prefs.mSetBool(key_isDontGetMembership, _isDontGetMembershipReward);
        }
    }
    #endregion

    #region 닉네임
    const string key_UserName = "UserName";
    const string key_Introduce = "Introduce";

    private SaveDataType.mClass<NameType> _userName = new SaveDataType.mClass<NameType>();

    private NameType userName
    {
        // Each read reloads the name from prefs under key_UserName before returning it.
        get
        {
            _userName.load(key_UserName);
            return _userName.getClass();
        }
        set
        {
            _userName.setClass(value, key_UserName);
        }
    }

    public NameType GetUserName() {
        return userName;
    }

    public enum NameRespond
    {
        OK, NULL, NUMBER
    }
    public delegate void CALLBACK(NameRespond respond);

    /// <summary>
    /// English allows 12 characters per name part; every other language allows 8.
    /// </summary>
    public void SetUserName(NameType value, CALLBACK _callback) {
        if (Singleton<BaseSingleton>.Instance.mLang == SystemLanguage.English)
        {
            SetUserName_For_English(value, _callback);
        }
        else {
            SetUserName_For_Other(value, _callback);
        }
    }

    public void SetUserName_For_English(NameType value, CALLBACK _callback)
    {
        NameRespond respond = NameRespond.OK;

        // Only an empty string counts as a missing part here, and this check runs before the
        // length check.
        if (value.firstName == string.Empty || value.secondName == string.Empty)
        {
            respond = NameRespond.NULL;
        }
        else if (value.firstName.Length > 12 || value.secondName.Length > 12)
        {
            respond = NameRespond.NUMBER;
        }
        else {
            respond = NameRespond.OK;
            // Each accepted name gets a freshly generated code number, so renaming replaces the
            // earlier code.
            value.codeNumber = SetUserNumber(userName);
            userName = value;
        }

        // The callback runs exactly once, whichever response was chosen.
        _callback(respond);
    }

    public void SetUserName_For_Other(NameType value, CALLBACK _callback) {
        NameRespond respond = NameRespond.OK;

        if (value.firstName == string.Empty || value.secondName == string.Empty)
        {
            respond = NameRespond.NULL;
        }
        else if (value.firstName.Length > 8 || value.secondName.Length > 8)
        {
            respond = NameRespond.NUMBER;
        }
        else {
            respond = NameRespond.OK;
            value.codeNumber = SetUserNumber(userName);
            userName = value;
        }

        _callback(respond);
    }

    public void ResetUserName()
    {
        // Deletes the saved name, then reloads the wrapper with an empty NameType so the next read
        // does not return the old name.
        SaveDataType.MD5Prefs.mDeleteKey(SaveData.key_UserName);
        _userName.load(key_UserName,new NameType());
    }

    /// <summary>
    /// Builds a 7-character code: the second character is an uppercase letter and the rest are
    /// digits, such as "4K09137".
    /// </summary>
    private string SetUserNumber(NameType value)
    {
        StringBuilder numberSet = new StringBuilder();

        for (int i = 0; i < 7; i++)
        {
            if (i == 1)
            {
                int ran = UnityEngine.Random.Range(0, 26);
                // Random.Range with int arguments excludes its upper bound, so ran is 0 to 25 and
                // 65 + ran gives 'A' through 'Z'.
                char tmp = (char)(65 + ran);
                numberSet.Append(tmp.ToString());
            }
            else
            {
                numberSet.Append(UnityEngine.Random.Range(0, 10).ToString());
            }
        }

        return numberSet.ToString();
    }
    #endregion

    #region 재화 관리 (게임 머니)
    /* 게임 머니 */
    public long money
    {
        get
        {
            // No backing field: every read parses the prefs string, defaulting to 0 when the key
            // is absent.
            return long.Parse(SaveDataType.MD5Prefs.mGetString(key_Money, "0"));
        }
        set
        {
            long before = long.Parse(SaveDataType.MD5Prefs.mGetString(key_Money, "0"));
            SaveDataType.MD5Prefs.mSetString(key_Money, value.ToString());
            if (value != before)
            {
                // The old value is read before the write; going from 100 to 250 gives a gap of
                // 150, and from 250 to 50 a gap of -200.
                long gap = value - before;
                // Runs through a coroutine so listeners hear about the change after a short delay
                // instead of inside the setter.
                StartCoroutine(AlarmChangeMoney(gap));
            }
        }
    }

    IEnumerator AlarmChangeMoney(long _gap)
    {
        // The event is read after the wait, so only listeners subscribed at that moment receive
        // the gap.
        yield return new WaitForSeconds(0.3f);
        Action<long> tmpDelegate = ChangeMoney;
        if (tmpDelegate != null) {
            tmpDelegate(_gap);
        }
    }
    #endregion

    #region 사운드 볼륨
    const string key_soundVolume = "key_soundVolume";

    /// <summary>
    /// Indexed by the SettingSoundType value, so a type whose int is at or beyond the list's length
    /// throws.
    /// </summary>
    private List<float> _soundVolume = new List<float>();
    public float GetSoundVolume(SettingSoundType _type) {
        return _soundVolume[(int)_type];
    }
    /// <summary>
    /// Stores and saves the volume but does not push it to the AudioController category.
    /// </summary>
    public void SetSoundVolume(SettingSoundType _type, float value) {
        _soundVolume[(int)_type] = value;
        SaveDataType.MD5Prefs.mSetList(key_soundVolume, _soundVolume);
    }

    /// <summary>
    /// Returns the same stored value as GetSoundVolume.
    /// </summary>
    public float GetSoundVolumeValue(SettingSoundType _type)
    {
        return _soundVolume[(int)_type];
    }

    /// <summary>
    /// Also applies the volume to the AudioController category named after the enum value and saves
    /// the whole list under the key Init loads.
    /// </summary>
    public void SetSoundVolumeValue(SettingSoundType _type, float value)
    {
        _soundVolume[(int)_type] = value;
        AudioController.GetCategory(_type.ToString()).Volume = value;
        SaveDataType.MD5Prefs.mSetList(key_soundVolume, _soundVolume);
    }
    #endregion

    #region 이벤트 체크
    const string key_userId = "key_userId";

    private string _userId;

    public string userId
    {
        get { return _userId; }
        set
        {
            _userId = value;
            SaveDataType.MD5Prefs.mSetString(key_userId, _userId);
        }
    }
    #endregion

    #region 로딩 데이터 다운 유무
    const string key_isDownload = "key_isDownload";
    
    private int _resourceDownloadVersion;
    /// <summary>
    /// A plain field starting at 2 that is never saved or loaded.
    /// </summary>
    public int resourceDownloadVersion_Last = 2;
    public int resourceDownloadVersion
    {
        get { return _resourceDownloadVersion; }
        set
        {
            _resourceDownloadVersion = value;
            // Saved under key_isDownload and read back into the field by Init.
            SaveDataType.MD5Prefs.mSetInt(key_isDownload, _resourceDownloadVersion);
        }
    }
    #endregion

    #region 프롤로그 👾👾👾👾👾
    const string key_IsWatchedPrologue = "key_IsWatchedPrologue";
    private bool _isWatchedPrologue;

    public bool isWatchedPrologue
    {
        get { return _isWatchedPrologue; }
        set
        {
            _isWatchedPrologue = value;
            SaveDataType.MD5Prefs.mSetBool(key_IsWatchedPrologue, _isWatchedPrologue);
            // Watching the prologue also marks it as met; setting false leaves isMetPrologue
            // untouched.
            if (value == true) {
                isMetPrologue = true;
            }
        }
    }

    const string key_IsMetPrologue = "key_IsMetPrologue";
    private bool _isMetPrologue;

    public bool isMetPrologue
    {
        get
        {
            return _isMetPrologue;
        }

        set
        {
            // Once true, the flag cannot be set back to false through this property.
            if (_isMetPrologue == false)  {
                _isMetPrologue = value;
                SaveDataType.MD5Prefs.mSetBool(key_IsMetPrologue,_isMetPrologue);
            }
        }
    }

    const string key_numberOfVideo = "key_numberOfVideo";
    private int _numberOfVideo;

    public int numberOfVideo
    {
        get { return _numberOfVideo; }
        set
        {
            _numberOfVideo = value;
            SaveDataType.MD5Prefs.mSetInt(key_numberOfVideo, _numberOfVideo);
        }
    }

    /// <summary>
    /// True while fewer than five videos have been counted; numberOfVideo goes back to 0 when
    /// isFirstAttendToday sees a new day.
    /// </summary>
    public bool IsCanShowVideo()
    {
        bool _isCanShowVideo = false;
        if (numberOfVideo < 5)
        {
            _isCanShowVideo = true;
        }
        return _isCanShowVideo;
    }

    public void PlusNumberOfVideo()
    {
        UnityEngine.Debug.LogError("비디오 넘버 올리기 전 : " + numberOfVideo);
        // Goes through the property, so the new count is saved at once.
        numberOfVideo += 1;
        UnityEngine.Debug.LogError("비디오 넘버 올린 후 : " + numberOfVideo);
    }

    public void InitNumberOfVideo()
    {
        UnityEngine.Debug.LogError("비디오 넘버 초기화 전 : " + numberOfVideo);
        numberOfVideo = 0;
        UnityEngine.Debug.LogError("비디오 넘버 초기화 후 : " + numberOfVideo);
    }
    #endregion;

    /// <summary>
    /// Must run once before the other members are used. The sound volume list stays empty until
    /// this loads it and applies it to the audio categories. A second call throws, because
    /// characterdata.Add rejects the duplicate keys.
    /// </summary>
    public void Init()
    {
        _userName.load(key_UserName);
        // Adds character entries 1 to 6; value 0 gets no entry.
        for (int i = 1; i < 7; i++)
        {
            characterdata.Add((CharacterList)i, new CharacterType((CharacterList)i));
        }

        // From here on, values go straight into backing fields, so loading writes nothing back and
        // raises no events.
        _who = (CharacterList)SaveDataType.MD5Prefs.mGetInt(key_Who);
        _lookChangeData = SaveDataType.MD5Prefs.mGetList<string>(key_LookChangeData, new List<string>());

        // A missing key parses to 0 through the "0" default.
        _membershipPoint = long.Parse(SaveDataType.MD5Prefs.mGetString(key_MembershipPoint, 0.ToString()));

        _membershipGrade = (MembershipGrade)Enum.Parse(typeof(MembershipGrade), SaveDataType.MD5Prefs.mGetString(key_membershipGrade, 0.ToString()));
        _isDontGetMembershipReward = SaveDataType.MD5Prefs.mGetBool(key_isDontGetMembership);

        _userId = SaveDataType.MD5Prefs.mGetString(key_userId);

        _resourceDownloadVersion = SaveDataType.MD5Prefs.mGetInt(key_isDownload);
        _isWatchedPrologue = SaveDataType.MD5Prefs.mGetBool(key_IsWatchedPrologue);
        _isMetPrologue = SaveDataType.MD5Prefs.mGetBool(key_IsMetPrologue);
        _numberOfVideo = SaveDataType.MD5Prefs.mGetInt(key_numberOfVideo);
        _waitChangeCharacterAfterEnding = SaveDataType.MD5Prefs.mGetBool(key_waitChangeCharacterAfterEnding);

        _listIsJoinEvent = SaveDataType.MD5Prefs.mGetList<int>(key_listIsJoinEvent, new List<int>());

        // Without a saved time the current time is used; the value is stored with
        // DateTime.ToString and read back with Convert.ToDateTime, both under the current culture.
        _attendTime = Convert.ToDateTime(SaveDataType.MD5Prefs.mGetString(key_attendTime, Singleton<TimeManager>.Instance.Now.ToString()));

        _isReview = SaveDataType.MD5Prefs.mGetBool(key_isReview);
        _dontGetReviewReward = SaveDataType.MD5Prefs.mGetBool(key_DontGetReviewReward);

        // Three default volumes, one for each of the first three SettingSoundType values, are used
        // when nothing is saved.
        _soundVolume = SaveDataType.MD5Prefs.mGetList<float>(key_soundVolume, new List<float>() { 1, 0.8f, 1 });
        for (int i = 0; i < _soundVolume.Count; i++)
        {
            // Each volume is applied to the audio category named after its enum value, the same
            // naming SetSoundVolumeValue uses.
            AudioController.GetCategory(((SettingSoundType)i).ToString()).Volume = _soundVolume[i];
        }

        _isShareImage = SaveDataType.MD5Prefs.mGetList<string>(key_IsShareImage, new List<string>());
        _isShareLookChange = SaveDataType.MD5Prefs.mGetList<string>(key_IsShareLookChange, new List<string>());
        _isShareMembership = SaveDataType.MD5Prefs.mGetList<string>(key_IsShareMembership, new List<string>());

        _isBuyPremium = SaveDataType.MD5Prefs.mGetList<string>(key_isBuyPremium, new List<string>());
        _isNViewToday = SaveDataType.MD5Prefs.mGetList<string>(key_isNViewToday, new List<string>());

        _isFrontAd = SaveDataType.MD5Prefs.mGetBool(key_FrontAdFlag);
    }

    const string key_waitChangeCharacterAfterEnding = "key_waitChangeCharacterAfterEnding";
    private bool _waitChangeCharacterAfterEnding;

    public bool waitChangeCharacterAfterEnding
    {
        get { return _waitChangeCharacterAfterEnding; }
        set
        {
            _waitChangeCharacterAfterEnding = value;
            SaveDataType.MD5Prefs.mSetBool(key_waitChangeCharacterAfterEnding, _waitChangeCharacterAfterEnding);
        }
    }

    #region 일력이벤트
    const string key_listIsJoinEvent = "key_listIsJoinEvent";

    private List<int> _listIsJoinEvent = new List<int>();

    public bool GetIsJoinEvent(ChargeEventType _type) {
        // Membership is by the event type's int value.
        return _listIsJoinEvent.Contains((int)_type);
    }

    public void SetIsJoinEvent(ChargeEventType _type) {
        // Adding the same type again stores a duplicate; GetIsJoinEvent still returns true either
        // way.
        _listIsJoinEvent.Add((int)_type);
        SaveDataType.MD5Prefs.mSetList<int>(key_listIsJoinEvent, _listIsJoinEvent);
    }
    #endregion

    #region 일일 참여 현황
    const string key_attendTime = "key_attendTime";

    private DateTime _attendTime;

    public DateTime attendTime
    {
        get {
            // The first read with no saved time stamps and saves the current time, so a fresh
            // install counts as attended today.
            if (!SaveDataType.MD5Prefs.mHasKey(key_attendTime)) {
                _attendTime = Singleton<TimeManager>.Instance.Now;
                SaveDataType.MD5Prefs.mSetString(key_attendTime, _attendTime.ToString());
            }
            return _attendTime;
        }
        set
        {
            _attendTime = value;
            SaveDataType.MD5Prefs.mSetString(key_attendTime, _attendTime.ToString());
        }
    }

    /// <summary>
    /// Returns true when the saved attendance falls on a different calendar date from now, and then
    /// resets the video count. attendTime is not updated here, so the result stays true until a
    /// caller assigns it.
    /// </summary>
    public bool isFirstAttendToday()
    {
        bool isToday = false;
        // Day, month and year are compared separately and the time of day is ignored, so 23:59 and
        // 00:01 on the next day count as different days.
        if ((attendTime.Day != Singleton<TimeManager>.Instance.Now.Day) || (attendTime.Month != Singleton<TimeManager>.Instance.Now.Month) || (attendTime.Year != Singleton<TimeManager>.Instance.Now.Year))
        {
            isToday = true;
            InitNumberOfVideo();
        }
            
        return isToday;
    }
    #endregion

    #region 앱 리뷰 관련 설정
    const string key_isReview = "key_isReview";
    private bool _isReview;

    public bool isReview
    {
        get { return _isReview; }
        set
        {
            _isReview = value;
            SaveDataType.MD5Prefs.mSetBool(key_isReview, _isReview);
        }
    }

    const string key_DontGetReviewReward = "key_DontAchiveReviewReward";
    private bool _dontGetReviewReward;

    public bool dontGetReviewReward
    {
        get { return _dontGetReviewReward; }
        set
        {
            _dontGetReviewReward = value;
            SaveDataType.MD5Prefs.mSetBool(key_DontGetReviewReward, _dontGetReviewReward);
        }
    }
    #endregion

    #region 공유한 이미지저장소
    const string key_IsShareImage = "key_IsShareImage";

    private List<string> _isShareImage = new List<string>();

    public bool IsShareImage(string name)
    {
        // Names are matched exactly, case included.
        return _isShareImage.Contains(name);
    }

    public void AddIsShareImage(string name)
    {
        // No duplicate check; a repeated name is stored again.
        _isShareImage.Add(name);
        SaveDataType.MD5Prefs.mSetList(key_IsShareImage, _isShareImage);
    }
    #endregion

    #region 공유한 멤버쉽
    const string key_IsShareMembership = "key_IsShareMemership";

    private List<string> _isShareMembership = new List<string>();

    public bool IsShareMembership(string name)
    {
        return _isShareMembership.Contains(name);
    }

    public void AddIsShareMembership(string name)
    {
        _isShareMembership.Add(name);
        SaveDataType.MD5Prefs.mSetList(key_IsShareMembership, _isShareMembership);
    }
    #endregion

    #region 공유한 의상 코디
    const string key_IsShareLookChange = "key_IsShareLookChange";

    private List<string> _isShareLookChange = new List<string>();

    public bool IsShareLookChange(string name)
    {
        return _isShareLookChange.Contains(name);
    }

    public void AddIsShareLookChange(string name)
    {
        _isShareLookChange.Add(name);
        SaveDataType.MD5Prefs.mSetList(key_IsShareLookChange, _isShareLookChange);
    }
    
    #endregion

    #region 구매한 프리미엄 향상
    const string key_isBuyPremium = "key_isBuyPremium";

    private List<string> _isBuyPremium = new List<string>();

    public bool IsBuyPremium(PremiumType _type)
    {
        bool isBuy = false;
        switch (_type)
        {
            case PremiumType.BIGCOIN:
                // The coin types are checked by their enum name in the saved purchase list.
                isBuy = _isBuyPremium.Contains(_type.ToString());
                break;
            case PremiumType.SMALLCOIN:
                isBuy = _isBuyPremium.Contains(_type.ToString());
                break;
            case PremiumType.PAJAMA:
                // The pajama type ignores the purchase list and is true when any of characters 1
                // to 5 owns the look item at pajamaIndex.
                for (int i = 1; i < 6; i++)
                {
                    if (Singleton<BaseSingleton>.Instance.isBuyLookChangeItem((CharacterList)i, BaseSingleton.pajamaIndex))
                    {
                        isBuy = true;
                    }
                }
                break;
        }

        // Any other PremiumType falls through the switch and returns false.
        return isBuy;
    }

    public void AddIsBuyPremium(PremiumType _type)
    {
        _isBuyPremium.Add(_type.ToString());
        SaveDataType.MD5Prefs.mSetList(key_isBuyPremium, _isBuyPremium);
    }

    #endregion

    #region 프리미엄 오늘 그만 보기
    const string key_isNViewToday = "key_isNViewToday";
    private List<string> _isNViewToday = new List<string>();

    public bool IsNViewToday(PopupPremiumType _type)
    {
        return _isNViewToday.Contains(_type.ToString());
    }

    public void AddIsNViewToday(PopupPremiumType _type)
    {
        _isNViewToday.Add(_type.ToString());
        SaveDataType.MD5Prefs.mSetList(key_isNViewToday, _isNViewToday);
    }

    public void RemoveIsNViewToday(PopupPremiumType _type)
    {
        // List.Remove drops only the first match, so a type added twice is still reported after
        // one removal.
        _isNViewToday.Remove(_type.ToString());
        SaveDataType.MD5Prefs.mSetList(key_isNViewToday, _isNViewToday);
    }

    public void ResetIsNViewToday()
    {
        // Replaces the list rather than clearing it, then saves the empty list.
        _isNViewToday = new List<string>();
        SaveDataType.MD5Prefs.mSetList(key_isNViewToday, _isNViewToday);
    }
    #endregion

    #region 전면 광고 플래그
    const string key_FrontAdFlag = "key_FrontAdFlag";
    private bool _isFrontAd;

    public bool isFrontAd
    {
        get { return _isFrontAd; }
        set
        {
            // Same one-way latch as isMetPrologue: once true, later assignments are ignored.
            if (_isFrontAd == false)
            {
                _isFrontAd = value;
                SaveDataType.MD5Prefs.mSetBool(key_FrontAdFlag, _isFrontAd);
            }
        }
    }
    #endregion
}
