/*
 * Offers a bundle of three of one prop and returns to CustomspassUI afterwards. ViewOpen reads the
 * prop id saved under Key_CusSelectedId and fills in the icon, name, count and total price.
 * OnClickBuy asks PropsDataModule to buy three; on success, or on close, this view is swapped for
 * CustomspassUI, while a failed purchase leaves it open with a prompt.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Customspass_2ViewModule : ZS_VIEW_INTERFACE, ZS_EVENT_EXECUTE
{
	private GameObject UIRoot;

	private Dictionary<string, GameObject> UIObjDic;

	private UISprite Sprite_Icon;

	private UILabel Label_Name;

	private UILabel Label_Count;

	private UISprite Sprite_CType;

	private UILabel Label_CNumber;

	private const int SaleCount = 3;

	private PropsDataModule.PropType SelectedProp = PropsDataModule.PropType.NewCannon;

	public string GetName()
	{
		return ViewNames.CustomspassUI_2;
	}

	public void ViewDestory()
	{
	}

	public GameObject ViewInit()
	{
		UIRoot = UnityEngine.Object.Instantiate(LoadController.Load<GameObject>("GamePrefab/UIView/UICustomspassUI_2View"));
		UIObjDic = ViewTools.collectAllGameObjects(UIRoot);
		EventDelegate item = new EventDelegate(new EventDelegate.Callback(OnClickBuy));
		UIObjDic["btn_BuyB"].GetComponent<UIButton>().onClick.Add(item);
		EventDelegate item2 = new EventDelegate(new EventDelegate.Callback(OnClickClose));
		UIObjDic["btn_Close"].GetComponent<UIButton>().onClick.Add(item2);
		Sprite_Icon = UIObjDic["icon"].GetComponent<UISprite>();
		Label_Name = UIObjDic["title"].GetComponent<UILabel>();
		Label_Count = UIObjDic["jiesuo1"].GetComponent<UILabel>();
		Sprite_CType = UIObjDic["Sprite_CType"].GetComponent<UISprite>();
		Label_CNumber = UIObjDic["lbl_NumLabel"].GetComponent<UILabel>();
		return UIRoot;
	}

	public void ViewOpen()
	{
		// With no saved key, PlayerPrefs.GetInt returns 0, so the enum value 0 is shown.
		SelectedProp = (PropsDataModule.PropType)PlayerPrefs.GetInt("Key_CusSelectedId");
		Sprite_Icon.spriteName = PropsDataModule.GetInstance.GetShopIcon(SelectedProp);
		Label_Name.text = PropsDataModule.GetInstance.GetShopDesc(SelectedProp);
		Label_Count.text = "x" + 3.ToString();
		// The price is the per-unit cost times three; for example, 20 each shows "60".
		Label_CNumber.text = (PropsDataModule.GetInstance.GetShopCNumber(SelectedProp) * 3).ToString();
		PropsDataModule.CostType cType = PropsDataModule.GetInstance.GetShopCType(SelectedProp);
		Sprite_CType.spriteName = PropsDataModule.CostSpriteDic[cType];
	}

	public void ViewClose()
	{
	}

	public void OnClickBuy()
	{
		// The 3 passed here must stay equal to the count and price shown in ViewOpen.
		PropsDataModule.GetInstance.BuyProp_Shop(SelectedProp, 3, delegate(bool o)
		{
			if (o)
			{
				ZS_Entity<ZS_ViewSystemController>.GetEntity().CloseView(GetName());
				ZS_Entity<ZS_ViewSystemController>.GetEntity().OpenView(ViewNames.CustomspassUI);
			}
			else
			{
				// On failure the view stays open, so the player can close it or try again.
				ViewTools.ShowPromptText(LanguageManager.GetInfoByID(1040));
			}
		});
	}

	public void OnClickClose()
	{
		// Closing returns to CustomspassUI rather than just hiding this view.
		ZS_Entity<ZS_ViewSystemController>.GetEntity().CloseView(GetName());
		ZS_Entity<ZS_ViewSystemController>.GetEntity().OpenView(ViewNames.CustomspassUI);
	}

	public void OperateEvent(ZS_EVENTDATA eventObject)
	{
	}

	public void RegisterEvents(ZS_EVENT_MANAGER eventSystem)
	{
	}
}
