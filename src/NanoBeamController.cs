/*
 * Drives one nano beam weapon for a machine. Each FireBeam call raycasts along the weapon,
 * classifies the hit as an enemy, ally or own cube, and adds the elapsed time to per-cube damage
 * or heal totals. On stop, and once more than a tenth of a second has passed, those totals become
 * DamageBatch entries sent in one NanoBeamFireCommand; with nothing to send, an IRequestBeamFire
 * carries the beam state instead. Configure must run before firing, since it sets the owning
 * machine, the physics masks and the NanoBeamGfxController. Auto-aim picks the nearest other
 * machine in range.
 */
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using Simulation;
using UnityEngine;

internal sealed class NanoBeamController : ShotSource
{
    CommandFactory _commandFactory;
    DamageSystem _damageSystem;
    CubeDamageRouter _cubeDamageRouter;

    //Visual prefabs
    NanoBeamGfxController _gfxController;
    BeamEffects _effects;

    //Staggers the target search between beams
    static int _instanceCount;
    int _searchCounter;

    /// <summary>
    /// Seconds since the last packet; FireBeam sends a packet once this exceeds 0.1.
    /// </summary>
    float _timeSinceLastPacket;
    /// <summary>
    /// Time between the last two FireBeam calls, taken from ShotFactory.GetCurrentTime rather than
    /// the tick's deltaTime; this is the amount AccumulateBeamTime adds.
    /// </summary>
    float _deltaTime;
    float _timeAccumulatorPrev; //used to get a proper delta between frames

    bool _isAutoAiming;
    Vector3 _autoAimTarget;
    Transform _homingTarget;

    /// <summary>
    /// Read through an int cast whenever damage or heal amounts are computed.
    /// </summary>
    ObscuredInt _damagePerSecond;
    ObscuredInt _healPerSecond;

    /// <summary>
    /// Shared by both raycasts in CastBeam; the second raycast overwrites it, so hitPoint and
    /// hitNormal come from whichever raycast last reported a hit.
    /// </summary>
    RaycastHit _rayHit;

    //Physics masks
    int _hitMask;
    int _blockMask;
    int _targetMask;

    bool _isHoldActive;

    /// <summary>
    /// Seconds of beam time per hit cube since the last flush, together with the cube's machine id:
    /// enemy cubes go in the damage map and ally cubes in the heal map. Both maps are emptied when
    /// their hits are turned into targets.
    /// </summary>
    Dictionary<CubeHandle, PendingBeamDamage> _pendingDamage = new Dictionary<CubeHandle, PendingBeamDamage>();
    Dictionary<CubeHandle, PendingBeamDamage> _pendingHeal = new Dictionary<CubeHandle, PendingBeamDamage>();
    /// <summary>
    /// Target entries built from the pending dictionaries, sent together in one payload and then
    /// cleared.
    /// </summary>
    List<TargetInfo> _damageTargets = new List<TargetInfo>();
    List<TargetInfo> _healTargets = new List<TargetInfo>();
    /// <summary>
    /// Snapshot of the most recent cube hit, reused by AccumulateAttackHits to fill the outgoing
    /// payload.
    /// </summary>
    BeamHitData _hitData = new BeamHitData();

    internal NanoBeamController(CommandFactory commandFactory, CubeRegistry cubeRegistry, DamageSystem damageSystem, CubeDamageRouter cubeDamageRouter, NanoBeam nanoBeam) : base(nanoBeam)
    {
        this.cubeRegistry = cubeRegistry;
        _damageSystem = damageSystem;
        _cubeDamageRouter = cubeDamageRouter;
        _commandFactory = commandFactory;
        // Reads the effects and per-second rates from the NanoBeam; the rest of the setup waits
        // for Configure.
        SetNanoBeam(nanoBeam);
    }

    void SetHitMask(int mask)
    {
        _hitMask = mask;
    }

