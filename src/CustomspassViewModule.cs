/*
 * Shows the pre-level prop screen for levelID, where each CustomspassItem found in the prefab
 * offers a prop. Show stores the static levelID before OpenView so that ViewOpen can read it, and
 * it does nothing while the play view is open. ViewOpen refreshes every item and may run a
 * tutorial that flies a copy of one item into place through a chain of coroutines. It then chooses
 * between the crown group and the item group and replays the tweens. Ready and Close pass true or
 * false to each item's ToCheckStarCost, close the view and then hand the same flag to CallBack.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CustomspassViewModule : ZS_VIEW_INTERFACE, ITutorialView, ZS_EVENT_EXECUTE
{
	public static int levelID;

	private Dictionary<string, GameObject> UIObjDic;

	private UILabel Label_Title;

	private UILabel Label_ItemName;

	private List<CustomspassItem> PropList = new List<CustomspassItem>();

	private List<UITweener> UITweenList = new List<UITweener>();

	public GameObject UIRoot;

	private CustomspassItem groupItem1;

	private CustomspassItem groupItem2;

	private CustomspassItem groupItem3;

	private GameObject groupItem;

	private GameObject groupCrown;

	private CrownItem[] crownItemArray = new CrownItem[3];

	private string ItemNameNormal = string.Empty;

	public Action<bool> CallBack;

	public static bool isCostStarUseTools = true;

	private CustomspassItem pointToItem;

	public static void Show(Action<bool> callBack, int levelID)
	{
		// When PLAY_VIEW is open, this view is not shown and callBack is never invoked.
		if (!ZS_Entity<ZS_ViewSystemController>.GetEntity().IsOpened(ViewNames.PLAY_VIEW))
		{
			CustomspassViewModule.levelID = levelID;
			ZS_Entity<ZS_ViewSystemController>.GetEntity().OpenView(ViewNames.CustomspassUI);
			CustomspassViewModule viewModule = ZS_Entity<ZS_ViewSystemController>.GetEntity().GetViewModule<CustomspassViewModule>(ViewNames.CustomspassUI);
			viewModule.CallBack = callBack;
		}
	}

	public GameObject ViewRootObj
	{
		get
		{
			return UIRoot;
		}
	}

	public string GetName()
	{
		return ViewNames.CustomspassUI;
	}

	public void ViewDestory()
	{
	}

	public GameObject ViewInit()
	{
		this.UIRoot = UnityEngine.Object.Instantiate(LoadController.Load<GameObject>("GamePrefab/UIView/UICustomspassView"));
		UIObjDic = ViewTools.collectAllGameObjects(UIRoot);
		// Every CustomspassItem in the hierarchy goes into PropList once; the Contains check keeps
		// a component from being added twice.
		foreach (GameObject value in UIObjDic.Values)
		{
			CustomspassItem component = value.GetComponent<CustomspassItem>();
			if (component != null && !PropList.Contains(component))
			{
				PropList.Add(component);
			}
		}
		groupItem = UIObjDic["BG"];
		groupCrown = UIObjDic["GroupCrown"];
		groupItem1 = UIObjDic["GroupItem1"].GetComponent<CustomspassItem>();
		groupItem2 = UIObjDic["GroupItem2"].GetComponent<CustomspassItem>();
		groupItem3 = UIObjDic["GroupItem3"].GetComponent<CustomspassItem>();
		crownItemArray[0] = UIObjDic["CrownItem1"].GetComponent<CrownItem>();
		crownItemArray[1] = UIObjDic["CrownItem2"].GetComponent<CrownItem>();
		crownItemArray[2] = UIObjDic["CrownItem3"].GetComponent<CrownItem>();
		EventDelegate item = new EventDelegate(OnClickReady);
		UIObjDic["btn_BuyB"].GetComponent<UIButton>().onClick.Add(item);
		EventDelegate item2 = new EventDelegate(OnClickClose);
		UIObjDic["btn_Close"].GetComponent<UIButton>().onClick.Add(item2);
		// All tweeners under the root are captured once here and replayed on each open.
		UITweenList = UIRoot.GetComponentsInChildren<UITweener>().KToList();
		Label_Title = UIObjDic["Container_LimitGift_Text"].GetComponent<UILabel>();
		Label_ItemName = UIObjDic["ItemName"].GetComponent<UILabel>();
		// Keeps the prefab's label text so that SetItemName with normal set to true can put it
		// back.
		ItemNameNormal = Label_ItemName.text;
		return UIRoot;
	}

	public void ViewOpen()
	{
		EventDispatcher.Instance.AddListenerTrigger(EventNameList.OnRefreshStar, On_refreshGold);
		if (TutorialManager.instance.startTutorialByLevel(levelID, TutorialManager.ViewType.CustomspassViewModule))
		{
			RefreshItem();
			for (int i = 0; i < PropList.Count; i++)
			{
				// Only the first item whose object name matches the first tutorial step is used,
				// and it stays hidden until the flying copy lands.
				if (PropList[i].gameObject.name == TutorialManager.instance.GetTutorialItem.stepList[0].PointToObjName)
				{
					pointToItem = PropList[i];
					pointToItem.gameObject.SetActive(false);
					int propCount = ModuleManager.GetPropsDataModule().GetPropCount(pointToItem.PType);
					// Tops the stock up to the tutorial count; for example, 1 owned with itemCount
					// 3 passes 2.
					if (propCount < TutorialManager.instance.GetTutorialItem.itemCount)
					{
						ModuleManager.GetPropsDataModule().SetPropCount(pointToItem.PType, TutorialManager.instance.GetTutorialItem.itemCount - propCount);
					}
					break;
				}
			}
			TutorialManager.instance.getTutorialView().showMask();
			ZS_CorController.CoroutineInit(ZS_CoroutineType.Tutorial, YieldOpenTutorialView());
		}
		else
		{
			RefreshItem();
		}
		if (GameLauncher.instance.isOpenCrown)
		{
			groupCrown.SetActive(true);
			groupItem.SetActive(false);
			RefreshCrown();
		}
		else
		{
			groupItem.SetActive(true);
			groupCrown.SetActive(false);
		}
		// Tweens in trigger groups 10 and 11 are left alone; the rest restart from the beginning
		// and play once per open.
		foreach (UITweener uITween in UITweenList)
		{
			if (uITween.triggerGroup != 10 && uITween.triggerGroup != 11)
			{
				uITween.style = UITweener.Style.Once;
				uITween.ResetToBeginning();
				uITween.PlayForward();
			}
		}
		// Puts the level number into the XXXX placeholder; for example, level 12 turns "Level
		// XXXX" into "Level 12".
		Label_Title.text = Label_Title.text.Replace("XXXX", levelID.ToString());
		ZS_CorController.CoroutineInit(ZS_CoroutineType.OnShowCustom, OnYieldClick());
	}

	private void RefreshCrown()
	{
		// Reads the saved crown count for the level; for example, levelID 5 reads the key
		// Level_Crown_Count5.
		int @int = ModulePrefs.GetInt("Level_Crown_Count" + levelID);
		// All three crowns are switched off first, then the first count of them are switched on;
		// for example, a count of 2 lights crowns 0 and 1.
		for (int i = 0; i < crownItemArray.Length; i++)
		{
			crownItemArray[i].SetItemActivity(false, ModuleManager.GetLevelDataModule().GetLevelDataElement(ModuleManager.GetLevelDataModule().curChapter, levelID).data);
		}
		for (int j = 0; j < @int; j++)
		{
			crownItemArray[j].SetItemActivity(true, ModuleManager.GetLevelDataModule().GetLevelDataElement(ModuleManager.GetLevelDataModule().curChapter, levelID).data);
		}
	}

	private IEnumerator OnYieldClick()
	{
		ColliderViewModule.Show();
		yield return new WaitForSeconds(0.25f);
		ColliderViewModule.Hide();
	}

	/// <summary>
	/// Waits 0.8 s, then clones the hidden item under the same parent at the step's start position.
	/// The clone's panel depth is set one above the tutorial panel, and it scales from zero to full
	/// size over 0.3 s.
	/// </summary>
	private IEnumerator YieldOpenTutorialView()
	{
		yield return new WaitForSeconds(0.8f);
		GameObject objTemp = null;
		objTemp = UnityEngine.Object.Instantiate(pointToItem.gameObject, pointToItem.transform.parent);
		objTemp.SetActive(true);
		objTemp.transform.localPosition = TutorialManager.instance.GetTutorialItem.stepList[0].itemStartPos;
		UIPanel panel = objTemp.GetComponent<UIPanel>();
		objTemp.gameObject.layer = 13;
		panel.depth = TutorialManager.instance.getTutorialView().mGameObject.GetComponent<UIPanel>().depth + 1;
		objTemp.SetActive(true);
		// Scale is zeroed before the tween so that the clone never shows a frame at full size.
		objTemp.transform.localScale = Vector3.zero;
		pointToItem.Sprite_Icon.gameObject.SetActive(false);
		pointToItem.Sprite_Check.gameObject.SetActive(false);
		// The clone loses its CustomspassItem, so it acts only as a moving picture of the item
		// while the original's icon and check stay hidden.
		UnityEngine.Object.Destroy(objTemp.GetComponent<CustomspassItem>());
		TweenScale tween = objTemp.GetComponent<TweenScale>();
		if (tween == null)
		{
			tween = objTemp.AddComponent<TweenScale>();
		}
		tween.from = Vector3.zero;
		tween.to = new Vector3(1f, 1f, 1f);
		tween.duration = 0.3f;
		tween.animationCurve = TutorialManager.instance.scaleAnimation;
		tween.PlayForward();
		ZS_CorController.CoroutineInit(ZS_CoroutineType.Tutorial, YieldScaleTweenEnd(objTemp));
	}

	/// <summary>
	/// A variant of the scale step with a 0.4 s delay and a 0.2 s tween, feeding into the same move
	/// step.
	/// </summary>
	private IEnumerator YieldScaleTween(GameObject objTemp)
	{
		yield return new WaitForSeconds(0.4f);
		TweenScale tween = objTemp.GetComponent<TweenScale>();
		if (tween == null)
		{
			tween = objTemp.AddComponent<TweenScale>();
		}
		tween.from = Vector3.zero;
		tween.to = new Vector3(1f, 1f, 1f);
		tween.duration = 0.2f;
		tween.animationCurve = TutorialManager.instance.scaleAnimation;
		tween.PlayForward();
		ZS_CorController.CoroutineInit(ZS_CoroutineType.Tutorial, YieldScaleTweenEnd(objTemp));
	}

	private IEnumerator YieldScaleTweenEnd(GameObject objTemp)
	{
		// After 1.2 s, the clone moves from where it appeared to the hidden item's position over
		// the step's itemMoveTweenTime.
		yield return new WaitForSeconds(1.2f);
		TweenPosition tween = objTemp.GetComponent<TweenPosition>();
		if (tween == null)
		{
			tween = objTemp.AddComponent<TweenPosition>();
		}
		tween.from = objTemp.transform.localPosition;
		tween.to = pointToItem.transform.localPosition;
		tween.duration = TutorialManager.instance.GetTutorialItem.stepList[0].itemMoveTweenTime;
		tween.animationCurve = TutorialManager.instance.posAnimation;
		tween.PlayForward();
		ZS_CorController.CoroutineInit(ZS_CoroutineType.Tutorial, YieldMoveTweenEnd(objTemp));
	}

	private IEnumerator YieldMoveTweenEnd(GameObject objTemp)
	{
		// Waits the same itemMoveTweenTime as the move tween, so the swap happens as the clone
		// arrives. The original is then shown, the clone destroyed and the tutorial started.
		yield return new WaitForSeconds(TutorialManager.instance.GetTutorialItem.stepList[0].itemMoveTweenTime);
		pointToItem.gameObject.SetActive(true);
		UnityEngine.Object.Destroy(objTemp);
		TutorialManager.instance.getTutorialView().StartTutorial();
		pointToItem.Sprite_Icon.gameObject.SetActive(true);
		pointToItem.Sprite_Check.gameObject.SetActive(true);
		RefreshItem();
	}

	public void RefreshItem()
	{
		foreach (CustomspassItem prop in PropList)
		{
			prop.Init();
		}
	}

	public void ViewClose()
	{
		EventDispatcher.Instance.RemoveListenerTrigger(EventNameList.OnRefreshStar, On_refreshGold);
	}

	public void SetItemName(string name, bool normal = false)
	{
		Label_ItemName.text = (normal ? ItemNameNormal : name);
	}

	public void OnClickReady()
	{
		for (int i = 0; i < PropList.Count; i++)
		{
			// Items are told the player confirmed before the view closes and CallBack receives
			// true.
			PropList[i].ToCheckStarCost(true);
		}
		ZS_Entity<ZS_ViewSystemController>.GetEntity().CloseView(GetName());
		if (CallBack != null)
		{
			CallBack(obj: true);
		}
	}

	public void OnClickClose()
	{
		for (int i = 0; i < PropList.Count; i++)
		{
			PropList[i].ToCheckStarCost(false);
		}
		ZS_Entity<ZS_ViewSystemController>.GetEntity().CloseView(GetName());
		if (CallBack != null)
		{
			CallBack(obj: false);
		}
	}

	public void OperateEvent(ZS_EVENTDATA eventObject)
	{
	}

	public void RegisterEvents(ZS_EVENT_MANAGER eventSystem)
	{
	}

	/// <summary>
	/// Runs on the OnRefreshStar trigger while the view is open, so each item re-runs
	/// CheckGoldColor.
	/// </summary>
	private void On_refreshGold(object o)
	{
		for (int i = 0; i < PropList.Count; i++)
		{
			PropList[i].CheckGoldColor();
		}
	}
}
