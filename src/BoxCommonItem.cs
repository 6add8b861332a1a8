/*
 * Icon and label references for one reward row in a box detail list.
 */
using UnityEngine;

public class BoxCommonItem : MonoBehaviour {
    public UISprite icon;
    public UILabel nameLabel;
    public UILabel numLabel;
    public UILabel explainLabel;
}
