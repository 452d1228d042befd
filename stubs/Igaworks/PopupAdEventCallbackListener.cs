// Stand-in for the IGAWorks popup-ad callback proxy, the sibling of the interstitial, native and
// one-spot listeners: it hands the ad's callbacks on to the game's listener.
using UnityEngine;
using IgawDisplayAd.Common;

namespace IgawDisplayAd.PopupAd
{
    internal class PopupAdEventCallbackListener : AndroidJavaProxy
    {
        public const string ANDROID_UNITY_COMMON_CALLBACK_CLASS_NAME = "com.igaworks.displayad.common.unity.IgawDisplayAdUnityCallbackListener";

        private IEventCallbackListener listener;

        internal PopupAdEventCallbackListener(IEventCallbackListener listener) : base(ANDROID_UNITY_COMMON_CALLBACK_CLASS_NAME)
        {
            this.listener = listener;
        }

        void AdLoadSuccess()
        {
            if (listener != null) listener.AdLoadSuccess();
        }

        void AdLoadFailed(int errorCode, string errorMessage)
        {
            if (listener != null) listener.AdLoadFailed(errorCode, errorMessage);
        }

        void AdClose()
        {
            if (listener != null) listener.AdClose();
        }
    }
}
