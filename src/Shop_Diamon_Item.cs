/*
 * Diamond shop entry that adds a label for the amount received.
 */
using UnityEngine;

public class Shop_Diamon_Item : ShopItem
{
    public UILabel numGetLabel; //获得绿宝石的数量
}
