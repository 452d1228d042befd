// Stand-in for the Day7 ad library: initialisation succeeds, and the front, mid, end, banner and
// main-icon ads show nothing; each request is logged.
using System;
using UnityEngine;

public class Day7ADLib
{
    public enum Brand { _ALSAVIO }

    public enum Orientation { Portrait, Landscape }

    public enum AniType { none, scale }

    static Day7ADLib instance;

    public static Day7ADLib Instance { get { return instance ?? (instance = new Day7ADLib()); } }

    public static event Action<bool> InitAdComplete;

    public bool isInitSuccess;
    public bool isMainIconShown;

    public void Init(Brand brand, Orientation orientation, Vector2 resolution, SystemLanguage language)
    {
        isInitSuccess = true;
        Debug.Log(string.Format("Day7ADLib: initialised ({0}, {1}, {2})", brand, orientation, language));
        if (InitAdComplete != null) InitAdComplete(true);
    }

    public bool isUseDay7Ad()
    {
        return isInitSuccess;
    }

    public void ShowADFront(AniType aniType) { Debug.Log("Day7ADLib: front ad asked for"); }

    public void ShowADMid(AniType aniType) { Debug.Log("Day7ADLib: mid ad asked for"); }

    public void ShowADEnd() { Debug.Log("Day7ADLib: end ad asked for"); }

    public void ShowADMainIcon() { SetMainIcon(true); }

    public void HideADMainIcon() { SetMainIcon(false); }

    void SetMainIcon(bool shown)
    {
        if (isMainIconShown == shown) return;
        isMainIconShown = shown;
        Debug.Log("Day7ADLib: main icon " + (shown ? "shown" : "hidden"));
    }
}

public class Day7AdPlugin
{
    /// <summary>The Android permission prompt: nothing is granted until it is requested; the grant is saved.</summary>
    public static class AndroidInterface
    {
        const string grantKey = "Day7AdPlugin.permissionGranted";

        public static bool checkPermission()
        {
            return PlayerPrefs.GetInt(grantKey, 0) == 1;
        }

        public static void requestPermission()
        {
            PlayerPrefs.SetInt(grantKey, 1);
            Debug.Log("Day7AdPlugin: permissions requested and granted");
        }
    }
}
