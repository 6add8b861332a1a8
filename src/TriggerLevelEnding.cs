/*
 * Works as a level-end ground piece. Its first collision plays the parent map's selected tweens
 * once, plays a sound effect, stops the other sound, and then turns the lights on one at a time.
 * OnEnable resets the flag, the tweens and the lights so that a reused object can fire again.
 */
using UnityEngine;
using System.Collections;

public class TriggerLevelEnding : GroundBase {
	MapElement map;
	TweenElement tween;
	bool isTrigger = false;
	public GameObject[] m_Light;
	public float time_Light = 0.2f;
	public float time_StartTime = 0.1f;
	public override int GetSubType ()
	{
		return 0;
	}
	
	public override string GetModelName ()
	{
		return "TriggerLevelEnding";
	}
    public override void OnCollisionRegister(Collision collision)
    {
		// Later collisions do nothing until OnEnable clears the flag.
		if (!isTrigger) {
			isTrigger = true;
			if (map == null)
				map = GetComponentInParent<MapElement> ();
			// The helper returns the TweenElement to keep, so the field is reassigned on every
			// call.
			tween = ViewTools.PlayTweenElement_Once (tween, map.transform, TweentriggerType._selected);

			ZS_AudioController.Instantiate ().PlayEffectAudio ("PackFolder/Sound/JiangJin");
			ZS_AudioController.Instantiate ().StopSound ();
			StartCoroutine (YieldLight ());
		}
    }

	IEnumerator YieldLight(){
		// With the defaults and three lights, the lights come on at 0.1 s, 0.3 s and 0.5 s.
		yield return new WaitForSeconds (time_StartTime);
		for (int i = 0; i < m_Light.Length; i++) {
			m_Light[i].gameObject.SetActive(true);
			yield return new WaitForSeconds (time_Light);
		}
	}
	void OnEnable(){
		isTrigger = false;
		if (map == null)
			map = GetComponentInParent<MapElement> ();
		tween = ViewTools.ResetTweenElement (tween, map.transform, TweentriggerType._selected);
		for (int i = 0; i < m_Light.Length; i++) {
			m_Light[i].gameObject.SetActive(false);
		}
	}
}
