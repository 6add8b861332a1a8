/*
 * Renders 3D box models off-screen for the UI. Each instance is a camera spawned far to the left,
 * and its output goes into its own 1024x1024 RenderTexture. LoadRenderTex creates a camera and
 * records it in a static list. LoadBox shows one model under obj, caching models by name and
 * hiding the rest. PlayAnim plays a clip on that model and toggles its effect children through
 * SetEffectState, and ClearAllCamera_RenderTex tears down every registered camera and its texture.
 */
using UnityEngine;
using System.Collections.Generic;

public class Camera_RenderTex : MonoBehaviour
{
    /// <summary>
    /// Animation of the model last shown by LoadBox, taken from the model root or else from a
    /// child; may be null.
    /// </summary>
    private Animation anim;

    /// <summary>
    /// 物体父脚本
    /// </summary>
    public Transform obj;

    /// <summary>
    /// 物体预制位置
    /// </summary>
    public static string boxPath = "GamePrefab/GamePre/GameBox/";

    /// <summary>
    /// 附加相机集合
    /// </summary>
    public static List<Camera_RenderTex> cam_RenderTexList = new List<Camera_RenderTex>();

    /// <summary>
    /// 附加相机标记值
    /// </summary>
    private static int counter;

    /// <summary>
    /// 当前对应键值
    /// </summary>
    private string curResKey;

    /// <summary>
    /// 存储物体数组
    /// </summary>
    public  Dictionary<string, GameObject> resDic = new Dictionary<string, GameObject>();


    public RenderTexture RenderTex
    {
        get
        {
            // Reads the texture assigned by LoadRenderTex; ClearAllCamera_RenderTex uses it to
            // release that texture.
            return this.GetComponent<Camera>().targetTexture;
        }
    }

    public Animation AR
    {
        get
        {
            return anim;
        }

    }

    void Start()
    {
    }

    void Update()
    {

    }

    public void PlayAnim(string animName, float speed = 1.0f)
    {
        // Without an Animation the clip is skipped, but the effect toggling below still happens.
        if (AR != null)
        {
            AR[animName].speed = speed;
            AR.Play(animName);

        }

        // Open and Open2 hide baoxiang1 and show baoxiang2, with Open2 also turning on baoxiang3.
        // Open3 shows baoxiang1 and hides baoxiang2. Any other clip, such as the idle clip LoadBox
        // plays, hides both.
        if (animName == BoxAnimType.Open.ToString() || animName == BoxAnimType.Open2.ToString())
        {

            SetEffectState(false, true, animName == BoxAnimType.Open2.ToString());
        }
        else if (animName == BoxAnimType.Open3.ToString())
        {
            SetEffectState(true, false);
        }
        else
        {

            SetEffectState(false, false);
        }
    }

    public void SetEffectState(bool state1, bool state2, bool state3 = false)
    {
        // Acts only on the model chosen by the last LoadBox. baoxiang1 is searched at any depth,
        // while baoxiang2 and baoxiang3 are looked up as direct children. A false state3 leaves
        // baoxiang3 as it is rather than hiding it.
        if (!string.IsNullOrEmpty(curResKey))
        {
            if (resDic.ContainsKey(curResKey) && resDic[curResKey] != null)
            {
                Transform t1 = GetTransForm(resDic[curResKey].transform, "baoxiang1");


                if (t1 != null)
                {
                    t1.gameObject.SetActive(state1);
                }

                Transform t2 = resDic[curResKey].transform.Find("baoxiang2");

                if (t2 != null)
                {
                    t2.gameObject.SetActive(state2);
                }

                if (state3)
                {
                    Transform t3 = resDic[curResKey].transform.Find("baoxiang3");

                    if (t3 != null)
                    {
                        t3.gameObject.SetActive(true);

                        ParticleSystem curParticle = t3.GetComponentInChildren<ParticleSystem>();

                        if (curParticle != null)
                        {
                            curParticle.Play();
                        }
                    }
                }
            }


        }
    }


    /// <summary>
    /// Depth-first, parent before children; returns the first transform named fn, including st
    /// itself, or null when none matches.
    /// </summary>
    Transform GetTransForm(Transform st, string fn)
    {
        if (st.name == fn)
        {
            return st;
        }

        for (int i = 0; i < st.childCount; i++)
        {
            Transform temp = GetTransForm(st.GetChild(i), fn);

            if (temp != null)
            {
                return temp;
            }
        }

        return null;
    }