    internal int GetHitMask()
    {
        return _hitMask;
    }

    void SetBlockMask(int mask)
    {
        _blockMask = mask;
    }

    internal int GetBlockMask()
    {
        return _blockMask;
    }

    void SetTargetMask(int mask)
    {
        _targetMask = mask;
    }

    internal int GetTargetMask()
    {
        return _targetMask;
    }

    internal bool IsHoldActive()
    {
        return _isHoldActive;
    }

    void SetHoldActive(bool active)
    {
        _isHoldActive = active;
    }

    void SetNanoBeam(NanoBeam nb)
    {
        _effects = nb.beamEffects;
        _damagePerSecond = nb.beamStats.damagePerSecond;
        _healPerSecond = nb.beamStats.healPerSecond;
    }

    internal void Configure(NanoBeam nb)
    {
        // Resolves the owning machine from ownerNetworkID and caches whether it is local and
        // whether it is an enemy; isEnemy selects the _E prefab variants below.
        var playerObject = PlayerObject.CreatePlayerObject(ownerNetworkID);
        shipRootNetID = cubeRegistry.GetMachineId(playerObject);
        isLocalMachine = cubeRegistry.IsLocalMachine(shipRootNetID);
        isEnemy = !cubeRegistry.IsAllyMachine(shipRootNetID);

        ConfigureWeapon(nb);

        // Each mask is a bitset of layer indices. The hit mask covers ships plus terrain and
        // environment, the block mask only terrain and environment, and the target mask only
        // ships.
        SetHitMask((1 << Layers.EnemyShipLayer) | (1 << Layers.PlayerShipLayer) | (1 << Layers.AllyShipLayer) | (1 << Layers.TerrainLayer) | (1 << Layers.EnvironmentLayer));
        SetBlockMask((1 << Layers.TerrainLayer) | (1 << Layers.EnvironmentLayer));
        SetTargetMask((1 << Layers.EnemyShipLayer) | (1 << Layers.PlayerShipLayer) | (1 << Layers.AllyShipLayer));

        #region Preallocate Hit effects
        // Pools hit-effect objects under a name from StringDecryptor; each pooled object starts
        // inactive and gets a DisableAfterTime with life 2 and an AutoRecycleBehaviour tied to
        // factory.
        factory.Preallocate(StringDecryptor.GetString(-2055278573), 1, 5, obj =>
            {
                obj.SetActive(false);
                obj.AddComponent<DisableAfterTime>().life = 2f;
                obj.AddComponent<AutoRecycleBehaviour>().SetPool(factory, 1);
            });
        #endregion

        // Must come before AllocateVisualObjects, which stores its effects on the _gfxController
        // that this call sets.
        CreateMuzzleFlash(!isEnemy ? _effects.BeamPrefab : _effects.BeamPrefab_E, ref _gfxController);

        AllocateVisualObjects();

        // Example: the fourth beam configured starts at 3, so its first regular search comes after
        // 13 non-forced calls instead of 16.
        _searchCounter = _instanceCount;
        _instanceCount++;
    }

    GameObject CreateParticleSystem(GameObject prefab)
    {
        // Each effect is parented to the muzzle location with an identity local pose and left
        // inactive.
        GameObject go = GameObject.Instantiate(prefab) as GameObject;
        go.transform.parent = nanobeam.MuzzleFlashLocation;
        go.transform.localPosition = Vector3.zero;
        go.transform.localRotation = Quaternion.identity;
        go.transform.localScale = Vector3.one;           
        go.SetActive(false);
        return go;
    }

