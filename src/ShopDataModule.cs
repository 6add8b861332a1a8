/*
 * Reads the shop point, config, reward and item tables through LocalModelManager, runs purchases
 * and keeps the limited gift countdown. BuyItem chooses real money, stars or diamonds from the
 * config's getWay. On success, BuySuccess grants each reward, notifies the homepage gift module
 * when the id matches, and dispatches RechargeSucess. The countdown is a static second counter:
 * UpdateOneSec decrements it, OnPause saves it with the current time in ModulePrefs, and OnResume
 * restores it minus the elapsed time once the store is unlocked. Both event interface methods are
 * empty.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using LocalModels;
using LocalModels.Bean;

public class ShopDataModule : ZS_DATA_INTERFACE, ZS_EVENT_EXECUTE
{
    //商店限时礼包时长（秒）
    private const int GIFT_LIMIT_TIME = 24 * 3600;

    private const string KEY_GIFT_LEFT_TIME = "ShopGift_LeftTime";
    private const string KEY_GIFT_PAUSE_TIME = "ShopGift_PauseTime";
    private const string KEY_CLICK_STORE = "ShopGift_ClickStore";
    /// <summary>
    /// The board id is appended to this prefix, so board 5 uses the key Shop_ADBoard_5.
    /// </summary>
    private const string KEY_AD_BOARD = "Shop_ADBoard_";

    //限时礼包剩余时间，-1 表示未开始计时
    private static int leftTime = -1;

    public string GetName()
    {
        return DataNames.ShopDataModule;
    }

    public void OperateEvent(ZS_EVENTDATA eventObject)
    {
    }

    public void RegisterEvents(ZS_EVENT_MANAGER eventSystem)
    {
    }

    private static LocalModelManager localModelM
    {
        get { return ZS_Entity<LocalModelManager>.GetEntity(); }
    }

    private HomepageGiftDataModule HomePageDM
    {
        get { return ZS_Entity<ZS_DataSystemController>.GetEntity().GetDataModule<HomepageGiftDataModule>(DataNames.HomepageGift); }
    }

    #region 表数据

    public static Shop_Point GetShopPointByID(int pointID)
    {
        return localModelM.GetShop_PointModelInstance().GetElementById(pointID);
    }

    public static string GetPriceLanguage(float price)
    {
        // Invariant culture keeps the dot separator, so 4.5 formats as $4.50 in any locale.
        return string.Format(CultureInfo.InvariantCulture, "${0:0.00}", price);
    }

    public Shop_Config GetShopConfigByID(int configID)
    {
        return localModelM.GetShop_ConfigModelInstance().GetElementById(configID);
    }

    public List<Shop_Config> GetShopConfigs(ShopItemType type)
    {
        // Filters the whole config table on every call and returns a new list.
        return localModelM.GetShop_ConfigModelInstance().GetAllElements().Where(c => c.type == (int)type).ToList();
    }

    public void GetShopConfigs(out List<Shop_Config> gift, out List<Shop_Config> diamond, out List<Shop_Config> removeAD, out List<Shop_Config> surprise)
    {
        gift = GetShopConfigs(ShopItemType.Gift);
        diamond = GetShopConfigs(ShopItemType.Diamond);
        removeAD = GetShopConfigs(ShopItemType.RemoveAD);
        surprise = GetShopConfigs(ShopItemType.Surprise);
    }

    public Shop_Reward GetShopRewardByID(int rewardID)
    {
        return localModelM.GetShop_RewardModelInstance().GetElementById(rewardID);
    }

    /// <summary>
    /// rewardID 为 Shop_Reward ID 列表，以 ; 分隔
    /// </summary>
    public List<Shop_Reward> GetShopRewards(string rewardID)
    {
        List<Shop_Reward> list = new List<Shop_Reward>();
        // Each part must be an integer, so an empty part or a trailing ; makes int.Parse throw.
        string[] ids = rewardID.Split(';');
        for (int i = 0; i < ids.Length; i++)
        {
            list.Add(GetShopRewardByID(int.Parse(ids[i])));
        }
        return list;
    }

    /// <summary>
    /// 惊喜礼包可得的奖励（与 GetShopRewards 同一列表）
    /// </summary>
    public List<Shop_Reward> GetWeightShopRewards(string rewardID)
    {
        return GetShopRewards(rewardID);
    }

    public Item_Award GetItem_AwardByID(int itemID)
    {
        return localModelM.GetItem_AwardModelInstance().GetElementById(itemID);
    }

    #endregion

    #region 购买

    /// <summary>
    /// getWay 1：真钱（TorvadorIAPManager），3：花星星，其他：花钻石。成功后发奖励
    /// </summary>
    public void BuyItem(int configID)
    {
        Shop_Config config = GetShopConfigByID(configID);
        if (config.getWay == 1)
        {
            Shop_Point point = GetShopPointByID(config.pointID);
            // Rewards are granted only on success; a failed store purchase shows nothing here.
            TorvadorIAPManager.Instance.BuyProductID(point.androidIDs, new PurchaseEvent((PurchaseData data) =>
            {
                if (data.Success)
                {
                    BuySuccess(config);
                }
            }));
        }
        else
        {
            CurrencyType costType = config.getWay == 3 ? CurrencyType.star : CurrencyType.Diamonds;
            // The cost is passed negated, so 50 becomes -50; the callback reports whether the
            // spend went through.
            ViewTools.DoConsumption(-(int)config.cost, costType, (succ) =>
            {
                if (succ)
                {
                    BuySuccess(config);
                }
                else
                {
                    ViewTools.ShowPromptText(LanguageManager.GetInfoByID(1040));
                }
            });
        }
    }

    private void BuySuccess(Shop_Config config)
    {
        List<Shop_Reward> rewards = GetShopRewards(config.rewardID);
        for (int i = 0; i < rewards.Count; i++)
        {
            Item_Award award = GetItem_AwardByID(rewards[i].ItemID);
            // The item type converts straight to AwardType, matching ItemType's values.
            ViewTools.DoAward((AwardType)award.type, rewards[i].num, award.roleID);
        }
        // Both checks run, so a config that is both the shown homepage gift and the tools gift
        // triggers both handlers.
        if (config.ID == HomePageDM.showID)
        {
            HomePageDM.BuyHomePageGift();
        }
        if (config.ID == HomePageDM.toolsGiftID)
        {
            HomePageDM.BuyToolsGiftSucess();
        }
        // Dispatched after the rewards and gift bookkeeping, so listeners run after both are done.
        EventDispatcher.Instance.InvokeTrigger(EventNameList.RechargeSucess, config.ID);
    }

    /// <summary>
    /// 表里没有按付费状态配置的插屏设置，返回 null：GameDataModule 按 GameDefine 的默认间隔播
    /// </summary>
    public static IAPElement GetCurIapElement()
    {
        return null;
    }

    //结算界面广告牌是否还显示（买过的不再显示）
    public bool IsShowADBoard(int adBoardID)
    {
        // A missing key reads as false, so every board shows until its purchase is saved.
        return !ModulePrefs.GetBool(KEY_AD_BOARD + adBoardID, false);
    }

    public void SavePurchaseADBoard(int adBoardID)
    {
        ModulePrefs.SetBool(KEY_AD_BOARD + adBoardID, true);
    }

    #endregion

    #region 限时礼包计时与红点

    public static bool isShowRedPoint
    {
        // True only while the countdown runs; both -1 (not started) and 0 (expired) hide it.
        get { return leftTime > 0; }
    }

    public static void ClickStore()
    {
        ModulePrefs.SetBool(KEY_CLICK_STORE, true);
    }

    public static bool IsClickStore()
    {
        return ModulePrefs.GetBool(KEY_CLICK_STORE, false);
    }

    public static void UpdateOneSec()
    {
        // Stops at zero, so the last event carries 0 and no event fires after that.
        if (leftTime > 0)
        {
            leftTime--;
            EventDispatcher.Instance.InvokeTrigger(EventNameList.On_ShopGiftLimitTImer, leftTime);
        }
    }

    //退到后台时记下剩余时间和当前时间
    public static void OnPause()
    {
        // Before the first effective OnResume the counter is -1, so nothing is saved and a later
        // resume starts fresh.
        if (leftTime < 0)
        {
            return;
        }
        ModulePrefs.SetInt(KEY_GIFT_LEFT_TIME, leftTime);
        ModulePrefs.SetString(KEY_GIFT_PAUSE_TIME, DateTime.Now.Ticks.ToString());
    }

    //回到前台（或商店解锁）时：商店已解锁则开始或接着计时，扣掉后台经过的时间
    public static void OnResume()
    {
        // While the store is locked, the counter stays as it was, which is -1 at startup.
        if (!GameDataModule.IsUnlockMainBtn(GameStartViewModule.ViewState.view_Store))
        {
            return;
        }
        // No saved time means the countdown never ran, so it starts at the full 86400 seconds.
        if (!ModulePrefs.HasKey(KEY_GIFT_LEFT_TIME))
        {
            leftTime = GIFT_LIMIT_TIME;
        }
        else
        {
            // A missing pause time falls back to now, which gives zero elapsed seconds.
            long pauseTicks = long.Parse(ModulePrefs.GetString(KEY_GIFT_PAUSE_TIME, DateTime.Now.Ticks.ToString()));
            // For example, 7200 seconds saved and 3 hours away gives max(0, 7200 - 10800) = 0.
            int offsetTime = (int)TimeSpan.FromTicks(DateTime.Now.Ticks - pauseTicks).TotalSeconds;
            leftTime = Math.Max(0, ModulePrefs.GetInt(KEY_GIFT_LEFT_TIME, 0) - offsetTime);
        }
        // Saving right away keeps the stored pair current even if the app closes without another
        // pause.
        OnPause();
        EventDispatcher.Instance.InvokeTrigger(EventNameList.On_ShopGiftLimitTImer, leftTime);
    }

    #endregion
}
