/*
 * Remembers a tweener's original delay and a shifted delay, and switches the tweener between the
 * two on request.
 */
using UnityEngine;

public class TweenDelay : MonoBehaviour {
	private float currDelay; //当前播放延时
	private float changeDelay; //改变后的播放延时
	private UITweener myTween;
	public void InitTween(UITweener tween,float cDelay){
		myTween=tween;
		currDelay =myTween.delay;
		// Example: a delay of 0.5 with cDelay -0.8 gives -0.3, which is clamped to 0.
		changeDelay =myTween.delay +cDelay;
		if(changeDelay<0)
			changeDelay=0;
	}

	/// <summary>
	/// Before InitTween runs, this method and RecoveryDelay do nothing.
	/// </summary>
	public void ChangeDelay(){
		if (myTween != null) {
				myTween.delay = changeDelay;
		}
	}

	public void RecoveryDelay(){
		if (myTween != null) {
			myTween.delay = currDelay;
		}
	}
}
