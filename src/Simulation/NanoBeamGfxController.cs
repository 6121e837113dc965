/*
 * Picks between two beam visuals from the hit flags: AttackingBeam when a cube other than the
 * shooter is hit, otherwise NormalBeam. It also drives the muzzle flashes, the audio events posted
 * through the EventManager, and a single contact particle effect placed at the hit point.
 * StartBeam grows a beam with a tween. UpdateBeam, called repeatedly, swaps beams when the hit
 * type changes and, when neither beam is tweening, moves the beams and the contact effect.
 * StopBeam shrinks the beams with sound, and Deactivate stops them at once.
 * _activeBeamContactEffect and _activeGroundImpactSound record what is playing so it can be
 * stopped later.
 */
using System.Runtime.ConstrainedExecution;
using System.Security.Policy;
using UnityEngine;
using Fabric;
using Holoville.HOTween;
using Holoville.HOTween.Core;

namespace Simulation
{
    public class NanoBeamGfxController : MonoBehaviour
    {
        public NanoBeamLaserGfx    NormalBeam;
        public NanoBeamGfx         AttackingBeam;

        /// <summary>
        /// At most one contact effect runs at a time; BeginBeamContact stops the previous one.
        /// </summary>
        private GameObject         _activeBeamContactEffect;
        /// <summary>
        /// Effect object used as the emitter of the ground-hit sound, or null when that sound is
        /// not playing.
        /// </summary>
        private GameObject         _activeGroundImpactSound;

        public GameObject HealingEffect { private get { return _healingEffect; } set { _healingEffect = value; } }
        private GameObject         _healingEffect;

        public GameObject AttackingEffect { private get { return _attackingEffect; } set { _attackingEffect = value; } }
        private GameObject         _attackingEffect;

        public GameObject DustImpactEffect { private get { return _dustImpactEffect; } set { _dustImpactEffect = value; } }
        private GameObject         _dustImpactEffect;

        public GameObject HitSelfEffect { private get { return _hitSelfEffect; } set { _hitSelfEffect = value; } }
        private GameObject         _hitSelfEffect;

        public GameObject MuzzleFlash { private get { return _muzzleFlash; } set { _muzzleFlash = value; } }
        private GameObject         _muzzleFlash;

        public GameObject MuzzleFlashAttack { private get { return _muzzleFlashAttack; } set { _muzzleFlashAttack = value; } }
        private GameObject         _muzzleFlashAttack;

        private BeamEffects        _effects;
        public BeamEffects Effects { get { return _effects; } set { _effects = value; } }

        /// <summary>
        /// Write-only; both beams get the same range, so their grow durations match for a given
        /// distance.
        /// </summary>
        public float MaxRange { set { NormalBeam.MaxRange = AttackingBeam.MaxRange = value; } }

        private void Start()
        {
            // Both beams start hidden, and StartBeam or a swap in UpdateBeam activates one.
            NormalBeam.gameObject.SetActive(false);
            AttackingBeam.gameObject.SetActive(false);
        }

