// Stand-in for the coupon server: a folder (Strings.URL_COUPON) whose coupons.txt lists the codes
// and their rewards ("CODE type:count,..."); a redeemed code is written to used.txt and refused
// after that. Anything else is refused.
using System;
using System.Collections.Generic;
using System.IO;

public static class CouponServer
{
    public static CouponServerData Redeem(string address, string code)
    {
        string folder = new Uri(address).LocalPath;
        string usedFile = Path.Combine(folder, "used.txt");
        var used = new HashSet<string>(File.Exists(usedFile) ? File.ReadAllLines(usedFile) : new string[0]);
        if (string.IsNullOrEmpty(code) || used.Contains(code)) return null;

        foreach (string line in File.ReadAllLines(Path.Combine(folder, "coupons.txt")))
        {
            string[] parts = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
            if (parts.Length < 2 || parts[0] != code) continue;

            var rewards = new List<CouponServerData.Reward>();
            foreach (string item in parts[1].Split(','))
            {
                string[] pair = item.Split(':');
                rewards.Add(new CouponServerData.Reward { type = pair[0], count = int.Parse(pair[1]) });
            }
            File.AppendAllLines(usedFile, new[] { code });
            return new CouponServerData { rewards = rewards.ToArray() };
        }
        return null;
    }
}
