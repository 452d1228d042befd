/*
 * Boots app-wide services once in Start: frame rate, the ad library, save data, XML tables, server
 * time, localization and Facebook. It then acts as the central handler for reward and scene
 * events. OnEnable subscribes to scene-manager, purchase, offerwall, video, coupon, URL, ad-init
 * and Twitter events, and OnDisable removes each one again. Most handlers add to
 * Singleton<SaveData> money or points, then show a toast or popup through BaseSingleton's
 * popupManager. They also raise one of the static events below so other screens can refresh.
 * Several rewards appear after a short delay through a coroutine or Invoke.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Linq;
using System.Collections.Generic;
using Facebook.Unity;

public class Base : MonoBehaviour
{
    public Animator sceneChangeAni;//씬체인지 에니메이션
    /// <summary>
    /// Animator state names: SceneChangeStart plays the first and SceneChangeEnd plays the second,
    /// so both must match states in sceneChangeAni's controller.
    /// </summary>
    const string sceneChangeAni_StartName = "SceneDisappear";
    const string sceneChangeAni_EndName = "SceneAppear";

    public Transform touchPrefabParent; //터치 프리팹 패런트
    public GameObject touchPrefab;   //터치 프리팹

    public UILabel Label_Download;

    /// <summary>
    /// Static events raised by the handlers below, each only when it has a subscriber. Listeners
    /// attach from other classes, and because the events are static they are shared by every Base
    /// instance.
    /// </summary>
    public static event System.Action StartVoicePreview;
    public static event System.Action ChangeNumberOfVideoOfGetCoin;
    public static event System.Action<ChargeEventType> EventGetReward;
    public static event System.Action ChageIllustButtonState;
    public static event System.Action ChangeMembershipButtonState;
    public static event System.Action ChangeLookChangeButtonState;
    public static event System.Action ChangePremiumState;

    /// <summary>
    /// Gates ToMain, which does nothing while this is false. Start sets it true directly, and
    /// IsInitAdTrue sets it again after the ad library reports initialisation.
    /// </summary>
    public bool isInitAd;

    public GameObject illustObj;

	void Start()
    {
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        // With vSync at 0, Unity honours targetFrameRate, so the app is capped at 45 frames per
        // second instead of following the display refresh.
        QualitySettings.vSyncCount = 0;
        Application.targetFrameRate = 45;
        // The ad library starts in portrait with a 720x1280 reference size and the language stored
        // in BaseSingleton.
        Day7ADLib.Instance.Init(Day7ADLib.Brand._ALSAVIO, Day7ADLib.Orientation.Portrait, new Vector2(720f, 1280f), Singleton<BaseSingleton>.Instance.mLang);

        isInitAd = true;                

        // 불러온 Scene을 맨 앞에서부터 순차적으로 Unload하여 리소스 관리
        BCSceneManager.Instance.resourceAutoUnLoad = true;

        // Save data, XML tables and server time start here; later handlers such as
        // ChangeMembershipGrade read both SaveData and the GetXmlData tables.
        Singleton<SaveData>.Instance.Init();
        Singleton<GetXmlData>.Instance.GetData();
        Singleton<TimeManager>.Instance.startGetServerTime();

        // When no Localization TextAsset exists in Resources, the byte array stays null, and that
        // null is what LoadCSV receives.
        byte[] LocalizationBytes = null;
        TextAsset LocalizationAsset = Resources.Load<TextAsset>("Localization");
        if (LocalizationAsset != null)
        {
            LocalizationBytes = LocalizationAsset.bytes;
        }
        Localization.LoadCSV(LocalizationBytes);
        // The language is set after the CSV is loaded, using the enum name of mLang as the
        // language key.
        Localization.language = Singleton<BaseSingleton>.Instance.mLang.ToString();

        // Both Facebook callbacks below only log.
        Facebook.Unity.FB.Init(OnInitComplete, OnHideUnity);

    }
    void OnInitComplete()
    {
        Debug.Log("Facebook OnInitComplete :)");
    }

    void OnHideUnity(bool isGameShown)
    {
        Debug.Log("Facebook OnHideUnity :)");
    }
    public void Temp()
    {
        SA.Common.Pattern.Singleton<SPFacebook>.Instance.Login();
    }
    /// <summary>
    /// Every subscription here has a matching removal in OnDisable. Several targets are singletons
    /// or static events that can outlive this object, so any new subscription needs its own removal
    /// there too.
    /// </summary>
    void OnEnable()
    {                
        BCSceneManager.Instance.SceneChageStart += SceneChangeStart;
        BCSceneManager.Instance.SceneChageEnd += SceneChangeEnd;
        BCSceneManager.Instance.Exit += Exit;
        SaveData.ChangeMembership += ChangeMembershipGrade;
        Day7OfferwallAds.Event_OfferwallSuccess += OfferwallSuccess;
        Day7InappManager.PurchaseSucceedEvent += InAppSuccess;
        Singleton<Day7VideoAdManager>.Instance.Day7VideoAdFinished += VideoFinished;
        SA.Common.Pattern.Singleton<CouponManager>.Instance.OnReward += CuponReward;
        PopupCharge.StartUrlEvent += StartUrlEvent;
        TopbarManager.StartUrlEvent += StartUrlEvent;
        Day7ADLib.InitAdComplete += InitAdComplete;
        Singleton<TwitterManager>.Instance.OnTwitterPostSuccess += OnTwitterPostSuccess;
    }    
    void OnDisable()
    {     
        BCSceneManager.Instance.SceneChageStart -= SceneChangeStart;
        BCSceneManager.Instance.SceneChageEnd -= SceneChangeEnd;
        BCSceneManager.Instance.Exit -= Exit;
        SaveData.ChangeMembership -= ChangeMembershipGrade;
        Day7OfferwallAds.Event_OfferwallSuccess -= OfferwallSuccess;
        Day7InappManager.PurchaseSucceedEvent -= InAppSuccess;
        Singleton<Day7VideoAdManager>.Instance.Day7VideoAdFinished -= VideoFinished;
        SA.Common.Pattern.Singleton<CouponManager>.Instance.OnReward -= CuponReward;
        PopupCharge.StartUrlEvent -= StartUrlEvent;
        TopbarManager.StartUrlEvent -= StartUrlEvent;
        Day7ADLib.InitAdComplete -= InitAdComplete;
        Singleton<TwitterManager>.Instance.OnTwitterPostSuccess -= OnTwitterPostSuccess;
    }
    void OnApplicationPause(bool pauseStatus)
    {                
        
    }
    /// <summary>
    /// GetMouseButtonDown(0) is true only in the frame the button goes down, so one particle spawns
    /// per press, not per held frame.
    /// </summary>
    void Update()
    {
        var click = Input.GetMouseButtonDown(0);
        if (click)
        {
            var pos = Input.mousePosition;
            CreateTouchParticle(pos);
        }
    }

    /// <summary>
    /// pos is a Vector2, so the z passed to ScreenToWorldPoint is 0. The particle is placed under
    /// touchPrefabParent at the main camera's world point for that screen position.
    /// </summary>
    void CreateTouchParticle(Vector2 pos)
    {
        var touch = Instantiate(touchPrefab, Vector3.zero, Quaternion.identity);
        touch.transform.parent = touchPrefabParent;
        touch.transform.position = Camera.main.ScreenToWorldPoint(pos);
    } 

    /// <summary>
    /// Each scene change sets the scene manager's start delay to 0.5 seconds and starts the
    /// disappear animation.
    /// </summary>
    void SceneChangeStart(string sceneName)
    {
        BCSceneManager.Instance.sceneChageStartDelay = 0.5f;
        sceneChangeAni.Play(sceneChangeAni_StartName);
    }
    /// <summary>
    /// Logs the scene manager's stack, then plays the appear animation once the new scene has
    /// arrived.
    /// </summary>
    void SceneChangeEnd(string sceneName)
    {
        BCSceneManager.Instance.LogStack();
        sceneChangeAni.Play(sceneChangeAni_EndName);
    }

    void Exit()
    {
        Day7ADLib.Instance.ShowADEnd();
    }
    /// <summary>
    /// Buff points are applied only when isDontGetMembershipReward is true. Characters are enum
    /// values 1 to 5, with 0 skipped. Each gets the buffPoint from its membership table at index
    /// (int)grade; for example, a grade whose value is 2 adds
    /// dicMembershipGradeData[type][2].buffPoint. The level-up popup opens only once Main has
    /// started.
    /// </summary>
    void ChangeMembershipGrade(MembershipGrade grade)
    {
        if (Singleton<SaveData>.Instance.isDontGetMembershipReward)
        {
            for (int i = 1; i < 6; i++)
            {
                CharacterList characterType = (CharacterList)i;
                Singleton<SaveData>.Instance.characterdata[characterType].buffPoint +=
                    Singleton<GetXmlData>.Instance.dicMembershipGradeData[characterType][(int)grade].buffPoint;
            }

            if(Main.mMainStartFlag)
                Singleton<BaseSingleton>.Instance.popupManager.OpenPopup(Singleton<BaseSingleton>.Instance.popupManager.popupLevelUpMembership, null, true);
        }
    }

    /// <summary>
    /// For each of BOY1 to BOY5, builds a list of 42 names: j from 1 to 14 gives three entries
    /// each. For example, i=2, j=3 yields "BOY2_3", "BOY2_3YES" and "BOY2_3NO". Each list is stored
    /// under "CharacterType_BOY{i}_key_listMetDay".
    /// </summary>
    void GetSaveFile()
    {
        for (int i = 1; i < 6; i++)
        {
            List<string> list = new List<string>();
            for (int j = 1; j < 15; j++)
            {
                string sceneName = string.Format("BOY{0}_{1}", i, j);
                var fileNames = new string[] { sceneName, string.Format ("{0}YES", sceneName),  string.Format ("{0}NO", sceneName)};
                foreach (var fileName in fileNames)
                {
                    list.Add(fileName);
                }
            }

            SaveDataType.MD5Prefs.mSetList(string.Format("CharacterType_BOY{0}_key_listMetDay", i), list);
        }
    }

    public void ActiveIllust()
    {
        illustObj.SetActive(true);
    }

    /// <summary>
    /// Removes the illustration object, then leaves for Main or Permission through ToMain.
    /// </summary>
    public void OnClickIllust()
    {
        Destroy(illustObj);
        ToMain();
    }

    /// <summary>
    /// Pushes the Permission scene when the Android permission check returns false, and Main
    /// otherwise; with isInitAd false, no scene is pushed.
    /// </summary>
    public void ToMain()
    {
        if (isInitAd)
        {
            if (Day7AdPlugin.AndroidInterface.checkPermission() == false)
            {
                BCSceneManager.Instance.Action(BCSceneManager.ACTION.ACTION_PUSH, SceneList.Permission.ToString());
            }
            else
            {
                BCSceneManager.Instance.Action(BCSceneManager.ACTION.ACTION_PUSH, SceneList.Main.ToString());
            }            
        }
    }

    /// <summary>
    /// A null product is ignored. Any id containing "silver" (case-sensitive) grants
    /// product_give_cash money and product_bonus membership points. Other ids are matched exactly
    /// against the three packages; an unmatched id grants nothing but still raises
    /// ChangePremiumState and is reported below.
    /// </summary>
    private void InAppSuccess(Day7InappManager.Product _product)
    {
        if (_product != null)
        {
            if (_product.product_id.Contains("silver"))
            {
                //인앱으로 구입해 재화 지급
                Singleton<SaveData>.Instance.money += _product.product_give_cash;
                Singleton<SaveData>.Instance.membershipPoint += _product.product_bonus;
                if(Main.mMainStartFlag)
                    StartCoroutine(ShowGetReward(_product.product_give_cash, _product.product_bonus));
            }
            else
            {
                switch (_product.product_id)
                {
                    case "sp_g_package1_11000":
                        //밤의 롐자 >> 캐시 150000 증정, 빅상품 구매                        
                        Singleton<SaveData>.Instance.money += 150000;
                        Singleton<SaveData>.Instance.AddIsBuyPremium(PremiumType.BIGCOIN);
                        if (Main.mMainStartFlag)
                            StartCoroutine(ShowInappMessage(Localization.Get("text279")));
                        break;
                    case "sp_g_package2_4400":
                        //여름방학 >> 캐시 80000증정, 중상품 구매
                        Singleton<SaveData>.Instance.money += 80000;
                        Singleton<SaveData>.Instance.AddIsBuyPremium(PremiumType.SMALLCOIN);
                        if (Main.mMainStartFlag)
                            StartCoroutine(ShowInappMessage(Localization.Get("text280")));
                        break;
                    case "sp_g_package3_5500":
                        //스페셜 패키지 >> 캐시65000증정, 의상 5벌 먹이기, 의상 구매
                        Singleton<SaveData>.Instance.money += 65000;
                        for (int i = 1; i < 6; i++)
                        {
                            // Gives the pajama item to each of characters 1 to 5.
                            Singleton<SaveData>.Instance.characterdata[(CharacterList)i].ChangeItemData(BaseSingleton.pajamaIndex);
                        }
                        Singleton<SaveData>.Instance.AddIsBuyPremium(PremiumType.PAJAMA);
                        if (Main.mMainStartFlag)
                            StartCoroutine(ShowInappMessage(Localization.Get("text281")));
                        break;
                }
                // Raised after any non-silver purchase, so premium-dependent buttons can refresh.
                if (ChangePremiumState != null)
                    ChangePremiumState();
            }

            //구매 전송
            float _price = 0;
            switch (_product.product_id)
            {
                case "sp_g_package1_11000": //같은 가격
                case "sp_g_silver_11000":
                    _price = 11000;
                    break;
                case "sp_g_package2_4400":
                    _price = 4400;
                    break;
                case "sp_g_package3_5500": //같은 가격
                case "sp_g_silver_5500":
                    _price = 5500;
                    break;
                case "sp_g_silver_1100":
                    _price = 1100;
                    break;
                case "sp_g_silver_3300":
                    _price = 3300;
                    break;
            }
            Day7OfferwallAds.Instance.SendBuy(null, _product.product_id, _product.product_id, _price);
        }
    }

    /// <summary>
    /// Waits 0.3 seconds, then shows a three-second toast.
    /// </summary>
    IEnumerator ShowInappMessage(string _value)
    {
        yield return new WaitForSeconds(0.3f);
        Singleton<BaseSingleton>.Instance.popupManager.CreateToastMessage(_value, 3f);
    }

    /// <summary>
    /// Credits the points and shows the reward toast without the Main-started check that
    /// InAppSuccess uses. A value of 0 or less produces no toast, because ShowGetReward skips
    /// non-positive amounts.
    /// </summary>
    private void OfferwallSuccess(int _point)
    {
        Singleton<SaveData>.Instance.money += _point;
        //보상
        StartCoroutine(ShowGetReward(_point));
    }

    /// <summary>
    /// Invoke calls by method name, so renaming EventVideoEnd without updating this string silently
    /// stops the reward.
    /// </summary>
    private void VideoFinished()
    {
        Invoke("EventVideoEnd", 0.3f);
    }

    /// <summary>
    /// videoType is read from BaseSingleton when this runs, 0.3 seconds after the video ended.
    /// GETCOIN credits videoReward, counts the view, notifies listeners and shows the reward.
    /// VOICEPREVIEW starts the preview and shows a toast only if something subscribed to
    /// StartVoicePreview. Other types do nothing.
    /// </summary>
    void EventVideoEnd()
    {
        switch (Singleton<BaseSingleton>.Instance.videoType)
        {
            case VideoType.GETCOIN:
                Singleton<SaveData>.Instance.money += BaseSingleton.videoReward;
                Singleton<SaveData>.Instance.PlusNumberOfVideo();                
                if (ChangeNumberOfVideoOfGetCoin != null)
                    ChangeNumberOfVideoOfGetCoin();
                StartCoroutine(ShowGetReward(BaseSingleton.videoReward));
                break;
            case VideoType.VOICEPREVIEW:
                //재생 해주세요
                if (StartVoicePreview != null)
                {
                    StartVoicePreview();
                    Singleton<BaseSingleton>.Instance.popupManager.CreateToastMessage(Localization.Get("text85"), 3f);
                }
                break;
        }
    }

    /// <summary>
    /// The -1 defaults mean "not granted": only positive amounts are added to the message. For
    /// example, money 500 and membership -1 gives text276 formatted with 500, then wrapped in
    /// text278. With both at 0 or below, no toast appears.
    /// </summary>
    IEnumerator ShowGetReward(int money = -1, int membership = -1)
    {
        yield return new WaitForSeconds(0.5f);
        string message = string.Empty;                
        if (money > 0)
        {
            message = string.Format(Localization.Get("text276"), money);
        }

        if (membership > 0)
        {
            message += string.Format(Localization.Get("text277"), membership);
        }
        
        if (message != string.Empty)
        {
            string _message = string.Format(Localization.Get("text278"), message);
            Singleton<BaseSingleton>.Instance.popupManager.CreateToastMessage(_message, 3f);
        }
    }

    /// <summary>
    /// The reward array is not read here; the popup opens with no reward data passed in.
    /// </summary>
    void CuponReward(CouponServerData.Reward[] rewards)
    {
        Singleton<BaseSingleton>.Instance.popupManager.OpenPopup(Singleton<BaseSingleton>.Instance.popupManager.popupCuponRewardObj, null, null, true);        
    }

    /// <summary>
    /// A failed post does nothing. Look-change, membership and illustration shares pay only the
    /// first time per key: the look-change key, the current membership grade as text, or the
    /// illustration name. Repeats return without credit, and a repeated illustration also shows
    /// text86. COMMEND pays on every success and marks the Twitter event as joined. Any other share
    /// type leaves _getPoint at 0, so no money is added but the text87 toast still shows 0.
    /// </summary>
    private void OnTwitterPostSuccess(bool isSuccess)
    {
        if (isSuccess)
        {
            int _getPoint = 0;            
            switch (Singleton<BaseSingleton>.Instance.currentShareType)
            {
                case SnsShareType.LOOKCHAGE:
                    if (!Singleton<SaveData>.Instance.IsShareLookChange(Singleton<BaseSingleton>.Instance.shareKeyLookChange))
                    {
                        _getPoint = BaseSingleton.lookChangeReward;
                        Singleton<SaveData>.Instance.AddIsShareLookChange(Singleton<BaseSingleton>.Instance.shareKeyLookChange);
                        if (ChangeLookChangeButtonState != null)
                            ChangeLookChangeButtonState();
                    }
                    else
                    {
                        return;
                    }
                    break;
                case SnsShareType.MEMBERSHIP:
                    if (!Singleton<SaveData>.Instance.IsShareMembership(Singleton<SaveData>.Instance.membershipGrade.ToString()))
                    {
                        _getPoint = BaseSingleton.membershipLevelupReward;
                        Singleton<SaveData>.Instance.AddIsShareMembership(Singleton<SaveData>.Instance.membershipGrade.ToString());
                        if (ChangeMembershipButtonState != null)
                            ChangeMembershipButtonState();
                    }
                    else
                    {
                        return;
                    }
                    break;
                case SnsShareType.ILLUST:
                    if (!Singleton<SaveData>.Instance.IsShareImage(Singleton<BaseSingleton>.Instance.illustNm_Share))
                    {
                        _getPoint = BaseSingleton.illustReward;
                        Singleton<SaveData>.Instance.AddIsShareImage(Singleton<BaseSingleton>.Instance.illustNm_Share);
                        if (ChageIllustButtonState != null)
                            ChageIllustButtonState();
                    }
                    else
                    {
                        Singleton<BaseSingleton>.Instance.popupManager.CreateToastMessage(Localization.Get("text86"), 3f);
                        return;
                    }
                    break;
                case SnsShareType.COMMEND:
                    _getPoint = BaseSingleton.commendReward;
                    Singleton<SaveData>.Instance.SetIsJoinEvent(ChargeEventType.TWITTERSHARE);
                    if (EventGetReward != null)
                        EventGetReward(ChargeEventType.TWITTERSHARE);
                    break;
            }
            Singleton<SaveData>.Instance.money += _getPoint;
            Singleton<BaseSingleton>.Instance.popupManager.CreateToastMessage(string.Format(Localization.Get("text87"), _getPoint), 3f);
        }
    }

    /// <summary>
    /// Both PopupCharge and TopbarManager route here; the reward waits for the end of the current
    /// frame.
    /// </summary>
    void StartUrlEvent(ChargeEventType _type)
    {
        StartCoroutine(waitAndGetUrlEventReward(_type));
    }

    /// <summary>
    /// After the frame ends, credits urlEventReward and marks the event joined. It then refreshes a
    /// TopbarManager if an active one is found, shows a toast and notifies listeners.
    /// </summary>
    IEnumerator waitAndGetUrlEventReward(ChargeEventType _type)
    {        
        yield return new WaitForEndOfFrame();
        int reward = BaseSingleton.urlEventReward;
        {
            Singleton<SaveData>.Instance.money += reward;
            Singleton<SaveData>.Instance.SetIsJoinEvent(_type);
            if (FindObjectOfType<TopbarManager>() != null)
            {
                FindObjectOfType<TopbarManager>().UpdateUI(_type);
            }

            Singleton<BaseSingleton>.Instance.popupManager.CreateToastMessage(string.Format(Localization.Get("text88"), reward), 3f);
            if (EventGetReward != null)
                EventGetReward(_type);
        }        
    }

    /// <summary>
    /// The log runs at error level for both results. isInitAd is set 0.5 seconds later whether or
    /// not initialisation completed, and the Invoke string must match IsInitAdTrue.
    /// </summary>
    void InitAdComplete(bool _isComplete)
    {
        Debug.LogError("광고 초기화? " + _isComplete);
        Invoke("IsInitAdTrue", 0.5f);
    }

    void IsInitAdTrue()
    {
        isInitAd = true;
    }

    /// <summary>
    /// After a 0.5-second delay, credits reviewReward once per call, marks isReview true and shows
    /// the text89 toast.
    /// </summary>
    void GetRewardReview()
    {
        Invoke("waitAndReviewReward", 0.5f);
    }

    void waitAndReviewReward()
    {
        Singleton<SaveData>.Instance.money += BaseSingleton.reviewReward;
        Singleton<SaveData>.Instance.isReview = true;
        Singleton<BaseSingleton>.Instance.popupManager.CreateToastMessage(string.Format(Localization.Get("text89"), BaseSingleton.reviewReward), 3f);
    }
}