    /// <summary>
    /// The ref parameter shadows the field, but because the caller passes the field itself, the
    /// assignment sets _gfxController.
    /// </summary>
    void CreateMuzzleFlash(GameObject mainBeam, ref NanoBeamGfxController _gfxController)
    {
        GameObject go = GameObject.Instantiate(mainBeam) as GameObject;
        go.transform.parent = nanobeam.MuzzleFlashLocation;
        go.transform.localPosition = Vector3.zero;
        go.transform.localRotation = Quaternion.identity;
        go.transform.localScale = Vector3.one;

        _gfxController = go.GetComponent<NanoBeamGfxController>();
        _gfxController.Effects = _effects;
        // The gfx controller receives the weapon range as its maximum beam length.
        _gfxController.MaxRange = weaponStats.ProjectileRange;
    }

    void AllocateVisualObjects()
    {
        GameObject go = CreateParticleSystem(!isEnemy ? _effects.SuccessfulImpactPrefab : _effects.SuccessfulImpactPrefab_E);
        _gfxController.AttackingEffect = go;

        go = CreateParticleSystem(!isEnemy ? _effects.SuccessfulHealPrefab : _effects.SuccessfulHealPrefab_E);
        _gfxController.HealingEffect = go;

        go = CreateParticleSystem(_effects.HitSelf);
        _gfxController.HitSelfEffect = go;

        go = CreateParticleSystem(_effects.ImpactDust);
        _gfxController.DustImpactEffect = go;

        CreateMuzzleFlashEffects();
    }

    void CreateMuzzleFlashEffects()
    {
        GameObject go = CreateParticleSystem(!isEnemy ? _effects.MuzzleFlashPrefab : _effects.MuzzleFlashPrefab_E);
        _gfxController.MuzzleFlash = go;

        go = CreateParticleSystem(!isEnemy ? _effects.MuzzleFlashAttackPrefab : _effects.MuzzleFlashAttackPrefab_E);
        _gfxController.MuzzleFlashAttack = go;
    }

    public void SetAutoAim(bool autoAim, Vector3 target)
    {
        _isAutoAiming = autoAim;
        _autoAimTarget = target;
    }

    /// <summary>
    /// While auto-aiming, the base aiming is bypassed: in the DEFAULT state the weapon is aimed at
    /// _autoAimTarget, and Preparing runs on every such tick.
    /// </summary>
    internal override void TickAutoAim()
    {
        if (_isAutoAiming)
        {
            if (state == NanoBeamState.DEFAULT)
            {
                CalculateFiringAtBase(_autoAimTarget);
            }

            Preparing();
        }
        else
        {
            base.TickAutoAim();
        }
    }

    void NetworkAttack(Vector3 hitPoint, bool raycastHit, bool hittingSelf, bool hittingAlly, bool hittingCube, bool isStart, bool isStop)
    {
        // Carries the beam's start and stop flags, hit classification and hit point when there are
        // no hit totals to send, stamped with ShotFactory.GetCurrentTime.
        var fire = new BeamSendFireRequest(shipRootNetID, GetCubeGridPosition(), hitPoint, raycastHit, hittingSelf,
            hittingAlly, hittingCube, isStart, isStop, ShotFactory.GetCurrentTime());

        var request = _commandFactory.Build<IRequestBeamFire>();
        request.SetPayload(fire);
        request.Execute();
    }

    bool CanSearchNewTarget(bool force)
    {
        // A search runs when forced or once the counter passes 15; any other call only increments
        // the counter and keeps the previous _homingTarget.
        if (_searchCounter > 15 || force)
        {
            Vector3 position;
            float distanceSqr, closestSqr;

            var localSpaceFiring = GetFiringPosition();
            // Distances are compared squared: with a range of 100, a machine 50 away gives 2500,
            // which is below 10000, so it is in range.
            var projectileDistSqr = weaponStats.ProjectileRange * weaponStats.ProjectileRange;

            var allMachines = cubeRegistry.GetAllMachineIds();
            closestSqr = Mathf.Infinity;
            _homingTarget = null;
            for (var i = 0; i < allMachines.Count; i++)
            {
                var id = allMachines[i];
                // The own machine and machines without a transform are never candidates.
                if (id == shipRootNetID) continue;

                var tr = cubeRegistry.GetMachineTransform(id);
                if (tr == null) continue;

                position = tr.position;
                distanceSqr = (localSpaceFiring - position).sqrMagnitude;
                var inRange = distanceSqr < projectileDistSqr;
                if (inRange && distanceSqr < closestSqr)
                {
                    closestSqr = distanceSqr;
                    _homingTarget = cubeRegistry.GetMachineTransform(id);
                }
            }

            // A forced search leaves the counter alone, so it does not delay the next regular
            // search.
            if (!force)
                _searchCounter = 0;
        }
        else
        {
            _searchCounter++;
        }

        return _homingTarget != null;
    }

