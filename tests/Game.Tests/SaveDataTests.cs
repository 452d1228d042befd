using Xunit;

public class SaveDataTests : GameTest
{
    [Fact]
    public void SetUserName_checks_each_part_and_saves_a_good_name_with_a_code()
    {
        SaveData.NameRespond respond = SaveData.NameRespond.OK;
        Save.SetUserName(new NameType { firstName = "", secondName = "Kim" }, r => respond = r);
        Assert.Equal(SaveData.NameRespond.NULL, respond);
        Save.SetUserName(new NameType { firstName = "Alexandrinaaa", secondName = "Kim" }, r => respond = r);
        Assert.Equal(SaveData.NameRespond.NUMBER, respond);
        Assert.Null(Save.GetUserName());

        Save.SetUserName(new NameType { firstName = "Mina", secondName = "Kim" }, r => respond = r);
        Assert.Equal(SaveData.NameRespond.OK, respond);
        NameType saved = Save.GetUserName();
        Assert.Equal("Mina Kim", saved.GetFullName());
        Assert.Matches("^[0-9][A-Z][0-9]{5}$", saved.GetCodeString());
    }
}
