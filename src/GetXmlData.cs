/*
 * Fills the public table fields from XML files under the "Xml/" prefix, each through
 * XmlParser.Read, in one GetData call. Until that call every field is null, so GetData has to run
 * before any scene reads them. Per-character tables are grouped by their who column through ByWho
 * into dictionaries, and the other tables stay flat lists in file order. A second GetData call
 * assigns every field again, and anyone who kept an earlier list still holds that list object.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The game's data tables, read once at start from Resources/Xml. Lists indexed by a character
/// hold one row per CharacterList value from ME (0), in order.
/// </summary>
public class GetXmlData : Singleton<GetXmlData>
{
    const string path = "Xml/";

    public List<HappyEndingLimitData> listHappyEndingLimitData;
    public List<MembershipGradeLimitData> listMembershipGradeLimitData;
    /// <summary>
    /// Keyed only by characters that have at least one row, so a character with none has no entry
    /// and indexing it throws KeyNotFoundException; TryGetValue avoids that.
    /// </summary>
    public Dictionary<CharacterList, List<MembershipGradeData>> dicMembershipGradeData;
    public Dictionary<CharacterList, List<LookChangeSetData>> dicLookChangeSetData;
    public List<LookDefaultData> listLookDefaultData;
    public List<LookChangeData> listLookChangeData;
    public Dictionary<CharacterList, List<SkinshipData>> dicSkinshipData;
    public List<ProfileData> listProfileData;
    public List<DateMessage> listDateMessage;
    public List<InsomniaMessage> listSelectDialogue;
    public List<InsomniaMessage> listLevelupDialogue;
    public List<InsomniaMessage> listLookChangeDialogue;
    /// <summary>[0] books, [1] songs, in ItemType order.</summary>
    public List<List<AudioData>> listAudioData;
    public List<statisticsData> listAdjustData;

    public void GetData()
    {
        listHappyEndingLimitData = XmlParser.Read<HappyEndingLimitData>(path + "HappyEndingLimitData");
        listMembershipGradeLimitData = XmlParser.Read<MembershipGradeLimitData>(path + "MembershipGradeLimitData");
        dicMembershipGradeData = ByWho(XmlParser.Read<MembershipGradeData>(path + "MembershipGradeData"), d => d.who);
        dicLookChangeSetData = ByWho(XmlParser.Read<LookChangeSetData>(path + "LookChangeSetData"), d => d.who);
        listLookDefaultData = XmlParser.Read<LookDefaultData>(path + "LookDefaultData");
        listLookChangeData = XmlParser.Read<LookChangeData>(path + "LookChangeData");
        dicSkinshipData = ByWho(XmlParser.Read<SkinshipData>(path + "SkinshipData"), d => d.who);
        listProfileData = XmlParser.Read<ProfileData>(path + "ProfileData");
        listDateMessage = XmlParser.Read<DateMessage>(path + "DateMessage");
        listSelectDialogue = XmlParser.Read<InsomniaMessage>(path + "SelectDialogue");
        listLevelupDialogue = XmlParser.Read<InsomniaMessage>(path + "LevelupDialogue");
        listLookChangeDialogue = XmlParser.Read<InsomniaMessage>(path + "LookChangeDialogue");
        // Order here is the index order: Voice reads listAudioData[(int)itemType - 1], so BookData
        // must stay first and SongData second.
        listAudioData = new List<List<AudioData>>
        {
            XmlParser.Read<AudioData>(path + "BookData"),
            XmlParser.Read<AudioData>(path + "SongData"),
        };
        listAdjustData = XmlParser.Read<statisticsData>(path + "AdjustData");
    }

    /// <summary>
    /// Groups rows by the key who gives, keeping file order inside each group: for rows whose who
    /// is A, B, A the result is {A: [row1, row3], B: [row2]}. who is called up to three times per
    /// row, so it must give the same key each time.
    /// </summary>
    static Dictionary<CharacterList, List<T>> ByWho<T>(List<T> rows, System.Func<T, CharacterList> who)
    {
        Dictionary<CharacterList, List<T>> dic = new Dictionary<CharacterList, List<T>>();
        foreach (T row in rows)
        {
            if (!dic.ContainsKey(who(row)))
                dic.Add(who(row), new List<T>());
            dic[who(row)].Add(row);
        }
        return dic;
    }
}
