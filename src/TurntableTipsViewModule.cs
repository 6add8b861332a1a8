/*
 * Shows a popup listing turntable rewards, fed through static fields that must be filled before
 * the view opens: _reward gates the popup, Reward holds a single reward, and listReward holds a
 * batch. ViewInit instantiates the prefab and caches its named children. ViewOpen then either
 * spawns one pooled grid item per entry when listReward holds more than one, or fills the single
 * item1 slot from Reward. Spawned items are kept in listItemReward so the next ViewOpen can return
 * them to the pool, and listReward is emptied at the end of every open that gets past the _reward
 * check.
 */
using System.Collections.Generic;
using System;
using KEngine;
using UnityEngine;
using LocalModels.Bean;
/// <summary>
/// One reward entry; type selects the sprite slot in the single-item layout, where 6 uses
/// Icon_Parts and any other value uses Icon.
/// </summary>
public class TurnReward
{
    public int num;//数量
    public string spriteName;
    public int type;
}

public class TurntableTipsViewModule : ZS_VIEW_INTERFACE, ILanguage, ZS_EVENT_EXECUTE
{
    private GameObject m_gameobject;
    public static Turntable_table _reward = null;
    private Dictionary<string, GameObject> m_gameobjectDic;
    private UISprite mIcon;
    private UILabel mNum;
    private UISprite Icon_Parts;
    private GameObject background;
    public static TurnReward Reward;
    public static List<TurnReward> listReward = new List<TurnReward>();

    public GameObject item1;
    public UIGrid Grid_Sp;
    /// <summary>
    /// Pooled items spawned by the current open; ClearList despawns them before the next batch is
    /// built.
    /// </summary>
    public List<Transform> listItemReward = new List<Transform>();
    #region Implementation of TurntableTipsViewModule

    public string GetName()
    {
        return "TurntableTipsViewModule";
    }

    public void ViewDestory()
    {

    }

    public GameObject ViewInit()
    {
        m_gameobject = UnityEngine.Object.Instantiate(LoadController.Load<GameObject>("GamePrefab/UIView/UITurntableTipsView"));
        // Children are looked up by name below, so a prefab missing any of these names throws
        // KeyNotFoundException here.
        m_gameobjectDic = ViewTools.collectAllGameObjects(m_gameobject);
        mIcon = m_gameobjectDic["Icon"].GetComponent<UISprite>();
        mNum = m_gameobjectDic["Num"].GetComponent<UILabel>();
        background = m_gameobjectDic["background"];
        UIEventListener.Get(background).onClick = OnClickBG;
        Icon_Parts = m_gameobjectDic["Icon_Parts"].GetComponent<UISprite>();
        item1 = m_gameobjectDic["item1"];
        Grid_Sp = m_gameobjectDic["Grid_Sp"].GetComponent<UIGrid>();
        return m_gameobject;
    }

    public void ViewOpen()
    {
        // Without _reward there is nothing to show, so the view closes itself at once and
        // listReward is left untouched.
        if (_reward == null)
        {
            ZS_Entity<ZS_ViewSystemController>.GetEntity().CloseView(this.GetName());
            return;
        }
        ClearList();
        // A listReward with one entry or none falls through to the single-slot layout driven by
        // Reward.
        if (listReward.Count > 1)
        {
            for (int i = 0; i < listReward.Count; i++)
            {
                Transform trans = PoolManager.instance.poolEffect.DoSpawn("UIItemEffect_TurntableTips", Grid_Sp.transform);
                trans.localPosition = Vector3.zero;
                
                    trans.Find("Icon_Parts").GetComponent<UISprite>().spriteName = listReward[i].spriteName;

                trans.Find("Num").GetComponent<UILabel>().text = listReward[i].num.ToString();
                listItemReward.Add(trans);
            }
            Grid_Sp.repositionNow = true;
            // One frame after spawning and setting repositionNow, the grid object is switched off
            // and on again.
            KEngine.KAsync.Start()
            .WaitForFrames(1)
            .Then(() =>
            {
               
                    Grid_Sp.gameObject.SetActive(false);
                    Grid_Sp.gameObject.SetActive(true);
            })
             ;
            item1.SetActive(false);
        }
        else if(Reward.type == 6)
        {
            item1.SetActive(true);
            Icon_Parts.gameObject.SetActive(true);
                mIcon.gameObject.SetActive(false);
            Icon_Parts.spriteName = Reward.spriteName;
        }
        else
        {
            item1.SetActive(true);
            Icon_Parts.gameObject.SetActive(false);
                mIcon.gameObject.SetActive(true);
            mIcon.spriteName = Reward.spriteName;
        }

        // The count label is always taken from Reward, even in the batch layout.
        mNum.text = string.Format("X {0}", Reward.num);

        // Clearing here means each batch is shown once; a later open that finds listReward empty
        // uses the single-slot layout.
        listReward.Clear();
    }

    void ClearList()
    {
        // Null entries are skipped; each live one is handed back to poolEffect and its slot nulled
        // before the list is emptied.
        for (int i = 0; i < listItemReward.Count; i++)
        {
            if (listItemReward[i] != null)
            {
                PoolManager.instance.poolEffect.DoDeSpawn(listItemReward[i]);
                listItemReward[i] = null;
            }
        }
        listItemReward.Clear();
    }
    void ClearITem()
    {

    }


    public void ViewClose()
    {
    }

    public void RegisterEvents(ZS_EVENT_MANAGER eventSystem)
    {
    }

    public void OperateEvent(ZS_EVENTDATA eventObject)
    {
    }

    private void OnClickBG(GameObject obj)
    {
        ZS_Entity<ZS_ViewSystemController>.GetEntity().CloseView(this.GetName());
    }
    public void OnLanguageChange()
    {
    }
    public void OnLanguageChange(LanguageType languageType)
    {
    }
    #endregion
}
