using System;
using UnityEngine;

namespace TaurusXAdSdk.Api
{
    /// <summary>
    /// Track ad unit event.
    /// </summary>
    public class TrackerAdUnitEventArgs : EventArgs
    {

        /// <summary>
        /// Gets or sets the  TrackerAdUnitInfo.
        /// </summary>
        /// <value>The ad unit info.</value>
        public TrackerAdUnitInfo TrackerAdUnitInfo {
            // Has a public setter, so code other than the raiser can assign or replace it.
            get;
            set;
        }
    }
}
