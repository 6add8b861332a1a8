/// <summary>
/// 横幅广告（交给 TorvadorAdManager）
/// </summary>
public class ADBannerManager
{
    /// <summary>
    /// Created lazily on first access to Instance; the private constructor means no other code can
    /// make another one.
    /// </summary>
    private static ADBannerManager ms_Instance;

    private ADBannerManager()
    {
    }

    public static ADBannerManager Instance
    {
        get
        {
            if (ms_Instance == null)
            {
                ms_Instance = new ADBannerManager();
            }
            return ms_Instance;
        }
    }

    public void ShowBanner()
    {
        //已去广告不再显示
        if (GameDataModule.IsShowRemoveAD())
        {
            SetBannerVisible(true);
        }
    }

    public void HideBanner()
    {
        SetBannerVisible(false);
    }

    /// <summary>
    /// 横幅由 TorvadorAdManager 固定在底部居中，无位置需要重设
    /// </summary>
    public void ResetBannerPos()
    {
    }

    public void DestoryBannerRightNow()
    {
        SetBannerVisible(false);
    }

    private void SetBannerVisible(bool visible)
    {
        // When TorvadorAdManager has no instance, the call does nothing, so showing or hiding
        // before it exists has no effect.
        if (TorvadorAdManager.Instance != null)
        {
            TorvadorAdManager.Instance.SetBannerVisible(visible);
        }
    }
}
