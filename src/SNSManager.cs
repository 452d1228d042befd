using UnityEngine;

/// <summary>
/// Http server 파일 사용
/// </summary>
public enum DV_HTTPS
{
    /// <summary>
    /// Alsavio Viral
    /// </summary>
    HTTP_ALSAVIO = 0,

    /// <summary>
    /// Alsavio Viral
    /// </summary>
    HTTP_ALSAVIO_JP,

    /// <summary>
    /// Alsavio Viral
    /// </summary>
    HTTP_ALSAVIO_TW,

    /// <summary>
    /// Alsavio Viral
    /// </summary>
    HTTP_ALSAVIO_US,

    /// <summary>
    /// talradex Viral
    /// </summary>
    HTTP_FENRERO,

    /// <summary>
    /// talradex Viral
    /// </summary>
    HTTP_FENRERO_JP,

    /// <summary>
    /// talradex Viral
    /// </summary>
    HTTP_FENRERO_TW,

    /// <summary>
    /// talradex Viral
    /// </summary>
    HTTP_FENRERO_US
}

/// <summary>
/// Fields are public static and not readonly, so any code can replace an id at run time.
/// </summary>
public class DV_ALSAVIO_PageIDs
{
    public static string ALSAVIO_PAGE_ID = "YOUR_FACEBOOK_PAGE_ID";
    public static string ALSAVIO_JP_PAGE_ID = "YOUR_FACEBOOK_JP_PAGE_ID";
    public static string ALSAVIO_US_PAGE_ID = "YOUR_FACEBOOK_US_PAGE_ID";
    public static string ALSAVIO_TW_PAGE_ID = "YOUR_FACEBOOK_TW_PAGE_ID";

    public static string _FENRERO_PAGE_ID = "YOUR_SECOND_FACEBOOK_PAGE_ID";
    public static string _FENRERO_US_PAGE_ID = "YOUR_SECOND_FACEBOOK_US_PAGE_ID";
    public static string _FENRERO_JP_PAGE_ID = "YOUR_SECOND_FACEBOOK_JP_PAGE_ID";
    public static string _FENRERO_TW_PAGE_ID = "YOUR_SECOND_FACEBOOK_TW_PAGE_ID";
}

/// <summary>
/// Plain data holder; CreatedTime stays a string and is never parsed here.
/// </summary>
public class DV_FB_LikeInfo {

    public string Id;
    public string Name;
    public string CreatedTime;
}