        public void UpdateBeam(Vector3 startPos, Vector3 endPos, float distance, bool hitCube, bool hitAlly, bool hitSelf, bool hitSomething, Vector3 hitNormal)
        {
            // Hitting yourself counts as non-attacking, so it uses the normal beam with
            // HitSelfEffect.
            var useAttackingBeam = hitCube && !hitSelf;

            // Runs only on the switch into attack mode. The normal beam is hidden only when the
            // attack beam finishes growing, so it stays visible underneath during the tween.
            if (useAttackingBeam && !AttackingBeam.IsActive)
            {
                AttackingBeam.StartBeam(true, distance, () =>
                {
                    SpecializeBeamContact(hitCube, hitAlly, hitSelf, hitSomething);
                    OrientBeamContact(endPos, hitNormal);
                    NormalBeam.StopBeam(false);
                });

                MuzzleFlashAttack.SetActive(true);
                MuzzleFlashAttack.particleSystem.Play(true);
                MuzzleFlash.SetActive(false);
                MuzzleFlash.particleSystem.Stop(true);
                EventManager.Instance.PostEvent(Effects.DisruptorStart, EventAction.PlaySound, null, gameObject);
                EventManager.Instance.PostEvent(Effects.DisruptorLoop, EventAction.PlaySound, null, gameObject);
                // Disruptor start and loop sounds replace the laser loop.
                EventManager.Instance.PostEvent(Effects.LaserLoop, EventAction.StopSound, null, gameObject);
            }
            else if (!useAttackingBeam && AttackingBeam.IsActive)
            {
                // The attack beam shrinks over 0.1 s while the normal beam appears at once, its
                // callback running inside StartBeam. The shrink sets a tween, so the block below
                // is skipped until it ends.
                AttackingBeam.StopBeam(true);
                NormalBeam.StartBeam(false, distance, () =>
                {
                    SpecializeBeamContact(hitCube, hitAlly, hitSelf, hitSomething);
                    OrientBeamContact(endPos, hitNormal);
                });

                MuzzleFlashAttack.SetActive(false);
                MuzzleFlashAttack.particleSystem.Stop(true);
                MuzzleFlash.SetActive(true);
                MuzzleFlash.particleSystem.Play(true);
                EventManager.Instance.PostEvent(Effects.DisruptorEnd, EventAction.PlaySound, null, gameObject);
                EventManager.Instance.PostEvent(Effects.DisruptorLoop, EventAction.StopSound, null, gameObject);
                EventManager.Instance.PostEvent(Effects.LaserLoop, EventAction.PlaySound, null, gameObject);
            }

            // While either beam is tweening, geometry and contact are left to the tween completion
            // callbacks.
            if (!AttackingBeam.IsTweening && !NormalBeam.IsTweening)
            {
                if (NormalBeam.IsActive)
                {
                    NormalBeam.UpdateBeam(startPos, endPos, distance);
                }
                if (AttackingBeam.IsActive)
                {
                    AttackingBeam.UpdateBeam(startPos, endPos, distance);
                }

                // Re-evaluated on every update, so a change of hit type swaps the contact effect.
                SpecializeBeamContact(hitCube, hitAlly, hitSelf, hitSomething);
                OrientBeamContact(endPos, hitNormal);
            }
        }

        public void StartBeam(Vector3 startPos, Vector3 hitPosition, float distance, bool hitCube, bool hitAlly, bool hitSelf, bool hitSomething, Vector3 hitNormal)
        {
            // Beams always grow in here, and the contact effect shows up only once the grow
            // completes.
            var useTween = true;
            var useAttackingBeam = hitCube && !hitSelf;

            if (useAttackingBeam)
            {
                AttackingBeam.StartBeam(useTween, distance, () =>
                {
                    SpecializeBeamContact(hitCube, hitAlly, hitSelf, hitSomething);
                    OrientBeamContact(hitPosition, hitNormal);
                });

                EventManager.Instance.PostEvent(Effects.DisruptorStart, EventAction.PlaySound, null, gameObject);
                EventManager.Instance.PostEvent(Effects.DisruptorLoop, EventAction.PlaySound, null, gameObject);
                MuzzleFlashAttack.SetActive(true);
                MuzzleFlashAttack.particleSystem.Play(true);
            }
            else
            {                
                NormalBeam.StartBeam(useTween, distance, () =>
                {
                    SpecializeBeamContact(hitCube, hitAlly, hitSelf, hitSomething);
                    OrientBeamContact(hitPosition, hitNormal);
                });

                EventManager.Instance.PostEvent(Effects.LaserLoop, EventAction.PlaySound, null, gameObject);
                EventManager.Instance.PostEvent(Effects.LaserStart, EventAction.PlaySound, null, gameObject);
                MuzzleFlash.SetActive(true);
                MuzzleFlash.particleSystem.Play(true);
            }
        }

        public void StopBeam()
        {
            // The contact effect is removed at once, before the beams finish shrinking.
            StopBeamContact(_activeBeamContactEffect);

            if (AttackingBeam.IsActive)
            {
                AttackingBeam.StopBeam(true);
                EventManager.Instance.PostEvent(Effects.DisruptorEnd, EventAction.PlaySound, null, gameObject);
                EventManager.Instance.PostEvent(Effects.DisruptorLoop, EventAction.StopSound, null, gameObject);
                MuzzleFlashAttack.SetActive(false);
                MuzzleFlashAttack.particleSystem.Stop(true);
            }

            if (NormalBeam.IsActive)
            {
                NormalBeam.StopBeam(true);
                EventManager.Instance.PostEvent(Effects.LaserLoop, EventAction.StopSound, null, gameObject);
                EventManager.Instance.PostEvent(Effects.LaserEnd, EventAction.PlaySound, null, gameObject);
                MuzzleFlash.SetActive(false);
                MuzzleFlash.particleSystem.Stop(true);
            }
        }

