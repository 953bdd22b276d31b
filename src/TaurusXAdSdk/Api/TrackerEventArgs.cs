using System;
using UnityEngine;

namespace TaurusXAdSdk.Api
{
    /// <summary>
    /// Track event.
    /// </summary>
    public class TrackerEventArgs : EventArgs
    {
        /// <summary>
        /// Gets or sets the  TrackerInfo.
        /// </summary>
        /// <value>The tracker info.</value>
        public TrackerInfo TrackerInfo {
            // Has a public setter; nothing here checks or defaults the value.
            get;
            set;
        }
    }
}
