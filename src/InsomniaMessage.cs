/// <summary>
/// Holds a day, percent, message text and icon name, with no range checks.
/// </summary>
public class InsomniaMessage
{
    public int day;
    public int percent;
    public string message;
    public string iconName;
}
