/*
 * Relays one-spot ad events from Android to an IOneSpotEventCallbackListener through a proxy for
 * the named Java interface. Each of the four events is logged and then forwarded when a listener
 * is set. VideoComplete is added to the load, failure and close events that the interstitial proxy
 * also reports.
 */
using UnityEngine;

namespace IgawDisplayAd.OneSpot
{
		internal class OneSpotAdEventCallbackListener : AndroidJavaProxy
		{
				public const string ANDROID_UNITY_COMMON_ONESPOT_CALLBACK_CLASS_NAME = "com.igaworks.displayad.common.unity.IgawDisplayAdUnityOneSpotCallbackListener";

				private IOneSpotEventCallbackListener listener;

				internal OneSpotAdEventCallbackListener (IOneSpotEventCallbackListener listener) : base (ANDROID_UNITY_COMMON_ONESPOT_CALLBACK_CLASS_NAME)
				{
						this.listener = listener;
				}

				void AdLoadSuccess ()
				{
						Debug.Log ("OneSpotAdEventCallbackListener : AdLoadSuccess");
						if (listener != null) {
								listener.AdLoadSuccess ();
						} 
				}

				void AdLoadFailed (int errorCode, string errorMessage)
				{
						Debug.Log ("OneSpotAdEventCallbackListener : AdLoadFailed : errorCode > " + errorCode
				                           + ", errorMessage > " + errorMessage);
						if (listener != null) {
								listener.AdLoadFailed (errorCode, errorMessage);
						} 
				}

				void AdClose ()
				{
						Debug.Log ("OneSpotAdEventCallbackListener : AdClose");
						if (listener != null) {
								listener.AdClose ();
						} 
				}

				/// <summary>
				/// Carries no arguments; the listener learns only that a video finished.
				/// </summary>
				void VideoComplete ()
				{
						Debug.Log ("OneSpotAdEventCallbackListener : VideoComplete");
						if (listener != null) {
								listener.VideoComplete ();
						} 
				}
		}
}
