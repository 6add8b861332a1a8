/*
 * Widget references for one reward row inside a gift pack entry.
 */
using UnityEngine;

public class Shop_Gift_Child_Item : MonoBehaviour
{
    public UISprite icon;
    public UILabel numLabel; //获得绿宝石的数量
    public UISprite picBg;
}
