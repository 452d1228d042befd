/*
 * Turns purchase, hint, day-progress and ending events into tracking keys. Each public method
 * receives or builds an id, looks up the matching record in the GetXmlData adjust list, and passes
 * that record's adjustKey on only when a record is found. Ids with no record are dropped without
 * any message. Plain events go to AdjustCommon, which logs the key, and in-app purchases hand the
 * key and cost to AdjustBuy.
 */
using UnityEngine;

public class StatisticsManager : Singleton<StatisticsManager> {

    public void BuyInapp(string _id, int _cost)
    {
        statisticsData tempdata = GetData(_id);
        if(tempdata != null)
        {
            //구매한 상품의 비용
            AdjustBuy(tempdata.adjustKey, _cost);
        }
    }

    public void BuyClothes(string _id)
    {
        statisticsData tempdata = GetData(_id);
        if (tempdata != null)
        {
            AdjustCommon(tempdata.adjustKey);
        }
    }

    /// <summary>
    /// Only days 4, 6, 8, 11 and 13 report a day key, built from the character's enum name and the
    /// day, such as "ONE_4day". Any other day reports a key like "ONE_ending", and only when the
    /// story is an ending. An ending that falls on one of those five days reports the day key
    /// instead.
    /// </summary>
    public void ThroughDay(CharacterList _who, int _day, StoryType _storyType)
    {
        switch (_day)
        {
            case 4:
            case 6:
            case 8:
            case 11:
            case 13:
                string tempStr = string.Format("{0}_{1}day", _who, _day);
                statisticsData tempdata = GetData(tempStr);
                if (tempdata != null)
                {
                    AdjustCommon(tempdata.adjustKey);
                }
                break;

            default:
                if (_storyType == StoryType.ENDING)
                {
                    string tempendingStr = string.Format("{0}_ending", _who);
                    statisticsData tempendingdata = GetData(tempendingStr);
                    if (tempendingdata != null)
                    {
                        AdjustCommon(tempendingdata.adjustKey);
                    }
                }
                break;
        }
    }

    public void BuyHint(CharacterList _who)
    {
        // The id is the character's enum name plus "_hint", for example "ONE_hint".
        string tempStr = string.Format("{0}_hint", _who);
        statisticsData tempdata = GetData(tempStr);
        if (tempdata != null)
        {
            AdjustCommon(tempdata.adjustKey);
        }
    }

    void AdjustCommon(string _key)
    {
        Debug.LogError(string.Format("Adjust Key : {0}", _key));
    }

    void AdjustBuy(string _key, int _cost)
    {

    }

    /// <summary>
    /// Linear search by id. If ids repeat, the first match wins, and null comes back when nothing
    /// matches, so every caller checks for null before reading adjustKey.
    /// </summary>
    statisticsData GetData(string _key)
    {
        for (int i = 0; i < Singleton<GetXmlData>.Instance.listAdjustData.Count; i++)
        {
            if (Singleton<GetXmlData>.Instance.listAdjustData[i].id == _key)
            {
                return Singleton<GetXmlData>.Instance.listAdjustData[i];
            }
        }
        return null;
    }

}
