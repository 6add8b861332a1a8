/*
 * Pop-up that sells an item bundle. ViewInit builds the prefab once and caches its labels, buttons
 * and five reward slots. Each ViewOpen then reads the gift ID from the homepage gift data, looks
 * up its shop config and price point, and fills the texts and slots from them. Opening raises the
 * pause-player trigger with true and closing raises it with false, so opens and closes must come
 * in pairs. The buy button passes the same gift ID to the shop data module.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;
using LocalModels.Bean;

public class SaleToolsViewModule : ZS_VIEW_INTERFACE, ZS_EVENT_EXECUTE
{
    private GameObject m_gameobject;
    private Dictionary<string, GameObject> m_gameobjectDic;

    private UIButton btn_Sale_Buy;
    private UILabel btn_Sale_Buy_Price;
    private UIButton btn_Sale_Close;
    private UILabel Sale_Window_Text_1;
    private UILabel btn_Sale_Buy_Text;

    public HomepageGiftDataModule HomePageDM
    {
        get
        {
            return ZS_Entity<ZS_DataSystemController>.GetEntity().GetDataModule<HomepageGiftDataModule>(DataNames.HomepageGift);
        }
    }
    
    /// <summary>
    /// Reward slots, filled in ViewInit from children named Item_0 to Item_4. tools_gift_count must
    /// not exceed this array's length, or both loops index past its end.
    /// </summary>
    ToolsGfitItem[] toolsItems = new ToolsGfitItem[5];
    int tools_gift_count = 5;
    
    LocalModels.Bean.Shop_Config curShopC;
    LocalModels.Bean.Shop_Point curShopP;

    public ShopDataModule ShopDM
    {
        get
        {
            return ZS_Entity<ZS_DataSystemController>.GetEntity().GetDataModule<ShopDataModule>(DataNames.ShopDataModule);
        }
    }

    public void ViewDestory()
    {
    }

    public GameObject ViewInit()
    {
        m_gameobject = GameObject.Instantiate(LoadController.Load<GameObject>("GamePrefab/UIView/UISaleToolsUIView"));
        // Children are looked up by name in this dictionary, so every name used below must exist
        // in the prefab, or the indexer throws.
        m_gameobjectDic = ViewTools.collectAllGameObjects(m_gameobject);

        btn_Sale_Buy = m_gameobjectDic["btn_Sale_Buy"].GetComponent<UIButton>();
        ViewTools.SetBtnFun(btn_Sale_Buy.gameObject, OnClickBuy);
        btn_Sale_Buy_Price = m_gameobjectDic["btn_Sale_Buy_Price"].GetComponent<UILabel>(); ;

        btn_Sale_Close = m_gameobjectDic["btn_Sale_Close"].GetComponent<UIButton>();
        ViewTools.SetBtnFun(btn_Sale_Close.gameObject, (object obj) =>
        {
            ZS_Entity<ZS_ViewSystemController>.GetEntity().CloseView(GetName());
        });

        for (int i = 0; i < tools_gift_count; i++)
        {
            toolsItems[i] = m_gameobjectDic["Item_" + i].GetComponent<ToolsGfitItem>();
        }

        Sale_Window_Text_1 = m_gameobjectDic["Sale_Window_Text_1"].GetComponent<UILabel>();
        btn_Sale_Buy_Text = m_gameobjectDic["btn_Sale_Buy_Text"].GetComponent<UILabel>();

        return m_gameobject;
    }

    public void ViewOpen()
    {
        UmengUtils.m_builder.SendMessageByID(GAEventType.Store_ItemPack_Show, HomePageDM.toolsGiftID.ToString());
        EventDispatcher.Instance.InvokeTrigger(EventNameList.e_PausePlayer, true);

        // The config and price point are looked up again on every open, so a changed toolsGiftID
        // shows up the next time the view opens.
        curShopC = ShopDM.GetShopConfigByID(HomePageDM.toolsGiftID);
        curShopP = ShopDataModule.GetShopPointByID(curShopC.pointID);
        btn_Sale_Buy_Price.text = ShopDataModule.GetPriceLanguage(curShopP.price);
        Sale_Window_Text_1.text = LanguageManager.GetInfoByID(curShopC.nameIndex);
        btn_Sale_Buy_Text.text = LanguageManager.GetInfoByID(curShopC.descIndex);

        var rs = ShopDM.GetShopRewards(curShopC.rewardID);

        for (int i = 0; i < tools_gift_count; i++)
        {
            // Slots at or past the reward count are hidden. With three rewards, slots 3 and 4
            // are not shown.
            toolsItems[i].gameObject.SetActive(i < rs.Count);
            if (i < rs.Count)
            {
                var award = ShopDM.GetItem_AwardByID(rs[i].ItemID);
                toolsItems[i].icon.spriteName = award.icon;
                toolsItems[i].nameL.text = LanguageManager.GetInfoByID(award.nameIndex);
                // Some slots have no count label, so the count is set only when the label exists.
                if (toolsItems[i].numL != null) {
                    toolsItems[i].numL.text = rs[i].num.ToString();
                }

                // From the third slot on, the icon is resized to its atlas sprite's own width and
                // height. The first two slots keep the size set in the prefab.
                if (i >= 2) {
                    int width = toolsItems[i].icon.GetAtlasSprite().width;
                    int height = toolsItems[i].icon.GetAtlasSprite().height;
                    toolsItems[i].icon.width = width;
                    toolsItems[i].icon.height = height;
                }
            }
        }

    }

    void OnClickBuy(object obj)
    {
        // When ShowConnectTips returns true, neither the tap event nor the purchase is sent.
        if (ViewTools.ShowConnectTips()) return;
        UmengUtils.m_builder.SendMessageByID(GAEventType.Store_ItemPack_Tap, HomePageDM.toolsGiftID.ToString());
        ShopDM.BuyItem(HomePageDM.toolsGiftID);
    }

    public void ViewClose()
    {
        // Lifts the pause raised in ViewOpen.
        EventDispatcher.Instance.InvokeTrigger(EventNameList.e_PausePlayer, false);
    }

    public string GetName()
    {
        return ViewNames.SaleToolsViewModule;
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
