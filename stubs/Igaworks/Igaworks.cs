// Stand-in for the IGAWorks SDK: the LiveOps popup shows nothing and logs what it was asked.
using UnityEngine;

namespace IgaworksUnityAOS
{
    public class IgaworksUnityPluginAOS
    {
        public static class LiveOps
        {
            public static void showPopUp(string spaceKey)
            {
                Debug.Log("LiveOps popup asked for: " + spaceKey);
            }
        }
    }
}
