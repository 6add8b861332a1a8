/*
 * Shows a popup listing a surprise pack's possible rewards and its price, with buy and close
 * buttons. ShopViewModule opens this popup and then calls SetReward. SetReward returns the
 * previous reward widgets to the effect pool, spawns one per reward, and picks the price label
 * that matches the config's getWay. The buy button does not buy by itself; it asks ShopViewModule
 * to buy the config ID that was stored when the pack was clicked.
 */
using KEngine;
using LocalModels.Bean;
using System.Collections.Generic;
using UnityEngine;


public class SurprisViewModule : ZS_VIEW_INTERFACE, ILanguage,ZS_EVENT_EXECUTE
{
    UIGrid uiGrid;
    UILabel priceLabelPoint;
    UILabel numPriceLabel;

    GameObject m_gameobject = null;

    Dictionary<string, GameObject> m_gameobjectDic = null;

    /// <summary>
    /// Reward widgets taken from the effect pool. ClearList must return them before the popup is
    /// filled again.
    /// </summary>
    List<Transform> listReward = new List<Transform>();


    public string GetName()
    {
        return ViewNames.SurprisViewModule;
    }

    public void ViewDestory()
    {

    }



    public GameObject ViewInit()
    {
        // Unlike the shop, this popup creates its own copy of the prefab.
        m_gameobject = GameObject.Instantiate(LoadController.Load<GameObject>("GamePrefab/UIView/UISurprisUIView")) as GameObject;
        m_gameobjectDic = ViewTools.collectAllGameObjects(m_gameobject);

        uiGrid = m_gameobjectDic["Grid_Sp"].GetComponent<UIGrid>();
        m_gameobjectDic["btn_Buy"].GetComponent<UIButton>().onClick.Add(new EventDelegate(() => OnClick_Buy()));
        m_gameobjectDic["btn_Close"].GetComponent<UIButton>().onClick.Add(new EventDelegate(() => OnClick_Close()));
        priceLabelPoint = m_gameobjectDic["lbl_NumLabel_Money"].GetComponent<UILabel>();
        numPriceLabel = m_gameobjectDic["lbl_NumLabel"].GetComponent<UILabel>();

        return m_gameobject;
    }

    public void ViewOpen()
    {
    }

    public void ViewClose()
    {
    }

    public void SetReward(List<Shop_Reward> rws, Shop_Config config)
    {
        ClearList();
        for (int i = 0; i < rws.Count; i++)
        {
            // Each reward spawns a pooled effect under the grid. Its icon and count are found by
            // child path, so the prefab must contain Center/pic_icon and Center/lbl_num.
            Transform item = PoolManager.instance.poolEffect.DoSpawn("UIItemEffect_Surpris", uiGrid.transform);
            item.localPosition = Vector3.zero;
            Item_Award item_aw = ModuleManager.GetShopDataModule().GetItem_AwardByID(rws[i].ItemID);
            item.Find("Center/pic_icon").GetComponent<UISprite>().spriteName = item_aw.icon;
            item.Find("Center/lbl_num").GetComponent<UILabel>().text = rws[i].num.ToString();
            listReward.Add(item);
        }

        // getWay 1 shows localized price text and hides the numeric label. getWay 2 shows the
        // numeric cost and hides the price text. Any other value leaves both labels as they were.
        switch (config.getWay)
        {
            case 1:
                {
                    Shop_Point point = ShopDataModule.GetShopPointByID(config.pointID);
                    priceLabelPoint.text = LanguageManager.GetInfoByID(point.priceIndex);
                    priceLabelPoint.gameObject.SetActive(true);
                    numPriceLabel.gameObject.SetActive(false);
                }
                break;
            case 2:
                {
                    numPriceLabel.text = config.cost.ToString();
                    numPriceLabel.gameObject.SetActive(true);
                    priceLabelPoint.gameObject.SetActive(false);
                }
                break;
        }
        uiGrid.repositionNow = true;
        // One frame after requesting a reposition, the grid object is turned off and on again to
        // refresh the newly spawned items.
        KAsync.Start()
            .WaitForFrames(1)
            .Then(() =>
            {
                uiGrid.gameObject.SetActive(false);
                uiGrid.gameObject.SetActive(true);
            });
    }

    void ClearList()
    {
        for (int i = 0; i < listReward.Count; i++)
        {
            // Null entries are skipped so only live widgets are handed back to the pool.
            if (listReward[i] != null)
            {
                PoolManager.instance.poolEffect.DoDeSpawn(listReward[i]);
                listReward[i] = null;
            }
        }
        listReward.Clear();
    }



    public void RegisterEvents(ZS_EVENT_MANAGER eventSystem)
    {
    }

    public void OperateEvent(ZS_EVENTDATA eventObject)
    {
    }

    void OnClick_Buy() {
        // The purchase uses the ID that ShopViewModule stored in OnClickSurpriseItem.
        ZS_Entity<ZS_ViewSystemController>.GetEntity().GetViewModule<ShopViewModule>(ViewNames.ShopUI).BuySelectItem();
    }

    void OnClick_Close() {
		ZS_Entity<ZS_ViewSystemController>.GetEntity().CloseView(ViewNames.SurprisViewModule);
    }


    public void OnLanguageChange()
    {

    }

    public void OnLanguageChange(LanguageType languageType)
    {
    }

}
