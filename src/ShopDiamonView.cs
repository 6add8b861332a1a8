/// <summary>
/// Adds no members; a separate component type of ShopContentView.
/// </summary>
public class ShopDiamonView : ShopContentView
{
}
