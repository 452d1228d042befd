/*
 * Popup that downloads eight asset bundles and shows their progress. On enable it hides the Main
 * scene's ad icon and banner. If the saved resource version is behind
 * resourceDownloadVersion_Last, it subscribes to AssetBundleManager's progress, complete and
 * failed delegates and starts the request coroutine. Otherwise Load clears those delegates, starts
 * the request with no listeners, and closes after one second. Completion stores the latest version
 * and closes with YES, failure closes with NO, and OnDisable restores the ads and unsubscribes.
 */
using UnityEngine;

public class PopupResourceDownload : BCLayer
{
	public UISlider slider;
	public UILabel labelNumber;
	public UILabel labelMent;

	public UI2DSprite image;

	private int currentIndex;

	private string imageName = "p00_down_bg";

	/// <summary>
	/// The two arrays are parallel: the progress callback's 1-based index n selects downMent[n -
	/// 1].
	/// </summary>
	private string[] fileList = new string[] {
		"Background.assetBundle", "BGM.assetBundle", "BOOK.assetBundle", "SONG.assetBundle", 
		"ETCVOICE.assetBundle", "Illust.assetBundle", "LookChange.assetBundle", "Share.assetBundle" };

	private string[] downMent = new string[] {
		"text252", "text253", "text254", "text255", 
		"text256", "text257", "text258", "text259" };

	private void Start()
	{
		// The sprite name comes from imageName, mapped to the current language, and is loaded from
		// Resources under Image/Main.
		image.sprite2D = Resources.Load<Sprite>(string.Format("Image/Main/{0}", Singleton<BaseSingleton>.Instance.GetImageNameForLanguage(imageName)));
	}

	private void OnEnable()
	{
		// Ads are hidden only in the Main scene, and OnDisable checks the same condition before
		// showing them again.
		if (BCSceneManager.Instance.CurrentScene().name == SceneList.Main.ToString())
		{
			Day7ADLib.Instance.HideADMainIcon();
			Singleton<BaseBannerManager>.Instance.ActiveBanner(false, BCSceneManager.Instance.CurrentScene().ToString());
		}

		settingDownload_ ();
	}

	private void FixedUpdate()
	{

	}

	public void settingDownload_()
	{
		if (Singleton<SaveData>.Instance.resourceDownloadVersion != Singleton<SaveData>.Instance.resourceDownloadVersion_Last) {
			Debug.Log ("!!!!!!!");
			// Subscribing before StartCoroutine matters because the coroutine runs until its first
			// yield inside that call. Events raised in that stretch would be lost otherwise.
			Singleton<AssetBundleManager>.Instance.downloadProgress += new AssetBundleManager.OnDownLoadProgress(onDownLoadProgress);
			Singleton<AssetBundleManager>.Instance.downloadComplete += new AssetBundleManager.OnDownLoadNotification(onDownLoadComplete);
			Singleton<AssetBundleManager>.Instance.downloadFailed += new AssetBundleManager.OnDownLoadNotification(onDownLoadFailed);

			string[] urls = new string[fileList.Length];

			for (int i = 0; i < urls.Length; i++) {

				// The prefix is joined directly to the file name, so any path separator must
				// already end URL_ASSETBUNDLE.
				urls [i] = string.Format ("{0}{1}", Singleton<Strings>.Instance.URL_ASSETBUNDLE, fileList [i]);

				Debug.Log ("urls : " + urls [i]);
			}

			StartCoroutine (Singleton<AssetBundleManager>.Instance.assetBundleRequestArray (urls, Singleton<SaveData>.Instance.resourceDownloadVersion_Last));

		} else if(Singleton<SaveData>.Instance.resourceDownloadVersion == Singleton<SaveData>.Instance.resourceDownloadVersion_Last) {
			Load ();
		}
	}

	private void OnDisable()
	{
		if (BCSceneManager.Instance.CurrentScene().name == SceneList.Main.ToString())
		{
			Day7ADLib.Instance.ShowADMainIcon();
			Singleton<BaseBannerManager>.Instance.ActiveBanner(true, BCSceneManager.Instance.CurrentScene().ToString());
		}

		// Removing a delegate built from the same instance method matches the earlier
		// subscription. Removing one that was never added changes nothing.
		Singleton<AssetBundleManager>.Instance.downloadProgress -= new AssetBundleManager.OnDownLoadProgress(onDownLoadProgress);
		Singleton<AssetBundleManager>.Instance.downloadComplete -= new AssetBundleManager.OnDownLoadNotification(onDownLoadComplete);
		Singleton<AssetBundleManager>.Instance.downloadFailed -= new AssetBundleManager.OnDownLoadNotification(onDownLoadFailed);
	}

	private void Load()
	{
		Debug.Log ("@@@@@");
		// Assigning null clears every listener, including other subscribers, so the request below
		// reports to no one.
		Singleton<AssetBundleManager>.Instance.downloadProgress = null;
		Singleton<AssetBundleManager>.Instance.downloadComplete = null;
		Singleton<AssetBundleManager>.Instance.downloadFailed = null;

		string[] urls = new string[fileList.Length];

		for (int i = 0; i < urls.Length; i++) {

			urls [i] = string.Format ("{0}{1}", Singleton<Strings>.Instance.URL_ASSETBUNDLE, fileList [i]);

			Debug.Log ("urls : " + urls [i]);
		}

		StartCoroutine (Singleton<AssetBundleManager>.Instance.assetBundleRequestArray (urls, Singleton<SaveData>.Instance.resourceDownloadVersion_Last));

		// The popup closes with YES after one second, whatever the request does.
		Invoke ("LoadComplete", 1f);
	}

	private void LoadComplete()
	{
		EndLayer (PopupRespond.YES);
	}

	private void onDownLoadProgress(float f, int index, int totalSize)
	{
		slider.value = f;
		// Shows "(index / totalSize)" inside NGUI color tags, for example "(3 / 8)".
		labelNumber.text = string.Format ("[394F8EFF]([-][519EE0FF]{0}[-][394F8EFF] / {1})[-]", index, totalSize);

		currentIndex = index;

		// Index 1 maps to downMent[0], "text252".
		labelMent.text = Localization.Get (downMent [index - 1]);
	}

	private void onDownLoadComplete()
	{
		// Storing the version sends the next opening down the Load branch.
		Singleton<SaveData>.Instance.resourceDownloadVersion = Singleton<SaveData>.Instance.resourceDownloadVersion_Last;

		Invoke ("LoadComplete", 1f);
	}

	private void onDownLoadFailed()
	{
		// The version is left unchanged, so the next opening downloads again.
		EndLayer (PopupRespond.NO);
	}

}
