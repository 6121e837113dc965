/// <summary>
/// A plasma cannon cube's weapon; its controller plays its shots.
/// </summary>
internal sealed class PlasmaCannon : BaseWeapon
{
    PlasmaCannonController _controller;

    void Awake()
    {
        _controller = new PlasmaCannonController(this);
    }

    internal override ShotSource GetController()
    {
        return _controller;
    }
}
