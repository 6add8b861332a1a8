/// <summary>
/// 商品类型（Shop_Config.type）
/// </summary>
public enum ShopItemType
{
    Gift = 0,       //推荐商品（礼包）
    Props = 1,      //道具
    Diamond = 3,    //钻石
    RemoveAD = 4,   //去广告
    Surprise = 5,   //惊喜礼包
}
