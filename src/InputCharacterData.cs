/// <summary>
/// A frame's character input: a value for each axis.
/// </summary>
internal sealed class InputCharacterData
{
    readonly float[] _axes = new float[3];

    public float this[CharacterInputAxis axis]
    {
        get { return _axes[(int)axis]; }
        set { _axes[(int)axis] = value; }
    }
}
