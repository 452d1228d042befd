/*
 * Checks the save layer directly, with little or no scene work: name checks and the name code, the
 * handling of a stored value changed from outside, membership grades and their buffs, and the
 * story type for each day. player.Boot reloads the save, so a test can show what the stored data
 * holds after a restart.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class SaveDataTests : GameTest
{
    [Fact]
    public void SetUserName_checks_each_part_and_saves_a_good_name_with_a_code()
    {
        SaveData.NameRespond respond = SaveData.NameRespond.OK;
        // An empty part answers NULL, and an over-long part answers NUMBER. Neither stores a name.
        Save.SetUserName(new NameType { firstName = "", secondName = "Kim" }, r => respond = r);
        Assert.Equal(SaveData.NameRespond.NULL, respond);
        Save.SetUserName(new NameType { firstName = "Alexandrinaaa", secondName = "Kim" }, r => respond = r);
        Assert.Equal(SaveData.NameRespond.NUMBER, respond);
        Assert.Null(Save.GetUserName());

        Save.SetUserName(new NameType { firstName = "Mina", secondName = "Kim" }, r => respond = r);
        Assert.Equal(SaveData.NameRespond.OK, respond);
        NameType saved = Save.GetUserName();
        Assert.Equal("Mina Kim", saved.GetFullName());
        // The saved code is a digit, a capital letter, then five digits.
        Assert.Matches("^[0-9][A-Z][0-9]{5}$", saved.GetCodeString());
    }

    [Fact]
    public void A_saved_value_changed_outside_the_game_reads_as_its_default()
    {
        Save.money = 1200;
        Boy(1).happyPoint = 7;
        // The stored money is overwritten behind the game's back. After reboot it reads as 0,
        // while the untouched happy point keeps its 7.
        PlayerPrefs.SetString("Money", "999999");
        player.Boot();
        Assert.Equal(0, Save.money);
        Assert.Equal(7, Boy(1).happyPoint);
    }

    [Fact]
    public void Membership_points_set_the_grade_and_each_new_grade_buffs_every_boy_up_to_vip()
    {
        // 150 points makes Silver with a buff of 3 for each boy, and 320 makes Gold with a buff of
        // 9.
        Save.membershipPoint = 150;
        Assert.Equal(MembershipGrade.SILVER, Save.membershipGrade);
        Assert.Equal(3, Boy(1).buffPoint);
        Save.membershipPoint = 320;
        Assert.Equal(MembershipGrade.GOLD, Save.membershipGrade);
        Assert.Equal(9, Boy(5).buffPoint);
        Save.membershipPoint = 1000;
        Assert.Equal(MembershipGrade.VIP, Save.membershipGrade);
        // Points are capped at 1000. After a restart, a save at VIP reports that no more
        // membership reward is due.
        Save.membershipPoint = 5000;
        Assert.Equal(1000, Save.membershipPoint);
        player.Boot();
        Assert.True(Save.isDontGetMembershipReward);
    }

    [Fact]
    public void Each_day_has_its_story_type()
    {
        BaseSingleton b = Singleton<BaseSingleton>.Instance;
        // Before introduction, day 1 is INTRODUCE. Once the boy is introduced, days 4 and 8 are
        // dates, days 6 and 11 are parties, day 13 is the special date, day 15 is the ending, and
        // every other day is COMMON.
        Assert.Equal(StoryType.INTRODUCE, b.GetStoryType(1, CharacterList.BOY1));
        Boy(1).isIntroduce = true;
        var types = Enumerable.Range(1, 15).Select(d => b.GetStoryType(d, CharacterList.BOY1)).ToArray();
        Assert.Equal(new[] { StoryType.COMMON, StoryType.COMMON, StoryType.COMMON, StoryType.DATE1, StoryType.COMMON, StoryType.PARTY1, StoryType.COMMON,
            StoryType.DATE2, StoryType.COMMON, StoryType.COMMON, StoryType.PARTY2, StoryType.COMMON, StoryType.SPECIALDATE, StoryType.COMMON, StoryType.ENDING }, types);
    }
}