    internal override void OnReset()
    { }

    bool AccumulateAttackHits(bool isStop)
    {
        // Returns whether a NanoBeamFireCommand went out; FireBeam sends a plain fire request only
        // when this is false.
        bool packetSent = false;

        AccumulateLocalSpaceHitResults();
        AccumulateLocalSpaceHitResultsSelf();

        if (_damageTargets.Count > 0 || _healTargets.Count > 0)
        {
            // The hit details come from _hitData, the last cube hit seen, while the target lists
            // cover every cube hit since the previous flush.
            var send = new INanoBeamFireData(
                        _hitData.firingOrigin,
                        _hitData.hitPoint,
                        _hitData.hitCube.position,
                        _hitData.targetMachineId,
                        _hitData.isHealing,
                        isStop,
                        _hitData.localHitOffset,
                        shipRootNetID,
                        GetCubeGridPosition(),
                        _damageTargets,
                        _healTargets,
                        _hitData.hitTime);
            var request = _commandFactory.Build<NanoBeamFireCommand>();
            request.SetPayload(send);
            request.Execute();

            _damageTargets.Clear();
            _healTargets.Clear();

            packetSent = true;
        }

        return packetSent;
    }

    void AccumulateLocalSpaceHitResults()
    {
        // Groups pending damage by machine and skips removed machines, so that one DamageBatch is
        // built per machine.
        if (_pendingDamage.Count == 0) return;

        var hitDict = new Dictionary<int, Dictionary<CubeHandle, int>>();
        foreach (var hit in _pendingDamage.Keys)
        {
            int sid = _pendingDamage[hit].machineId;
            if (cubeRegistry.IsMachineRemoved(sid))
                continue;

            Dictionary<CubeHandle, int> dict;
            if (hitDict.ContainsKey(sid))
            {
                dict = hitDict[sid];
            }
            else
            {
                dict = new Dictionary<CubeHandle, int>();
                hitDict[sid] = dict;
            }

            var duration = _pendingDamage[hit].duration;
            // Damage truncates: 200 per second over 0.15 seconds gives 30, and over 0.004 seconds
            // it gives 0.
            var dmg = (int)((int)_damagePerSecond * duration);

            // AccumulateDamage adds this cube's amount into dict, the per-machine map chosen
            // above.
            AccumulateDamage(sid, hit, dmg, _damageSystem, cubeRegistry, ref dict);
        }

        foreach (var sid in hitDict.Keys)
        {
            var data = _damageSystem.CreateDamageBatch(sid, hitDict[sid]);
            // A machine whose batch has no damaged cubes adds no target entry.
            if (data.damagedCubes.Count > 0)
            {
                AddDamageEntries(sid, data, ref _damageTargets, cubeRegistry);
            }
        }
        // Cleared even when removed machines were skipped, so their beam time is dropped.
        _pendingDamage.Clear();
    }

