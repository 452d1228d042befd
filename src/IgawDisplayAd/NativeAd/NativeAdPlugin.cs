/*
 * Wraps one Android-side native ad object created with the current activity and a callback proxy
 * around the given listener. Every method forwards a same-named call to that object and keeps no
 * state beyond the reference. Load results reach the listener through the proxy rather than
 * returning from loadAd, while the getters return whatever string the Java method yields.
 */
using System;
using UnityEngine;

namespace IgawDisplayAd.NativeAd
{
		internal class NativeAdPlugin
		{
				private AndroidJavaObject nativeAd;

				public NativeAdPlugin (INativeAdEventCallbackListener listener)
				{
						AndroidJavaClass unityPlayer = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
						AndroidJavaObject context = unityPlayer.GetStatic<AndroidJavaObject> ("currentActivity");

						nativeAd = new AndroidJavaObject ("com.igaworks.displayad.nativead.unity.IgawNativeAdUnity", context, new NativeAdEventCallbackListener (listener));
				}

				public void create (string spotkey)
				{
						nativeAd.Call ("create", spotkey);
				}

				public void loadAd ()
				{
						nativeAd.Call ("loadAd");
				}

				public void destroyAd ()
				{
						nativeAd.Call ("destroyAd");
				}

				public String getNativeAdContents ()
				{
						// The generic Call form is needed to get a return value; the non-generic
						// form used by the other methods discards it.
						String str = nativeAd.Call<String> ("getNativeAdContents");
						return str;
				}

				public String getNativeAdImpressionURL ()
				{
						String str = nativeAd.Call<String> ("getNativeAdImpressionURL");
						return str;
				}

				public String getNativeAdClickURL ()
				{
						String str = nativeAd.Call<String> ("getNativeAdClickURL");
						return str;
				}

				public void impressionAction ()
				{
						nativeAd.Call ("impressionAction");
				}

				public void clickAction ()
				{
						nativeAd.Call ("clickAction");
				}
		}
}
