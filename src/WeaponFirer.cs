/*
 * Replays shots from network data as local visual and force effects. FireWeapon finds the firing
 * weapon on the shooter's grid, converts the target position through the target's first mech
 * transform, and dispatches to a laser, rail or plasma helper by the slot's weapon category.
 * RelayWeaponShot does the same for nano beams through FireLaserEMP. Both return early when either
 * robot is dead, and both log any exception from the lookups instead of rethrowing it.
 */
using UnityEngine;
using Svelto.IoC;

internal sealed class WeaponFirer
{
    CubeRegistry _shipRegistry;
    IWeaponFactory _weaponFactory;
    [Inject]
    internal CubeRegistry ShipRegistry
    {
        private get
        {
            return _shipRegistry;
        }
        set
        {
            _shipRegistry = value;
        }
    }

    [Inject]
    internal IWeaponFactory WeaponFactory
    {
        private get
        {
            return _weaponFactory;
        }
        set
        {
            _weaponFactory = value;
        }
    }

    public void FireWeapon(TargetInfo aTarget, bool aIsAllyHit, Byte3 robotGridKey, int OwnerPlayerID, Vector3 direction)
    {
        // Does nothing when the owner is dead or the target is considered dead.
        if (!_shipRegistry.IsPlayerDead(OwnerPlayerID) && !_shipRegistry.IsConsideredDead(aTarget.index))
        {
            try
            {
                EntityRegistry entities = _shipRegistry.GetEntities(aTarget.index);
                CubeEntity cube = entities.GetCube(aTarget.position);
                // The handle stays null when no cube sits at the target position, and the helpers
                // receive that null.
                CubeHandle cubeHandle = null;
                if (cube != null)
                {
                    cubeHandle = cube.GetHandle();
                }

                GameObject aShootFromObject = _weaponFactory.GetGridGameObject(robotGridKey, OwnerPlayerID);
                if (!IsObjectNull(aShootFromObject))
                {
                    BaseWeapon baseWeapon = aShootFromObject.GetComponentInChildren<BaseWeapon>();
                    // The slot comes from the owner's grid controller array, keyed by the grid
                    // key, and its category chooses the branch below. Categories other than the
                    // three listed fire nothing.
                    WeaponSlot weaponSlot = _shipRegistry.GetGridControllerArray(OwnerPlayerID)[robotGridKey.GridKey()];

                    // Only the first mech of the target player is used as the frame for placing
                    // the hit position in the world.
                    Rigidbody mechRB = _shipRegistry.GetMechansByPlayerID(aTarget.index)[0].rb;
                    Vector3 localPointPosition = mechRB.transform.ToLocalPosition(aTarget.position);
                    // The hit point is the target cube's position moved by the given offset.
                    Vector3 hitPoint = localPointPosition + direction;

                    switch (weaponSlot.GetWeaponCategory())
                    {
                        case WeaponCategory.LaserCannon:
                            // For lasers and rails the end value is the vector from muzzle to hit
                            // point. Firing at (0,1,0) and hitting (2,1,0) gives (2,0,0), whose
                            // length 2 the laser helper passes to the muzzle flash.
                            Vector3 firingPosition = baseWeapon.GetController().GetStandardFiringPosition();
                            Vector3 endValue = hitPoint - firingPosition;
                            // No source rigidbody is passed for laser or rail shots, so aSource is
                            // null in both helpers.
                            FireLaserCannon(baseWeapon.GetController() as ICannonWeapon, null, firingPosition, endValue, hitPoint, aIsAllyHit, cubeHandle);
                            break;
                        case WeaponCategory.RailGun:
                            Vector3 railFiringPosition = baseWeapon.GetController().GetStandardFiringPosition();
                            Vector3 railGunEndValue = hitPoint - railFiringPosition;
                            FireRailGun(baseWeapon.GetController() as IRailWeapon, null, railFiringPosition, railGunEndValue, hitPoint, aIsAllyHit, cubeHandle);
                            break;
                        case WeaponCategory.PlasmaCannon:
                            // Plasma gets a fixed upward normal, plus both the offset hit point
                            // and the unshifted local target position.
                            FirePlasmaCannon(baseWeapon.GetController() as IPlasmaWeapon, Vector3.up, hitPoint, localPointPosition, cubeHandle);
                            break;
                        default:
                            break;
                    }
                }
            }
            catch (System.Exception exception)
            {
                // Catching here keeps one failed lookup, such as a missing entity or mech, from
                // reaching the caller.
                Debug.LogException(exception);
            }
        }
    }

    //------------------------------------------------------------------

