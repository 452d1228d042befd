// Stand-in for the Day7 offerwall and analytics library: the walls and the popup open nothing and
// pay nothing by themselves; reports are logged.
using System;
using UnityEngine;

public class Day7OfferwallAds
{
    static Day7OfferwallAds instance;

    public static Day7OfferwallAds Instance { get { return instance ?? (instance = new Day7OfferwallAds()); } }

    public static event Action<int> Event_OfferwallSuccess;

    /// <summary>A completed offer; only a test's own call reports one.</summary>
    internal static void ReportOfferwallSuccess(int point)
    {
        if (Event_OfferwallSuccess != null) Event_OfferwallSuccess(point);
    }

    void ShowWall(string wall)
    {
        Debug.Log("Day7OfferwallAds: offerwall " + wall + " asked for");
    }

    public void ShowOfferwall1() { ShowWall("1"); }

    public void ShowOfferwall2() { ShowWall("2"); }

    public void ShowOfferwallNas() { ShowWall("Nas"); }

    public void ShowOfferwallTapjoy() { ShowWall("Tapjoy"); }

    public void ShowPopup(string key) { Debug.Log("Day7OfferwallAds: popup asked for: " + key); }

    public void SendBuy(string first, string productId, string productName, float price)
    {
        Debug.Log(string.Format("Day7OfferwallAds: buy reported: {0} {1}", productId, price));
    }

    public void SendRetention(string value) { Debug.Log("Day7OfferwallAds: retention reported: " + value); }

    public void SendFirstTimeExperience(string value) { Debug.Log("Day7OfferwallAds: first-time experience reported: " + value); }
}
