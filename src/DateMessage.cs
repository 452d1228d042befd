/// <summary>
/// Bundles three numbered entries for the CharacterList value in who, each made of a message string
/// plus month, day, weekday, time and AM/PM fields; nothing here checks or links them.
/// </summary>
public class DateMessage
{
    public CharacterList who;

    public string ment1;
    public int month1;
    public int day1;
    public string dayOfWeek1;
    public string time1;
    public string AmPm1;

    public string ment2;
    public int month2;
    public int day2;
    public string dayOfWeek2;
    public string time2;
    public string AmPm2;

    public string ment3;
    public int month3;
    public int day3;
    public string dayOfWeek3;
    public string time3;
    public string AmPm3;
}
