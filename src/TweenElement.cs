/*
 * Collects every UITweener under a transform once, in the constructor, and then acts only on those
 * whose trigger type matches. When the group is not zero, the group must match as well. Each
 * constructor starts with a different action: reset, restart and play, stop, or play forward. Both
 * DoClear methods empty the list and return null, so a caller can write x = x.DoClear() to drop
 * its reference.
 */
using UnityEngine;
using System.Collections.Generic;

public class TweenElement
{
    private List<UITweener> listTween = new List<UITweener>();
	public TweenElement(){}
	/// <summary>
	/// This overload is chosen by its bool argument, and it resets the matching tweens to their
	/// start without playing them.
	/// </summary>
	public TweenElement(Transform mMain,TweentriggerType mType,bool isReset,int mGroup =0)
	{
		// Called without arguments, GetComponentsInChildren includes the object itself but skips
		// inactive children, and tweens added later are never seen.
		listTween.AddRange (mMain.GetComponentsInChildren<UITweener>());
		ResetTween(mType,mGroup);
	}
	public TweenElement(Transform mMain,TweentriggerType mType,int mGroup =0)
	{
		listTween.AddRange (mMain.GetComponentsInChildren<UITweener>());
		PlayAsType(mType,mGroup);
	}
	public TweenElement(Transform mMain,TweentriggerType mType, TweenElementInitType mInitType, int mGroup =0)
	{
		listTween.AddRange (mMain.GetComponentsInChildren<UITweener>());
		// Any other init type leaves the tweens as they are.
		switch(mInitType){
		case TweenElementInitType.Stop:
			StopTween(mType,mGroup);
			break;
		case TweenElementInitType.PlayForward:
			PlayForwardAsType(mType,mGroup);
			break;
		}
	}

	/// <summary>
	/// 设置动画类型播放
	/// </summary>
	/// <param name="mType">M type.</param>
	/// <param name="mGroup">M group.</param>
	public void ResetTween(TweentriggerType mType,int mGroup=0)
	{
		for(int i=0;i<listTween.Count;i++){
			// Group 0 means any group: with group 0 every tween of the type matches, while group 2
			// matches only tweens whose triggerGroup is 2.
			if(mGroup!=0){
				if(listTween[i]!=null && listTween[i].triggerType==mType && listTween[i].triggerGroup == mGroup){
					listTween[i].ResetToBeginning(false);
				}
			}else{
				if(listTween[i]!=null && listTween[i].triggerType==mType){
					listTween[i].ResetToBeginning(false);
				}
			}
		}
	}
    /// <summary>
    /// 设置动画类型播放
    /// </summary>
    /// <param name="mType">M type.</param>
    /// <param name="mGroup">M group.</param>
    public void PlayAsType(TweentriggerType mType,int mGroup=0)
	{
		for(int i=0;i<listTween.Count;i++){
			if(mGroup!=0){
				if(listTween[i]!=null && listTween[i].triggerType==mType && listTween[i].triggerGroup == mGroup){
	                // Resetting before Play makes every call restart from the beginning.
	                listTween[i].ResetToBeginning(false);
	                listTween[i].Play();
				}
			}else{
				if(listTween[i]!=null && listTween[i].triggerType==mType){
                    listTween[i].ResetToBeginning(false);
                    listTween[i].Play();
				}
			}
		}
	}

	/// <summary>
	/// 设置动画类型正播
	/// </summary>
	/// <param name="mType">M type.</param>
	/// <param name="mGroup">M group.</param>
	public void PlayForwardAsType(TweentriggerType mType,int mGroup =0)
	{
		for(int i=0;i<listTween.Count;i++){
			if(mGroup!=0){
				if(listTween[i]!=null && listTween[i].triggerType==mType && listTween[i].triggerGroup == mGroup){
					// There is no reset here, so each tween continues from wherever it currently
					// is.
					listTween[i].PlayForward();
				}
			}else{
				if(listTween[i]!=null  && listTween[i].triggerType==mType){
					listTween[i].PlayForward();
				}
			}
		}
	}
	/// <summary>
	/// 停止动画播放
	/// </summary>
	/// <param name="mType">M type.</param>
    public void StopTween(TweentriggerType mType,int mGroup = 0)
	{
		for(int i=0;i<listTween.Count;i++){
            if(mGroup!=0){
                if(listTween[i]!=null && listTween[i].triggerType==mType && listTween[i].triggerGroup == mGroup){
                    // Disabling the component stops it from updating, and the entry stays in the
                    // list so it can be played again later.
                    listTween[i].enabled = false;
                }
            }else{
                if(listTween[i]!=null  && listTween[i].triggerType==mType){
                    listTween[i].enabled = false;
				}
			}
		}
	}

	public void StopTweenAll()
	{
		// Ignores both type and group and disables every collected tween.
		for(int i=0;i<listTween.Count;i++){
                listTween[i].enabled = false;
		}
	}

	/// <summary>
	/// 释放
	/// </summary>
	/// <returns>The clear.</returns>
	public TweenElement DoClear(){
		for(int i=0;i<listTween.Count;i++){
			if(listTween!=null){
				listTween[i] = null;
			}
		}
		listTween.Clear();
		return null;
	}

	/// <summary>
	/// 根据类型释放
	/// </summary>
	/// <returns>The clear.</returns>
	public TweenElement DoClear(TweentriggerType mType,int mGroup=0){
		// The matching tweens are restarted before the list forgets them, so they go on running on
		// their own.
		PlayAsType(mType,mGroup);
		for(int i=0;i<listTween.Count;i++){
			if(listTween!=null){
				listTween[i] = null;
			}
		}
		listTween.Clear();
		return null;
	}
}
