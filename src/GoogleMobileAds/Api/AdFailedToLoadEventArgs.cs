/*
 * Event data for an ad that failed to load; Message holds the failure text and is null unless set.
 */
using System;

namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Ad failed to load event args.
    /// </summary>
    public class AdFailedToLoadEventArgs : EventArgs
    {

        public AdFailedToLoadEventArgs()
        {
        }

        /// <summary>
        /// Message from the ad failed to load event.
        /// </summary>
        public string Message { get; set; }
    }


}
