/*
 * Builds and refreshes the shop screen, which stacks four sections vertically: gift packs, diamond
 * packs, surprise packs and, when allowed, remove-ads packs. ViewInit finds the section containers
 * inside a shared shop object. ViewOpen moves that object under the start view's shop holder,
 * loads the four config lists from ShopDataModule and calls RefreshMenu. RefreshMenu reuses pooled
 * item widgets, fills them from the configs and moves a running Y offset down past each visible
 * section. Clicks either buy an item directly or open SurprisViewModule, which later buys the
 * config ID stored here through BuySelectItem.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using KBN;
using LocalModels.Bean;
using UnityEngine;

public class ShopViewModule : ZS_VIEW_INTERFACE, ILanguage, ZS_EVENT_EXECUTE
{
    /// <summary>
    /// Not created here: ViewInit takes the existing shop object from GameLauncher, and
    /// OperateEvent treats null as not yet initialised.
    /// </summary>
    GameObject m_gameobject = null;

    Dictionary<string, GameObject> m_gameobjectDic = null;

    private ShopGiftView giftView;
    private ShopGiftView removeADView;
    private ShopDiamonView diamonView;
    private ShopGiftView surpriseView;
    /// <summary>
    /// Pooled item widgets for each section. RefreshMenu grows them through GetObjT and hides
    /// extras through SetObjState, so entries are reused across refreshes.
    /// </summary>
    List<Shop_Gift_Item> giftItemList = new List<Shop_Gift_Item>();
    List<Shop_Gift_Item> removeItemList = new List<Shop_Gift_Item>();
    List<Shop_Diamon_Item> diamonItemList = new List<Shop_Diamon_Item>();
    List<Shop_Gift_Item> surpriseItemList = new List<Shop_Gift_Item>();

    /// <summary>
    /// Config rows for each section. ViewOpen replaces them through the out parameters of
    /// GetShopConfigs, and RefreshMenu sorts them in place.
    /// </summary>
    List<Shop_Config> giftData = new List<Shop_Config>();
    List<Shop_Config> removeData = new List<Shop_Config>();
    List<Shop_Config> diamonData = new List<Shop_Config>();
    List<Shop_Config> surpriseData = new List<Shop_Config>();

    /// <summary>
    /// Config ID of the last clicked item. BuySelectItem buys it when the surprise popup's buy
    /// button is pressed.
    /// </summary>
    int selectShopConfigID;
    Vector3 effStartPos;
    Vector3 effEndPos;

    private TweenElement tweenEle;
    /// <summary>
    /// Keeps the entrance tween to at most one play per module instance.
    /// </summary>
    private bool isPlayedTween = false;

    private UIScrollView scrollview;

    public ShopViewModule()
    {
    }

    public ShopDataModule ShopDM
    {
        get
        {
            return ZS_Entity<ZS_DataSystemController>.GetEntity().GetDataModule<ShopDataModule>(DataNames.ShopDataModule);
        }
    }

    public GameDataModule GetGameDataModule()
    {
        return ZS_Entity<ZS_DataSystemController>.GetEntity().GetDataModule<GameDataModule>(DataNames.GAME);
    }

    LocalModels.LocalModelManager localModelM
    {
        get
        {
            return ZS_Entity<LocalModels.LocalModelManager>.GetEntity();
        }
    }
    public string GetName()
    {
        return ViewNames.ShopUI;
    }

    public void ViewDestory()
    {

    }

    public GameObject ViewInit()
    {

        m_gameobject = GameLauncher.instance.shopUI;

        m_gameobjectDic = ViewTools.collectAllGameObjects(m_gameobject);

        giftView = m_gameobjectDic["Container_Gift"].GetComponent<ShopGiftView>();
        removeADView = m_gameobjectDic["Container_ADS"].GetComponent<ShopGiftView>();
        diamonView = m_gameobjectDic["Container_Diamond"].GetComponent<ShopDiamonView>();
        surpriseView = m_gameobjectDic["Container_Surprise"].GetComponent<ShopGiftView>();

        scrollview = m_gameobjectDic["ScrollView"].GetComponent<UIScrollView>();
        // Every drag on the shop list sends an analytics event through onDragStarted.
        scrollview.onDragStarted += onDragStarted;

        return m_gameobject;
    }

    public void ViewOpen()
    {
        // The shared shop object is re-parented under the start view's shop holder on each open,
        // and its local transform is reset so it sits exactly at the holder.
        m_gameobject.transform.parent = ZS_Entity<ZS_ViewSystemController>.GetEntity().GetViewModule<GameStartViewModule>(ViewNames.GAME_START_VIEW).GetShopView().transform;
        m_gameobject.transform.localPosition = Vector3.zero;
        m_gameobject.transform.localEulerAngles = Vector3.zero;
        m_gameobject.transform.localScale = Vector3.one;

        // The configs must be loaded before RefreshMenu, which reads all four lists.
        ShopDM.GetShopConfigs(out giftData, out diamonData, out removeData,out surpriseData);
        RefreshMenu();
        RefreshStar();

        // These two listeners are added on every open and removed in ViewClose, so each open must
        // be matched by a close to avoid duplicate handlers.
        EventDispatcher.Instance.AddListenerTrigger(EventNameList.On_ShopGiftLimitTImer, On_ShopGiftLimitTImer);
        EventDispatcher.Instance.AddListenerTrigger(EventNameList.RechargeSucess, OnRechargeSucess);
    }

    public void ViewClose()
    {
        EventDispatcher.Instance.RemoveListenerTrigger(EventNameList.On_ShopGiftLimitTImer, On_ShopGiftLimitTImer);
        EventDispatcher.Instance.RemoveListenerTrigger(EventNameList.RechargeSucess, OnRechargeSucess);
    }

    public void RegisterEvents(ZS_EVENT_MANAGER eventSystem)
    {

        eventSystem.EventRegister((int)SL_Define.SL_EVENT_TYPE.EVENT_RefreshStar, this);


    }

    public void OperateEvent(ZS_EVENTDATA eventObject)
    {
        // Events can arrive before ViewInit has assigned the shop object, and those are ignored.
        if (m_gameobject == null)
            return;
        switch (eventObject.m_eventId)
        {
            case (int)SL_Define.SL_EVENT_TYPE.EVENT_RefreshStar:
                {
                    RefreshStar();
                }
                break;
        }
    }

    private void onDragStarted()
	{
        UmengUtils.m_builder.SendMessageByID(GAEventType.UI_Slide_Store);
	}

    void On_ShopGiftLimitTImer(object obj)
    {
        // The timer event payload must be a boxed int; any other type throws on this cast.
        int remainTime = (int)obj;
        // 0 代表剩余活动时间为0
        if (remainTime == 0)
        {
            RefreshMenu();
        }
    }


    void OnGetStar(object obj)
    {

    }
    void OnGetDiamon(object obj)
    {

    }

    void OnRechargeSucess(object data)
    {
        int shopId = (int)data;
        // Only a successful purchase of the daily deal rebuilds the menu; other shop IDs are
        // ignored here.
        if (shopId == (int)ShopID.DAILY_DEAL)
        {
            RefreshMenu();
        }
    }

    void RefreshDiamon(object data)
    {

    }

    void RefreshStar()
    {

    }

    /// <summary>
    /// Returns the pooled widget at index and activates it. When index is past the end, a copy of
    /// the prefab is created, parented with zeroed position and unit scale, and appended. Callers
    /// ask for indexes in ascending order from 0, so the new copy always lands at the requested
    /// index.
    /// </summary>
    T GetObjT<T>(List<T> list, int index, T pre, Transform parent) where T : MonoBehaviour
    {
        if (index >= list.Count)
        {
            T obj = UnityEngine.Object.Instantiate(pre) as T;
            if (parent != null)
            {
                obj.transform.SetParent(parent);
                obj.transform.localPosition = Vector3.zero;
                obj.transform.localScale = Vector3.one;
            }
            list.Add(obj);
        }
        list[index].gameObject.SetActive(true);
        return list[index];
    }

    /// <summary>
    /// Sets each tween's delay to its prefab delay plus a per-row offset. Tweens are matched to
    /// delay_list by position, so the clone must carry its tweens in the same order as the prefab.
    /// </summary>
    private void SetTweenDelay(UITweener[] tweens_clone, List<float> delay_list, float delay)
    {
        for (int i = 0; i < tweens_clone.Length; i++)
        {
            tweens_clone[i].delay = delay_list[i] + delay;
        }
    }


    /// <summary>
    /// Lays out all sections top to bottom from posY -80. Each section is placed at the current
    /// posY, filled, and sized, and posY then drops by the section's height. For example, 3 gifts
    /// with cellHeight 150 move posY from -80 to -80 - (450 + 20) = -550. The final posY decides
    /// whether scrolling is needed.
    /// </summary>
    public void RefreshMenu()
    {
        int girdOffset = 60;
        int upOffset = 30;

        List<float> delay_origin_list;
        float delay_param = 0.1f;//each line delay

        float posY = -80;

        #region gift
        giftView.transform.localPosition = new Vector3(0, posY, 0);

        int count = giftData.Count;
        // The template item stays hidden; it is only the prefab that GetObjT copies.
        giftView.shopItem.gameObject.SetActive(false);

        // The negated comparison sorts by sortIndex in descending order, so a higher sortIndex is
        // shown first.
        giftData.Sort((Shop_Config x, Shop_Config y) => -x.sortIndex.CompareTo(y.sortIndex));


        // Stores the template's own tween delays so every refresh adds the row offset to the
        // original values rather than to an earlier result.
        delay_origin_list = new List<float>();
        delay_origin_list.Clear();
        UITweener[] tweens = giftView.shopItem.GetComponents<UITweener>();
        for (int i = 0; i < tweens.Length; i++)
        {
            delay_origin_list.Add(tweens[i].delay);
        }
        // Hides pooled items past count before the loop reactivates the first count items.
        SetObjState<Shop_Gift_Item>(giftItemList, count);
        for (int i = 0; i < count; i++)
        {



            Shop_Gift_Item item = GetObjT<Shop_Gift_Item>(giftItemList, i, (Shop_Gift_Item)giftView.shopItem, giftView.grid.transform);
            // Gift rows animate bottom first. With count 4, rows 0 to 3 get +0.3, +0.2, +0.1 and
            // +0 seconds.
            SetTweenDelay(item.GetComponents<UITweener>(), delay_origin_list, delay_param * ((count - i - 1)));

            Shop_Config config = giftData[i];

            item.group_bargain.SetActive(config.isSuper == 1);
            item.icon.spriteName = config.icon;
            // This cost text is the default. getWay 1 replaces it with localized price text, and
            // getWay 2 writes the cost again.
            item.numPriceLabel.text = giftData[i].cost.ToString();
            item.nameLabel.text = LanguageManager.GetInfoByID(config.nameIndex);

            if (config.isSuper == 1)
            {
                item.picBg.spriteName = "shop_005";

                item.picRoleIconBg.spriteName = "shop_007";
                item.picSuperIcon.gameObject.SetActive(true);
                item.lblSuperLabel.gameObject.SetActive(true);
                item.lblSuperLabelNum.text = LanguageManager.GetInfoByID(config.descIndex);
            }
            else
            {
                item.picBg.spriteName = "shop_004";
                item.picRoleIconBg.spriteName = "shop_006";
                item.picSuperIcon.gameObject.SetActive(false);
                item.lblSuperLabel.gameObject.SetActive(false);
            }


            // getWay 1 shows a centered, 160-wide price string from the Shop_Point table without
            // the currency icon. getWay 2 shows the numeric cost right-aligned, 100 wide, with the
            // currency icon. Any other value leaves the label as it was set above.
            switch (config.getWay)
            {
                case 1:
                    {
                        Shop_Point point = ShopDataModule.GetShopPointByID(config.pointID);
                        item.numPriceLabel.width = 160;
                        item.numPriceLabel.pivot = UIWidget.Pivot.Center;
                        item.numPriceLabel.transform.localPosition = new Vector3(-21, item.numPriceLabel.transform.localPosition.y, item.numPriceLabel.transform.localPosition.z);
                        item.numPriceLabel.text = LanguageManager.GetInfoByID(point.priceIndex);
                        item.numPriceLabel.gameObject.SetActive(true);
                        item.objMoneyIcon.SetActive(false);
                    }
                    break;
                case 2:
                    {
                        item.numPriceLabel.width = 100;
                        item.numPriceLabel.pivot = UIWidget.Pivot.Right;
                        item.numPriceLabel.transform.localPosition = new Vector3(0, item.numPriceLabel.transform.localPosition.y, item.numPriceLabel.transform.localPosition.z);
                        item.numPriceLabel.gameObject.SetActive(true);
                        item.numPriceLabel.text = config.cost.ToString();
                        item.objMoneyIcon.SetActive(true);
                    }
                    break;
            }




            // The first reward fills the large icon and count. Rewards from index 1 onward fill
            // pooled child cells, so child index j-1 holds reward j.
            List<Shop_Reward> rw = ShopDM.GetShopRewards(config.rewardID);
            if (rw.Count > 0)
            {
                Item_Award item_aw = ShopDM.GetItem_AwardByID(rw[0].ItemID);
                item.picFirstItemIcon.gameObject.SetActive(true);
                item.picFirstItemIcon.spriteName = item_aw.icon;
                item.lblFirstItemCount.text = rw[0].num.ToString();
            }
            else
            {
                item.picFirstItemIcon.gameObject.SetActive(false);
            }

            for (int j = 1; j < rw.Count; j++)
            {
                Shop_Gift_Child_Item child = GetObjT(item.childItemList, j - 1, item.childItem, item.itemGrid.transform);
                Item_Award item_aw = ShopDM.GetItem_AwardByID(rw[j].ItemID);
                child.icon.spriteName = item_aw.icon;
                child.numLabel.text = rw[j].num.ToString();

                if (config.isSuper == 1)
                {
                    child.picBg.spriteName = "shop_008";
                }
                else
                {
                    child.picBg.spriteName = "shop_009";
                }


            }



            // UIEventListener replaces the handler rather than adding one, so refreshing does not
            // stack click handlers.
            item.btn.onClick.Clear();
            SetBtnFun(item.btn.gameObject,OnClickShopItem,(config.ID));
        }
        // The background is count rows tall plus 30, for example 3 × 150 + 30 = 480.
        giftView.bg.height = (int)(giftView.grid.cellHeight * (count)) + upOffset;
        giftView.grid.enabled = true;
        giftView.grid.Reposition();
        giftView.gameObject.SetActive(count != 0);

        // An empty gift section takes no space; otherwise posY drops by its rows plus a 20 gap.
        posY -= count == 0 ? 0 : count * (giftView.grid.cellHeight) + 20;
        #endregion

        #region Diamon
        diamonView.transform.localPosition = new Vector3(0, posY, 0);

        int dcount = diamonData.Count;
        diamonView.shopItem.gameObject.SetActive(false);

        diamonData.Sort((Shop_Config x, Shop_Config y) => -x.sortIndex.CompareTo(y.sortIndex));


        delay_origin_list = new List<float>();
        delay_origin_list.Clear();
        tweens = diamonView.shopItem.GetComponents<UITweener>();
        for (int i = 0; i < tweens.Length; i++)
        {
            delay_origin_list.Add(tweens[i].delay);
        }
        SetObjState<Shop_Diamon_Item>(diamonItemList, dcount);
        for (int i = 0; i < dcount; i++)
        {



            Shop_Diamon_Item item = GetObjT<Shop_Diamon_Item>(diamonItemList, i, (Shop_Diamon_Item)diamonView.shopItem, diamonView.grid.transform);
            // Diamond and surprise items animate top first, with delay 0.1 × i.
            SetTweenDelay(item.GetComponents<UITweener>(), delay_origin_list, delay_param * (i));

            Shop_Config config = diamonData[i];
            item.icon.spriteName = config.icon;


            Shop_Point point = ShopDataModule.GetShopPointByID(config.pointID);
            item.numPriceLabel.text = ShopDataModule.GetPriceLanguage(point.price);




            List<Shop_Reward> rw = ShopDM.GetShopRewards(config.rewardID);
            Item_Award item_aw = ShopDM.GetItem_AwardByID(rw[0].ItemID);
            item.numGetLabel.text = rw[0].num.ToString();

            SetBtnFun(item.btn.gameObject, OnClickShopItem, config.ID);
        }

        // Diamonds sit three to a row, so the row count is (dcount - 1) / 3 + 1. For 7 items that
        // is 6 / 3 + 1 = 3 rows. For 0 it is still 1 because C# integer division truncates -1 / 3
        // to 0, but the section is then hidden.
        diamonView.bg.height = (int)(((dcount - 1) / 3 + 1) * diamonView.grid.cellHeight) + upOffset;
        diamonView.grid.enabled = true;
        diamonView.grid.Reposition();
        diamonView.gameObject.SetActive(dcount != 0);

        posY -= dcount == 0 ? 0 : (diamonView.grid.cellHeight) * ((dcount - 1) / 3 + 1) + 20;
        #endregion

        #region surprise
        surpriseView.transform.localPosition = new Vector3(0, posY, 0);

        int surpriseCount = surpriseData.Count;
        surpriseView.shopItem.gameObject.SetActive(false);

        surpriseData.Sort((Shop_Config x, Shop_Config y) => -x.sortIndex.CompareTo(y.sortIndex));


        delay_origin_list = new List<float>();
        delay_origin_list.Clear();
        tweens = surpriseView.shopItem.GetComponents<UITweener>();
        for (int i = 0; i < tweens.Length; i++)
        {
            delay_origin_list.Add(tweens[i].delay);
        }
        SetObjState<Shop_Gift_Item>(surpriseItemList, surpriseCount);
        for (int i = 0; i < surpriseCount; i++)
        {

            Shop_Gift_Item item = GetObjT<Shop_Gift_Item>(surpriseItemList, i, (Shop_Gift_Item)surpriseView.shopItem, surpriseView.grid.transform);
            SetTweenDelay(item.GetComponents<UITweener>(), delay_origin_list, delay_param * (i));

            Shop_Config config = surpriseData[i];

            item.group_bargain.SetActive(config.isSuper == 1);
            item.icon.spriteName = config.icon;




            switch (config.getWay)
            {
                case 1:
                    {
                        Shop_Point point = ShopDataModule.GetShopPointByID(config.pointID);
                        item.numPriceLabel.width = 160;
                        item.numPriceLabel.pivot = UIWidget.Pivot.Center;
                        item.numPriceLabel.transform.localPosition = new Vector3(0, item.numPriceLabel.transform.localPosition.y, item.numPriceLabel.transform.localPosition.z);
                        item.numPriceLabel.text = ShopDataModule.GetPriceLanguage(point.price);
                        item.numPriceLabel.gameObject.SetActive(true);
                        item.objMoneyIcon.SetActive(false);
                    }
                    break;
                case 2:
                    {
                        item.numPriceLabel.width = 100;
                        item.numPriceLabel.pivot = UIWidget.Pivot.Right;
                        item.numPriceLabel.transform.localPosition = new Vector3(22, item.numPriceLabel.transform.localPosition.y, item.numPriceLabel.transform.localPosition.z);
                        item.numPriceLabel.text = config.cost.ToString();
                        item.numPriceLabel.gameObject.SetActive(true);
                        item.objMoneyIcon.SetActive(true);
                    }
                    break;
            }
				SetBtnFun(item.btn.gameObject,OnClickSurpriseItem,config.ID);
        }

        // Surprise items sit two to a row. For 5 items that is 4 / 2 + 1 = 3 rows. No top offset
        // or gap is added here.
        surpriseView.bg.height = (int)(((surpriseCount - 1) / 2 + 1) * surpriseView.grid.cellHeight);
        surpriseView.grid.enabled = true;
        surpriseView.grid.Reposition();
        surpriseView.gameObject.SetActive(surpriseCount != 0);

        #endregion

        #region RemoveAD
        int rcount = removeData.Count;
        removeADView.shopItem.gameObject.SetActive(false);
        // posY drops by the surprise rows with no zero-count check, so with 0 surprise items it
        // still drops one row, because (-1) / 2 is 0.
        posY -= (int)(((surpriseCount - 1) / 2 + 1) * surpriseView.grid.cellHeight);
        if (GameDataModule.IsShowRemoveAD())
        {
            removeADView.transform.localPosition = new Vector3(0, posY, 0);
            removeData.Sort((Shop_Config x, Shop_Config y) => -x.sortIndex.CompareTo(y.sortIndex));
            SetObjState<Shop_Gift_Item>(removeItemList, rcount);
            for (int i = 0; i < rcount; i++)
            {
                Shop_Gift_Item item = GetObjT<Shop_Gift_Item>(removeItemList, i, (Shop_Gift_Item)removeADView.shopItem, removeADView.grid.transform);
                Shop_Config config = removeData[i];

                item.group_bargain.SetActive(config.isSuper == 1);

                item.numPriceLabel.text = removeData[i].cost.ToString();

                switch (config.getWay)
                {
                    case 1:
                        {
                            Shop_Point point = ShopDataModule.GetShopPointByID(config.pointID);
                            item.numPriceLabel.width = 160;
                            item.numPriceLabel.pivot = UIWidget.Pivot.Center;
                            item.numPriceLabel.transform.localPosition = new Vector3(0, item.numPriceLabel.transform.localPosition.y, item.numPriceLabel.transform.localPosition.z);
                            item.numPriceLabel.gameObject.SetActive(true);
                            item.objMoneyIcon.SetActive(false);

                            item.numPriceLabel.text = ShopDataModule.GetPriceLanguage(point.price);
                        }
                        break;
                    case 2:
                        {
                            item.numPriceLabel.width = 100;
                            item.numPriceLabel.transform.localPosition = new Vector3(18, item.numPriceLabel.transform.localPosition.y, item.numPriceLabel.transform.localPosition.z);
                            item.numPriceLabel.pivot = UIWidget.Pivot.Right;
                            item.numPriceLabel.gameObject.SetActive(true);
                            item.numPriceLabel.text = config.cost.ToString();
                            item.objMoneyIcon.SetActive(true);
                        }
                        break;
                }

                item.btn.onClick.Clear();
                SetBtnFun(item.btn.gameObject,OnClickShopItem,(config.ID));
            }
            removeADView.bg.height = (int)(removeADView.grid.cellHeight * rcount);
            removeADView.grid.enabled = true;
            removeADView.grid.Reposition();
        }
        removeADView.gameObject.SetActive(GameDataModule.IsShowRemoveAD() && rcount != 0);
        #endregion

        // Scrolling stays off while all sections fit, meaning the bottom is no lower than -300.
        scrollview.enabled = posY < -300;

        if (isPlayedTween == false)
        {
            // The entrance tween waits for a refresh that happens while the start view is in the
            // store state. A refresh in any other state leaves it pending.
            if (GetGameDataModule().curViewState == GameStartViewModule.ViewState.view_Store)
            {
                isPlayedTween = true;
                tweenEle = ViewTools.PlayTweenElement(tweenEle, m_gameobject.transform, TweentriggerType.NON);

            }
        }
    }

    /// <summary>
    /// Activates the first index entries and deactivates the rest. The parameter is a count, not a
    /// position.
    /// </summary>
    void SetObjState<T>(List<T> list, int index) where T : MonoBehaviour
    {
        for (int i = 0; i < list.Count; i++)
        {
            list[i].gameObject.SetActive(i < index);
        }
    }

    void SetBtnFun(GameObject go, Action<object> ac, object obj)
    {

        // Assigns, rather than adds, the listener. The lambda captures go, ac and obj, records the
        // button's world position in effStartPos, sets the fly type to this class, and then calls
        // ac with obj.
        UIEventListener.Get(go).onClick = (GameObject g) =>
        {
			effStartPos = go.transform.position;
            ViewTools.SetFlyForType(this.GetType());
            if (ac != null)
                ac(obj);
        };
    }
    void OnClickShopItem(object obj)
    {
        // obj is the config ID boxed by SetBtnFun. It is stored first so BuySelectItem can repeat
        // the purchase later.
        int to = (int)obj;
        selectShopConfigID = to;
        // The purchase runs only when ShowConnectTips returns false.
        if (!ViewTools.ShowConnectTips())
        { 
            ShopDM.BuyItem(to);
        }
    }

    void OnClickSurpriseItem(object obj)
    {
        int to = (int)obj;
        selectShopConfigID = to;
        // The popup is opened before it is filled. SetReward receives the weighted reward list and
        // the config for the clicked ID.
        ZS_Entity<ZS_ViewSystemController>.GetEntity().OpenView(ViewNames.SurprisViewModule);
        Shop_Config config = ModuleManager.GetShopDataModule().GetShopConfigByID(selectShopConfigID);
        ZS_Entity<ZS_ViewSystemController>.GetEntity().GetViewModule<SurprisViewModule>(ViewNames.SurprisViewModule).SetReward(ShopDM.GetWeightShopRewards(config.rewardID), config);
    }




    /// <summary>
    /// Buys the config stored by the last click. The surprise popup's buy button calls this method.
    /// </summary>
    public void BuySelectItem()
    {
        if (!ViewTools.ShowConnectTips())
        {
            ShopDM.BuyItem(selectShopConfigID);
        }
    }

    public void OnLanguageChange()
    {

    }

    public void OnLanguageChange(LanguageType languageType)
    {
		// Only the LanguageType overload rebuilds the menu so labels are fetched again in the new
		// language.
		RefreshMenu();
    }
}