        private void BeginBeamContact(GameObject beamContact)
        {
            // Passing the effect that is already active is a no-op, so its particles keep playing
            // without a restart.
            if (_activeBeamContactEffect != beamContact)
            {
                StopBeamContact(_activeBeamContactEffect);

                _activeBeamContactEffect = beamContact;

                beamContact.SetActive(true);
                beamContact.particleSystem.Play(true);
            }
        }

        private void StopBeamContact(GameObject beamContact)
        {

            // Any contact stop also ends the ground sound. A new effect therefore clears it, and
            // SpecializeBeamContact plays it again when that effect needs it.
            if (_activeGroundImpactSound != null)
            {
                EventManager.Instance.PostEvent(Effects.AudioHitGround, EventAction.StopSound, null, _activeGroundImpactSound);
                _activeGroundImpactSound = null;
            }

            // The activeSelf check makes repeated stops harmless; this is the only place that
            // clears _activeBeamContactEffect.
            if (beamContact != null && beamContact.activeSelf)
            {
                beamContact.particleSystem.Stop(true);
                beamContact.particleSystem.Clear(true);
                beamContact.SetActive(false);
                _activeBeamContactEffect = null;
            }
        }

        private void SpecializeBeamContact(bool hitCube, bool hitAlly, bool hitSelf, bool hitSomething)
        {
            // Priority order: self hit, then a cube (healing for allies, attacking otherwise),
            // then any other surface, else no contact.
            if (hitSelf)
            {
                BeginBeamContact(HitSelfEffect);

                // The effect object doubles as the sound emitter so StopBeamContact can stop that
                // sound on it later; a held contact plays it once.
                if (_activeGroundImpactSound != HitSelfEffect)
                {
                    _activeGroundImpactSound = HitSelfEffect;
                    EventManager.Instance.PostEvent(Effects.AudioHitGround, EventAction.PlaySound, null, _activeGroundImpactSound);
                }
            }
            else if (hitCube)
            {
                BeginBeamContact(hitAlly ? HealingEffect : AttackingEffect);
            }
            else if (hitSomething)
            {
                BeginBeamContact(DustImpactEffect);

                if (_activeGroundImpactSound != DustImpactEffect)
                {
                    _activeGroundImpactSound = DustImpactEffect;
                    EventManager.Instance.PostEvent(Effects.AudioHitGround, EventAction.PlaySound, null, _activeGroundImpactSound);
                }
            }
            else
            {
                // Nothing was hit, so the contact effect and the ground sound are removed.
                StopBeamContact(_activeBeamContactEffect);
            }
        }

        private void OrientBeamContact(Vector3 position, Vector3 normal)
        {           
            if (_activeBeamContactEffect != null)
            {
                // Points the effect's forward axis along the surface normal at the hit position.
                Quaternion rot = Quaternion.LookRotation(normal);
                _activeBeamContactEffect.transform.position = position;
                _activeBeamContactEffect.transform.rotation = rot;
            }
        }

        public void Deactivate()
        {
            if (AttackingBeam.IsActive)
            {
                // Instant stops with no start or end sounds, unlike StopBeam.
                AttackingBeam.StopBeam(false);
                MuzzleFlashAttack.SetActive(false);
                MuzzleFlashAttack.particleSystem.Stop(true);
            }

            if (NormalBeam.IsActive)
            {
                NormalBeam.StopBeam(false);
                MuzzleFlash.SetActive(false);
                MuzzleFlash.particleSystem.Stop(true);
            }

            // Audio and contact cleanup run only while an EventManager instance exists; the beams
            // and flashes above are stopped either way.
            if (EventManager.Instance != null)
            {
                StopBeamContact(_activeBeamContactEffect);
                EventManager.Instance.PostEvent(Effects.DisruptorLoop, EventAction.StopSound, null, gameObject);
                EventManager.Instance.PostEvent(Effects.LaserLoop, EventAction.StopSound, null, gameObject);

                if (_activeGroundImpactSound != null)
                {
                    EventManager.Instance.PostEvent(Effects.AudioHitGround, EventAction.StopSound, null, _activeGroundImpactSound);
                    _activeGroundImpactSound = null;
                }
            }
        }
    }
}
