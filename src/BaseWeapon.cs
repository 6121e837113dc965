using Framework.ES;
using Svelto.IoC;
using UnityEngine;

/// <summary>
/// A weapon on a machine's cube; its controller fires it.
/// </summary>
public abstract class BaseWeapon : MonoBehaviour, IComponent
{
    /// <summary>The grid position of the weapon's cube.</summary>
    internal Byte3 gridPosition;

    /// <summary>The network id of the player whose machine carries the weapon.</summary>
    public int ownerId;

    public WeaponStats weaponStats;

    /// <summary>Where shots leave the weapon.</summary>
    public Transform MuzzleFlashLocation;

    /// <summary>The machines of the match.</summary>
    [Inject] internal CubeRegistry weaponData { get; set; }

    /// <summary>The pool of the weapon's effects.</summary>
    [Inject] internal GameObjectPool Pool { get; set; }

    internal abstract ShotSource GetController();

    public virtual void OnDependenciesInjected()
    {
    }
}
