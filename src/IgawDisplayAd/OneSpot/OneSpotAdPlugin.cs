/*
 * Creates one Android-side one-spot ad object bound to the current activity and a proxy wrapping
 * the given listener, then shows ads on it by spot key; the proxy's events reach that listener,
 * which may be null.
 */
using UnityEngine;

namespace IgawDisplayAd.OneSpot
{
		internal class OneSpotAdPlugin
		{
				private AndroidJavaObject oneSpotAd;

				public OneSpotAdPlugin (IOneSpotEventCallbackListener listener)
				{
						AndroidJavaClass unityPlayer = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
						AndroidJavaObject context = unityPlayer.GetStatic<AndroidJavaObject> ("currentActivity");

						oneSpotAd = new AndroidJavaObject ("com.igaworks.displayad.common.unity.IgawDisplayAdUnityOneSpot", context, new OneSpotAdEventCallbackListener (listener));
				}

				public void showOneSpotAd (string spotKey)
				{
						oneSpotAd.Call ("showOneSpotAd", spotKey);
				}
		}
}
