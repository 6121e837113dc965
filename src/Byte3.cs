/// <summary>
/// A cube's grid position, one byte per axis.
/// </summary>
internal struct Byte3
{
    public byte x;
    public byte y;
    public byte z;

    public Byte3(byte x, byte y, byte z)
    {
        this.x = x;
        this.y = y;
        this.z = z;
    }

    public override bool Equals(object obj)
    {
        return obj is Byte3 && ((Byte3)obj).x == x && ((Byte3)obj).y == y && ((Byte3)obj).z == z;
    }

    public override int GetHashCode()
    {
        return x << 16 | y << 8 | z;
    }
}
