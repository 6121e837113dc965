/// <summary>
/// A laser cannon cube's weapon; its controller plays its shots.
/// </summary>
internal sealed class LaserCannon : BaseWeapon
{
    LaserCannonController _controller;

    void Awake()
    {
        _controller = new LaserCannonController(this);
    }

    internal override ShotSource GetController()
    {
        return _controller;
    }
}
