/*
 * Command that resolves one shot described by ShotData. Execute hands a fresh dictionary of damage
 * batches to the effect applier, along with the shot's time, shooter and targets. It then asks the
 * hit detector whether those batches count as a hit for the shooter. Finally it reports the result
 * to the WeaponFirer with the first target, the grid position and the origin.
 */
using Svelto.IoC;
using UnityEngine;

internal sealed class WeaponHitProcessor : Command, ICommand
{
    private ShotData shotData;
    private HitDetectorService hitDetector;
    private HitEffectApplier effectsFactory;

    private WeaponFirer damageReporter;

    public WeaponHitProcessor()
    {}

    [Inject] public HitDetectorService HitDetector
    {
        private get
        {
            return hitDetector;
        }

        set
        {
            hitDetector = value;
        }
    }

    [Inject] public HitEffectApplier EffectsFactory
    {
        private get
        {
            return effectsFactory;
        }

        set
        {
            effectsFactory = value;
        }
    }

    [Inject] public WeaponFirer DamageReporter
    {
        private get
        {
            return damageReporter;
        }

        set
        {
            damageReporter = value;
        }
    }

    public Command SetParameter<T>(T parameter)
    {
        shotData = parameter as ShotData;
        return this;
    }

    public void Execute()
    {
        // A new dictionary is made on each Execute, so batches from earlier shots never mix in. It
        // goes to ApplyDamageEvents before DetectHit, so DetectHit sees whatever the applier
        // added.
        System.Collections.Generic.Dictionary<int, DamageBatch>
            damageBatches =
                new System.Collections.Generic.Dictionary<int,
                    DamageBatch>
                ();

        EffectsFactory.ApplyDamageEvents(
                damageBatches, shotData.GetTimeStamp(), shotData.shooterId,
                shotData.targets
            );

        bool hit = HitDetector.DetectHit(damageBatches, shotData.shooterId);

        // Only targets[0] is reported, so targets must hold at least one entry.
        DamageReporter.FireWeapon(
                shotData.targets[0], hit, shotData.gridPosition, shotData.shooterId,
                shotData.origin
            );
    }
}
