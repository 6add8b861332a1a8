// Stand-in for the MoPub Unity SDK's MoPubBase: the configuration types given to MoPubAndroid.
using System.Collections.Generic;

public class MoPubBase
{
    public enum AdPosition { BottomCenter }

    public enum AdvancedBidder { AdMob, Facebook }

    public enum RewardedNetwork { AdMob, Facebook }

    public struct SdkConfiguration
    {
        public string AdUnitId;
        public AdvancedBidder[] AdvancedBidders;
        public RewardedNetwork[] NetworksToInit;
        public MediationSetting[] MediationSettings;
    }

    public class MediationSetting : Dictionary<string, object>
    {
        public class AdMob : MediationSetting
        {
        }
    }
}
