/// <summary>
/// Adds no members to ShopContentView; exists only as its own type.
/// </summary>
public class ShopGiftView : ShopContentView
{
}
