/*
 * Drives the home screen: level and star labels, the remove-ads purchase, a settings toggle that
 * shows the music and sound buttons, and navigation to a level or to level select. Music and sound
 * share one stored flag, IsAudioOpen, so either button flips both icons and mutes or unmutes all
 * audio through AudioListener.volume. The purchase callback reacts only to its own product ID and
 * treats a duplicate transaction like a success.
 */
using UnityEngine;
using UnityEngine.Purchasing;

public class ttbHomeUIView : MonoBehaviour
{
    public UILabel currentLevelTipLabel;
    public UILabel currentStartTipLabel;

    public UIButton musicButton;
    public UIButton soundButton;
    public UIButton noAdButton;

    public GameObject musicEnableSprite;
    public GameObject musicDisableSprite;
    public GameObject soundEnableSprite;
    public GameObject soundDisableSprite;

    /// <summary>
    /// Starts true so the SetSettingPanelVisible(false) call in RefreshData passes the no-change
    /// check and actually hides the music and sound buttons.
    /// </summary>
    private bool m_IsSettingPanelVisible = true;

    public void RefreshData()
    {
        currentLevelTipLabel.text = ModuleManager.GetLevelDataModule().GetCurrentLevelIndex().ToString();
        currentStartTipLabel.text = (LocalDatabase.StarCount).ToString();

        noAdButton.gameObject.SetActive(!LocalDatabase.IsAdBlocked);

        SetSettingPanelVisible(false);
    }

    public void OnNoAdButtonClick()
    {
        TorvadorIAPManager.Instance.BuyProductID("com.torvador.taptapboom.3.99", new PurchaseEvent(OnPurchaseFinish));
    }

    /// <summary>
    /// Results for other product IDs are ignored; a DuplicateTransaction failure means the item is
    /// already owned, so it also turns on ad blocking.
    /// </summary>
    private void OnPurchaseFinish(PurchaseData purchaseData)
    {
        if (purchaseData.ProductID == "com.torvador.taptapboom.3.99")
        {
            if (purchaseData.Success)
            {
                Debug.Log("Purchase succeed. Product ID: " + purchaseData.ProductID);
                LocalDatabase.IsAdBlocked = true;
                noAdButton.gameObject.SetActive(false);
            }
            else if (purchaseData.FailureReason == PurchaseFailureReason.DuplicateTransaction)
            {
                Debug.Log("Purchase failed. 重复购买： " + purchaseData.ProductID);
                LocalDatabase.IsAdBlocked = true;
                noAdButton.gameObject.SetActive(false);
            }

            // Sent for every result with this product ID, whether it succeeded or not.
            AnalyticsEventSender.Instance.PurchaseValidation("USD", 399, "NonConsumable", "com.torvador.taptapboom.3.99", "RemoveAd", purchaseData.Receipt, string.Empty);
        }
    }

    public void OnSettingButtonClick()
    {
        ZS_AudioController.Instantiate().PlayEffectAudio("PackFolder/Sound/anniu");
        SetSettingPanelVisible(!m_IsSettingPanelVisible);
    }

    private void SetSettingPanelVisible(bool visiable)
    {
        // A call with the current state does nothing.
        if (m_IsSettingPanelVisible == visiable)
        {
            return;
        }

        musicButton.gameObject.SetActive(visiable);
        soundButton.gameObject.SetActive(visiable);

        if (visiable)
        {
            // Both icons are set from the one stored audio flag each time the panel is shown.
            var enable = IsMusicEnable();
            SetMusicButtonState(enable);
            SetSoundButtonState(enable);
        }
        m_IsSettingPanelVisible = visiable;
    }

    public void OnEnterLevelButtonClick()
    {
        ZS_AudioController.Instantiate().PlayEffectAudio("PackFolder/Sound/anniu");
        ZS_Entity<ZS_ViewSystemController>.GetEntity().CloseView("HomeUIViewModule");
        // Passes null, while ttbLevelSelectUIView passes a "chapter|level" string.
        ttbGameController.Instance.EnterLevel(null);
    }

    public void OnEnterLeveSelectButtonClick()
    {
        ZS_AudioController.Instantiate().PlayEffectAudio("PackFolder/Sound/anniu");
        ZS_Entity<ZS_ViewSystemController>.GetEntity().OpenView("LevelSelectUIViewModule");
        ZS_Entity<ZS_ViewSystemController>.GetEntity().CloseView("HomeUIViewModule");
    }

    public void OnMusicButtonClick()
    {
        // Flips the shared flag: with audio on, both icons switch to disabled, IsAudioOpen becomes
        // false and AudioListener.volume drops to 0; a second click restores 1.
        var enable = IsMusicEnable();
        SetMusicButtonState(!enable);
        //音乐和声音开关一起
        SetSoundButtonState(!enable);

        ModuleManager.GetExcelDataModule().SetIsAudioOpen(!enable);
        AudioListener.volume = enable ? 0 : 1;
    }

    public void OnSoundButtonClick()
    {
        // Reads the same flag as the music button, so this toggles exactly as OnMusicButtonClick
        // does.
        var enable = IsSoundEnable();
        SetMusicButtonState(!enable);
        SetSoundButtonState(!enable);

        ModuleManager.GetExcelDataModule().SetIsAudioOpen(!enable);
        AudioListener.volume = enable ? 0 : 1;
    }

    private bool IsMusicEnable()
    {
        return ModuleManager.GetExcelDataModule().IsAudioOpen;
    }

    private bool IsSoundEnable()
    {
        return ModuleManager.GetExcelDataModule().IsAudioOpen;
    }

    private void SetMusicButtonState(bool open)
    {
        if (open)
        {
            musicEnableSprite.SetActive(true);
            musicDisableSprite.SetActive(false);
        }
        else
        {
            musicEnableSprite.SetActive(false);
            musicDisableSprite.SetActive(true);
        }
    }

    private void SetSoundButtonState(bool open)
    {
        if (open)
        {
            soundEnableSprite.SetActive(true);
            soundDisableSprite.SetActive(false);
        }
        else
        {
            soundEnableSprite.SetActive(false);
            soundDisableSprite.SetActive(true);
        }
    }
}
