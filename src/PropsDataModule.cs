/*
 * Serves prop (in-game item) data to the rest of the game. Static per-prop settings are read once
 * from the Props_Details local model and cached. Shop listings are assembled once by joining the
 * shop config, shop reward and item award tables. Owned counts and checked flags are kept in
 * PlayerPrefs under KEY_HAVE or KEY_CHECK followed by the prop's enum name. Purchases go through
 * BuyProp, which charges the player through ViewTools.DoConsumption and raises the owned count
 * only when that call reports success. Per-battle use counts live in UsedDic, which
 * ClearBettleData must fill before GetPropTimes or SetPropTimes are called, because both index it
 * directly.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using LocalModels.Bean;
using LocalModels.Model;


public class PropsDataModule : ZS_DATA_INTERFACE, ZS_EVENT_EXECUTE
{
    /// <summary>
    /// Maps each cost kind to the sprite name shown beside a price; it covers both declared
    /// CostType values, so indexing with either one finds an entry.
    /// </summary>
    public static Dictionary<CostType, string> CostSpriteDic = new Dictionary<CostType, string>()
    {
        {CostType.Diamond, "jineng_zuanshi"},
        {CostType.Star, "Stars"},
    };


    /// <summary>
    /// Stays null until PropsList is first read, and is then filled from the local model.
    /// </summary>
    private List<LocalModels.Bean.Props_Details> _PropsList;
    /// <summary>
    /// Filled once by ShopPropsList and not rebuilt by this class, so later reads return the same
    /// entries.
    /// </summary>
    private List<ShopProp> _ShopPropsList;

    /// <summary>
    /// Holds the per-battle use count for each prop. It is empty until ClearBettleData adds a zero
    /// for every PropType, and until then GetPropTimes and SetPropTimes throw KeyNotFoundException.
    /// </summary>
    public Dictionary<PropType, int> UsedDic = new Dictionary<PropType, int>();

    /// <summary>
    /// Prefix for the owned-count PlayerPrefs key; the enum name is appended, e.g.
    /// KeyPropHave_Shield.
    /// </summary>
    public const string KEY_HAVE = "KeyPropHave_";
    /// <summary>
    /// Prefix for the per-prop checked flag, which is stored as 1 or 0.
    /// </summary>
    public const string KEY_CHECK = "KeyPropCheck_";

    public string GetName()
    {
        return DataNames.Props;
    }

    public void OperateEvent(ZS_EVENTDATA eventObject)
    {
    }

    public void RegisterEvents(ZS_EVENT_MANAGER eventSystem)
    {
    }

    public GameDataModule GetGameDataModule
    {
        get { return ZS_Entity<ZS_DataSystemController>.GetEntity().GetDataModule<GameDataModule>(DataNames.GAME); }
    }

    public ShopDataModule GetShopDataModule
    {
        get { return ZS_Entity<ZS_DataSystemController>.GetEntity().GetDataModule<ShopDataModule>(DataNames.ShopDataModule); }
    }

    /// <summary>
    /// Looks the module up through the data system controller on every access rather than caching
    /// it.
    /// </summary>
    public static PropsDataModule GetInstance
    {
        get { return ZS_Entity<ZS_DataSystemController>.GetEntity().GetDataModule<PropsDataModule>(DataNames.Props); }
    }

    /// <summary>
    /// 总数据
    /// </summary>
    public List<Props_Details> PropsList
    {
        get
        {
            // Loads the whole table on the first access; every later read returns that same list.
            if (_PropsList == null)
            {
                _PropsList = ZS_Entity<LocalModels.LocalModelManager>.GetEntity().GetProps_DetailsModelInstance().GetAllElements().ToList();
            }

            return _PropsList;
        }
    }

    /// <summary>
    /// id寻找道具数据
    /// </summary>
    public Props_Details FindProp(PropType propType)
    {
        // Matches the enum's integer value against PropID and returns null when no row matches, so
        // the accessors below throw NullReferenceException for a prop that has no row.
        return PropsList.Find(c => c.PropID == (int) propType);
    }

    /// <summary>
    /// 名字ID
    /// </summary>
    /// <returns></returns>
    public int GetNameID(PropType propType)
    {
        return FindProp(propType).Name;
    }

    /// <summary>
    /// 介绍ID
    /// </summary>
    /// <returns></returns>
    public int GetDescID(PropType propType)
    {
        return FindProp(propType).Desc;
    }

    /// <summary>
    /// 解锁关卡
    /// </summary>
    /// <returns></returns>
    public int GetOpen(PropType propType)
    {
        return FindProp(propType).Open;
    }

    /// <summary>
    /// 时间
    /// </summary>
    /// <returns></returns>
    public int GetDuration(PropType propType)
    {
        return FindProp(propType).Duration;
    }

    /// <summary>
    /// 使用次数
    /// </summary>
    /// <returns></returns>
    public int GetTimes(PropType propType)
    {
        return FindProp(propType).Times;
    }

    /// <summary>
    /// 时间间隔
    /// </summary>
    /// <returns></returns>
    public int GetCoolDown(PropType propType)
    {
        return FindProp(propType).CoolDown;
    }

    public string GetIcon(PropType propType)
    {
        return FindProp(propType).Icon;
    }

    /// <summary>
    /// 原始的购买道具价格
    /// </summary>
    /// <param name="propType"></param>
    /// <returns></returns>
    public string GetPrice(PropType propType)
    {
        return FindProp(propType).Price;
    }

    /// <summary>
    /// Parses the Price string, a semicolon-separated list of type|amount pairs, into one PropPrice
    /// per pair, numbered by position. For "1|50;2|100", entry 0 costs 50 Star and entry 1 costs
    /// 100 Diamond, because type code 1 means Star and any other code means Diamond.
    /// </summary>
    public List<PropPrice> GetPropPriceList(PropType propType)
    {
        List<PropPrice> list = new List<PropPrice>();

        string strList = GetPrice(propType);

        string[] arr = strList.Split(';');
        for (int i = 0; i < arr.Length; i++)
        {
            // Each pair needs two integer parts, or int.Parse or the index throws. An empty Price
            // string gives one empty part and fails here.
            string[] itemArr = arr[i].Split('|');
            PropPrice propPrice = new PropPrice()
            {
                Times = i,
                Type = int.Parse(itemArr[0]) == 1 ? CostType.Star : CostType.Diamond,
                Number = int.Parse(itemArr[1]),
            };
            list.Add(propPrice);
        }

        return list;
    }

    /// <summary>
    /// Returns the price for the given purchase tier and clamps tiers past the end to the last
    /// entry: with three entries, times 5 becomes 2. Negative times are not clamped, so Find
    /// returns null for them.
    /// </summary>
    public PropPrice GetPropPrice(PropType propType, int times)
    {
        List<PropPrice> priceList = GetPropPriceList(propType);
        if (times >= priceList.Count)
        {
            times = priceList.Count - 1;
        }

        return priceList.Find(c => c.Times == times);
    }

    /// <summary>
    /// 商店的数据
    /// </summary>
    public List<ShopProp> ShopPropsList
    {
        get
        {
            // Built once, on first access, from every row the shop module returns for
            // ShopItemType.Props.
            if (_ShopPropsList == null)
            {
                _ShopPropsList = new List<ShopProp>();

                List<Shop_Config> shopConfigList = GetShopDataModule.GetShopConfigs(ShopItemType.Props);
                foreach (var item in shopConfigList)
                {
                    //奖品id
                    int rewardId = int.Parse(item.rewardID);
                    // rewardID is stored as text and must parse as an integer. The reward row's
                    // ItemID then selects the item award row that supplies the prop id, name and
                    // description.
                    Shop_Reward shopPropData = GetShopDataModule.GetShopRewardByID(rewardId);
                    Item_Award item_award = GetShopDataModule.GetItem_AwardByID(shopPropData.ItemID);

                    PropType propType = (PropType) item_award.roleID; //使用roleid表示道具ID
                    // Cast directly from the config value, so a shop row must use 2 or 3 to match
                    // Diamond or Star.
                    CostType costType = (CostType) item.getWay; //购买方式

                    ShopProp shopProp = new ShopProp()
                    {
                        PType = propType,
                        CType = costType,
                        Number = (int) item.cost,
                        Icon = item.icon,
                        Desc = item_award.describe,
                        LanguageID = item_award.nameIndex,
                    };

                    _ShopPropsList.Add(shopProp);
                }
            }


            return _ShopPropsList;
        }
    }

    /// <summary>
    /// Returns the first shop entry for the prop, or null when the shop lists none, in which case
    /// the GetShop accessors below throw.
    /// </summary>
    public ShopProp FindShopProp(PropType propType)
    {
        return ShopPropsList.Find(c => c.PType == propType);
    }

    public string GetShopIcon(PropType propType)
    {
        return FindShopProp(propType).Icon;
    }

    public CostType GetShopCType(PropType propType)
    {
        return FindShopProp(propType).CType;
    }

    public int GetShopCNumber(PropType propType)
    {
        return FindShopProp(propType).Number;
    }

    public string GetShopDesc(PropType propType)
    {
        return FindShopProp(propType).Desc;
    }

    public int GetShopLanguageID(PropType propType)
    {
        return FindShopProp(propType).LanguageID;
    }

    /// <summary>
    /// 购买道具
    /// </summary>
    /// <param name="propType"></param>
    /// <param name="costType"></param>
    /// <param name="costNum"></param>
    /// <param name="count">数量</param>
    /// <param name="callBack"></param>
    public void BuyProp(PropType propType, CostType costType, int costNum,int count, Action<bool> callBack)
    {
        // Charges the cost negated, in the currency chosen by SwitchCost, with a trailing 0
        // argument. The owned count rises by count only on success, and callBack runs in both
        // cases.
        ViewTools.DoConsumption(-costNum, SwitchCost(costType), (succ) =>
        {
            if (succ)
            {
                SetPropCount(propType,count);
            }

            // callBack is invoked without a null check, so callers must pass one.
            callBack(succ);
        }, 0);
    }

    /// <summary>
    /// 购买商店的道具
    /// </summary>
    public void BuyProp_Shop(PropType propType, Action<bool> callBack)
    {
        BuyProp_Shop(propType, 1, callBack);
    }

    /// <summary>
    /// Charges the unit shop price times count in one consumption call, e.g. a unit price of 30
    /// diamonds and a count of 3 charges 90 diamonds.
    /// </summary>
    public void BuyProp_Shop(PropType propType, int count, Action<bool> callBack)
    {
        CostType costType = GetShopCType(propType);
        int costNum = GetShopCNumber(propType);
        BuyProp(propType, costType, costNum * count, count, callBack);
    }

    /// <summary>
    /// 购买道具  跑道失败时买新
    /// </summary>
    public void BuyProp(PropType propType, Action<bool> callBack)
    {
        // Uses the current battle use count as the price tier, so each purchase in a battle moves
        // to the next entry of the Price list. It needs UsedDic to have been filled by
        // ClearBettleData.
        BuyProp(propType, GetPropTimes(propType), callBack);
    }

    /// <summary>
    /// 购买道具  有选着的道具时买
    /// </summary>
    public void BuyProp(PropType propType, int times, Action<bool> callBack)
    {
        // Buys exactly one unit at the price for the given tier, after the clamping done in
        // GetPropPrice.
        PropPrice propPrice = GetPropPrice(propType, times);
        CostType costType = propPrice.Type;
        int costNum = propPrice.Number;

        BuyProp(propType, costType, costNum, 1, callBack);
    }

    /// <summary>
    /// 道具的个数  判断有没有道位 永久保存
    /// </summary>
    /// <param name="propType"></param>
    public int GetPropCount(PropType propType)
    {
        // Returns 0 when no count has been stored for this prop yet.
        return PlayerPrefs.GetInt(KEY_HAVE + propType.ToString());
    }

    /// <summary>
    /// Adds count to the stored value with no lower bound applied.
    /// </summary>
    public void SetPropCount(PropType propType, int count = 1)
    {
        PlayerPrefs.SetInt(KEY_HAVE + propType.ToString(), GetPropCount(propType) + count);
    }

    /// <summary>
    /// Subtracts one from the owned count without checking that it is positive.
    /// </summary>
    public void UseProp(PropType propType)
    {
        SetPropCount(propType, -1);
    }

    /// <summary>
    /// 是否选着了 永久保存
    /// </summary>
    /// <param name="propType"></param>
    /// <param name="check"></param>
    public void CheckProp(PropType propType, bool check)
    {
        PlayerPrefs.SetInt(KEY_CHECK + propType.ToString(), check ? 1 : 0);
    }

    public bool IsCheckProp(PropType propType)
    {
        // Any stored value other than 1, including the default 0 when nothing is saved, reads as
        // unchecked.
        return PlayerPrefs.GetInt(KEY_CHECK + propType.ToString()) == 1 ? true : false;
    }

    /// <summary>
    /// 道具的使用次数
    /// </summary> 
    public int GetPropTimes(PropType propType)
    {
        return UsedDic[propType];
    }

    public void SetPropTimes(PropType propType, int count = 1)
    {
        UsedDic[propType] += count;
    }

    /// <summary>
    /// Sets the count to zero for every PropType value, NONE included, and adds any keys that are
    /// missing.
    /// </summary>
    public void ClearBettleData()
    {
        foreach (var item in Enum.GetValues(typeof(PropType)))
        {
            UsedDic[(PropType) item] = 0;
        }
    }

    /// <summary>
    /// 道具转Buff
    /// </summary>
    public BuffType SwitchBuff(PropType propType)
    {
        // NONE, and any value not listed here, falls through to the default and maps to the Shield
        // buff.
        switch (propType)
        {
            case PropType.NewCannon:
                return BuffType.NewCannon;
            case PropType.BuffLine:
                return BuffType.Line;
            case PropType.SlowTime:
                return BuffType.SlowTime;
            case PropType.JumpCannon1:
                return BuffType.JumpCannon1;
            case PropType.JumpCannon3:
                return BuffType.JumpCannon3;
            case PropType.Shield:
                return BuffType.Shield;
            default:
                return BuffType.Shield;
        }
    }

    public PropType SwitchProp(BuffType buffType)
    {
        // Buff kinds that have no matching prop, including the lowercase shield, all map to
        // PropType.Shield.
        switch (buffType)
        {
            case BuffType.NON:
                return PropType.Shield;
            case BuffType.doubleGold:
                return PropType.Shield;
            case BuffType.doubleScore:
                return PropType.Shield;
            case BuffType.shield:
                return PropType.Shield;
            case BuffType.sprint:
                return PropType.Shield;
            case BuffType.Line:
                return PropType.BuffLine;
            case BuffType.NewCannon:
                return PropType.NewCannon;
            case BuffType.SlowTime:
                return PropType.SlowTime;
            case BuffType.JumpCannon1:
                return PropType.JumpCannon1;
            case BuffType.JumpCannon3:
                return PropType.JumpCannon3;
            case BuffType.Shield:
                return PropType.Shield;
            default:
                return PropType.Shield;
        }
    }

    /// <summary>
    /// Converts a cost kind to the wallet currency passed to DoConsumption; an undeclared value
    /// falls back to diamonds.
    /// </summary>
    public CurrencyType SwitchCost(CostType costType)
    {
        switch (costType)
        {
            case CostType.Diamond:
                return CurrencyType.Diamonds;
            case CostType.Star:
                return CurrencyType.star;
            default:
                return CurrencyType.Diamonds;
        }
    }

    public class PropPrice
    {
        /// <summary>
        /// Zero-based position of this entry in the Price list; GetPropPrice matches the requested
        /// tier against it.
        /// </summary>
        public int Times;

        public CostType Type = CostType.Star;

        public int Number;
    }

    /// <summary>
    /// 商店购买道具
    /// </summary>
    public class ShopProp
    {
        /// <summary>
        /// ShopPropsList overwrites these defaults for every entry it builds.
        /// </summary>
        public PropType PType = PropType.NewCannon;

        public CostType CType = CostType.Star;

        public string Icon = string.Empty;

        /// <summary>
        /// Unit price in the CType currency; BuyProp_Shop multiplies it by the quantity bought.
        /// </summary>
        public int Number = 0;

        public string Desc = string.Empty;

        public int LanguageID;
    }

    /// <summary>
    /// FindProp matches these values against Props_Details.PropID, and the shop list matches them
    /// against item award roleID.
    /// </summary>
    public enum PropType
    {
        NewCannon = 1,
        BuffLine = 2,
        SlowTime = 3,
        JumpCannon1 = 4,
        JumpCannon3 = 5,
        Shield = 6,

        NONE = 7,
    }

    public enum CostType
    {
        /// <summary>
        /// The underlying values matter, because shop config getWay is cast directly to this enum.
        /// </summary>
        Diamond = 2,
        Star = 3,
    }
}