    void AccumulateLocalSpaceHitResultsSelf()
    {
        if (_pendingHeal.Count == 0) return;

        var hitDict = new Dictionary<int, Dictionary<CubeHandle, int>>();

        foreach (var hit in _pendingHeal.Keys)
        {
            float multiplier = _pendingHeal[hit].duration;

            // Heal rounds up: 100 per second over 0.123 seconds gives 12.3 and so heals 13, and
            // any positive duration heals at least 1 when the rate is positive.
            int healAccumulated = Mathf.CeilToInt((int)_healPerSecond * multiplier);
            int sid = _pendingHeal[hit].machineId;
            if (cubeRegistry.IsMachineRemoved(sid))
                continue;

            Dictionary<CubeHandle, int> dict;
            if (hitDict.ContainsKey(sid))
            {
                dict = hitDict[sid];
            }
            else
            {
                dict = new Dictionary<CubeHandle, int>();
                hitDict[sid] = dict;
            }

            _cubeDamageRouter.CollectDamage(sid, hit, healAccumulated, cubeRegistry, ref dict);
        }

        // Cleared before the batches are built, since only the grouped dict is needed from here
        // on.
        _pendingHeal.Clear();

        foreach (var s in hitDict.Keys)
        {
            var data = _cubeDamageRouter.CreateImpact(s, hitDict[s]);
            if (data.damagedCubes.Count > 0)
            {
                _cubeDamageRouter.BuildDamageEntries(s, data, ref _healTargets, cubeRegistry);
            }
        }
    }

    private void UpdateTime()
    {
        var t = ShotFactory.GetCurrentTime();
        // The delta is the time since the previous FireBeam call as reported by ShotFactory; on
        // the very first call it is measured from 0.
        _deltaTime = t - _timeAccumulatorPrev;
        _timeAccumulatorPrev = t;
    }

    void UpdateFiringState(bool isStart, bool isStop, bool autoAim)
    {
        UpdateTime();

        if (isStart)
        {
            _timeSinceLastPacket = 0f;
            SetHoldActive(true);
        }
        else
        {
            _timeSinceLastPacket += _deltaTime;
        }

        if (isStop)
        {
            SetHoldActive(false);
        }

        // With auto-aim on, the target is refreshed while firing and cleared on stop, and a start
        // call forces a fresh search.
        if (autoAim)
        {
            if (isStop)
            {
                _isAutoAiming = false;
            }
            else
            {
                _isAutoAiming = CanSearchNewTarget(isStart);
                if (_homingTarget != null)
                {
                    // The aim point follows the target's current position on every call, including
                    // calls between searches.
                    _autoAimTarget = _homingTarget.position;
                }
            }
        }
        else
        {
            _isAutoAiming = false;
        }
    }

