/*
 * Walks the character-choice scene: the phone room before and after a run exists, name
 * registration and login, picking a boy with his line and voice, and the guard against switching
 * boys or picking the locked fifth one. Every test reaches Choice by pressing New or Continue on
 * Main, after the save state has been set. Find throwing PlayerException is the check that a popup
 * is not open.
 */
using UnityEngine;
using Xunit;

public class ChoiceTests : GameTest
{
    /// <summary>
    /// Marks the prologue as watched before ReadyMain, so pressing New is expected to open Choice.
    /// </summary>
    void EnterChoice()
    {
        Save.isWatchedPrologue = true;
        ReadyMain();
        Run("tap Main.OnClickBtNew", "wait 1");
        Assert.Equal("Choice", CurrentScene);
    }

    [Fact]
    public void Phone_room_without_a_name_and_with_one()
    {
        EnterChoice();
        ChoiceScene choice = Find<ChoiceScene>();
        Assert.False(choice.myRoomObj.activeSelf);
        Assert.Equal("p08_bg", choice.bgImg.sprite2D.name);
        Assert.Single(choice.phoneAni.played);
        Assert.True(AudioController.IsPlaying("bgm_char"));

        // With a run at day 5, leaving and continuing must show the room with "5DAY" and the bg_2
        // background.
        StartRun(3, 5);
        Run("back", "wait 1", "tap Main.OnClickBtContinue", "wait 1");
        choice = Find<ChoiceScene>();
        Assert.True(choice.myRoomObj.activeSelf);
        Assert.Equal("5DAY", choice.labelDay.text);
        Assert.Equal("bg_2", choice.bgImg.sprite2D.name);
    }

    [Fact]
    public void Registration_checks_the_name_and_login_shows_it()
    {
        EnterChoice();
        Select_Phone phone = Find<Select_Phone>();
        Assert.Equal(SelectType.NAME, phone.selectType);
        // An empty second name gives the "both names" toast.
        Run("set Select_Phone_Name.Input_FirstName Mina", "set Select_Phone_Name.Input_SecondName \"\"");
        Assert.Contains("Toast: Please enter both names.", Run("tap Select_Phone_Name.OnClickBtJoin"));
        Run("set Select_Phone_Name.Input_SecondName Kimberlyannex");
        // "Kimberlyannex" has 13 letters and is refused while "Kim" (3) is accepted, so the length
        // limit lies between those.
        Assert.Contains("Toast: That name is too long.", Run("tap Select_Phone_Name.OnClickBtJoin"));
        Run("set Select_Phone_Name.Input_SecondName Kim", "tap Select_Phone_Name.OnClickBtJoin");
        Assert.Equal(SelectType.SELECT, phone.selectType);
        // The full name is the first name, a space, then the second name.
        Assert.Equal("Mina Kim", Save.GetUserName().GetFullName());

        Run("back", "wait 1", "tap Main.OnClickBtNew", "wait 1");
        phone = Find<Select_Phone>();
        // Once a name is saved, New opens the login page showing it instead of registration.
        Assert.Equal(SelectType.LOGIN, phone.selectType);
        Assert.Equal("Mina Kim", phone.labelName.text);
        Run("tap Select_Phone.OnClickBtLogin");
        Assert.Equal(SelectType.SELECT, phone.selectType);
    }

    [Fact]
    public void Picking_a_boy_shows_his_line_and_voice_then_starts_his_intro()
    {
        // The empty callback only satisfies SetUserName; the saved name is enough for the login
        // page to come up.
        Save.SetUserName(new NameType { firstName = "Mina", secondName = "Kim" }, r => { });
        EnterChoice();
        // Icon #2 belongs to BOY2, shown as Bastian.
        Run("tap Select_Phone.OnClickBtLogin", "tap IconSelect#2.OnClickIcon");
        PopupSelect select = Find<PopupSelect>();
        Assert.Equal("Hi, I am Bastian. Will you spend the nights with me?", select.labelDialogue.text);
        Assert.Equal(CharacterList.BOY2, select.characterManager.who);
        Run("tap PopupSelect.OnClickBtVoice");
        Assert.True(AudioController.IsPlaying("BOY2_INTRODUCE"));
        Run("tap PopupSelect.OnClickSelect", "wait 1");
        Assert.Equal(CharacterList.BOY2, Save.who);
        Assert.Equal("Story", CurrentScene);
        Assert.Equal(StoryType.INTRODUCE, Find<StoryManager>().storyType);
        Assert.Equal("BOY2_0", Find<StoryManager>().fileName);
    }

    [Fact]
    public void Picking_another_boy_asks_first_and_the_fifth_is_locked_until_black()
    {
        // A run with boy 1 already exists, so picking boy 3 must bring up the change warning, and
        // No keeps BOY1.
        StartRun(1, 3);
        ReadyMain();
        Run("tap Main.OnClickBtContinue", "wait 1", "tap Select_Phone.OnClickBtLogin", "tap IconSelect#3.OnClickIcon", "tap PopupSelect.OnClickSelect");
        Assert.Equal("Change your character?", Find<PopupWarn>().labelDescription.text);
        Run("tap PopupWarn.OnClickBtNo", "wait 1");
        Assert.Equal(CharacterList.BOY1, Save.who);

        Run("back");
        Assert.Contains("Toast: Elliot opens at the Black grade", Run("tap IconSelect#5.OnClickIcon"));
        // The locked fifth icon shows a toast and opens no PopupSelect.
        Assert.Throws<GamePlayer.PlayerException>(() => Find<PopupSelect>());

        // 700 membership points reach the Black grade, after which icon #5 opens PopupSelect for
        // BOY5.
        Save.membershipPoint = 700;
        Run("back", "back", "wait 1", "tap Main.OnClickBtContinue", "wait 1", "tap Select_Phone.OnClickBtLogin", "tap IconSelect#5.OnClickIcon");
        Assert.Equal(CharacterList.BOY5, Find<PopupSelect>().who);
    }
}
