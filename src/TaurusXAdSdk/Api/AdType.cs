/*
 * Defines the ad format enum and the splash screen orientation enum, each with a zero member for
 * unknown or unspecified.
 */
using UnityEngine;

namespace TaurusXAdSdk.Api
{
    public enum AdType
    {
        /// <summary>
        /// Zero is also the default of an uninitialized AdType, so such a value reads as Unknown.
        /// </summary>
        Unknown = 0,
        Banner,
        Interstitial,
        Native,
        RewardedVideo,
        MixView,
        MixFullScreen,
        Splash,
        FeedList,
    }

    public enum SplashOrientation
    {
        Unspecified = 0,
        /**
     * Portrait.
     */
        Portrait,

        /**
     * Landscape.
     */
        Landscape,
    }
}
