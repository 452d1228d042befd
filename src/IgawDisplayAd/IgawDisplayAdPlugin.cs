/*
 * Bridges static C# calls to an Android-side class for ending ads and global ad settings, and
 * relays that side's callbacks back to static C# delegates. init must run first: it creates the
 * persistent host GameObject and the AndroidJavaClass handle that every other static method calls
 * through. Awake keeps only the first component instance alive across scene loads. The three
 * ForUnity methods receive string messages on that host and fire the matching delegate only when a
 * subscriber is set.
 */
using UnityEngine;
using IgawDisplayAd;
using IgawDisplayAd.OneSpot;
using IgawDisplayAd.PopupAd;
using IgawDisplayAd.NativeAd;
using IgawDisplayAd.Interstitial;
using IgawDisplayAd.Common;

namespace IgawDisplayAd
{
		public class IgawDisplayAdPlugin : MonoBehaviour
		{
				public delegate void onBtnClickListener (bool finish);

				public static onBtnClickListener OnBtnClickListener;

				public delegate void onEndingAdShowed ();

				public static onEndingAdShowed OnEndingAdShowed;

				public delegate void onEndingAdFailedToShow ();

				public static onEndingAdFailedToShow OnEndingAdFailedToShow;

				private static IgawDisplayAdPlugin igawDisplayAdPluginInstance;
				private static AndroidJavaClass igawDisplayAdPluginClass;

				/// <summary>
				/// Counts instances ever awakened and is never decremented, so only the first
				/// component in the process gets index 0.
				/// </summary>
				private static int numOfObject = 0;
				private int currentObjectIndex;

				void Awake ()
				{
						currentObjectIndex = numOfObject;
						numOfObject++;

						// The first instance survives scene loads; a later one, for example a
						// second copy placed in a scene, gets index 1 and destroys its GameObject.
						if (currentObjectIndex == 0) {
								DontDestroyOnLoad (gameObject);
						} else {
								Destroy (gameObject);
						}
				}

				public static void init ()
				{
						if (igawDisplayAdPluginInstance == null) {
								// AddComponent runs Awake at once; if another component has
								// already awakened, this one gets a nonzero index and its object
								// is destroyed.
								igawDisplayAdPluginInstance = new GameObject ("IgawDisplayAdPlugin").AddComponent<IgawDisplayAdPlugin> ();
						}
						// The handle is created once, but the native init below still runs on
						// every init call.
						if (igawDisplayAdPluginClass == null) {
								Debug.Log ("igawDisplayAdPluginClass Create!!!");
								igawDisplayAdPluginClass = new AndroidJavaClass ("com.igaworks.displayad.common.unity.IgawDisplayAdUnity");
						} else {
								Debug.Log ("igawDisplayAdPluginClass Already Created!!!");
						}

						Debug.Log ("igawDisplayAdPluginClass Call init()!!!");
						igawDisplayAdPluginClass.CallStatic ("init");
				}

				public static void destroy ()
				{
						Debug.Log ("igawDisplayAdPluginClass Call destroy!!!");
						// Calls made before init dereference a null handle; every static method
						// here passes its arguments straight to the same-named static Java method.
						igawDisplayAdPluginClass.CallStatic ("destroy");
				}

				public static void showEndingAd (string spotKey)
				{
						Debug.Log ("igawDisplayAdPluginClass Call showEndingAd!!!");
						igawDisplayAdPluginClass.CallStatic ("showEndingAd", spotKey);
				}

				public static void showEndingAd (string spotKey, bool hideEndingAdNormalPopup)
				{
						Debug.Log ("igawDisplayAdPluginClass Call showEndingAd!!!");
						igawDisplayAdPluginClass.CallStatic ("showEndingAd", spotKey, hideEndingAdNormalPopup);
				}

				public static void setRefreshTime (int seconds)
				{
						Debug.Log ("igawDisplayAdPluginClass Call setRefreshTime!!!");
						igawDisplayAdPluginClass.CallStatic ("setRefreshTime", seconds);
				}

				public static void setLocation (double latitude, double longitude)
				{
						Debug.Log ("igawDisplayAdPluginClass Call setLocation!!!");
						igawDisplayAdPluginClass.CallStatic ("setLocation", latitude, longitude);
				}

				public static void setSensorLandscapeEnable (bool isSensorLandscapeEnable)
				{
						Debug.Log ("igawDisplayAdPluginClass Call setSensorLandscapeEnable!!!");
						igawDisplayAdPluginClass.CallStatic ("setSensorLandscapeEnable", isSensorLandscapeEnable);
				}

				public static void setEndingAdEventCallbackListener (string spotKey)
				{
						Debug.Log ("igawDisplayAdPluginClass Call setEndingAdEventCallbackListener !!!");
						igawDisplayAdPluginClass.CallStatic ("setEndingAdEventCallbackListener", spotKey);
				}

				public static void setEndingAdResultCallbackListener (string spotKey)
				{
						Debug.Log ("igawDisplayAdPluginClass Call setEndingAdResultCallbackListener !!!");
						igawDisplayAdPluginClass.CallStatic ("setEndingAdResultCallbackListener", spotKey);
				}


				//	======================================
				//		Android Native Callback Methods
				//	======================================

				public void OnBtnClickListenerForUnity (string finish)
				{
						Debug.Log ("igawDisplayAdPluginClass Call OnBtnClickListenerForUnity !!!");
						if (OnBtnClickListener != null) {
								// The comparison is exact and case-sensitive: "true" gives true,
								// while "True", "1" or an empty string give false; a null string
								// throws here, but only when a subscriber is set.
								if (finish.Equals ("true")) {
										OnBtnClickListener(true);
								} else {
										OnBtnClickListener(false);
								}
						} 
				}

				public void OnEndingAdShowedForUnity (string result)
				{
						// The result string is ignored, as in the failure callback below.
						Debug.Log ("igawDisplayAdPluginClass Call OnEndingAdShowedForUnity !!!");
						if (OnEndingAdShowed != null) {
								OnEndingAdShowed ();
						} 
				}

				public void OnEndingAdFailedToShowForUnity (string result)
				{
						Debug.Log ("igawDisplayAdPluginClass Call OnEndingAdFailedToShowForUnity !!!");
						if (OnEndingAdFailedToShow != null) {
								OnEndingAdFailedToShow ();
						} 
				}
		}
}
