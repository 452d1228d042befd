/*
 * Declares the operations that a platform-specific Adjust implementation supplies, from starting
 * with a config to tracking events and reading device identifiers.
 */
using System;

using UnityEngine;

namespace com.adjust.sdk {
    public interface IAdjust {

        bool isEnabled();

        string getAdid();

        AdjustAttribution getAttribution();

        void onPause();

        void onResume();

        void sendFirstPackages();

        void setEnabled(bool enabled);

        void setOfflineMode(bool enabled);

        void setDeviceToken(string deviceToken);

        void start(AdjustConfig adjustConfig);

        void trackEvent(AdjustEvent adjustEvent);

        string getIdfa();

        void setReferrer(string referrer);

        /// <summary>
        /// Returns the ad id through the callback rather than as a return value.
        /// </summary>
        void getGoogleAdId (Action<string> onDeviceIdsRead);
    }
}
