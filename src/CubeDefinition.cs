/// <summary>
/// What a cube is: its type.
/// </summary>
internal sealed class CubeDefinition
{
    public CubeTypeID cubeType;

    public CubeDefinition(CubeTypeID cubeType)
    {
        this.cubeType = cubeType;
    }
}