    internal void FireBeam(bool isStart, bool isStop, bool autoAim)
    {
        UpdateFiringState(isStart, isStop, autoAim);

        Vector3 firingOrigin = GetFiringPosition();
        Vector3 heading = weaponTransform.forward;
        Vector3 hitPoint = firingOrigin;
        Vector3 hitNormal = Vector3.up;
        Byte3 hitGridPosition = default(Byte3);
        bool hittingCube, hittingSelf, hittingAlly;
        // Stays -1 unless a ship collider is resolved to a cube.
        int hitMachineId = -1;

        bool raycastHit = RaycastBeam(shipRootNetID, firingOrigin, heading, ref hitGridPosition, ref hitPoint, ref hitNormal, out hittingCube, out hittingSelf, out hittingAlly, ref hitMachineId);

        float distance = Vector3.Distance(hitPoint, firingOrigin);
        if (!raycastHit)
        {
            // On a miss, the beam length comes from the distance to the aim point instead of the
            // range endpoint.
            distance = Vector3.Distance(firingOrigin, aimInfo.aimPoint);
        }

        CubeHandle hitCube = null;
        // Own cubes get no hit data and no beam time; only enemy and ally cubes are tracked.
        if (hittingCube && !hittingSelf)
        {
            hitCube = GridUtility.GetCubeAt(hitGridPosition, hitMachineId, cubeRegistry);
            Vector3 cubePosition = GridUtility.GetCubeWorldPosition(hitCube.position, hitMachineId, cubeRegistry);
            Vector3 localOffset = hitPoint - cubePosition;

            if (!isStart)
            {
                // Skipped on a start call because that call's delta spans the gap since the
                // previous FireBeam call; enemy cubes feed damage and ally cubes feed heal.
                AccumulateBeamTime(!hittingAlly ? _pendingDamage : _pendingHeal, hitCube, hitMachineId);
            }

            _hitData.hitCube = hitCube;
            _hitData.localHitOffset = localOffset;
            _hitData.hitPoint = hitPoint;
            _hitData.firingOrigin = firingOrigin;
            _hitData.isHealing = hittingAlly;
            _hitData.targetMachineId = hitMachineId;
            _hitData.hitTime = ShotFactory.GetCurrentTime();
        }

        // A start call always sends a plain request. A stop call flushes the totals with the stop
        // flag or, if none are pending, sends a plain stop. Other calls send once more than 0.1
        // seconds have passed since the last packet.
        if (isStart)
        {
            NetworkAttack(hitPoint, raycastHit, hittingSelf, hittingAlly, hittingCube, true, false);
        }
        else if (isStop)
        {
            if (!AccumulateAttackHits(true))
            {
                NetworkAttack(hitPoint, raycastHit, hittingSelf, hittingAlly, hittingCube, false, true);
            }
        }
        else if (_timeSinceLastPacket > 0.1f)
        {
            if (!AccumulateAttackHits(false))
            {
                NetworkAttack(hitPoint, raycastHit, hittingSelf, hittingAlly, hittingCube, false, false);
            }
            // Reset only here and on start; a stop call leaves the timer as it is.
            _timeSinceLastPacket = 0f;
        }

        // The visuals update on every call, whether or not a packet was sent.
        UpdateBeamGfx(isStart, isStop, hittingCube, raycastHit, hittingAlly, hittingSelf, hitNormal, firingOrigin, heading, distance, true, isLocalMachine, hitCube);
        OnFired(shipRootNetID);
    }

    internal void UpdateBeamGfx(bool isStart, bool isStop, bool hittingCube, bool raycastHit, bool hittingAlly, bool hittingSelf, Vector3 hitNormal, Vector3 origin, Vector3 direction, float distance, bool isVisible, bool isLocal, CubeHandle hitCube)
    {
        if (_gfxController == null)
        {
            return;
        }

        // On a miss the distance is to the aim point, so the drawn beam ends that far along the
        // weapon's heading rather than at the aim point itself.
        Vector3 end = origin + direction.normalized * distance;

        // Own cubes never count as a target for the beam.
        SetHasTarget(hittingCube && !hittingSelf);
        if (HasTarget())
        {
            SetTargetCube(hitCube);
        }

        if (isStart)
        {
            _gfxController.StartBeam(origin, end, distance, hittingCube, hittingAlly, hittingSelf, raycastHit, hitNormal);
        }
        else if (isStop)
        {
            _gfxController.StopBeam();
        }
        else
        {
            _gfxController.UpdateBeam(origin, end, distance, hittingCube, hittingAlly, hittingSelf, raycastHit, hitNormal);
        }
    }

    bool RaycastBeam(int machineId, Vector3 origin, Vector3 direction, ref Byte3 gridPosition, ref Vector3 hitPoint, ref Vector3 hitNormal, out bool hittingCube, out bool hittingSelf, out bool hittingAlly, ref int hitMachineId)
    {
        bool hit = false;
        hittingCube = false;
        hittingSelf = false;
        hittingAlly = false;

        if (CastBeam(origin, direction, ref gridPosition, ref hitPoint, ref hitNormal, ref hitMachineId, out hittingCube))
        {
            if (hittingCube)
            {
                // The own machine is checked first, so hittingSelf and hittingAlly are never both
                // set; a cube on another team leaves both false, which FireBeam treats as an enemy
                // cube.
                if (hitMachineId == shipRootNetID)
                {
                    hittingSelf = true;
                }
                else if (cubeRegistry.GetTeam(hitMachineId) == cubeRegistry.GetTeam(shipRootNetID))
                {
                    hittingAlly = true;
                }
            }

            hit = true;
        }
        else
        {
            // On a full miss, the hit point is placed at maximum range along the beam.
            hitPoint = weaponStats.ProjectileRange * direction.normalized + origin;
        }

        return hit;
    }

