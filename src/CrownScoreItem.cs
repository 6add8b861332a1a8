/*
 * Result-screen crown whose effect and tween play only on the first display, while the icon
 * follows isShow on its own.
 */
using UnityEngine;

/// <summary>
/// 结算时皇冠的显示
/// </summary>
public class CrownScoreItem : CrownItem {

    public GameObject effect;

    /// <summary>
    /// This overload leaves the base data and description untouched; it drives only the icon,
    /// effect and tween.
    /// </summary>
    public void SetItemActivity(bool isShow,  bool isFirstShow) {

        if(isFirstShow == true) {
            effect.SetActive(true);
        } else {
            effect.SetActive(false);
        }
        picCrownIcon.gameObject.SetActive(isShow);
        if(isFirstShow) {
            TweenElement tween = null;
            tween = ViewTools.ResetTweenElement(tween, this.transform, TweentriggerType.NON, 10);
            ViewTools.PlayForwardAsType(tween, this.transform, TweentriggerType.NON, 10);
        }

    }
}
