/*
 * Finish-line floor. The first collision after Start or OnTweenReset plays the parent map's
 * _selected tween once and starts the audio. It then turns on the m_Light objects one by one.
 * Start and OnTweenReset share the reset steps: clear the trigger flag, reset and stop the tween,
 * and hide every light.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;




/// <summary>
/// 终点的地板
/// </summary>
public class ObstacleTriggerLevelEnding : GroundBase
{
    private MapElement map;
    private TweenElement tween;
    /// <summary>
    /// Makes the finish react only once until Start or OnTweenReset clears it.
    /// </summary>
    bool isTrigger = false;
    public GameObject[] m_Light;
    /// <summary>
    /// Seconds between successive lights.
    /// </summary>
    public float time_Light = 0.2f;

    /// <summary>
    /// Seconds before the first light comes on.
    /// </summary>
    public float time_StartTime = 0.1f;

    public override int GetSubType()
    {
        return 0;
    }

    public override string GetModelName()
    {
        // Picks the variant by whether the floor has any child.
        if (transform.childCount > 0)
        {
            return "TriggerLevelEnding2";
        }
        return "TriggerLevelEnding";
    }

    public override void OnCollisionRegister(Collision collision)
    {
        if (!this.isTrigger)
        {
            this.isTrigger = true;
            if (map == null)
            { map = GetComponentInParent<MapElement>(); }
            tween = ViewTools.PlayTweenElement_Once(tween, map.transform, TweentriggerType._selected, 0);


            ZS_AudioController.Instantiate().PlayEffectAudio("PackFolder/Sound/JiangJin");
            ZS_AudioController.Instantiate().StopSound();

            StartCoroutine(YieldLight());
             


        }
    }


    IEnumerator YieldLight ()
    {
        yield return new WaitForSeconds(time_StartTime);
        // With three lights and the default times, they come on 0.1, 0.3 and 0.5 seconds after the
        // hit.
        for (int i = 0; i < m_Light.Length; i++)
        {
            m_Light[i].gameObject.SetActive(true);
            yield return new WaitForSeconds(time_Light);
        }
    }
    protected override void Start()
    {
        base.Start();
        isTrigger = false;
        if (map == null)
        { map = GetComponentInParent<MapElement>(); }
        // The returned element replaces the field before all its tweens are stopped.
        tween = ViewTools.ResetTweenElement(tween, map.transform, TweentriggerType._selected, 0);
        tween.StopTweenAll();

        for (int i = 0; i < m_Light.Length; i++)
        {
            m_Light[i].gameObject.SetActive(false);
        }
    }
    public void OnTweenReset()
    {
        isTrigger = false;
        if (map == null)
        { map = GetComponentInParent<MapElement>(); }
        tween = ViewTools.ResetTweenElement(tween, map.transform, TweentriggerType._selected, 0);
        tween.StopTweenAll();

        for (int i = 0; i < m_Light.Length; i++)
        {
            m_Light[i].gameObject.SetActive(false);
        }

    }
}
