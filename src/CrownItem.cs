/*
 * Fills a crown's description text from level data and shows its icon, playing a tween when shown.
 */
using System;
using UnityEngine;
using LocalModels.Bean;

public class CrownItem : MonoBehaviour {
    public UISprite picCrownIcon;
    public UISprite picCrownIconBg;

    public UILabel lblDes;
    public CrownType crownType;

    protected Cannon_level data;

    void Start() {

    }

    /// <summary>
    /// crownDescribe holds language IDs and crownParams holds values, both indexed by crown type: 0
    /// for Null, 1 for ReviveCount, 2 for GameTimer. E.g. with crownParams "30;60;90", a GameTimer
    /// item shows the text for field 2 of crownDescribe with XXXX replaced by 90. An empty
    /// description returns before any field is read.
    /// </summary>
    protected void Init() {
        if(string.IsNullOrEmpty(data.crownDescribe)) {
            return;
        }
        string[] info = data.crownDescribe.Split(';');
        if(lblDes != null) {
            int id;
            if(crownType == CrownType.Null) {
                id = int.Parse(info[0]);
                lblDes.text = LanguageManager.GetInfoByID(id);
            } else if(crownType == CrownType.ReviveCount) {
                id = int.Parse(info[1]);
                string texCount = string.Empty;
                if(!string.IsNullOrEmpty(data.crownParams)) {
                    texCount = data.crownParams.Split(';')[1];
                }
                lblDes.text = LanguageManager.GetInfoByID(id).Replace("XXXX", texCount);

            } else if(crownType == CrownType.GameTimer) {
                id = int.Parse(info[2]);
                string texCount = string.Empty;
                if(!string.IsNullOrEmpty(data.crownParams)) {
                    texCount = data.crownParams.Split(';')[2];
                }
                lblDes.text = LanguageManager.GetInfoByID(id).Replace("XXXX", texCount);
            }
        }
    }

    /// <summary>
    /// Data is stored even when null, but the text is rebuilt only when data is given.
    /// </summary>
    public void SetItemActivity(bool isShow, Cannon_level data=null) {
        this.data = data;
        picCrownIcon.gameObject.SetActive(isShow);
        if(data != null) {
            Init();
        }
        if(isShow) {
            TweenElement tween = null;
            tween = ViewTools.ResetTweenElement(tween, this.transform, TweentriggerType.NON, 0);
            ViewTools.PlayForwardAsType(tween, this.transform, TweentriggerType.NON,0);
        }
    }
}
