/*
 * Marks the end of a level: on the first collision after each activation it shows the effect,
 * hides the line, fires On_LevelEnding with true and detaches the player from its parent.
 */
using UnityEngine;
/// <summary>
/// 最后一个碰撞器，玩家碰撞到了，过关的那个东东
/// </summary>
public class ObstacleLevelEnding : GroundBase {
    public ObstacleLevelEnding() : base() { }

    protected string GetModelNameUnity()
    {
        return "LevelEnding";
    }
    public override string GetModelName()
    {
        return GetModelNameUnity();
    }

    public GameObject effect;

    public GameObject line;

    /// <summary>
    /// Set in OnEnable and cleared on the first collision, so the ending fires once per activation.
    /// </summary>
    bool isActive = false;

	void OnEnable()
	{
        isActive = true;
		if(effect != null)
            effect.SetActive(false);
        if (line != null)
            line.SetActive(true);
	}

    override public void OnCollisionRegister(Collision collision)
    {
        if (!isActive)
            return;
	
		if (effect != null)
			effect.gameObject.SetActive (true);
        isActive = false;
		EventDispatcher.Instance.InvokeTrigger (EventNameList.On_LevelEnding, true);
        PlayerController.instance.transform.parent = null;
        if(line != null)
            line.SetActive(false);
    }
}
