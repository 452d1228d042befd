/// <summary>
/// 오디오 데이타를 관리한다   </summary>
public class AudioData
{
    public int index;
    public string name;
    /// <summary>
    /// price and membershipPoint are long, so values may exceed int range.
    /// </summary>
    public long price;
    public long membershipPoint;
}
