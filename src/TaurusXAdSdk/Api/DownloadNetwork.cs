using UnityEngine;

namespace TaurusXAdSdk.Api
{
    /// <summary>
    /// Ad download network.
    /// </summary>
    public enum DownloadNetwork
    {
        /// <summary>
        /// Values start at 1, so a default DownloadNetwork is 0, which names no member.
        /// </summary>
        NONE = 1,
        /**
     * Allow all network.
     */
        ALL = 2,

        /**
     * Allow WIFI.
     */
        WIFI = 3,

        /**
     * Allow mobile network.
     */
        MOBILE = 4
    }
}
