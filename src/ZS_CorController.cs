/*
 * Runs coroutines on hidden helper objects, one per ZS_CoroutineType, so all coroutines of a type
 * can be stopped together by destroying that type's helper. The helpers sit under a shared parent
 * object made on first use. RemoveCoroutine destroys a helper and leaves a null entry, which
 * CoroutineInit replaces with a fresh helper on the next call for that type.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class ZS_CorController
{
  public static void RemoveCoroutine(ZS_CoroutineType _type)
    {
        if (m_dic.ContainsKey((int)_type)&&m_dic[(int)_type]!=null)
        {
            // Unity destroys the object at the end of the frame, and destroying it stops every
            // coroutine started on it.
            m_dic[(int)_type].CoroutineRemove();
            m_dic[(int)_type] = null;
        }
    }
    public static Coroutine CoroutineInit(ZS_CoroutineType _type,IEnumerator _ienumerator)
    {
        if (m_dic.ContainsKey((int)_type))
        {
            if (m_dic[(int)_type] != null)
            {
                return m_dic[(int)_type].CoroutineInit(_ienumerator);
            }
            else
            {
                // A key only exists after the other branch has made the parent, so m_target is
                // already set here.
                GameObject _object = new GameObject("CoroutineGameObject");
                ZSCorGameObjectScript _getCom = _object.AddComponent<ZSCorGameObjectScript>();
                _getCom.transform.parent = m_target.transform;
                m_dic[(int)_type] = _getCom;
             return   _getCom.CoroutineInit(_ienumerator);
            }
        }
        else
        {
            if (m_target==null)
	        {
                m_target = new GameObject("CoroutineGameObjectParent");
            }
            GameObject _object = new GameObject("CoroutineGameObject");
            ZSCorGameObjectScript _getCom = _object.AddComponent<ZSCorGameObjectScript>();
            _getCom.transform.parent = m_target.transform;
            m_dic[(int)_type] = _getCom;
           return _getCom.CoroutineInit(_ienumerator);
        }
    }


    private static GameObject m_target = null;
    private static Dictionary<int, ZSCorGameObjectScript> m_dic= new Dictionary<int, ZSCorGameObjectScript>();
}
public class ZSCorGameObjectScript:MonoBehaviour
{ 
    public Coroutine CoroutineInit(IEnumerator routine)
    {
      return  StartCoroutine(routine);
    }
    public void CoroutineRemove()
    {
        if (gameObject!=null)
        {
            UnityEngine.Object.Destroy (gameObject);
        }
    }
}
