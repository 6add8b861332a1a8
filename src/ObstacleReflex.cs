/*
 * Reflector obstacle whose own collision handler does nothing; outside callers drive it.
 * PlayReflex replays the breath animation at double speed, and DoReflect mirrors the player's up
 * vector about this object's up axis. OnEnable finds the animator if needed, turns it on, and sets
 * the child box collider to 1.01 on each axis. Disabling or recycling destroys the helper objects
 * that CreateEmpty makes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 沙雕反障碍
/// </summary>
public class ObstacleReflex : ObstacleBase
{
    public Animator animator;
    private Transform playerTrans;
    private Transform emptyPointObj;
    private Transform dirReflexObj;
    public ReflexType refType = ReflexType.h;

    public override int GetSubType()
    {
        return 0;
    }

    protected string GetModelNameUnity()
    {
        SkinnedMeshRenderer mSkinnedMeshRenderer = GetComponentInChildren<SkinnedMeshRenderer>();
        // Only a SkinnedMeshRenderer using the zhuan01 mesh gives ObstacleReflex; anything else
        // gives an empty name.
        if (mSkinnedMeshRenderer != null && mSkinnedMeshRenderer.sharedMesh.name.Equals("zhuan01"))
        {
            return "ObstacleReflex";
        }
        return string.Empty;
    }

    public override string GetModelName()
    {
        return GetModelNameUnity();
    }

    public override void OnCollisionRegister(Collision collision)
    {
    }
    IEnumerator YieldCloseAni()
    {
        // After half a second, stops the animator and sets it back to idle.
        yield return new WaitForSeconds(0.5f);
        animator.enabled = false;
        animator.Play("idle");
    }


    public void PlayReflex()
    {
        if (animator != null)
        {
            animator.speed = 2.0f;
            // Layer 0 at normalized time 0 restarts breath from its beginning, even if it is
            // already playing.
            animator.Play("breath", 0, 0);
        }
    }

    public override void OnDisable()
    {
        base.OnDisable();
        if (animator != null)
        {
            // Returns to idle so the next enable starts from rest.
            animator.Play("idle");
        }
        DestoryEmpty();
    }

    public override void OnEnable()
    {
        base.OnEnable();
        if (animator == null)
        {
            animator = transform.GetComponentInChildren<Animator>();
        }
        // Turns the animator back on after YieldCloseAni disabled it.
        animator.enabled = true;
        ChangeCollidersScale();
    }
    public override void OnRecovery()
    {
        base.OnRecovery();
        DestoryEmpty();
    }
    private void CreateEmpty()
    {
        if (emptyPointObj == null)
        {
            // Each helper is parented to this obstacle and created only if absent, so repeated
            // calls do not duplicate them.
            emptyPointObj = new GameObject("emptyPointObj").transform;
            emptyPointObj.parent = this.transform;
        }
        if (dirReflexObj == null)
        {
            dirReflexObj = new GameObject("dirReflexObj").transform;
            dirReflexObj.parent = this.transform;
        }
    }
    private void DestoryEmpty()
    {
        if (emptyPointObj != null)
        {
            GameObject.Destroy(emptyPointObj.gameObject);
        }
        if (dirReflexObj != null)
        {
            GameObject.Destroy(dirReflexObj.gameObject);
        }
    }

    public void ChangeCollidersScale()
    {
        var value = GetComponentInChildren<BoxCollider>();
        // Sets an absolute size in local units whatever the previous size; only the first
        // BoxCollider found is changed.
        value.size = new Vector3(1.01f, 1.01f, 1.01f);
    }

    public void DoReflect()
    {
        Debug.Log("DoReflect");
        // Reflect mirrors the vector across the plane whose normal is this up axis; with an up of
        // (0,1,0), a player up of (1,-1,0) becomes (1,1,0).
        PlayerController.instance.transform.up = Vector3.Reflect(PlayerController.instance.transform.up, this.transform.up);
    }


    public Vector3 GetRight(Vector3 mPosition)
    {
        // Ignores mPosition and returns world right.
        return Vector3.right;
    }
}
