/// <summary>
/// An analytics key (Adjust) looked up by id.
/// </summary>
public class statisticsData
{
    public string id;
    public string adjustKey;
}
