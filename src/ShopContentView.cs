/*
 * Holds inspector-assigned references for a shop content panel: background, title, grid, item.
 */
using UnityEngine;

public class ShopContentView : MonoBehaviour
{
	public UISprite bg;

	public UILabel title;

	public UIGrid grid;

	public ShopItem shopItem;
}
