/// <summary>
/// 激励视频（交给 TorvadorAdManager），结果以 EventNameList.OnViewVideo 发给界面
/// </summary>
public class IronSourceEvents
{
    /// <summary>
    /// Created lazily on first Instance access; the private constructor prevents any other
    /// instance.
    /// </summary>
    private static IronSourceEvents ms_Instance;

    private IronSourceEvents()
    {
    }

    public static IronSourceEvents Instance
    {
        get
        {
            if (ms_Instance == null)
            {
                ms_Instance = new IronSourceEvents();
            }
            return ms_Instance;
        }
    }

    /// <summary>
    /// Only checks that the ad manager singleton exists, not that a video is loaded.
    /// </summary>
    public bool isReadyVideoAd()
    {
        return TorvadorAdManager.Instance != null;
    }

    public void showVideoAD()
    {
        TorvadorAdManager.Instance.ShowRewardVideoAd(OnRewardVideoAdDismissed);
    }

    /// <summary>
    /// TorvadorAdManager 在插屏关闭或加载失败后自己请求下一个，这里无需再请求
    /// </summary>
    public void LoadInterstitial()
    {
    }

    /// <summary>
    /// Close is dispatched after every dismissal and Reward comes first only when rewarded, so a
    /// completed view sends Reward then Close.
    /// </summary>
    private void OnRewardVideoAdDismissed(bool reward)
    {
        if (reward)
        {
            EventDispatcher.Instance.InvokeTrigger(EventNameList.OnViewVideo, VideoCallBack.Reward);
        }
        EventDispatcher.Instance.InvokeTrigger(EventNameList.OnViewVideo, VideoCallBack.Close);
    }
}
