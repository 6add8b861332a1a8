/*
 * Restarts a single tweener when it is initialised and again each time the object is enabled. If
 * AddPlayerPause is called, it also listens for the pause event: pausing disables the tween, and
 * unpausing plays it forward from where it stopped. OnDestroy removes the listener only when one
 * was added.
 */
using UnityEngine;

public class TweenOpen : MonoBehaviour {
	private UITweener tween;
	private bool isPausePlayer=false;
	/// <summary>
	/// 初始化
	/// </summary>
	/// <param name="m">M.</param>
	public void InitTween(UITweener m){
		tween = m;
		tween.ResetToBeginning(true);
		tween.Play();
	}
	/// <summary>
	/// 添加游戏暂停功能
	/// </summary>
	public void AddPlayerPause(){
		isPausePlayer=true;
		EventDispatcher.Instance.AddListenerTrigger(EventNameList.e_PausePlayer,e_PausePlayer);
	}
	/// <summary>
	/// 暂停游戏
	/// </summary>
	/// <param name="mValue">M value.</param>
	public void e_PausePlayer(object mValue){
		// The event value must be a boxed bool, and any other type throws InvalidCastException.
		bool isPause=(bool)mValue;
		// While the object is inactive, pause events are ignored.
		if(this.gameObject.activeSelf){
			if(isPause){
				tween.enabled=false;
			}else{
				tween.PlayForward();
			}
		}
	}

	/// <summary>
	/// 激活
	/// </summary>
	void OnEnable(){
		// The tween is null until InitTween runs, so an OnEnable that comes earlier does nothing.
		if (tween != null){
            tween.ResetToBeginning(true);
            tween.PlayForward();
		}
	}

	void OnDestroy(){
		if(isPausePlayer)
			EventDispatcher.Instance.RemoveListenerTrigger(EventNameList.e_PausePlayer,e_PausePlayer);
	}
}
