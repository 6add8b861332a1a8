/*
 * Moves a GameObject along a point path at a set world speed. The static Move methods add this
 * component and call MoveWorldBySpeed, which stores the path and its iTween length; each Update
 * then adds speed times frame time to the travelled distance and places the object at that
 * fraction of the path. At the end it runs the callback and removes itself. Timed speed changes
 * nest through a counter.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


/// <summary>
/// 指定某個GameObject 沿著指定路徑前進
/// </summary>
public class PathMoveHelper : MonoBehaviour
{

    public float percent;
    public float _distance = 0;//目前的距離
    public float _speed = 1;//單位米

    float _savedSpeed;//紀錄暫存速度
    int _speedChangeCount;
    Action _callback;
    Vector3[] thePath;
    float pathLength;

    public static void Move(GameObject target,float speed, Vector3 point, Action callback = null)
    {
        // The path starts at the object's current position.
        List<Vector3> points = new List<Vector3>{ target.transform.position, point };
        Move(target, speed, points, callback);
    }

    public static void Move(GameObject target, float speed, List<Vector3> points, Action callback = null)
    {
        target.AddComponent<PathMoveHelper>().MoveWorldBySpeed(speed, points, callback, false);
    }

    public bool isPaused { get; set; }

    public void MoveWorldBySpeed(float speed,List<Vector3> points, Action callback, bool orienttopath = false)
    {
        this._speed = speed;
        this._callback = callback;
        this.thePath = points.ToArray();
        pathLength = iTween.PathLength(thePath);
    }

    public void ChangeSpeed(float duration, int speed)
    {
        StartCoroutine(OnChangeSpeed(duration, speed));
    }

    System.Collections.IEnumerator OnChangeSpeed(float duration, int speed)
    {
        SetSpeed(speed);

        yield return new WaitForSeconds(duration);

        RevertSpeed();
    }

    void SetSpeed(float speed)
    {
        // The first of overlapping changes saves the base speed; with two overlapping changes,
        // only the second revert restores it.
        if (_speedChangeCount++ == 0)
            _savedSpeed = _speed;
        _speed = speed;
    }

    void RevertSpeed()
    {
        if (--_speedChangeCount == 0)
            _speed = _savedSpeed;
    }

    void Update()
    {
        if (isPaused)
        {
            return;
        }

        _distance += _speed * Time.deltaTime;
        // With path length 10 and distance 5, percent is 0.5.
        percent = _distance / pathLength;

        iTween.PutOnPath(this.gameObject, thePath, percent);

        if (percent >= 1)
        {
            if(_callback != null)
            {
                _callback();
            }
            Destroy(this);
        }
    }
}
