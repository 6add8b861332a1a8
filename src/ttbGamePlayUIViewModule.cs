/*
 * Connects the scene's gameplay heads-up display to the view system. Opening it swaps the UI
 * particle panel for the gameplay one, and closing it swaps them back. Star-count events go to the
 * view only once ViewInit has set it. A banner ad is shown on open past level 30 unless ads are
 * blocked.
 */
using UnityEngine;

public class ttbGamePlayUIViewModule : ZS_VIEW_INTERFACE, ILanguage, ZS_EVENT_EXECUTE
{
    public string GetName()
    {
        return "GameplayUIViewModule";
    }

    public void OperateEvent(ZS_EVENTDATA eventObject)
    {
        // The view is null until ViewInit runs, so earlier events are dropped.
        if (m_GamePlayUIView != null)
        {
            m_GamePlayUIView.OnOperateEvent(eventObject);
        }
    }

    public void RegisterEvents(ZS_EVENT_MANAGER eventObj)
    {
        eventObj.EventRegister((int)EventNameList.e_UpdateStarCount, this);
    }

    public void ViewClose()
    {
        GameLauncher.instance.UIParticlePanel.SetActive(true);
        GameLauncher.instance.GameplayParticlePanel.SetActive(false);
        // Hides the banner only if this module showed it.
        if (m_IsDoShowBanner)
        {
            TorvadorAdManager.Instance.SetBannerVisible(false);
        }
    }

    public void ViewDestory()
    {}

    private GameObject m_GameObject;
    private ttbGamePlayUIView m_GamePlayUIView;
    private bool m_IsDoShowBanner;
    public GameObject ViewInit()
    {
        m_GameObject = GameLauncher.instance.GamePlayUI;
        m_GamePlayUIView = m_GameObject.GetComponent<ttbGamePlayUIView>();
        m_GamePlayUIView.OnViewInit();
        return m_GameObject;
    }

    public void ViewOpen()
    {
        GameLauncher.instance.UIParticlePanel.SetActive(false);
        GameLauncher.instance.GameplayParticlePanel.SetActive(true);
        m_GamePlayUIView.OnViewOpen();

        int _currentLevelIndex = ModuleManager.GetLevelDataModule().GetCurrentLevelIndex();
        // Level 31 shows the banner; level 30 does not.
        if (!LocalDatabase.IsAdBlocked && _currentLevelIndex > 30)
        {
            m_IsDoShowBanner = true;
            TorvadorAdManager.Instance.SetBannerVisible(true);
        }
    }

    public void OnLanguageChange(LanguageType languageType)
    {}
}
