/*
 * Grants time-event rewards by looking up each completed entry's index in a table loaded from the
 * "TimeEvent/reward_table" XML. Awake fills the table once. OnEnable and OnDisable then subscribe
 * and unsubscribe TimeEventReward on TimeEventManager's OnHasEvent.
 */
using System.Collections.Generic;
using UnityEngine;

public class TimeEventRewardManager : MonoBehaviour
{
    private const string commonPath = "TimeEvent/";
    private Dictionary<int, RewardTable> rewardTable = new Dictionary<int, RewardTable>();

    #region CLASS
    public class RewardTable
    {
        public int Idx;
        public int itemType;
        public string ItemID = string.Empty;
    }
    #endregion

    #region ENUM
    public enum RewardType
    {
        gold,
        item
    }
    #endregion

    void Awake()
    {
        List<RewardTable> temp = XmlParser.Read<RewardTable>(commonPath + "reward_table", false, false);
        for(int i=0;i<temp.Count; i++)
        {
            // Dictionary.Add throws if two rows share an Idx.
            rewardTable.Add(temp[i].Idx, temp[i]);
        }
    }

    void OnEnable()
    {
        Singleton<TimeEventManager>.Instance.OnHasEvent += TimeEventReward;
    }

    void OnDisable()
    {
        Singleton<TimeEventManager>.Instance.OnHasEvent -= TimeEventReward;
    }

    void TimeEventReward(DataServerEvent eventData)
    {
        foreach (DataServerEvent.Reward item in eventData.compList)
        {
            int searchIdx = item.compIdx;
            if (rewardTable.ContainsKey(searchIdx))
            {
                RewardTable data = rewardTable[searchIdx];

                // Maps itemType 0 to gold and 1 to item; any other value, such as 2, is skipped
                // without a log.
                if (System.Enum.IsDefined(typeof(RewardType), data.itemType))
                {
                    RewardType type = (RewardType)data.itemType;

                    switch (type)
                    {
                        case RewardType.gold:
                            break;
                        case RewardType.item:
                            break;
                    }
                }
            }
            else
            {
                // An index missing from the table is logged, and the loop goes on to the next
                // entry.
                Debug.LogError("TimeEventRewardManager TimeEventReward compIdx. not supported Idx. : " + searchIdx);
            }
        }
    }
}
