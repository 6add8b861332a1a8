/*
 * Holds the NGUI widget references shared by shop entries; the diamond, star and gift entry
 * classes extend it.
 */
using UnityEngine;

public class ShopItem : MonoBehaviour
{
    public UISprite icon;           //图标
    public UILabel nameLabel;       //名称
    public UILabel numPriceLabel;   //价格
    public UIButton btn;            //购买按钮
    public GameObject group_bargain;        //堆叠的便宜价格的UI物件
    public GameObject objMoneyIcon;//显示货币图片的类"DiamondIcon"，"StarIcon"，"PaymentIcon"
}