    /// <summary>
    /// 加载3D物体
    /// </summary>
    /// <param name="path">路径</param>
    /// <param name="res">物体名称</param>
    public GameObject LoadBox(string path, string res)
    {
        // The cache key is res alone, so a later call with the same res but a different path
        // reuses the cached model.
        curResKey = res;

        foreach (KeyValuePair<string, GameObject> tmp in resDic)
        {
            // Hides every cached model first, so only the requested one ends up active.
            tmp.Value.SetActive(false);
        }

        if (resDic.ContainsKey(res))
        {
            resDic[res].SetActive(true);

            anim = resDic[res].GetComponent<Animation>();

            if (anim == null)
                anim = resDic[res].GetComponentInChildren<Animation>();

            PlayAnim(BoxAnimType.Ilde.ToString(), 1);

            return resDic[res];
        }

        GameObject obj1 = Resources.Load<GameObject>(path + res) as GameObject;

        GameObject obj2 = Instantiate(obj1, Vector3.zero, obj1.transform.rotation) as GameObject;

        obj2.transform.SetParent(obj.transform);

        // Resetting local position, rotation and scale seats the model at obj's origin, whatever
        // the prefab's own transform.
        obj2.transform.localPosition = Vector3.zero;

        obj2.transform.localEulerAngles = Vector3.zero;

        obj2.transform.localScale = Vector3.one;

        resDic[res] = obj2;

        anim = resDic[res].GetComponent<Animation>();

        if (anim == null)
            anim = resDic[res].GetComponentInChildren<Animation>();

        PlayAnim(BoxAnimType.Ilde.ToString(), 1);

        return resDic[res];
    }

    /// <summary>
    /// 创建渲染相机
    /// </summary>
    /// <param name="parent">父节点</param>
    public static Camera_RenderTex LoadRenderTex(Transform parent)
    {
        GameObject curObj = Resources.Load<GameObject>("GamePrefab/GamePre/GameRenderTex/Camera_RenderTex");

        // counter increments on each call, placing the first camera at x = -1000, the second at
        // -2000 and so on, so each preview scene stays out of the others' view.
        GameObject obj = Instantiate(curObj, Vector3.left * ((counter++) + 1) * 1000, curObj.transform.rotation) as GameObject;

        if (parent != null)
        {
            obj.transform.SetParent(parent);

            Vector3 scale = GameLauncher.instance.m_uiRoot.transform.localScale;

            // Divides out the UI root's scale so the camera keeps world scale under a scaled UI
            // parent; a root scale of 0.0025 gives a local scale of 400. If any component is zero,
            // this step is skipped.
            if (scale.x != 0 && scale.y != 0 && scale.z != 0)
            {
                obj.transform.localScale = new Vector3(1 / scale.x, 1 / scale.y, 1 / scale.z);
            }


        }

        Camera_RenderTex curCamera_RenderTex = obj.GetComponent<Camera_RenderTex>();
        RenderTexture curRenderTexture = new RenderTexture(1024, 1024, 24);//新建成员renderTexture

        obj.GetComponent<Camera>().targetTexture = curRenderTexture;

        cam_RenderTexList.Add(curCamera_RenderTex);
        
        return curCamera_RenderTex;
    }


    /// <summary>
    /// 删除所有渲染相机
    /// </summary>
    public static void ClearAllCamera_RenderTex()
    {
        for (int i = 0; i < cam_RenderTexList.Count; i++)
        {
            if (cam_RenderTexList[i] != null)
            {
                RenderTexture tex = cam_RenderTexList[i].RenderTex;

                // Detaches the texture from the camera before releasing and destroying it.
                cam_RenderTexList[i].GetComponent<Camera>().targetTexture = null;

                tex.Release();
                UnityEngine.Object.Destroy(tex);

                UnityEngine.Object.Destroy(cam_RenderTexList[i].gameObject);
            }
        }

        // Null entries, such as cameras already destroyed elsewhere, are skipped above. The list
        // is then emptied for later LoadRenderTex calls.
        cam_RenderTexList.Clear();
    }
}
