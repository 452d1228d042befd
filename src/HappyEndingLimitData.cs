/// <summary>
/// Pairs a CharacterList value with an int limit point, with no logic.
/// </summary>
public class HappyEndingLimitData
{
    public CharacterList who;
    public int limitPoint;
}
