/*
 * Loads the collider UI prefab as a view named ViewNames.ColliderUI and keeps a name-to-child map
 * of it, while open, close and event hooks do nothing. Show and Hide let other code toggle the
 * view through the view system without holding an instance.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LocalModels.Bean;
using LocalModels;

public class ColliderViewModule : ZS_VIEW_INTERFACE,ZS_EVENT_EXECUTE
{
    private GameObject UIRoot;
    private Dictionary<string, GameObject> UIObjDic;

    public static void Show()
    {
        // Uses the same name GetName returns, which is how the view system matches this call to
        // this module.
        ZS_Entity<ZS_ViewSystemController>.GetEntity().OpenView(ViewNames.ColliderUI);
    }

    public static void Hide()
    {
        ZS_Entity<ZS_ViewSystemController>.GetEntity().CloseView(ViewNames.ColliderUI);
    }

    public string GetName()
    {
        return ViewNames.ColliderUI;
    }

    public void OperateEvent(ZS_EVENTDATA eventObject)
    {
    }

    public void ViewClose()
    {
    }

    public void ViewDestory()
    {

    }
    public UnityEngine.GameObject ViewInit()
    {
        UIRoot = UnityEngine.Object.Instantiate<GameObject>(LoadController.Load<GameObject>("GamePrefab/UIView/UIColliderUIView"));
        UIObjDic = ViewTools.collectAllGameObjects(UIRoot);
       
        return UIRoot;
    }

    public void ViewOpen()
    {

    }

    public void RegisterEvents(ZS_EVENT_MANAGER eventSystem)
    {
    }
}
