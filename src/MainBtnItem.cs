/*
 * Switches one main-menu button between its unlocked look and a greyed, locked look.
 * SetUnlockState changes the background sprite and enables or disables the toggle and collider, so
 * a locked button cannot be clicked. It shows the name label and selection background only when
 * unlocked, and tints the center sprite white or gray.
 */
using UnityEngine;

/// <summary>
/// 主界面里面的按钮组件
/// </summary>
public class MainBtnItem : MonoBehaviour
{
    public UISprite bgSprite;   //按钮背景
    public GameObject seleBG;   //选中背景
    public UILabel nameLabel;   //名称
    public GameObject centerObj;    //中间对象
    public GameObject flyObj;       //飞出动画中间对象
    public TweenElement te;         //动画控制
    public GameObject redPoint;     //红点提示

    public void SetUnlockState(bool state)
    {
        if (state)
        {
            bgSprite.spriteName = "menu bar_Button2";
            bgSprite.GetComponent<UIButton>().normalSprite = "menu bar_Button2";//防止toggle点击后变回去
        }
        else
        {
            bgSprite.spriteName = "menu bar_Button3_Grey";
        }

        bgSprite.gameObject.GetComponent<UIToggle>().enabled = state;
        bgSprite.gameObject.GetComponent<BoxCollider>().enabled = state;

        nameLabel.gameObject.SetActive(state);
        centerObj.GetComponent<UISprite>().color = state ? Color.white : Color.gray;
        seleBG.SetActive(state);
    }
}
