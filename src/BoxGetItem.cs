/*
 * Plain holder of one item's icon, count label and role label.
 */
using UnityEngine;

/// <summary>
/// 宝箱开售特权界面物品信息展示
/// </summary>
public class BoxGetItem : MonoBehaviour {
    public UISprite icon;
    public UILabel num;
    public UILabel roleSLabel;
}
