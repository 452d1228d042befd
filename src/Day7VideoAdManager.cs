/*
 * Plays an AdMob rewarded video on request and tells subscribers when a watched ad has been
 * closed. OnEnable hooks this component to the shared RewardBasedVideoAd events and starts a load,
 * and ShowVideoAd polls for up to five seconds for a loaded ad before showing it or giving up. The
 * rewarded callback sets a flag that the closed callback turns into a close flag. Update then
 * consumes that flag and starts a coroutine that raises Day7VideoAdFinished half a second later.
 * Every close starts a new load, so a later show can find an ad ready.
 */
using GoogleMobileAds.Api;
using System;
using System.Collections;
using UnityEngine;

public class Day7VideoAdManager : Singleton<Day7VideoAdManager>
{
    // aos : 보상형 광고 Added admob video
    private string AOSVideoId = "YOUR_ANDROID_REWARDED_AD_UNIT_ID";
    // ios : 보상형 광고 Added admob video
    private string IOSVideoId = "YOUR_IOS_REWARDED_AD_UNIT_ID";
    /// <summary>
    /// Always yields AOSVideoId, and LoadRewardBasedVideo passes this id with each load request.
    /// </summary>
    private string mVideoAdUnitId
    {
        get
        {            
            return AOSVideoId;
        }
    }
    
    /// <summary>
    /// Reads the library's shared instance on each access, so OnEnable and OnDisable subscribe and
    /// unsubscribe on the same object.
    /// </summary>
    private RewardBasedVideoAd mRewardBasedVideo { get { return RewardBasedVideoAd.Instance; } }
    //보상 받았는지 체크
    private bool mVideoAdRewardFlag = false;
    //광고 닫혔는지 체크
    private bool mVideoAdCloseFlag = false;
    //광고 비동기
    private bool mIsVideoClose = false;

    /// <summary>
    /// Backing delegate for Day7VideoAdFinished, invoked only from DelayVideoAdReward.
    /// </summary>
    private Action onVideoReward;
    public event Action Day7VideoAdFinished
    {
        add
        {
            onVideoReward += value;
        }
        remove
        {
            onVideoReward -= value;
        }
    }
    /// <summary>
    /// Clearing mVideoAdCloseFlag before starting the coroutine means each rewarded close starts
    /// exactly one delayed reward.
    /// </summary>
    private void Update()
    {
        if (mVideoAdCloseFlag)
        {
            mVideoAdCloseFlag = false;
            StartCoroutine(DelayVideoAdReward());
        }

        if (mIsVideoClose)
        {
            mIsVideoClose = false;
        }
    }

    /// <summary>
    /// Subscribes before loading so the load result reaches the logging handlers.
    /// </summary>
    private void OnEnable()
    {
        mRewardBasedVideo.OnAdLoaded += OnRewardBasedVideoLoaded;
        mRewardBasedVideo.OnAdFailedToLoad += OnRewardBasedVideoFailedToLoad;
        mRewardBasedVideo.OnAdOpening += OnRewardBasedVideoOpened;
        mRewardBasedVideo.OnAdStarted += OnRewardBasedVideoStarted;
        mRewardBasedVideo.OnAdRewarded += OnRewardBasedVideoRewarded;
        mRewardBasedVideo.OnAdClosed += OnRewardBasedVideoClosed;
        mRewardBasedVideo.OnAdLeavingApplication += OnRewardBasedVideoLeftApplication;

        LoadRewardBasedVideo();
    }

