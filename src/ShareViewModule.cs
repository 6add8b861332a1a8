/*
 * Shows a share panel: it copies the score text from the report view, fills two localized labels,
 * sets the game data's IsShare flag and spawns the current role's model under a target group. A
 * coroutine started on open closes the panel two seconds later. Event 24 refreshes the labels once
 * the panel exists.
 */
using LocalModels.Bean;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ShareViewModule : ZS_VIEW_INTERFACE, ILanguage, ZS_EVENT_EXECUTE
{
	private GameObject m_gameObject;
	private UILabel m_scoreNumber;
	private UILabel m_scoreLabel;
	private UILabel m_challengeMeLabel;
	private Transform model_Role;
	private Transform group_Target;

	private GameDataModule GetGameDataModule
	{
		get
		{
			return ZS_Entity<ZS_DataSystemController>.GetEntity().GetDataModule<GameDataModule>(DataNames.GAME);
		}
	}

	public string GetName()
	{
		return ViewNames.SHARE;
	}

	public void ViewDestory()
	{
	}

	public GameObject ViewInit()
	{
		this.m_gameObject = UnityEngine.Object.Instantiate<GameObject>(LoadController.Load<GameObject>("GamePrefab/UIView/UIShareUIView"));
		Dictionary<string, GameObject> dictionary = ViewTools.collectAllGameObjects(this.m_gameObject);
		this.m_scoreNumber = dictionary["ScoreNumber"].GetComponent<UILabel>();
		this.m_scoreLabel = dictionary["Score"].GetComponent<UILabel>();
		this.m_challengeMeLabel = dictionary["ChallengeMe"].GetComponent<UILabel>();
		this.group_Target = dictionary["group_RoleTarget"].transform;
		return this.m_gameObject;
	}

	public void ViewOpen()
	{
		// The report view must be available from the view system, because its ScoreNumber text is
		// read directly.
		string text = ZS_Entity<ZS_ViewSystemController>.GetEntity().GetViewModule<ReportViewModule>(ViewNames.REPORT_VIEW).ScoreNumber.text;
		this.m_scoreNumber.text = text;
		this.OnLanguageChange(ZS_Entity<ZS_DataSystemController>.GetEntity().GetDataModule<LanguageDataModule>(DataNames.LANGUAGE).CurrentLanguage);
		// Wait(1f) waits one second and then a further fixed second, so the panel closes two
		// seconds after it opens.
		ZS_CorController.CoroutineInit(ZS_CoroutineType.SHAREVIEWMODULE, this.Wait(1f));
		if (!GetGameDataModule.IsShare)
		{
			GetGameDataModule.IsShare = true;
		}
		// A model left from an earlier open goes back to the skin pool before a new one is
		// spawned, so repeated opens keep one model.
		if (this.model_Role != null)
		{
			PoolManager.instance.poolSkin.Despwan(this.model_Role, false);
			this.model_Role = null;
		}
		// The model name comes from the Gift_Sheet1 entry for the current role's ID, and the same
		// ID is passed to the pool.
		this.model_Role = PoolManager.instance.poolSkin.DoSpawn(ZS_Entity<LocalModels.LocalModelManager>.GetEntity().GetGift_Sheet1ModelInstance().GetElementById(ModuleManager.GetRoleDataModule().GetCurrRole().roleData.ID).RoleModelName, ModuleManager.GetRoleDataModule().GetCurrRole().roleData.ID);
		this.model_Role.parent = this.group_Target;
		this.model_Role.localPosition = Vector3.zero;
		this.model_Role.localScale = Vector3.one;
		// Places the model at the origin of group_Target with unit scale, turned 180 degrees about
		// y.
		this.model_Role.localEulerAngles = new Vector3(0f, 180f, 0f);
	}

	public void ViewClose()
	{
	}

	public void RegisterEvents(ZS_EVENT_MANAGER eventSystem)
	{
		eventSystem.EventRegister(24, this);
	}

	public void OperateEvent(ZS_EVENTDATA eventObject)
	{
		if (this.m_gameObject == null)
		{
			return;
		}
		int eventId = eventObject.m_eventId;
		if (eventId == 24)
		{
			LanguageType languageType = (LanguageType)eventObject.m_eventObject;
			this.OnLanguageChange(languageType);
		}
	}

	private IEnumerator Wait(float time)
	{
		yield return new WaitForSeconds(time);
		yield return new WaitForSeconds(1f);
		ZS_Entity<ZS_ViewSystemController>.GetEntity().CloseView(ViewNames.SHARE);
		// Removes the coroutine registration made in ViewOpen once the view is closed.
		ZS_CorController.RemoveCoroutine(ZS_CoroutineType.SHAREVIEWMODULE);
		yield break;
	}

	/// <summary>
	/// The argument is not read; both texts come from LanguageManager ids 24 and 25.
	/// </summary>
	public void OnLanguageChange(LanguageType languageType)
	{
		this.m_scoreLabel.text = LanguageManager.GetInfoByID(24);
		this.m_challengeMeLabel.text = LanguageManager.GetInfoByID(25);
	}
}
