/*
 * Runs the in-level crown countdown, only in Level matches. InitView parses crownParams into
 * cumulative time thresholds, one crown slot per entry, and fills picProgress over about 0.3 s;
 * the first StartTimer call must come from outside. While the timer runs, Update counts GameTimer
 * down and drains picTimeProgress across the current stage. When a stage runs out, its crown is
 * marked failed; if another stage remains, the bar refills over about 0.2 s and the next stage
 * starts by itself. GetCrownCount reports the crowns still complete.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class CrownView : MonoBehaviour {

    private class CrownCondition {
        public int index;
        public float time;
        public bool isComplete;
    }

    public const string CrownReviveKey = "Crown_Revive_IsComplete_";//存档复活状态
    public const string CrownGameTimerKey = "Crown_GameTimer_IsComplete_";//存档限时状态
    public const string CrownLevelKey = "Crown_Level_IsComplete_";//存档关卡状态
    public const string LevelCrownCountKey = "Level_Crown_Count";//存档当前关卡获得的皇冠数量
    public const string AllCrownCounKey = "All_Crown_Count";//存档当前已获得的所有皇冠数量
    public const string FirstLevelCrownCount = "First_Level_Crown_Count_";//存上个关卡的皇冠数量

    private UILabel lblCrownTimer;
    private GameObject objTimeIcon;
    private TweenElement tween;

    private float gameTimer;
    public float GameTimer {
        get {
            return gameTimer;
        }
        // Each assignment shows whole seconds (12.7 shows 12); any value of zero or less fails the
        // current crown and hands off to PlayProgressAni.
        set {
            gameTimer = value;
            lblCrownTimer.text = ((int)gameTimer).ToString();
            if(gameTimer <= 0) {
                NowCrownCondition.isComplete = false;
                crownItemArray[NowCrownCondition.index].SetCrown(false);
                PlayProgressAni();
            }
        }
    }


    private UISprite picTimeProgress;
    private UISprite picProgress;
    private Transform effect;
    private UILabel lblCrownFailed;

    private CrownPlayItem[] crownItemArray = new CrownPlayItem[3];
    private bool isTimePause;
    public bool IsTimePause {
        get {
            return isTimePause;
        }
        // Pausing saves whether the countdown and which animation were running, then stops both;
        // unpausing restores them. Outside Level matches it does nothing.
        set {
            if(!GetMathchTypeIsLevel)
                return;
            isTimePause = value;
            if(isTimePause) {
                effect.gameObject.SetActive(false);
                lastStartTimer = isStartTimer;
                isStartTimer = false;
                lastAniState = aniState;
                aniState = 0;
            } else {
                effect.gameObject.SetActive(true);
                aniState = lastAniState;
                isStartTimer = lastStartTimer;
            }
        }
    }

    private int lastAniState;
    private bool lastStartTimer;
    public bool GetMathchTypeIsLevel {
        get {
            bool isTrue = ModuleManager.GetGameController.m_mathchType == MatchType.Level;
            return isTrue;
        }
    }

    private CrownCondition nowCrownCondition;
    private CrownCondition NowCrownCondition {
        get {
            return nowCrownCondition;
        }
        // Thresholds are cumulative, so the countdown gets the gap from the previous one: with
        // crownParams "30;60;90" each stage lasts 30 s, and the first, with no previous stage,
        // gets 30.
        set {
            float tempTime = 0;
            if(nowCrownCondition != null) {
                tempTime = nowCrownCondition.time;
            }
            nowCrownCondition = value;
            GameTimer = nowCrownCondition.time - tempTime;
        }
    }

    LocalModels.Bean.Cannon_level data;

    private int aniState;
    private float value;
    private bool isInit;
    private bool isStartTimer;
    private float lastTime;

    /// <summary>
    /// One entry per crownParams field in order; index is also the crown slot in crownItemArray.
    /// </summary>
    private List<CrownCondition> listGameCrownTime = new List<CrownCondition>();

    public void InitView(Dictionary<string, GameObject> dicGameObject, LocalModels.Bean.Cannon_level data) {
        if(!GetMathchTypeIsLevel)
            return;
        crownItemArray[0] = dicGameObject["CrownItem1"].GetComponent<CrownPlayItem>();
        crownItemArray[1] = dicGameObject["CrownItem2"].GetComponent<CrownPlayItem>();
        crownItemArray[2] = dicGameObject["CrownItem3"].GetComponent<CrownPlayItem>();
        lblCrownTimer = dicGameObject["lblCrownTime"].GetComponent<UILabel>();
        effect = dicGameObject["GroupEffect"].GetComponent<Transform>();
        lblCrownFailed = dicGameObject["lblCrownFailed"].GetComponent<UILabel>();
        effect.gameObject.SetActive(false);
        this.data = data;
        picTimeProgress = dicGameObject["picTimeProgress"].GetComponent<UISprite>();
        picProgress = dicGameObject["picProgress"].GetComponent<UISprite>();
        objTimeIcon = dicGameObject["picTimeIcon"];

        listGameCrownTime.Clear();
        for(int i = 0; i < crownItemArray.Length; i++) {
            crownItemArray[i].CloseAllIcon();
        }
        // Lights the crowns one by one, the first 0.5 s after start and then 0.3 s apart, while
        // setup continues.
        StartCoroutine(YieldInitCrownItem());

        if(!string.IsNullOrEmpty(data.crownParams)) {
            string[] info = data.crownParams.Split(';');
            for(int i = 0; i < info.Length; i++) {
                CrownCondition crown = new CrownCondition();
                // Each field must parse as a float; isComplete starts true and is cleared only
                // when its stage times out.
                crown.time = float.Parse(info[i]);
                crown.isComplete = true;
                crown.index = i;
                listGameCrownTime.Add(crown);
            }
        }
        isStartTimer = false;
        LabelChange(true);
        // Needs at least one parsed entry; assigning it also sets GameTimer to the first
        // threshold.
        NowCrownCondition = listGameCrownTime[0];
        picTimeProgress.gameObject.SetActive(false);
        picProgress.gameObject.SetActive(true);
        picTimeProgress.fillAmount = 1;
        isInit = true;
        // Starts the initial fill; with isInit set, finishing it does not call StartTimer.
        aniState = 1;
    }

    IEnumerator YieldInitCrownItem() {
        yield return new WaitForSeconds(0.2f);
        for(int i = 0; i < crownItemArray.Length; i++) {
            yield return new WaitForSeconds(0.3f);
            crownItemArray[i].SetCrown(true);
        }
    }

    /// <summary>
    /// With "30;60;90" and the game ending during the second stage, stage 0 has failed, so this
    /// returns 2.
    /// </summary>
    public int GetCrownCount() {
        int count = 0;
        for(int i = 0; i < listGameCrownTime.Count; i++) {
            if(listGameCrownTime[i].isComplete)
                count++;
        }
        return count;
    }

    /// <summary>
    /// Swaps the fill bar for a full time bar and starts the per-frame countdown in Update.
    /// </summary>
    public void StartTimer() {
        if(!GetMathchTypeIsLevel)
            return;
        effect.gameObject.SetActive(true);
        isStartTimer = true;
        aniState = 2;
        picTimeProgress.gameObject.SetActive(true);
        picProgress.gameObject.SetActive(false);
        picTimeProgress.fillAmount = 1;
    }

    public void GameOver() {
        StopAllCoroutines();
        aniState = 0;
        isStartTimer = false;
        // Cleared through the field, not the property, so GameTimer is not recomputed.
        nowCrownCondition = null;
    }

    IEnumerator OnGameTimer() {
        while(GameTimer > 0) {
            yield return new WaitForSeconds(0.1f);
            GameTimer = GameTimer - 0.1f;
        }
    }

    private void PlayProgressAni() {
        // If another stage remains, show the refill animation, whose end moves on to the next
        // stage; otherwise swap to the failed label and stop the effect.
        if(NowCrownCondition.index + 1 < listGameCrownTime.Count) {
            effect.gameObject.SetActive(true);
            LabelChange(true);
            picProgress.fillAmount = 0;
            picProgress.gameObject.SetActive(true);
            picTimeProgress.gameObject.SetActive(false);
            aniState = 1;
            isInit = false;
        } else {
            LabelChange(false);
            lblCrownTimer.text = LanguageManager.GetInfoByID(1229);
            effect.gameObject.SetActive(false);
        }
    }
    void Update() {
        // aniState 1 fills picProgress, 2 drains picTimeProgress, and 0 idles. Dividing a duration
        // by deltaTime gives a frame count, so each frame adds deltaTime/0.3 on the initial fill
        // and deltaTime/0.2 on refills.
        if(aniState == 1) {
            if(isInit) {
                value = 0.3f / Time.deltaTime;
            } else {
                value = 0.2f / Time.deltaTime;
            }

            picProgress.fillAmount += (1 / value);

            // Turns the effect along the bar: full gives -1 degree, half gives -90 and empty gives
            // -179.
            effect.localRotation = Quaternion.Euler(new Vector3(0, 0, (1 - picProgress.fillAmount) * -178 - 1));

            if(picProgress.fillAmount >= 1) {
                aniState = 0;
                if(!isInit) {
                    // Only refills advance: move to the next threshold and restart the countdown.
                    NowCrownCondition = listGameCrownTime[NowCrownCondition.index + 1];
                    StartTimer();
                }
            }

        } else if(aniState == 2) {
            // The drain spans the stage length in whole seconds; with "30;60;90", stage 1 loses
            // deltaTime/30 per frame.
            if(NowCrownCondition.index == 0) {
                value = ((int)NowCrownCondition.time) / Time.deltaTime;
            } else {
                value = (((int)NowCrownCondition.time) - (int)listGameCrownTime[NowCrownCondition.index - 1].time) / Time.deltaTime;
            }
            picTimeProgress.fillAmount -= (1 / value);
            float count = 1 - picTimeProgress.fillAmount;
            effect.localRotation = Quaternion.Euler(new Vector3(0, 0, (count) * -178 - 1));
            if(picTimeProgress.fillAmount <= 0) {
                aniState = 0;
            }
        }

        if(isStartTimer) {
            // Crossing zero triggers the setter's failure handling once, and then the countdown
            // stops here.
            GameTimer -= Time.deltaTime;
            if(GameTimer <= 0) {
                isStartTimer = false;
            }
        }

        // Repositions the ad banner at most once per 0.5 s.
        if(Time.time - lastTime >= 0.5f) {
            lastTime = Time.time;
            ADBannerManager.Instance.ResetBannerPos();
        }
    }


    /// <summary>
    /// true shows the timer label and icon; false shows only the failed label.
    /// </summary>
    private void LabelChange(bool isTrue) {
        if(isTrue) {
            lblCrownTimer.gameObject.SetActive(true);
            objTimeIcon.SetActive(true);
            lblCrownFailed.gameObject.SetActive(false);
        } else {
            lblCrownTimer.gameObject.SetActive(false);
            lblCrownFailed.gameObject.SetActive(true);
            objTimeIcon.SetActive(false);
        }
    }

}
