/*
 * Event data for a rewarded-ad payout: Type names the rewarded item and Amount gives its quantity,
 * and they default to null and zero until set.
 */
using System;

namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Reward.
    /// </summary>
    public class Reward : EventArgs
    {
        /// <summary>
        /// Gets or sets the type of the item.
        /// </summary>
        /// <value>The type.</value>
		public string Type { get; set; }

        /// <summary>
        /// Gets or sets the amount.
        /// </summary>
        /// <value>The amount.</value>
		public double Amount { get; set; }

        public Reward()
        {
        }
    }
}
