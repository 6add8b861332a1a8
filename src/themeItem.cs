using UnityEngine;

public class ThemeItem : MonoBehaviour
{
    public UISprite icon; //主题图标
    public UITexture texture; //大的主题图
    public UILabel nameLabel; //主题名字
    public GameObject lockObj; //锁按钮
    public GameObject unlockObj; //解锁按钮
    public UIButton useBtn; //使用按钮
    public UIButton tryOneBtn; //试用按钮
    public UIButton unlockBtn; //解锁按钮
    public UILabel unlockCostLabel; //付费解锁按钮-价格
    public UIButton selectBtn;//选择按钮
    public UIButton unSelectBtn;//取消选择按钮

    public Transform eff_parent;
    [HideInInspector] public GameObject eff_;
}
