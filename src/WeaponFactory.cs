/*
 * Turns a cube type into a weapon object: it instantiates that type's prefab through the injected
 * factory, moves it to the grid cell and stamps each weapon part with the cell; non-weapon types
 * give null.
 */
using Svelto.Factories;
using Svelto.IoC;
using UnityEngine;

/// <summary>
/// Builds weapons from the placeholder prefabs of their cube types.
/// </summary>
internal sealed class WeaponFactory : IWeaponFactory
{
    [Inject]
    internal IGameObjectFactory ObjectFactory { private get; set; }

    [Inject]
    internal CubeRegistry Machines { private get; set; }

    public GameObject Build(Byte3 position, int typeId)
    {
        GameObject prefab = Prefabs.Cube((CubeTypeID)typeId);
        if (prefab.GetComponentsInChildren<BaseWeapon>(true).Length == 0)
            return null;
        GameObject weapon = ObjectFactory.Build(prefab);
        weapon.transform.position = new Vector3(position.x, position.y, position.z);
        // Without the true argument, inactive weapon parts keep their old grid position.
        foreach (BaseWeapon part in weapon.GetComponentsInChildren<BaseWeapon>())
            part.gridPosition = position;
        return weapon;
    }

    public GameObject GetGridGameObject(Byte3 position, int playerId)
    {
        // Null when the player has no machine.
        return Machines.MachineExists(playerId) ? Machines.GetEntities(playerId).GetCubeObject(position) : null;
    }
}
