/// <summary>
/// The server's reply to a garage slot purchase: the new slot's index, the new balance (two entries) and
/// the slot's name.
/// </summary>
internal sealed class GarageAnswer
{
    public uint slotIndex;
    public uint[] balance;
    public string slotName;
}
