namespace KBN
{
    /// <summary>
    /// 商品Id (RechargeSucess 的参数)
    /// </summary>
    public enum ShopID
    {
        DAILY_DEAL = 1,
    }
}
