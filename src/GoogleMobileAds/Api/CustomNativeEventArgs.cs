/*
 * Event data naming the CustomNativeTemplateAd that raised the event; nativeAd is null until it is
 * set after construction.
 */
using System;

namespace GoogleMobileAds.Api
{
    /// <summary>
    /// CustomNative event arguments.
    /// </summary>
    public class CustomNativeEventArgs : EventArgs
    {

        public CustomNativeEventArgs()
        {

        }

        /// <summary>
        /// CustomNativeTemplateAd that triggered the event.
        /// </summary>
		public CustomNativeTemplateAd nativeAd
		{
			get;
			set;
		}


    }
}
