/*
 * Marks a ladder target that reacts once per DoInit. DoInit hides the particle child and enables
 * the collider and info group. A collision then disables the collider, shows the particles, hides
 * the info, raises e_ArriveLadderTarget and detaches the player from its parent.
 */
using UnityEngine;


/// <summary>
/// 冲击梯子目标
/// </summary>
public class Effect_LadderTarget : MonoBehaviour {

    public string effect_Name = "lizi";
    GameObject Group_Info;
    Transform mObj;
    bool isActive;
    //地板
    BoxCollider boxCollider;


    // Use this for initialization
    void Start() {
        // Children are found by name; a missing effect child is tolerated, but Group_Info must
        // exist or Start throws.
        mObj = transform.Find(effect_Name);

        Group_Info = transform.Find("Group_Info").gameObject;

        boxCollider = gameObject.GetComponent<BoxCollider>();

    }

    void OnEnable() {

    }

    public void DoInit() {
        //初始状态
        if(mObj != null) {
            mObj.gameObject.SetActive(false);
        }
        isActive = true;

        if(Group_Info != null) {
            Group_Info.SetActive(true);
        }

        if(boxCollider) {
            boxCollider.enabled = true;
        }

    }

    //侦测角色碰触
    void OnCollisionEnter(Collision collision) {
        if(boxCollider) {
            boxCollider.enabled = false;
        }
        if(mObj != null) {
            mObj.gameObject.SetActive(true);
        }
        isActive = false;
        //trigger事件
        EventDispatcher.Instance.InvokeTrigger(EventNameList.e_ArriveLadderTarget, true);

        //player从当前节点脱离、
        PlayerController.instance.transform.parent = null;
        Group_Info.SetActive(false);

    }
}
