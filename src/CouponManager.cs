using System;
using UnityEngine;

/// <summary>
/// A coupon server's answer: the rewards of a valid code.
/// </summary>
public class CouponServerData
{
    public class Reward
    {
        public string type;
        public int count;
    }

    public Reward[] rewards;
}

/// <summary>
/// Redeems coupon codes with the coupon server (Strings.URL_COUPON). A valid code's money
/// ("gold") is credited here; OnReward then tells the game what was given.
/// </summary>
public class CouponManager : SA.Common.Pattern.Singleton<CouponManager>
{
    public const string rewardTypeGold = "gold";

    public event Action<CouponServerData.Reward[]> OnReward;

    public void CouponCheck(string code)
    {
        CouponServerData answer = CouponServer.Redeem(Singleton<Strings>.Instance.URL_COUPON, code);
        if (answer == null)
        {
            Debug.Log("Coupon refused: " + code);
            return;
        }

        foreach (CouponServerData.Reward reward in answer.rewards)
        {
            if (reward.type == rewardTypeGold)
                Singleton<SaveData>.Instance.money += reward.count;
        }

        if (OnReward != null)
            OnReward(answer.rewards);
    }
}
