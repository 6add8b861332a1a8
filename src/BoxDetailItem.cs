using UnityEngine;

/// <summary>
/// 开箱子结算界面显示的每一个奖励信息UI
/// </summary>
public class BoxDetailItem : MonoBehaviour {
    public UISprite icon;
    public UILabel nameLabel;
    public UILabel numLabel;

    /// <summary>
    /// 碎片显示内容部分
    /// </summary>
    public GameObject OpenBox_Parts;

    /// <summary>
    /// 金钱显示内容部分
    /// </summary>
    public GameObject OpenBox_Money_Diamond;

    /// <summary>
    /// 星星显示内容部分
    /// </summary>
    public GameObject OpenBox_Money_Stars;

    /// <summary>
    /// 碎片进度
    /// </summary>
    public UISprite part_process_sprite;

    public UILabel part_num_label;

    public UILabel part_num_upgrade_label;

    /// <summary>
    /// 新英雄的箭头
    /// </summary>
    public GameObject part_arrow_obj;

    public UILabel star_label;

    public UILabel diamon_label;


}
