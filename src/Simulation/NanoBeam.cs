/*
 * Owns the weapon's beam controller, building it from injected services and passing Unity
 * lifecycle calls on to it. The controller is created in OnDependenciesInjected, configured in
 * Start, and then ticked on every Update and LateUpdate. OnEnable and OnDisable switch it on and
 * off.
 */
using UnityEngine;
using Svelto.Context;
using Svelto.IoC;

namespace Simulation
{
    public class NanoBeam : BaseWeapon
    {
        public BeamEffects        beamEffects;
        public BeamStats          beamStats;

        [Inject] internal GameObjectFactory  Factory      { private get; set; }
        [Inject] internal CommandFactory     Targeting    { private get; set; }
        [Inject] internal DamageSystem       Physics      { private get; set; }
        [Inject] internal CubeDamageRouter   Health       { private get; set; }

        private NanoBeamController _beamController;

        internal override ShotSource GetController()
        {
            return _beamController;
        }

        public override void OnDependenciesInjected()
        {
            // Created before the base method runs, so GetController returns null until injection
            // has happened.
            _beamController = new NanoBeamController(Targeting, weaponData, Physics, Health, this);

            base.OnDependenciesInjected();
        }
		
		void Start()
		{
            _beamController.Configure(this);
		}

        void Update()
        {
            _beamController.Tick();
        }

        void LateUpdate()
        {
            _beamController.LateTick();
        }

        void OnEnable()
        {
            // OnEnable skips the call while injection has not yet created the controller.
            if (_beamController != null)
                _beamController.OnActivate();
        }

        void OnDisable()
        {
            _beamController.OnDeactivate();
        }
    }
}
