/*
 * Shows a confirm-to-quit dialog. While it is open, Time.timeScale is 0, which pauses time-scaled
 * updates, and closing sets it back to 1. Labels are filled from LanguageManager on open and again
 * whenever event 24 arrives after registration. Yes quits the application and Cancel closes the
 * view, and each plays the same click sound.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ExitViewModule : ZS_VIEW_INTERFACE, ILanguage, ZS_EVENT_EXECUTE
{
	private GameObject m_gameObject;

	private Dictionary<string, GameObject> m_gameobjectDic;

	private GameObject YesButton;

	private GameObject CancelButton;

	private UILabel m_endGameTxt;

	private UILabel m_yesLabel;

	private UILabel m_cancelLabel;

	public void ViewDestory()
	{
	}

	public GameObject ViewInit()
	{
		m_gameObject = UnityEngine.Object.Instantiate(LoadController.Load<GameObject>("GamePrefab/UIView/UIEndUIView"));
		m_gameobjectDic = ViewTools.collectAllGameObjects(m_gameObject);
		YesButton = m_gameobjectDic["YesButton"];
		CancelButton = m_gameobjectDic["CancelButton"];
		m_endGameTxt = m_gameobjectDic["EndGameTxt"].GetComponent<UILabel>();
		m_yesLabel = m_gameobjectDic["YesTxt"].GetComponent<UILabel>();
		m_cancelLabel = m_gameobjectDic["CancelTxt"].GetComponent<UILabel>();
		UIEventListener.Get(YesButton).onClick = YesButtonClick;
		UIEventListener.Get(CancelButton).onClick = CancelButtonClick;
		return m_gameObject;
	}

	public string GetName()
	{
		return ViewNames.EXIT_VIEW;
	}

	public void ViewOpen()
	{
		Time.timeScale = 0f;
		OnLanguageChange(ZS_Entity<ZS_DataSystemController>.GetEntity().GetDataModule<LanguageDataModule>(DataNames.LANGUAGE).CurrentLanguage);
	}

	public void ViewClose()
	{
		// Restores 1 whatever the scale was before the dialog opened.
		Time.timeScale = 1f;
	}

	public void RegisterEvents(ZS_EVENT_MANAGER eventSystem)
	{
		eventSystem.EventRegister(24, this);
	}

	public void OperateEvent(ZS_EVENTDATA eventObject)
	{
		// Events that arrive before ViewInit has built the prefab are ignored.
		if (!(m_gameObject == null))
		{
			int eventId = eventObject.m_eventId;
			if (eventId == 24)
			{
				// The payload must be a LanguageType; the label setters ignore it and read the
				// current texts from LanguageManager.
				LanguageType languageType = (LanguageType)eventObject.m_eventObject;
				OnLanguageChange(languageType);
			}
		}
	}

	private void YesButtonClick(GameObject obj)
	{
		Application.Quit();
		ZS_AudioController.Instantiate().PlayEffectAudio("PackFolder/Sound/anniu");
	}

	private void CancelButtonClick(GameObject obj)
	{
		ZS_Entity<ZS_ViewSystemController>.GetEntity().CloseView(ViewNames.EXIT_VIEW);
		ZS_AudioController.Instantiate().PlayEffectAudio("PackFolder/Sound/anniu");
	}

	private void SetEndTheGameLabel()
	{
		// Each setter skips its label when that label has not been assigned.
		if (m_endGameTxt != null)
		{
			m_endGameTxt.text = LanguageManager.GetInfoByID(10);
		}
	}

	private void SetYesLabel()
	{
		if (m_yesLabel != null)
		{
			m_yesLabel.text = LanguageManager.GetInfoByID(11);
		}
	}

	private void SetCancelLabel()
	{
		if (m_cancelLabel != null)
		{
			m_cancelLabel.text = LanguageManager.GetInfoByID(12);
		}
	}

	public void OnLanguageChange(LanguageType languageType)
	{
		// The three setters are independent, so their order does not matter.
		SetEndTheGameLabel();
		SetYesLabel();
		SetCancelLabel();
	}
}