    public void RelayWeaponShot(Byte3 aGridKey, int aOwnerPlayerId, bool aIsAllyHit, Byte3 aTargeGridKey, int aTargetPlayerId, Vector3 aPositionOnRobot, bool aTargetMetal, bool aShowFX)
    {
        // Checks the target player's death and the owner's considered-dead state, the reverse of
        // the pairing in FireWeapon.
        if (!_shipRegistry.IsPlayerDead(aTargetPlayerId) && !_shipRegistry.IsConsideredDead(aOwnerPlayerId))
        {
            try
            {
                // The beam starts from the weapon on aTargetPlayerId's grid at aTargeGridKey. It
                // ends at aGridKey mapped through aOwnerPlayerId's first mech transform, plus
                // aPositionOnRobot. That weapon's controller must be a NanoBeamController.
                GameObject aShootFromObject = _weaponFactory.GetGridGameObject(aTargeGridKey, aTargetPlayerId);
                if (!IsObjectNull(aShootFromObject))
                {
                    BaseWeapon baseWeapon = aShootFromObject.GetComponentInChildren<BaseWeapon>();
                    Rigidbody mechRB = _shipRegistry.GetMechansByPlayerID(aOwnerPlayerId)[0].rb;
                    Vector3 localPointPosition = mechRB.transform.ToLocalPosition(aGridKey);
                    Vector3 hitpoint = localPointPosition + aPositionOnRobot;
                    FireLaserEMP(baseWeapon.GetController() as NanoBeamController, aTargetMetal, hitpoint, aShowFX);
                }
            }
            catch (System.Exception exception)
            {
                Debug.LogException(exception);
            }
        }
    }

    //------------------------------------------------------------------

    private void FireLaserEMP(NanoBeamController laserEMP, bool aTargetMetal, Vector3 aTargetPosition, bool aShowFX)
    {
        // Auto-aim is switched off for metal targets and on otherwise, in both cases toward the
        // same point.
        if (aTargetMetal)
        {
            laserEMP.SetAutoAim(false, aTargetPosition);
        }
        else
        {
            laserEMP.SetAutoAim(true, aTargetPosition);
        }

        Vector3 firingPosition = laserEMP.GetStandardFiringPosition();
        // For example, a target at (0,0,5) and a muzzle at (0,0,1) give an end value of (0,0,4)
        // and a distance of 4 for the beam graphics.
        Vector3 endValue = aTargetPosition - firingPosition;
        float distance = endValue.magnitude;

        laserEMP.UpdateBeamGfx(false, aTargetMetal, true, true, aShowFX, false, Vector3.up, firingPosition, endValue, distance, false, false, null);
    }

    //------------------------------------------------------------------

    private void FireLaserCannon(ICannonWeapon laserCannon, Rigidbody aSource, Vector3 aFiringPosition, Vector3 aEndPosition, Vector3 aHitPosition, bool aIsAllyHit, CubeHandle aCubeHandle)
    {
        laserCannon.CreateMuzzleFlash(true, true, false, Vector3.up, aFiringPosition, aEndPosition, aEndPosition.magnitude, false, false, aCubeHandle);

        // Hit force is applied only when the shot is flagged as an ally hit, along the normalized
        // muzzle-to-hit direction.
        if (aIsAllyHit)
        {
            laserCannon.ApplyHitForceIfNecessary(aSource, aEndPosition.normalized, aHitPosition);
        }
    }

    //------------------------------------------------------------------

    private void FireRailGun(IRailWeapon aRailGun, Rigidbody aSource, Vector3 aFiringPosition, Vector3 aEndPosition, Vector3 aHitPosition, bool aIsAllyHit, CubeHandle aCubeHandle)
    {
        // Same as the laser cannon, except that the rail gun's muzzle flash takes no length
        // argument.
        aRailGun.CreateMuzzleFlash(true, true, false, Vector3.up, aFiringPosition, aEndPosition, false, false, aCubeHandle);

        if (aIsAllyHit)
        {
            aRailGun.ApplyHitForceIfNecessary(aSource, aEndPosition.normalized, aHitPosition);
        }
    }

    //------------------------------------------------------------------

    private void FirePlasmaCannon(IPlasmaWeapon aFlameStream, Vector3 aNormal, Vector3 aTargetPosition, Vector3 aRobotPosition, CubeHandle aCubeHandle)
    {
        aFlameStream.FlameHit(aTargetPosition, aRobotPosition, aNormal, true, false, aCubeHandle);
    }

    //------------------------------------------------------------------

    private bool IsObjectNull(GameObject aGameObject)
    {
        // Uses UnityEngine.Object's overloaded equality, so a destroyed GameObject also counts as
        // null.
        return aGameObject == null;
    }
}
