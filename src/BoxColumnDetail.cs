/*
 * Fills the fixed-reward list of a box detail panel. SetCommonItem reuses a pool of rows cloned
 * from the fixedItem template, one row per reward, and clones more only when the pool is too
 * short. It then lays the grid out again, and rows left over from a longer earlier list stay
 * hidden. Every row gets the same explanation text, which GetExplain picks from the box ID.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class BoxColumnDetail : MonoBehaviour {

    public UISprite boxIcon;
    public UILabel titleLabel;
    public UIGrid commonItemGrid;
    public BoxCommonItem[] boxCommonItems;
    public GameObject point;

    public UIGrid fixedItemGrid;
    public BoxCommonItem fixedItem;
    public GameObject unlock_will, unlocking_self, unlocking_ohter;
    public UIButton openRightNowBtn_other;
    public UILabel costNum_other;
    public UILabel tipsLabel;
    public UIButton openRightNowBtn_self, videoBtn;
    public UILabel costNum_self, timeNumLeft_self;
    public UIButton openRightNowBtn_will;
    public UILabel timeNum_will;
    public GameObject[] arrows;
    public UITexture icon_tex;

    public GameObject Sprite_BoxDetailBGBtn;
    public UIButton CloseBoxDetailButton;

    /// <summary>
    /// Pool of cloned rows kept across calls; it only grows, so row j is reused for reward j on
    /// later calls.
    /// </summary>
    private List<BoxCommonItem> boxFixedItems = new List<BoxCommonItem>();
    public void SetCommonItem(BoxFixedRewardInfo[] fix, int boxID) {
        // Hide every pooled row first so rows past the new reward count stay off, e.g. 4 pooled
        // rows and 2 rewards leave rows 2 and 3 hidden.
        for (int i = 0; i < boxFixedItems.Count; i++) {
            boxFixedItems[i].gameObject.SetActive(false);
        }
        // The template stays hidden; only its clones are shown.
        fixedItem.gameObject.SetActive(false);
        for (int j = 0; j < fix.Length; j++) {
            // Clone only when the pool is shorter than the reward list, e.g. a pool of 2 and 3
            // rewards adds one clone.
            if (j >= boxFixedItems.Count) {
                BoxCommonItem item = GameObject.Instantiate<BoxCommonItem>(fixedItem);
                item.transform.SetParent(fixedItemGrid.transform);
                item.transform.localScale = Vector3.one;
                item.transform.localPosition = Vector3.zero;
                boxFixedItems.Add(item);
            }
            boxFixedItems[j].explainLabel.text = this.GetExplain(boxID);
            boxFixedItems[j].nameLabel.text = fix[j].Name;
            boxFixedItems[j].numLabel.text = fix[j].num.ToString();
            boxFixedItems[j].icon.spriteName = ViewTools.AwardIcon(fix[j].type);
            boxFixedItems[j].gameObject.SetActive(true);
        }
        // Repositioning after all rows are activated lays out the final set of rows.
        fixedItemGrid.enabled = true;
        fixedItemGrid.Reposition();
    }

    /// <summary>
    /// Box IDs 1, 2 and 3 map to their own localized text; any other ID gives an empty string.
    /// </summary>
    public string GetExplain(int boxID) {
        if (boxID == 1) {
            return LanguageManager.GetInfoByID(1030);
        }
        if (boxID == 2) {
            return LanguageManager.GetInfoByID(1031);
        }
        if (boxID == 3) {
            return LanguageManager.GetInfoByID(1032);
        }
        return string.Empty;
    }
}
