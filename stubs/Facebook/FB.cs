// Stand-in for the Facebook SDK: initialisation completes at once; nothing leaves the machine.
namespace Facebook.Unity
{
    public delegate void InitDelegate();

    public delegate void HideUnityDelegate(bool isUnityShown);

    public static class FB
    {
        public static void Init(InitDelegate onInitComplete = null, HideUnityDelegate onHideUnity = null, string authResponse = null)
        {
            if (onInitComplete != null) onInitComplete();
        }
    }
}
