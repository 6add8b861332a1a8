/*
 * Shows either the crown or the fail icon for one crown slot, and plays tween 12 on success or 13
 * on failure.
 */
using UnityEngine;

public class CrownPlayItem : MonoBehaviour {
    public UISprite picCrownIcon;
    public UISprite picFailIcon;

    public void SetCrown(bool isComplete) {
        picCrownIcon.gameObject.SetActive(isComplete);
        picFailIcon.gameObject.SetActive(!isComplete);
        TweenElement tween = null;
        if(isComplete) {
            tween = ViewTools.ResetTweenElement(tween, this.transform, TweentriggerType.NON, 12);
            tween.PlayForwardAsType(TweentriggerType.NON, 12);
        } else {
            tween = ViewTools.ResetTweenElement(tween, this.transform, TweentriggerType.NON, 13);
            tween.PlayForwardAsType(TweentriggerType.NON, 13);
        }
    }

    /// <summary>
    /// Hides both icons, leaving the slot blank until SetCrown is called.
    /// </summary>
    public void CloseAllIcon() {
        picCrownIcon.gameObject.SetActive(false);
        picFailIcon.gameObject.SetActive(false);
    }
    
}
