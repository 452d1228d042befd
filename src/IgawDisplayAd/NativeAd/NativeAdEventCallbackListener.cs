/*
 * Receives native ad load results from Android through a proxy and passes them to an
 * INativeAdEventCallbackListener. On success the eleven ad fields arrive as separate arguments and
 * are forwarded unchanged and in the same order; on failure the error code and message are
 * forwarded.
 */
using UnityEngine;

namespace IgawDisplayAd.NativeAd
{
		internal class NativeAdEventCallbackListener : AndroidJavaProxy
		{
				public const string ANDROID_NATIVEAD_CALLBACK_CLASS_NAME = "com.igaworks.displayad.nativead.unity.IgawNativeAdUnityCallbackListener";

				private INativeAdEventCallbackListener listener;

				internal NativeAdEventCallbackListener (INativeAdEventCallbackListener listener) : base (ANDROID_NATIVEAD_CALLBACK_CLASS_NAME)
				{
					
						this.listener = listener;
				}

				/// <summary>
				/// The proxy finds this method by name and argument types, so changing the
				/// signature stops it from being called.
				/// </summary>
				void AdLoadSuccess (string title, string iconImgURL, int iconHeight, int iconWidth,
						string summary_description, string detail_description, string screenshotsImgURL, int screenShotsHeight, int screenShotsWidth, string rating, string action)
				{
					Debug.Log ("NativeAdEventCallbackListener : AdLoadSuccess");
					if(listener != null) {
						listener.AdLoadSuccess(title, iconImgURL, iconHeight, iconWidth, summary_description, detail_description, screenshotsImgURL, screenShotsHeight, screenShotsWidth, rating, action);
					} 
				}	
				
				void AdLoadFailed (int errorCode, string errorMessage)
				{
					Debug.Log ("NativeAdEventCallbackListener : AdLoadFailed : errorCode > " + errorCode
			                           + ", errorMessage > " + errorMessage);
					if(listener != null) {
						listener.AdLoadFailed (errorCode, errorMessage);
					} 
				}
		}
}
