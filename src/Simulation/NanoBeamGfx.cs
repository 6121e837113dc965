/*
 * Draws an animated beam with a core mesh and a rotating smoke layer, stretched along local z to
 * the target distance. StartBeam and StopBeam grow or shrink that z scale, either at once or
 * through a HOTween sequence. While a sequence is live (_tween non-null), UpdateBeam ignores
 * per-frame updates so it cannot fight the animation. Each frame, Update advances three looping
 * timers that scroll both textures and spin the smoke, and SetBeamDistanceScale keeps texture
 * tiling proportional to length. Awake caches the camera and materials and must run before any
 * other call.
 */
using System.Security.Policy;
using UnityEngine;
using Holoville.HOTween;
using Holoville.HOTween.Core;

namespace Simulation
{
    public class NanoBeamGfx : MonoBehaviour
    {
        public Transform smoke,
                         beam;

        /// <summary>
        /// Periods are seconds per loop; beamScaleFactor turns distance into local z scale, e.g.
        /// distance 4 gives z 10.
        /// </summary>
        public float     beamPeriod          = 3.0f,
                         smokeRotationPeriod = 3.0f,
                         smokePeriod         = 3.0f,
                         beamScaleFactor     = 2.5f;

        private float            _beamOffset,
                                 _smokeTextureOffset,
                                 _smokeRotationOffset;

        private Material         _smokeMaterial,
                                 _beamMaterial;

        private Vector3          _endPos;

        private Transform        _cameraTransform;
        /// <summary>
        /// Texture y tiling read in Awake; SetBeamDistanceScale multiplies these by the current z
        /// scale.
        /// </summary>
        private float            _startingSmokeBeamScale,
                                 _startingBeamScale;

        private bool             _isActive;
        private Sequence         _tween;
        public bool IsActive { get { return _isActive; } }
        public bool IsTweening { get { return _tween != null; } }

        private float            _maxRange;

        public float MaxRange { get { return _maxRange; } set { _maxRange = value; } }

        private void Awake()
        {
            _cameraTransform = Camera.main.transform;
            // Renderer.materials gives per-renderer instances, so scrolling and tiling changes
            // stay on this beam.
            _smokeMaterial   = smoke.GetComponentInChildren<MeshRenderer>().materials[0];
            _beamMaterial    = beam.GetComponentInChildren<MeshRenderer>().materials[0];

            _startingSmokeBeamScale = _smokeMaterial.mainTextureScale.y;
            _startingBeamScale      = _beamMaterial.mainTextureScale.y;
        }

        public void StartBeam(bool useTween, float distance, TweenDelegate.TweenCallback onComplete)
        {
            // Timers restart so each activation begins its animation at phase zero.
            _beamOffset               = 0.0f;
            _smokeTextureOffset       = 0.0f;
            _smokeRotationOffset      = 0.0f;

            gameObject.SetActive(true);
            _isActive          = true;

            if (useTween)
            {
                // Killing any earlier sequence keeps two tweens from writing the scale at once.
                if (_tween != null)
                    _tween.Kill();

                // Duration scales with range: a beam at full MaxRange grows in 0.1 s, one at half
                // range in 0.05 s. The completion callback clears _tween before onComplete, so
                // callers see IsTweening false inside it, and the update callback keeps texture
                // tiling in step as z grows.
                _tween = CreateEnableTween(
                    distance * beamScaleFactor,
                    (distance / MaxRange) * 0.1f,
                    () => { _tween = null; onComplete(); },
                    () => { SetBeamDistanceScale(); });
            }
            else
            {
                if (_tween != null)
                    _tween.Kill();
                _tween = null;
                Transform trans = transform;
                Vector3 scale   = trans.localScale;
                float newScale = distance * beamScaleFactor;
                scale.z = newScale;
                transform.localScale = scale;

                SetBeamDistanceScale();

                // In the instant path the callback runs synchronously, before StartBeam returns.
                onComplete();
            }
        }