    bool CastBeam(Vector3 origin, Vector3 direction, ref Byte3 gridPosition, ref Vector3 hitPoint, ref Vector3 hitNormal, ref int hitMachineId, out bool hittingCube)
    {
        // Defaults used for a miss: the range endpoint and a normal facing back along the beam.
        hitPoint = origin + direction.normalized * weaponStats.ProjectileRange;
        hitNormal = -direction;

        bool hit = Physics.Raycast(origin, direction, out _rayHit, weaponStats.ProjectileRange, GetHitMask());
        if (hit)
        {
            hitPoint = _rayHit.point;

            // Only colliders on ship layers are resolved to a cube; terrain and environment hits
            // skip FindHitCube.
            if (((1 << _rayHit.collider.gameObject.layer) & GetTargetMask()) != 0)
            {
                hittingCube = CubeRaycastUtility.FindHitCube(_rayHit.collider.transform, _rayHit.point, origin, direction, weaponStats.ProjectileRange, cubeRegistry, GetCubeGridPosition(), ref gridPosition, out hitMachineId);
            }
            else
            {
                hittingCube = false;
            }

            // A first hit that is not a cube triggers a second raycast against terrain and
            // environment only, so ship colliders that do not resolve to a cube don't stop the
            // beam. If that second raycast misses, the method reports no hit, and RaycastBeam
            // moves the point to maximum range.
            if (!hittingCube)
            {
                //Second raycast against the blocking layers only
                hit = Physics.Raycast(origin, direction, out _rayHit, weaponStats.ProjectileRange, GetBlockMask());
                if (hit)
                {
                    hitPoint = _rayHit.point;
                }
            }

            if (hit)
            {
                hitNormal = _rayHit.normal;
            }
        }
        else
        {
            hittingCube = false;
        }

        return hit;
    }

    void AccumulateBeamTime(Dictionary<CubeHandle, PendingBeamDamage> pending, CubeHandle cube, int machineId)
    {
        // Durations add up per cube across calls until the next flush: a cube hit on three calls
        // of 0.02 seconds each holds 0.06 when flushed.
        if (pending.ContainsKey(cube))
        {
            pending[cube].duration += _deltaTime;
        }
        else
        {
            PendingBeamDamage entry = new PendingBeamDamage();
            entry.machineId = machineId;
            entry.duration = _deltaTime;
            pending[cube] = entry;
        }
    }

    internal override void OnDeactivate()
    {
        // Clearing the pending maps and target lists keeps beam time from before deactivation out
        // of the next firing's packets.
        if (isActivated)
        {
            if (_gfxController != null)
            {
                _gfxController.Deactivate();
            }

            SetHoldActive(false);
            _damageTargets.Clear();
            _healTargets.Clear();
            _pendingDamage.Clear();
            _pendingHeal.Clear();
            _homingTarget = null;
            _isAutoAiming = false;

            base.OnDeactivate();
        }
    }

    private sealed class BeamHitData
    {
        public Vector3 firingOrigin;
        public Vector3 hitPoint;
        public Vector3 localHitOffset;
        public bool isHealing;
        public CubeHandle hitCube;
        public int targetMachineId;
        public float hitTime;
    }

    private sealed class PendingBeamDamage
    {
        /// <summary>
        /// Seconds of beam contact, accumulated from _deltaTime.
        /// </summary>
        public float duration;
        public int machineId;
    }
}