    /// <summary>
    /// Removes the same handlers OnEnable added, so re-enabling the object does not register them
    /// twice.
    /// </summary>
    private void OnDisable()
    {
        mRewardBasedVideo.OnAdLoaded -= OnRewardBasedVideoLoaded;
        mRewardBasedVideo.OnAdFailedToLoad -= OnRewardBasedVideoFailedToLoad;
        mRewardBasedVideo.OnAdOpening -= OnRewardBasedVideoOpened;
        mRewardBasedVideo.OnAdStarted -= OnRewardBasedVideoStarted;
        mRewardBasedVideo.OnAdRewarded -= OnRewardBasedVideoRewarded;
        mRewardBasedVideo.OnAdClosed -= OnRewardBasedVideoClosed;
        mRewardBasedVideo.OnAdLeavingApplication -= OnRewardBasedVideoLeftApplication;
    }

    private void LoadRewardBasedVideo()
    {
        AdRequest.Builder _builder = new AdRequest.Builder();
        AdRequest _adRequest = _builder.Build();
        mRewardBasedVideo.LoadAd(_adRequest, mVideoAdUnitId);
    }

    public void ShowVideoAd()
    {
        // When offline, shows the toast and starts no polling.
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            Singleton<BaseSingleton>.Instance.popupManager.CreateToastMessage(Localization.Get("text83"), 3.0F);
            return;
        }

        // Stopping by name before starting keeps repeated calls from running two polls at once;
        // this works only because the coroutine is started by its string name.
        StopCoroutine("CheckVideoAd");
        StartCoroutine("CheckVideoAd");
    }

    private IEnumerator CheckVideoAd()
    {
        // Checked once per frame; for example, a call at Time.time 10.0 keeps trying until 15.0.
        float _time = Time.time;
        float _intervalTime = 5.0F;

        while (true)
        {
            if(mRewardBasedVideo.IsLoaded())
            {
                mRewardBasedVideo.Show();
                yield break;
            }
            else if(Time.time >= _time + _intervalTime)
            {
                Singleton<BaseSingleton>.Instance.popupManager.CreateToastMessage(Localization.Get("text83"), 3.0F);
                // After a timeout, starts a new load so a later ShowVideoAd may find an ad ready.
                LoadRewardBasedVideo();
                yield break;
            }

            yield return new WaitForEndOfFrame();
        }
    }

    //광고닫힘
    public void OnRewardBasedVideoClosed(object sender, EventArgs args)
    {
        //보상받으면 true
        if (mVideoAdRewardFlag)
        {
            //mVideoAdRewardFlag가 true일때 닫혔다.
            mVideoAdCloseFlag = true;
            //reward값 false
            mVideoAdRewardFlag = false;
        }
        // Set on every close. A close without a reward only reloads and raises no event.
        mIsVideoClose = true;
        LoadRewardBasedVideo();
    }

    private IEnumerator DelayVideoAdReward()
    {        
        // The event fires half a second after Update picks up the close.
        yield return new WaitForSeconds(0.5f);
        if (onVideoReward != null)
        {
            onVideoReward();
        }
    }

    //광고완료 보상준다
    public void OnRewardBasedVideoRewarded(object sender, Reward reward)
    {
        // Only records the reward; subscribers are notified on the close path.
        mVideoAdRewardFlag = true;
    }

    //광고 로드되었다
    public void OnRewardBasedVideoLoaded(object sender, EventArgs args)
    {
        // This handler and the ones below only log.
        Debug.LogError("OnRewardBasedVideoLoaded");
    }

    //광고 로딩 실패했다
    public void OnRewardBasedVideoFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        Debug.LogError("OnRewardBasedVideoFailedToLoad: " + args.Message);
    }

    //광고 오픈되었다
    public void OnRewardBasedVideoOpened(object sender, EventArgs args)
    {
        Debug.LogError("OnrewardBasedVideoOpened");
    }

    //광고 시작되었다
    public void OnRewardBasedVideoStarted(object sender, EventArgs args)
    {
        Debug.LogError("OnRewardBasedVideoStarted");
    }

    //광고 어플리캐이션 끝
    public void OnRewardBasedVideoLeftApplication(object sender, EventArgs args)
    {
        Debug.LogError("OnRewardBasedVideoLeftApplication");
    }
}
