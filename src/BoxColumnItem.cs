/*
 * Holds the UI references for one box slot in the box column, plus an opening effect that is
 * created from Resources on first access.
 */
using UnityEngine;

public class BoxColumnItem : MonoBehaviour {

    public int boxID;
    public UITexture iconTex;
    public GameObject boxState;
    public UISprite icon;
    public UISprite iconState;
    public GameObject openObj, lockObj, timingObj;
    public UIButton btn;
    public UILabel openLabel;
    public UILabel lockLabel;
    public UILabel lockTimeLabel;
    public UILabel CDLabel;
    public UILabel costLabel;
    public GameObject info;

    public GameObject openingState;
    private GameObject _effOpening;// 箱子开箱时的激活的特效
    public GameObject EffOpening {
        get {
            // The prefab is instantiated only on the first read and cached, then parented under
            // openingState at zero position and unit scale; later reads return the same instance.
            if(_effOpening == null) {
                // 箱子解锁的特效倒计时显示，并激活开箱特效
                GameObject prefab = Resources.Load<GameObject>("GamePrefab/GameEffect/box_column_opening");
                _effOpening = GameObject.Instantiate<GameObject>(prefab);
                _effOpening.transform.SetParent(openingState.transform);
                _effOpening.transform.localPosition = Vector3.zero;
                _effOpening.transform.localScale = Vector3.one;
            }
            return _effOpening;
        }
    }

    public GameObject arrowPrompt;
    public GameObject arrowLabelLocked, arrowLabelUnlocked;
}
