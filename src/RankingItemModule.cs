/*
 * Fills one ranking row with a player's name, score and rank, plus either an avatar or a country
 * flag. One constructor takes a row from the effect pool and parents it under a grid; the other
 * fills an object already in the scene. If the avatar texture is not loaded yet, the row
 * subscribes to the player's ActionHandleIcon, and ProfilePhotoCallback later swaps the loading
 * sprite for the texture. DoDestroy has to run before the row is dropped or reused.
 */
using System.Collections.Generic;
using UnityEngine;
using KEngine;

public class RankingItemModule
{
    //个人信息
    UILabel lbl_Name;
    UILabel lbl_Score;
    UISprite pic_Loading;
    UISprite pic_Country;
    UITexture tex_Icon;
    UILabel lbl_Ranking;
    UISprite pic_Ground;
    //物体
    public GameObject mObject;
    //玩家信息
    RankingPlayer myPlayer;

    //将临时排行榜列表加入列表中
    public RankingItemModule(UIGrid mGrid, RankingPlayer mPlayer, string mResourcesName, bool isHead)
    {
        mObject = PoolManager.instance.poolEffect.DoSpawn(mResourcesName).gameObject;
        // Parenting under the grid puts the spawned row into the grid's layout; its scale is reset
        // to one after the reparenting.
        mObject.transform.parent = mGrid.transform;
        mObject.transform.localScale = Vector3.one;
        //获取
        Dictionary<string, GameObject> m_gameobjectDic = ViewTools.collectAllGameObjects(mObject);

        myPlayer = mPlayer;

        // Lookups use the child names of the row prefab; a missing name throws from the
        // dictionary.
        lbl_Name = m_gameobjectDic["lbl_Name"].GetComponent<UILabel>();
        lbl_Score = m_gameobjectDic["lbl_Score"].GetComponent<UILabel>();
        pic_Loading = m_gameobjectDic["pic_Loading"].GetComponent<UISprite>();
        tex_Icon = m_gameobjectDic["tex_Icon"].GetComponent<UITexture>();
        lbl_Ranking = m_gameobjectDic["lbl_Ranking"].GetComponent<UILabel>();
        pic_Ground = m_gameobjectDic["pic_Ground"].GetComponent<UISprite>();
        pic_Country = m_gameobjectDic["pic_Country"].GetComponent<UISprite>();
        //赋值
        if (pic_Ground != null)
        {
            // Odd ranks get one background sprite and even ranks the other, giving alternating
            // rows. For example, rank 5 gets button_kuaibai and rank 6 gets button_kuaihei.
            pic_Ground.spriteName = mPlayer.m_Index % 2 == 1 ? "button_kuaibai" : "button_kuaihei";
        }
        lbl_Name.text = mPlayer.m_Name;
        lbl_Score.text = mPlayer.m_Score.ToString();
        // The loading sprite starts visible, with avatar and flag hidden. The branch below then
        // shows the flag at once, or the avatar when its texture is ready.
        pic_Loading.gameObject.SetActive(true);
        tex_Icon.gameObject.SetActive(false);
        pic_Country.gameObject.SetActive(false);
        lbl_Ranking.text = mPlayer.m_Index.ToString();

        //国旗与头像切换
        if (isHead)
        {
            if (mPlayer.m_Head != null)
            {
                ProfilePhotoCallback(mPlayer.m_Head);
            }
            else
            {
                // The avatar is not loaded yet, so the row stays on the loading sprite until the
                // player raises ActionHandleIcon. The handler stays attached until DoDestroy.
                mPlayer.ActionHandleIcon += ProfilePhotoCallback;
            }
        }
        else
        {
            pic_Country.gameObject.SetActive(true);
            pic_Country.spriteName = mPlayer.m_Country;
        }
    }

    /// <summary>
    /// 固定物体写入玩家信息
    /// 固定在缓存池的物体没有进行排序,排名无法筛选
    /// </summary>
    public RankingItemModule(GameObject mObj, RankingPlayer mPlayer, bool isHead)
    {
        mObject = mObj;
        // ClearRankingItem hides fixed rows, so they are shown again here before being refilled.
        if (!mObject.activeSelf)
        {
            mObject.SetActive(true);
        }
        //获取
        Dictionary<string, GameObject> m_gameobjectDic = ViewTools.collectAllGameObjects(mObject);

        myPlayer = mPlayer;

        lbl_Name = m_gameobjectDic["lbl_Name"].GetComponent<UILabel>();
        lbl_Score = m_gameobjectDic["lbl_Score"].GetComponent<UILabel>();
        pic_Loading = m_gameobjectDic["pic_Loading"].GetComponent<UISprite>();
        tex_Icon = m_gameobjectDic["tex_Icon"].GetComponent<UITexture>();
        lbl_Ranking = m_gameobjectDic["lbl_Ranking"].GetComponent<UILabel>();
        pic_Ground = m_gameobjectDic["pic_Ground"].GetComponent<UISprite>();
        pic_Country = m_gameobjectDic["pic_Country"].GetComponent<UISprite>();
        //赋值
        if (pic_Ground != null && mPlayer.m_Index > 3)
        {
            pic_Ground.spriteName = mPlayer.m_Index % 2 == 1 ? "button_kuaibai" : "button_kuaihei";
        }
        lbl_Name.text = mPlayer.m_Name;
        lbl_Score.text = mPlayer.m_Score.ToString();
        pic_Loading.gameObject.SetActive(true);
        tex_Icon.gameObject.SetActive(false);
        lbl_Ranking.text = mPlayer.m_Index.ToString();
        pic_Country.gameObject.SetActive(false);

        //国旗与头像切换
        if (isHead)
        {
            if (mPlayer.m_Head != null)
            {
                ProfilePhotoCallback(mPlayer.m_Head);
            }
            else
            {
                mPlayer.ActionHandleIcon += ProfilePhotoCallback;
            }
        }
        else
        {
            pic_Country.gameObject.SetActive(true);
            pic_Country.spriteName = mPlayer.m_Country;
        }
    }

    /// <summary>
    /// Shows the avatar with the given texture and hides the loading sprite. It runs either at once
    /// from a constructor or later from the player's ActionHandleIcon event.
    /// </summary>
    void ProfilePhotoCallback(Texture mTexture)
    {
        tex_Icon.gameObject.SetActive(true);
        tex_Icon.mainTexture = mTexture;
        pic_Loading.gameObject.SetActive(false);
    }

    //销毁
    public void DoDestroy()
    {
        // Detaches the icon handler, so a later avatar load no longer writes into this row's
        // object after it is despawned or refilled for another player.
        myPlayer.ActionHandleIcon -= ProfilePhotoCallback;
    }



}
