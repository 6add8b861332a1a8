/*
 * Extension helpers for string and time conversion, tweener playback, animator clip lookup, UV
 * offsets, weighted random picks, list parsing and colour hex round trips. The tween helpers share
 * one sequence: find the tweener, replace its finish callbacks, optionally rewind it, then play it
 * in the given direction. The mesh UV helpers build a new array and assign it back, so passing the
 * original UVs gives an absolute shift, while omitting them shifts from whatever the mesh holds
 * now. The class has no fields, so each call works only on its arguments.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;

public static class ExtendTools
{
    public static string UnBase64String(this string value)
    {
        // Null and empty give an empty string; anything else must be valid Base64 or
        // Convert.FromBase64String throws a FormatException, and the bytes are read as UTF-8.
        if (value == null || value == string.Empty)
        {
            return string.Empty;
        }
        else
        {
            byte[] bytes = Convert.FromBase64String(value);
            return Encoding.UTF8.GetString(bytes);
        }
    }

    /// <summary>
    /// 把毫秒数据转换成时间
    /// </summary>
    /// <param name="milliseconds"></param>
    /// <returns></returns>
    public static DateTime MillisecondsToDateTime(this long milliseconds)
    {
        DateTime T1970 = new DateTime(1970, 1, 1);
        // Eight hours are added on top of the epoch offset, so an input of 0 gives 08:00 on the
        // epoch day; the result's Kind is Unspecified.
        TimeSpan ticks = TimeSpan.FromMilliseconds(milliseconds) + TimeSpan.FromHours(8);
        DateTime result = T1970 + ticks;
        return result;
    }

    /// <summary>
    /// Does nothing when the target is null or lacks a TweenPosition; otherwise earlier finish
    /// callbacks are cleared first, so only mCallBack, if given, fires when this run ends.
    /// </summary>
    public static void TweenPosPlay(this Transform mTarget, bool mDirection, EventDelegate mCallBack = null, bool mReset = true)
    {
        if (mTarget != null)
        {
            TweenPosition tweenPos = mTarget.GetComponent<TweenPosition>();
            if (tweenPos == null)
            {
                return;
            }

            tweenPos.onFinished.Clear();
            if (mCallBack != null)
            {
                tweenPos.onFinished.Add(mCallBack);
            }
            if (mReset)
            {
                tweenPos.ResetToBeginning(false);
            }

            tweenPos.Play(mDirection);
        }
    }
    /// <summary>
    /// 移动并且加回调
    /// </summary>
    /// <param name="mTarget"></param>
    /// <param name="mDirection"></param>
    /// <param name="mCallBack"></param>
    public static void TweensPosPlay(this Transform mTarget, bool mDirection, EventDelegate mCallBack = null, bool mReset = true)
    {
        if (mTarget != null)
        {
            // Runs every TweenPosition on the object but attaches the callback only to the first,
            // so it fires once per run; an object with none does nothing.
            TweenPosition[] tweenPos = mTarget.GetComponents<TweenPosition>();
            for (int i = 0; i < tweenPos.Length; i++)
            {
                if (i == 0)
                {
                    if (tweenPos[i] == null)
                    {
                        return;
                    }
                    tweenPos[i].onFinished.Clear();
                    if (mCallBack != null)
                    {
                        tweenPos[i].onFinished.Add(mCallBack);
                    }
                }
                if (mReset)
                {
                    tweenPos[i].ResetToBeginning(false);
                }

                tweenPos[i].Play(mDirection);
            }
        }
    }

    /// <summary>
    /// Same clear, attach, rewind and play order as TweenPosPlay, applied to a TweenRotation.
    /// </summary>
    public static void TweenRotPlay(this Transform mTarget, bool mDirection, EventDelegate mCallBack = null, bool mReset = true)
    {
        if (mTarget != null)
        {
            TweenRotation tweenRot = mTarget.GetComponent<TweenRotation>();
            if (tweenRot == null)
            {
                return;
            }

            tweenRot.onFinished.Clear();
            if (mCallBack != null)
            {
                tweenRot.onFinished.Add(mCallBack);
            }
            if (mReset)
            {
                tweenRot.ResetToBeginning(false);
            }

            tweenRot.Play(mDirection);
        }
    }

    /// <summary>
    /// Works like TweenPosPlay for a TweenScale, but the direction defaults to true, so a call with
    /// no arguments plays with direction true.
    /// </summary>
    public static void TweenScalePlay(this Transform mTarget, bool mDirection = true, EventDelegate mCallBack = null, bool mReset = true)
    {
        if (mTarget != null)
        {
            TweenScale tweenScale = mTarget.GetComponent<TweenScale>();
            if (tweenScale == null)
            {
                return;
            }

            tweenScale.onFinished.Clear();
            if (mCallBack != null)
            {
                tweenScale.onFinished.Add(mCallBack);
            }
            if (mReset)
            {
                tweenScale.ResetToBeginning(false);
            }

            tweenScale.Play(mDirection);
        }
    }

    public static void TweensScalePlay(this Transform mTarget, bool mDirection, EventDelegate mCallBack = null, bool mReset = true)
    {
        if (mTarget != null)
        {
            // Mirrors TweensPosPlay: every TweenScale runs, and only the first gets the callback.
            TweenScale[] tweenScale = mTarget.GetComponents<TweenScale>();
            for (int i = 0; i < tweenScale.Length; i++)
            {
                if (i == 0)
                {
                    if (tweenScale[i] == null)
                    {
                        return;
                    }

                    tweenScale[i].onFinished.Clear();
                    if (mCallBack != null)
                    {
                        tweenScale[i].onFinished.Add(mCallBack);
                    }
                }

                if (mReset)
                {
                    tweenScale[i].ResetToBeginning(false);
                }

                tweenScale[i].Play(mDirection);
            }
        }
    }

    /// <summary>
    /// Same order as the other single-tweener helpers, for a TweenAlpha.
    /// </summary>
    public static void TweenAlphaPlay(this Transform mTarget, bool mDirection, EventDelegate mCallBack = null, bool mReset = true)
    {
        if (mTarget != null)
        {
            TweenAlpha tweenAlpha = mTarget.GetComponent<TweenAlpha>();
            if (tweenAlpha == null)
            {
                return;
            }

            tweenAlpha.onFinished.Clear();
            if (mCallBack != null)
            {
                tweenAlpha.onFinished.Add(mCallBack);
            }
            if (mReset)
            {
                tweenAlpha.ResetToBeginning(false);
            }
            tweenAlpha.Play(mDirection);
        }
    }

    /// <summary>
    /// TweenColor counterpart; like TweenScalePlay, its direction defaults to true.
    /// </summary>
    public static void TweenColorPlay(this Transform mTarget, bool mDirection = true, EventDelegate mCallBack = null, bool mReset = true)
    {
        if (mTarget != null)
        {
            TweenColor tweenColor = mTarget.GetComponent<TweenColor>();
            if (tweenColor == null)
            {
                return;
            }
            tweenColor.onFinished.Clear();
            if (mCallBack != null)
            {
                tweenColor.onFinished.Add(mCallBack);
            }
            if (mReset)
            {
                tweenColor.ResetToBeginning(false);
            }
            tweenColor.Play(mDirection);
        }
    }

    public static void TweensAlphaPlay(this Transform mTarget, bool mDirection, EventDelegate mCallBack = null, bool mReset = true)
    {
        if (mTarget != null)
        {
            // Starts every TweenAlpha together and keeps the finish callback on the first one
            // only.
            TweenAlpha[] tweenAlpha = mTarget.GetComponents<TweenAlpha>();
            for (int i = 0; i < tweenAlpha.Length; i++)
            {
                if (i == 0)
                {
                    if (tweenAlpha[i] == null)
                    {
                        return;
                    }
                    tweenAlpha[i].onFinished.Clear();
                    if (mCallBack != null)
                    {
                        tweenAlpha[i].onFinished.Add(mCallBack);
                    }
                }
                if (mReset)
                {
                    tweenAlpha[i].ResetToBeginning(false);
                }
                tweenAlpha[i].Play(mDirection);
            }
        }
    }

    /// <summary>
    /// Takes world-space endpoints and stores them as local positions by moving the transform to
    /// each point and reading localPosition back; each read must follow its own assignment.
    /// </summary>
    public static void TweenFromPlayTo(this TweenPosition tweenPos, Vector3 mFrom, Vector3 mTo, EventDelegate mCallBack = null)
    {
        tweenPos.transform.position = mFrom;
        tweenPos.from = tweenPos.transform.localPosition;
        tweenPos.transform.position = mTo;
        tweenPos.to = tweenPos.transform.localPosition;
        // mCallBack is added even when null, unlike the other helpers, which skip a null callback.
        tweenPos.onFinished.Clear();
        tweenPos.onFinished.Add(mCallBack);
        tweenPos.ResetToBeginning(false);
        tweenPos.Play(true);
    }

    public static void ToEndValue(this TweenPosition tweenPos)
    {
        // Jumps to the tween's end point in local space without stopping or disabling the tween.
        tweenPos.transform.localPosition = tweenPos.to;
    }

    public static void ToEndValue(this TweenAlpha tween)
    {
        // GetComponentInChildren checks the tween's own object before its descendants; the first
        // UIRect found gets the end alpha, and if none is found nothing changes.
        UIRect rect = tween.transform.GetComponentInChildren<UIRect>();
        if (rect != null)
        {
            rect.alpha = tween.to;
        }
    }



    /// <summary>
    /// Searches the controller's clips one by one by exact name and returns the first match;
    /// returns null when the animator, its controller or a matching clip is missing.
    /// </summary>
    public static AnimationClip GetAnimationClip(this Animator mAnimator, string mClipName)
    {
        if (mAnimator != null && mAnimator.runtimeAnimatorController != null)
        {
            for (int i = 0; i < mAnimator.runtimeAnimatorController.animationClips.Length; i++)
            {
                if (mAnimator.runtimeAnimatorController.animationClips[i].name == mClipName)
                {
                    return mAnimator.runtimeAnimatorController.animationClips[i];
                }
            }
        }
        return null;
    }
    /// <summary>
    /// Same search as GetAnimationClip, reporting only whether a match exists.
    /// </summary>
    public static bool HasAnimationClip(this Animator mAnimator, string mClipName)
    {
        if (mAnimator != null && mAnimator.runtimeAnimatorController != null)
        {
            for (int i = 0; i < mAnimator.runtimeAnimatorController.animationClips.Length; i++)
            {
                if (mAnimator.runtimeAnimatorController.animationClips[i].name == mClipName)
                {
                    return true;
                }
            }
        }
        return false;
    }



    #region  背景UV偏移



    public static void MoveUV(this Material mMat, int mID)
    {
        float mWidth = 10;
        float mHeight = 10;
        int mX = 0;
        int mY = 0;
        // Id 0 gives an offset of (0, 10/512 ≈ 0.0195), id 1 gives 0.0195 on both axes, and any
        // other id resets the offset to zero.
        switch (mID)
        {
            case 0:
                {
                    mX = 0;
                    mY = 1;
                    break;
                }
            case 1:
                {
                    mX = 1;
                    mY = 1;
                    break;
                }
        }
        // The offset replaces the previous one rather than adding to it, so repeating a call with
        // the same id changes nothing.
        mMat.mainTextureOffset = new Vector2(mWidth / 512 * mX, mHeight / 512 * mY);
    }

    /// <summary>
    /// Shifts every UV horizontally by mJumpColor × 32/512, so 2 moves each coordinate right by
    /// 0.125; y stays the same because mY is 0.
    /// </summary>
    public static void MoveUV(this Mesh mMesh, int mJumpColor, Vector2[] mUvs = null)
    {
        float mWidth = 32;
        float mHeight = 32;
        float mX = 0;
        float mY = 0;

        mX = mJumpColor;

        // Without mUvs the shift starts from the mesh's current UVs, so two calls double it; pass
        // the original array to place the UVs absolutely.
        if (mUvs == null)
        {
            mUvs = mMesh.uv;
        }

        Vector2[] uvs = new Vector2[mUvs.Length];
        for (int i = 0; i < mUvs.Length; i++)
        {
            uvs[i] = new Vector2(mUvs[i].x + mX * mWidth / 512, mUvs[i].y + mY * mHeight / 512);
        }
        // Mesh.uv returns a copy, so the new array has to be assigned back for the mesh to change.
        mMesh.uv = uvs;
    }


    /// <summary>
    /// Fixed-column version of the mesh MoveUV: x shifts by 7 × 32/512 = 0.4375, y stays put, and a
    /// null mUvs is handled the same way.
    /// </summary>
    public static void MoveUVHandle(this Mesh mMesh, Vector2[] mUvs = null)
    {
        float mWidth = 32;
        float mHeight = 32;
        float mX = 7;
        float mY = 0;
        if (mUvs == null)
        {
            mUvs = mMesh.uv;
        }

        Vector2[] uvs = new Vector2[mUvs.Length];
        for (int i = 0; i < mUvs.Length; i++)
        {
            uvs[i] = new Vector2(mUvs[i].x + mX * mWidth / 512, mUvs[i].y + mY * mHeight / 512);
        }
        mMesh.uv = uvs;
    }

    /// <summary>
    /// The shift is zero on both axes, so this writes mUvs, or the mesh's own UVs when null, back
    /// unchanged, which restores a saved set.
    /// </summary>
    public static void MoveUVDefault(this Mesh mMesh, Vector2[] mUvs = null)
    {
        float mWidth = 32;
        float mHeight = 32;
        float mX = 0;
        float mY = 0;
        if (mUvs == null)
        {
            mUvs = mMesh.uv;
        }

        Vector2[] uvs = new Vector2[mUvs.Length];
        for (int i = 0; i < mUvs.Length; i++)
        {
            uvs[i] = new Vector2(mUvs[i].x + mX * mWidth / 512, mUvs[i].y + mY * mHeight / 512);
        }
        mMesh.uv = uvs;
    }
    #endregion


    /// <summary>
    /// 设置物体显示或隐藏
    /// </summary>
    /// <param name="mObj"></param>
    /// <param name="mActive"></param>
    public static void SetObjActive(this GameObject mObj, bool mActive)
    {
        // Compares activeSelf, the object's own flag, so an object already flagged active under an
        // inactive parent is left alone when mActive is true.
        if (mObj.activeSelf != mActive)
        {
            mObj.SetActive(mActive);
        }
    }

    #region 调整辅助，不要删除
    /// <summary>
    /// 拷贝移动的属性
    /// </summary>
    /// <param name="mTween"></param>
    /// <param name="mFrom"></param>
    public static void CopyAttributeFrom(this TweenPosition mTween, TweenPosition mFrom)
    {
        // Copies endpoints, timing, curve and style but not callbacks; AnimationCurve is a class,
        // so both tweens share one curve object.
        mTween.from = mFrom.from;
        mTween.to = mFrom.to;
        mTween.delay = mFrom.delay;
        mTween.duration = mFrom.duration;
        mTween.animationCurve = mFrom.animationCurve;
        mTween.style = mFrom.style;
    }

    /// <summary>
    /// 根据权重从List中获取随机数据,传过来的数据一定保证是List有数据，权重大于0的
    /// </summary>
    /// <param name="mFromList"></param>
    /// <returns></returns>
    public static int ListIntRandIndexForWeight(this List<int> mFromList)
    {
        int _returnIndex = 0;
        // Picks index i with probability weight/total: for [1, 3] the total is 4, Random.Range
        // draws 0 to 3, 0 picks index 0 and 1 to 3 pick index 1.
        int weights = mFromList.Sum();
        int _randValue = UnityEngine.Random.Range(0, weights);
        int weightSum = 0;
        for (int i = 0; i < mFromList.Count; i++)
        {
            weightSum += mFromList[i];
            if (_randValue < weightSum)
            {
                _returnIndex = i;
                break;
            }
        }
        // When no running sum exceeds the draw, as with an empty list or weights summing to zero,
        // index 0 comes back.
        return _returnIndex;
    }
    /// <summary>
    /// string同意转int
    /// </summary>
    /// <param name="mFromList"></param>
    /// <returns></returns>
    public static List<int> ListStringToInt(this List<string> mFromList)
    {
        List<int> _returnValue = new List<int>();
        for (int i = 0; i < mFromList.Count; i++)
        {
            // int.Parse throws on any entry that is not a whole number, so one bad string stops
            // the whole conversion.
            _returnValue.Add(int.Parse(mFromList[i]));
        }
        return _returnValue;
    }
    /// <summary>
    /// string 转int
    /// </summary>
    /// <param name="mFromField"></param>
    /// <param name="mSplit"></param>
    /// <returns></returns>
    public static List<int> ListStringToInt(this string mFromField, char mSplit)
    {
        // Split keeps empty pieces, so an empty string or a trailing separator yields an empty
        // entry, and int.Parse rejects it with a FormatException.
        string[] split = mFromField.Split(mSplit);
        List<int> _returnValue = new List<int>();
        for (int i = 0; i < split.Length; i++)
        {
            _returnValue.Add(int.Parse(split[i]));
        }
        return _returnValue;

    }


    public static List<float> ListStringToFloat(this string mFromField, char mSplit)
{
    string[] split = mFromField.Split(mSplit);
    List<float> _returnValue = new List<float>();
    for (int i = 0; i < split.Length; i++)
    {
        // float.Parse follows the current culture, so whether a dot or a comma is the decimal mark
        // depends on the device's settings.
        _returnValue.Add(float.Parse(split[i]));
    }
    return _returnValue;

}

    #region 颜色转十六进制转颜色
    /// <summary>
    /// 颜色转十六进制
    /// </summary>
    /// <param name="color">颜色</param>
    /// <returns></returns>
    public static string ColorToHex(this Color color)
    {
        // 将颜色的RGBA值转换为0到255的整数范围
        int red = Mathf.RoundToInt(color.r * 255f);
        int green = Mathf.RoundToInt(color.g * 255f);
        int blue = Mathf.RoundToInt(color.b * 255f);
        int alpha = Mathf.RoundToInt(color.a * 255f);

        // 将整数转换为16进制字符串
        string hex = string.Format("{0:X2}{1:X2}{2:X2}{3:X2}", red, green, blue, alpha);

        // Output is upper-case RRGGBBAA with no leading '#'; Color(1, 0.5, 0, 1) rounds to 255,
        // 128, 0, 255 and gives FF8000FF.
        return hex;
    }

    /// <summary>
    /// 根据值获取颜色
    /// </summary>
    /// <param name="hex"></param>
    /// <returns></returns>
    public static Color HexToColor(this string hex)
    {
        // 解析16进制颜色值
        byte r = byte.Parse(hex.Substring(0, 2), System.Globalization.NumberStyles.HexNumber);
        // Expects at least eight hex digits in RRGGBBAA order with no '#', or a Substring call
        // throws; FF8000FF gives roughly (1, 0.502, 0, 1).
        byte g = byte.Parse(hex.Substring(2, 2), System.Globalization.NumberStyles.HexNumber);
        byte b = byte.Parse(hex.Substring(4, 2), System.Globalization.NumberStyles.HexNumber);
        byte a = byte.Parse(hex.Substring(6, 2), System.Globalization.NumberStyles.HexNumber);

        // 转换为0到1范围的浮点数
        float normalizedR = r / 255f;
        float normalizedG = g / 255f;
        float normalizedB = b / 255f;
        float normalizedA = a / 255f;

        // 创建颜色对象并返回
        return new Color(normalizedR, normalizedG, normalizedB, normalizedA);
    }
    #endregion




    public static void TweenDelayPlus(this Transform mTrans,float mValue)
    {
        // Visits each active tweener under the transform, the transform's own included; a
        // TweenDelay is added and set up with mValue only where none exists, so mValue has no
        // effect on objects that already have one.
        var allTween = mTrans.GetComponentsInChildren<UITweener>();

        foreach (var tween in allTween)
        {
            TweenDelay tempDelay = null;
            tempDelay = tween.gameObject.GetComponent<TweenDelay>();
            if (tempDelay == null)
            {
                tempDelay = tween.gameObject.AddComponent<TweenDelay>();
                tempDelay.InitTween(tween, mValue);
            }
            // An object with several tweeners gets a single TweenDelay, set up with the first of
            // them, and ChangeDelay runs on it once per tweener.
            tempDelay.ChangeDelay();
        }
    }
 
    /// <summary>
    /// Calls RecoveryDelay on the TweenDelay next to each active tweener; objects without one are
    /// skipped, and no component is added or removed.
    /// </summary>
    public static void TweenRecoveryDelay(this Transform mTrans)
    {
        var allTween = mTrans.GetComponentsInChildren<UITweener>();
        foreach (var tween in allTween)
        {
            TweenDelay tempDelay = null;
            tempDelay = tween.gameObject.GetComponent<TweenDelay>();
            if (tempDelay != null)
            {
                tempDelay.RecoveryDelay();
            }
        }
    }
    /// <summary>
    /// Disables each active tweener under the transform and leaves the animated values where they
    /// are.
    /// </summary>
    public static void TweenClose(this Transform mTrans)
    {
        var allTween = mTrans.GetComponentsInChildren<UITweener>();
        foreach (var tween in allTween)
        {
            tween.enabled = false;
        }
    }


    #endregion

}
