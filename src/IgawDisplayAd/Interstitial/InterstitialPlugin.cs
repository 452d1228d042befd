/*
 * Shows interstitial ads through an Android-side object and forwards its load and close events to
 * a C# IEventCallbackListener. The constructor builds that Java object with the current activity
 * and a proxy wrapping the listener, so events can arrive only after construction.
 * showInterstitialAd then forwards a spot key by method name.
 */
using UnityEngine;

using IgawDisplayAd.Common;

namespace IgawDisplayAd.Interstitial
{
		internal class InterstitialPlugin
		{
				private AndroidJavaObject interstitialAd;

				public InterstitialPlugin (IEventCallbackListener listener)
				{
						AndroidJavaClass unityPlayer = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
						AndroidJavaObject context = unityPlayer.GetStatic<AndroidJavaObject> ("currentActivity");

						interstitialAd = new AndroidJavaObject ("com.igaworks.displayad.common.unity.IgawDisplayAdUnityInterstitial", context, new InterstitialEventCallbackListener (listener));
				}

				public void showInterstitialAd (string spotkey)
				{
						interstitialAd.Call ("showInterstitialAd", spotkey);
				}
		}

		internal class InterstitialEventCallbackListener : AndroidJavaProxy
		{
				public const string ANDROID_UNITY_COMMON_CALLBACK_CLASS_NAME = "com.igaworks.displayad.common.unity.IgawDisplayAdUnityCallbackListener";

				private IEventCallbackListener listener;

				/// <summary>
				/// The base constructor names the Java interface this proxy implements; Java calls
				/// to that interface are routed to the same-named private methods below.
				/// </summary>
				internal InterstitialEventCallbackListener (IEventCallbackListener listener) : base (ANDROID_UNITY_COMMON_CALLBACK_CLASS_NAME)
				{
						this.listener = listener;
				}

				void AdLoadSuccess ()
				{
						Debug.Log ("InterstitialEventCallbackListener : AdLoadSuccess");
						// A null listener is allowed; events are then only logged.
						if (listener != null) {
								listener.AdLoadSuccess ();
						} 
				}

				void AdLoadFailed (int errorCode, string errorMessage)
				{
						Debug.Log ("InterstitialEventCallbackListener : AdLoadFailed : errorCode > " + errorCode
						+ ", errorMessage > " + errorMessage);
						if (listener != null) {
								listener.AdLoadFailed (errorCode, errorMessage);
						} 
				}

				void AdClose ()
				{
						Debug.Log ("InterstitialEventCallbackListener : AdClose");
						if (listener != null) {
								listener.AdClose ();
						} 
				}
		}
}
