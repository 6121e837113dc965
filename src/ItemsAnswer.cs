/// <summary>
/// The server's list of premium offers and the three premium prices.
/// </summary>
internal sealed class ItemsAnswer
{
    public PremiumItem[] items;
    public int priceA;
    public int priceB;
    public int priceC;
}
