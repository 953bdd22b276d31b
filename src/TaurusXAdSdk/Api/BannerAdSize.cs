using UnityEngine;

namespace TaurusXAdSdk.Api
{
    /**
     * The enums of predefined banner ad sizes.
     */
    public enum BannerAdSize
    {

        /// <summary>
        /// No explicit values: BANNER_320_50 is 0 and each later size adds one, so BANNER_300_250
        /// is 1 and SMART_BANNER is 5. A default BannerAdSize is BANNER_320_50, and reordering
        /// renumbers everything.
        /// </summary>
        BANNER_320_50,

        /**
     * The ad size of 300x250.
     */
        BANNER_300_250,

        /**
     * The ad size of 320x100, It's width is 320 device independent pixels (dips)
     * and its height is 100dips.
     */
        BANNER_320_100,

        /**
     * The ad size of 468x60, It's width is 468dips and its height is 60dips.
     */
        BANNER_468_60,

        /**
     * The ad size of 728x90, It's width is 728dips and its height is 90dips.
     */
        BANNER_728_90,

        /**
     * The ad size of smart banner: Its width and height are device dependent. Get
     * more info from Google AdMob.
     */
        SMART_BANNER,
    }
}
