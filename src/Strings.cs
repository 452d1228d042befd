using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// Fixed strings: the boys' names and music, scene data keys, store links and the servers'
/// addresses. Each server address is a setting (an environment variable) that defaults to the
/// local server folder beside the program.
/// </summary>
public class Strings : Singleton<Strings>
{
    public string key_storySendDataType = "storySendDataType";

    /// <summary>Indexed by CharacterList: 0 is the player.</summary>
    public string[] BoyNames = { "", "Adrian", "Bastian", "Cyril", "Dorian", "Elliot", "Nara" };
    public string[] BoyNamesAndString = { "", "Adrian's", "Bastian's", "Cyril's", "Dorian's", "Elliot's", "Nara's" };
    public string[] BoyBgm = { "", "bgm_room_1", "bgm_room_2", "bgm_room_3", "bgm_room_4", "bgm_room_5", "" };

    public string baseXmlPath = "Xml/Story";

    public string REVIEW_LINK = "https://play.google.com/store/apps/details?id=com.example.datinggame";
    public string REVIE_LINK_BOTH = "https://example.com/datinggame";

    public string URL_ASSETBUNDLE = Setting("URL_ASSETBUNDLE", "AssetBundleServer");
    public string URL_COUPON = Setting("URL_COUPON", "CouponServer");
    public string URL_TIMEEVENT = Setting("URL_TIMEEVENT", "TimeEventServer");

    /// <summary>The tweet for each date illustration, keyed "sns_{illustration}".</summary>
    public Dictionary<string, string> dicSnsMent = new Dictionary<string, string>
    {
        { "sns_ep_datemini_1", "A first date with Adrian. #datinggame" },
        { "sns_ep_datemini_2", "Another night out with Adrian. #datinggame" },
        { "sns_ep_datemini_3", "A first date with Bastian. #datinggame" },
        { "sns_ep_datemini_4", "Another night out with Bastian. #datinggame" },
        { "sns_ep_datemini_5", "A first date with Cyril. #datinggame" },
        { "sns_ep_datemini_6", "Another night out with Cyril. #datinggame" },
        { "sns_ep_datemini_7", "A first date with Dorian. #datinggame" },
        { "sns_ep_datemini_8", "Another night out with Dorian. #datinggame" },
        { "sns_ep_datemini_9", "A first date with Elliot. #datinggame" },
        { "sns_ep_datemini_10", "Another night out with Elliot. #datinggame" },
    };

    static string Setting(string name, string localFolder)
    {
        string value = Environment.GetEnvironmentVariable(name);
        if (!string.IsNullOrEmpty(value)) return value;
        return new Uri(Path.Combine(AppContext.BaseDirectory, localFolder) + Path.DirectorySeparatorChar).AbsoluteUri;
    }
}
