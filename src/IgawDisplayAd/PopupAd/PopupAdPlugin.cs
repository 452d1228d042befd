/*
 * Creates one Android-side popup ad object with the current activity and a
 * PopupAdEventCallbackListener built from the given IEventCallbackListener. It then forwards each
 * showPopupAd spot key to that object by method name, and ad events come back through the wrapper.
 */
using UnityEngine;

using IgawDisplayAd.Common;

namespace IgawDisplayAd.PopupAd
{
		internal class PopupAdPlugin
		{
				private AndroidJavaObject popupAd;
				
				public PopupAdPlugin (IEventCallbackListener listener)
				{
						AndroidJavaClass unityPlayer = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
						AndroidJavaObject context = unityPlayer.GetStatic<AndroidJavaObject> ("currentActivity");
						
						popupAd = new AndroidJavaObject ("com.igaworks.displayad.common.unity.IgawDisplayAdUnityPopupAd", context, new PopupAdEventCallbackListener (listener));
				}
				
				public void showPopupAd (string spotkey)
				{
						popupAd.Call ("showPopupAd", spotkey);
				}
		}
}