        public void StopBeam(bool useTween)
        {
            // IsActive turns false at once, even though the object stays visible until the shrink
            // finishes.
            _isActive          = false;

            if (useTween)
            {
                if (_tween != null)
                    _tween.Kill();

                // Shrinks z to 0 over 0.1 s and only then deactivates the object.
                _tween = CreateEnableTween(
                    0.0f,
                    0.1f,
                    () => { _tween = null; gameObject.SetActive(false); },
                    () => { SetBeamDistanceScale(); });
            }
            else
            {
                // Disabling the object first kills any running tween in OnDisable, then it is
                // dropped.
                gameObject.SetActive(false);
                _tween = null;
            }
        }

        public void UpdateBeam(Vector3 startPos, Vector3 endPos, float distance)
        {
            // Updates are dropped while a start or stop tween owns the scale.
            if (_tween == null)
            {
                Transform trans = transform;

                _endPos = endPos;

                float newScale = distance * beamScaleFactor;
                Vector3 scale = trans.localScale;
                scale.z = newScale;
                transform.localScale = scale;

                SetBeamDistanceScale();
                OrientBeam();
            }
        }

        private void Update()
        {
            // Each timer wraps by subtracting its period; with period 3, an offset of 3.02 becomes
            // 0.02. Abs keeps the wrap bound positive.
            _beamOffset += Time.deltaTime;
            float period = Mathf.Abs(beamPeriod);
            if (_beamOffset > period)
                _beamOffset -= period;

            _smokeRotationOffset += Time.deltaTime;
            period = Mathf.Abs(smokeRotationPeriod);
            if (_smokeRotationOffset > period)
                _smokeRotationOffset -= period;

            _smokeTextureOffset += Time.deltaTime;
            period = Mathf.Abs(smokePeriod);
            if (_smokeTextureOffset > period)
                _smokeTextureOffset -= period;

            UpdateMaterialOffset();
            UpdateBeamOffset();
        }

        private void UpdateMaterialOffset()
        {
            // Fraction of one loop; 1.5 s into a 3 s period gives 0.5.
            var offset = _beamOffset / beamPeriod;
            _beamMaterial.mainTextureOffset = new Vector2(0.0f, offset);
        }

        private void UpdateBeamOffset()
        {
            var quat = smoke.localRotation;
            Vector3 euler = quat.eulerAngles;
            var percentage = _smokeRotationOffset / smokeRotationPeriod;
            // A whole turn of the smoke layer per smokeRotationPeriod.
            euler.z = percentage * 360.0f;
            quat.eulerAngles = euler;
            smoke.localRotation = quat;

            var offset = _smokeTextureOffset / smokePeriod;
            _smokeMaterial.mainTextureOffset = new Vector2(0.0f, offset);
        }

        private void OrientBeam()
        {
            // The beam aims at the end point and rolls so its local up points as near the camera
            // as possible.
            var dir = _cameraTransform.position - beam.position;
            beam.LookAt(_endPos, dir);
        }

        private Sequence CreateEnableTween(float zScale, float duration, TweenDelegate.TweenCallback complete, TweenDelegate.TweenCallback update)
        {
            var sequence = new Sequence(new SequenceParms().OnComplete(complete).OnUpdate(update));

            // Only z is tweened; x and y keep their current values.
            Vector3 endScale = transform.localScale;
            endScale.z = zScale;

            sequence.Append(HOTween.To(
                transform,
                duration,
                new TweenParms().Prop("localScale", endScale).Ease(EaseType.EaseOutSine)));

            sequence.Play();

            return sequence;
        }

        private void SetBeamDistanceScale()
        {
            // Tiling follows length: z 10 with a starting tiling of 0.5 gives 5 repeats, so the
            // texture is not stretched.
            var zScale = transform.localScale.z;
            var scale = _smokeMaterial.mainTextureScale;
            scale.y                    = zScale * _startingSmokeBeamScale;
            _smokeMaterial.mainTextureScale = scale;
            scale                      = _beamMaterial.mainTextureScale;
            scale.y                    = zScale * _startingBeamScale;
            _beamMaterial.mainTextureScale  = scale;
        }

        void OnDisable()
        {
            if (_tween != null)
                _tween.Kill();
            // Clearing the reference keeps IsTweening false after a disable.
            _tween = null;
        }
    }
}
