/*
 * Recycles a small set of page objects over a long vertical list. SetGrid creates min(viewCount,
 * count) copies of the template. ShowFrom places them at consecutive multiples of cellHeight and
 * passes the array, first page index and last page index to the callback. GotoIndex centers that
 * window on the target page and moves the container so that page sits at the origin.
 */
using UnityEngine;
using System;

/// <summary>
/// 分页滚动列表：只保留 viewCount 个页面对象，跳转时循环使用，并通过回调填充内容
/// setItem(页面数组, 第一页的序号, 最后一页的序号)
/// </summary>
public class ScrollGrid : MonoBehaviour
{
    public GameObject item;             //页面模板
    public int viewCount = 3;           //同时存在的页面数
    public float cellHeight = 1453;     //每页的高度

    private Transform[] m_items = new Transform[0];
    private int m_count;
    private Action<Transform[], int, int> m_onSetItem;

    /// <summary>
    /// 设置总页数，从第0页开始显示
    /// </summary>
    public void SetGrid(int count, Action<Transform[], int, int> setItem)
    {
        m_count = count;
        m_onSetItem = setItem;
        int num = Mathf.Min(viewCount, count);
        // Pages are rebuilt only when their number changes; an equal number reuses the existing
        // objects.
        if (m_items.Length != num)
        {
            ClearChild();
            m_items = new Transform[num];
            for (int i = 0; i < num; i++)
            {
                GameObject go = Instantiate(item, transform);
                go.SetActive(true);
                m_items[i] = go.transform;
            }
        }
        ShowFrom(0);
    }

    /// <summary>
    /// 跳转到第 index 页
    /// </summary>
    public void GotoIndex(int index)
    {
        // With 3 pages and 10 items, index 9 gives start = clamp(8, 0, 7) = 7, which shows pages 7
        // to 9.
        int start = Mathf.Clamp(index - m_items.Length / 2, 0, Mathf.Max(0, m_count - m_items.Length));
        ShowFrom(start);
        transform.localPosition = new Vector3(transform.localPosition.x, -index * cellHeight, transform.localPosition.z);
    }

    public void GoToIndexNew(int index)
    {
        GotoIndex(index);
    }

    /// <summary>
    /// 删除所有页面
    /// </summary>
    public void ClearChild()
    {
        for (int i = 0; i < m_items.Length; i++)
        {
            if (m_items[i] != null)
            {
                Destroy(m_items[i].gameObject);
            }
        }
        m_items = new Transform[0];
        // Resets the container offset left by GotoIndex.
        transform.localPosition = new Vector3(transform.localPosition.x, 0, transform.localPosition.z);
    }

    private void ShowFrom(int start)
    {
        for (int i = 0; i < m_items.Length; i++)
        {
            m_items[i].localPosition = new Vector3(0, (start + i) * cellHeight, 0);
        }
        if (m_onSetItem != null && m_items.Length > 0)
        {
            m_onSetItem(m_items, start, start + m_items.Length - 1);
        }
    }
}
