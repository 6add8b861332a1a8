/*
 * Holds the shop's star-refresh event id, equal to ZS_EVENT_ID.SETSTAR, 22.
 */
namespace KBN
{
    public class SL_Define
    {
        /// <summary>
        /// ShopViewModule 的事件Id
        /// </summary>
        public enum SL_EVENT_TYPE
        {
            EVENT_RefreshStar = (int)ZS_EVENT_ID.SETSTAR,
        }
    }
}
