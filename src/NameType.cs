/// <summary>
/// The player's name and member code.
/// </summary>
public class NameType
{
    public string firstName;
    public string secondName;
    public string codeNumber;

    public string GetFullName()
    {
        return string.Format("{0} {1}", firstName, secondName);
    }

    public string GetCodeString()
    {
        return codeNumber;
    }
}
