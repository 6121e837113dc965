/// <summary>
/// A premium time offer: its index in the shop, the premium time it gives, its price and its bonus.
/// </summary>
internal sealed class PremiumItem
{
    public uint index;
    public uint amount;
    public uint price;
    public uint bonus;
}
