/// <summary>
/// Adds no members; a distinct ShopContentView subclass for inspector use.
/// </summary>
public class ShopStarView : ShopContentView
{
}
