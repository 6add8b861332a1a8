/*
 * Pop-up for a timed limited offer. ViewInit builds the prefab, wires the buttons, subscribes to
 * the homepage gift timer event and maps each offer ID to its artwork object. ViewOpen shows only
 * the artwork that matches the current showID and sets the price and name from the shop config. It
 * also pushes the current leftTime through the same handler the timer uses. Each timer event
 * rewrites the countdown, and the view closes itself when the count reaches zero.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LocalModels.Bean;

public class SaleViewModule : ZS_VIEW_INTERFACE, ZS_EVENT_EXECUTE
{
    private GameObject m_gameobject;
    private Dictionary<string, GameObject> m_gameobjectDic;

    private UILabel Sale_CountDown_Time;
    private UIButton btn_Sale_Buy;
    private UILabel btn_Sale_Buy_Price;
    private UIButton btn_Sale_Close;
    private UILabel Sale_Window_Text_1;

    public HomepageGiftDataModule HomePageDM
    {
        get
        {
            return ZS_Entity<ZS_DataSystemController>.GetEntity().GetDataModule<HomepageGiftDataModule>(DataNames.HomepageGift);
        }
    }

    public ShopDataModule ShopDM
    {
        get
        {
            return ZS_Entity<ZS_DataSystemController>.GetEntity().GetDataModule<ShopDataModule>(DataNames.ShopDataModule);
        }
    }
    /// <summary>
    /// Maps an offer ID to the child object whose name ends in that ID, for example key 31 to A_31.
    /// </summary>
    Dictionary<int, GameObject> A_dic = new Dictionary<int, GameObject>();
    LocalModels.Bean.Shop_Config curShopC;
    LocalModels.Bean.Shop_Point curShopP;

    public void ViewDestory()
    {
    }

    public GameObject ViewInit()
    {
        m_gameobject = GameObject.Instantiate(LoadController.Load<GameObject>("GamePrefab/UIView/UISaleUIView"));
        m_gameobjectDic = ViewTools.collectAllGameObjects(m_gameobject);

        Sale_CountDown_Time = m_gameobjectDic["Sale_CountDown_Time"].GetComponent<UILabel>();
        btn_Sale_Buy = m_gameobjectDic["btn_Sale_Buy"].GetComponent<UIButton>();
        ViewTools.SetBtnFun(btn_Sale_Buy.gameObject, OnClickBuy);
        btn_Sale_Buy_Price = m_gameobjectDic["btn_Sale_Buy_Price"].GetComponent<UILabel>(); ;
        // Added once, at build time. The handler has no check on whether the view is open, so
        // every timer event rewrites the label and may call CloseView.
        EventDispatcher.Instance.AddListenerTrigger(EventNameList.On_HomepageGiftLimitTImer, OnRefreshLeftTime);

        btn_Sale_Close = m_gameobjectDic["btn_Sale_Close"].GetComponent<UIButton>();
        ViewTools.SetBtnFun(btn_Sale_Close.gameObject, (object obj) =>
        {
            ZS_Entity<ZS_ViewSystemController>.GetEntity().CloseView(GetName());
        });

        A_dic[31] = m_gameobjectDic["A_31"];
        A_dic[40] = m_gameobjectDic["A_40"];
        A_dic[42] = m_gameobjectDic["A_42"];
        A_dic[41] = m_gameobjectDic["A_41"];
        A_dic[39] = m_gameobjectDic["A_39"];
        A_dic[38] = m_gameobjectDic["A_38"];
        A_dic[37] = m_gameobjectDic["A_37"];
        A_dic[36] = m_gameobjectDic["A_36"];
        A_dic[35] = m_gameobjectDic["A_35"];

        Sale_Window_Text_1 = m_gameobjectDic["Sale_Window_Text_1"].GetComponent<UILabel>();
        return m_gameobject;
    }

    public void ViewOpen()
    {
        // Runs the timer handler with the current value, so the label is correct before the next
        // tick. A leftTime of 0 closes the view at once.
        OnRefreshLeftTime(HomePageDM.leftTime);

        // Exactly one artwork is active when showID is one of the keys. If showID matches no key,
        // all of them are hidden.
        foreach (var item in A_dic)
        {
            item.Value.SetActive(HomePageDM.showID == item.Key);
        }

        curShopC = ShopDM.GetShopConfigByID(HomePageDM.showID);
        curShopP = ShopDataModule.GetShopPointByID(curShopC.pointID);
        btn_Sale_Buy_Price.text = ShopDataModule.GetPriceLanguage(curShopP.price);
        Sale_Window_Text_1.text = LanguageManager.GetInfoByID(curShopC.nameIndex);
    }

    void OnClickBuy(object obj)
    {
        // When ShowConnectTips returns true, the purchase is skipped.
        if (ViewTools.ShowConnectTips()) return;
        ShopDM.BuyItem(HomePageDM.showID);
    }

    void OnRefreshLeftTime(object obj)
    {
        // The event argument must be a boxed int, or the cast throws. TimeSpan formats the seconds
        // as hh:mm:ss, so 3725 becomes 01:02:05. A day or more adds a day prefix, so 90061 becomes
        // 1.01:01:01.
        int leftTime = (int)obj;
        Sale_CountDown_Time.text = new TimeSpan(0, 0, leftTime).ToString();
        // Only an exact zero closes the view.
        if (leftTime == 0)
        {
            ZS_Entity<ZS_ViewSystemController>.GetEntity().CloseView(GetName());
        }
    }

    public void ViewClose()
    {
    }

    public string GetName()
    {
        return ViewNames.SaleViewModule;
    }

    public void RegisterEvents(ZS_EVENT_MANAGER eventSystem)
    {
    }

    public void OperateEvent(ZS_EVENTDATA eventObject)
    {
        if (m_gameobject == null || !m_gameobject.activeSelf)
        {
            return;
        }
    }
}
