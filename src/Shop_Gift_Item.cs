/*
 * Gift pack shop entry: childItem is the template for reward rows laid out in itemGrid, and
 * childItemList starts empty to hold such rows.
 */
using UnityEngine;
using System.Collections.Generic;

public class Shop_Gift_Item : ShopItem
{
    public UIGrid itemGrid;                 //子物品排列
    public Shop_Gift_Child_Item childItem;  //子物品模板
    public UISprite picBg;
    public UISprite picRoleIconBg;
    public UISprite picSuperIcon;
    public UILabel lblSuperLabel;
    public UISprite picFirstItemIcon;
    public UILabel lblFirstItemCount;
    public UILabel lblSuperLabelNum;
    public List<Shop_Gift_Child_Item> childItemList = new List<Shop_Gift_Child_Item>();
}
