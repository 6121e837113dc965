using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The controller of a weapon: where its shots come from, what it aims at, and the damage entries of its hits.
/// </summary>
internal abstract class ShotSource
{
    const int AimMask = (1 << Layers.EnemyShipLayer) | (1 << Layers.AllyShipLayer) | (1 << Layers.TerrainLayer) | (1 << Layers.EnvironmentLayer);

    protected readonly BaseWeapon nanobeam;
    protected readonly AimInfo aimInfo = new AimInfo();
    protected CubeRegistry cubeRegistry;
    protected GameObjectPool factory;
    protected Transform weaponTransform;
    protected NanoBeamState state;
    protected int shipRootNetID;
    protected bool isEnemy;
    internal bool isLocalMachine;
    internal bool isActivated;
    Vector3 _firingDirection;
    bool _hasTarget;
    CubeHandle _targetCube;

    protected ShotSource(BaseWeapon weapon)
    {
        nanobeam = weapon;
    }

    /// <summary>The network id of the player whose machine carries the weapon.</summary>
    protected int ownerNetworkID { get { return nanobeam.ownerId; } }

    internal WeaponStats weaponStats { get { return nanobeam.weaponStats; } }

    /// <summary>The grid position of the weapon's cube.</summary>
    internal Byte3 GetCubeGridPosition()
    {
        return nanobeam.gridPosition;
    }

    /// <summary>Takes the weapon's transform and effect pool once it is on its machine.</summary>
    protected void ConfigureWeapon(BaseWeapon weapon)
    {
        weaponTransform = weapon.transform;
        factory = weapon.Pool;
    }

    /// <summary>The muzzle, where a shot leaves the weapon.</summary>
    internal Vector3 GetFiringPosition()
    {
        return nanobeam.MuzzleFlashLocation.position;
    }

    /// <summary>The weapon's own position, where a played-back shot starts.</summary>
    public Vector3 GetStandardFiringPosition()
    {
        return nanobeam.transform.position;
    }

    internal void OnActivate()
    {
        isActivated = true;
        OnReset();
    }

    internal virtual void OnDeactivate()
    {
        isActivated = false;
        state = NanoBeamState.DEFAULT;
        SetHasTarget(false);
    }

    /// <summary>Sets the weapon back to how it starts, each time it is activated.</summary>
    internal virtual void OnReset()
    {
    }

    internal void Tick()
    {
        if (isActivated)
            TickAutoAim();
    }

    /// <summary>Takes the local player's aim point from the camera's line of sight, after the camera has moved.</summary>
    internal void LateTick()
    {
        Camera camera = Camera.main;
        if (!isActivated || !isLocalMachine || camera == null)
            return;
        Transform view = camera.transform;
        RaycastHit hit;
        float range = weaponStats.ProjectileRange;
        aimInfo.aimPoint = Physics.Raycast(view.position, view.forward, out hit, range, AimMask) ? hit.point : view.position + view.forward * range;
    }

    /// <summary>The local player's weapon aims at the aim point.</summary>
    internal virtual void TickAutoAim()
    {
        if (isLocalMachine)
        {
            CalculateFiringAtBase(aimInfo.aimPoint);
            Preparing();
        }
    }

    /// <summary>Works out the direction that the weapon fires in to hit target.</summary>
    protected void CalculateFiringAtBase(Vector3 target)
    {
        _firingDirection = target - weaponTransform.position;
    }

    /// <summary>Turns the weapon to the direction that it fires in.</summary>
    protected void Preparing()
    {
        if (_firingDirection.sqrMagnitude > 0f)
            weaponTransform.rotation = Quaternion.LookRotation(_firingDirection, Vector3.up);
    }

    /// <summary>After each shot of the machine, the aim stays locked while the shot holds a target cube.</summary>
    protected void OnFired(int machineId)
    {
        state = HasTarget() ? NanoBeamState.LOCKED : NanoBeamState.DEFAULT;
    }

    internal void SetHasTarget(bool hasTarget)
    {
        _hasTarget = hasTarget;
    }

    internal bool HasTarget()
    {
        return _hasTarget;
    }

    /// <summary>The cube that the weapon's shot holds.</summary>
    internal void SetTargetCube(CubeHandle cube)
    {
        _targetCube = cube;
    }

    /// <summary>Shows a played-back shot: the weapon turns along it and takes the cube hit as its target.</summary>
    protected void ShowShot(Vector3 shot, CubeHandle cube)
    {
        nanobeam.transform.rotation = Quaternion.LookRotation(shot, Vector3.up);
        SetHasTarget(cube != null);
        SetTargetCube(cube);
    }

    /// <summary>Pushes the body that a shot hit, when there is one.</summary>
    public void ApplyHitForceIfNecessary(Rigidbody source, Vector3 direction, Vector3 hitPosition)
    {
        if (source != null)
            source.AddForceAtPosition(direction * weaponStats.HitForce, hitPosition);
    }

    /// <summary>Adds damage points on a cube to damages, up to the health that the cube has left.</summary>
    protected static void AccumulateDamage(int machineId, CubeHandle cube, int damage, DamageSystem damageSystem, CubeRegistry registry, ref Dictionary<CubeHandle, int> damages)
    {
        int total;
        damages.TryGetValue(cube, out total);
        total = Mathf.Min(total + damage, cube.health);
        if (total > 0)
            damages[cube] = total;
    }

    /// <summary>Adds a target of machineId for each cube of the batch, with its points.</summary>
    internal static void AddDamageEntries(int machineId, DamageBatch batch, ref List<TargetInfo> targets, CubeRegistry registry)
    {
        foreach (KeyValuePair<CubeHandle, int> pair in batch.damagedCubes)
            targets.Add(new TargetInfo { index = machineId, position = pair.Key.position, damage = pair.Value });
    }
}
