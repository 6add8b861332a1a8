/*
 * Holds one ranking row: id, name, score, head texture, position, country and an icon callback.
 */
using UnityEngine;
using System;

public class RankingPlayer {
    public string m_ID;
    public string m_Name;
    public int m_Score;
    public Texture m_Head;
    public int m_Index;
    public string m_Country;
    public Action<Texture> ActionHandleIcon;

    public void DoRankingPlayer()
    {
    }
}
