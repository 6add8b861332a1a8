/*
 * Shows or hides one result-screen star and switches its lit overlay on or off.
 */
using UnityEngine;

/// <summary>
/// 结算界面的一颗星：亮星或暗星
/// </summary>
public class ItemStar : MonoBehaviour
{
    public GameObject lightStar;    //亮星

    public void SetActive(bool active)
    {
        gameObject.SetActive(active);
    }

    public void SetStarActive(bool lit, int maxStar)
    {
        lightStar.SetActive(lit);
    }
}
