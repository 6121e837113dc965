/// <summary>
/// The rail gun weapon; each copy gets its own controller when it wakes.
/// </summary>
internal sealed class RailGun : BaseWeapon
{
    RailGunController _controller;

    void Awake()
    {
        _controller = new RailGunController(this);
    }

    internal override ShotSource GetController()
    {
        return _controller;
    }
}
