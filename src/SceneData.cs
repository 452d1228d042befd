/// <summary>
/// Where a character's run stands: the day (from 1) and what was done on it.
/// </summary>
public class SceneData
{
    public int who;
    public int day = 1;
    public bool isDoSelect;
    public bool isDoSleep;
    public bool isDoEnterStory;
}
