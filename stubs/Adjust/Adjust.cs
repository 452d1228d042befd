// Stand-in for the Adjust SDK types that the game's copy of its interface names.
namespace com.adjust.sdk
{
    public class AdjustConfig { }

    public class AdjustEvent { }

    public class AdjustAttribution { }
}
