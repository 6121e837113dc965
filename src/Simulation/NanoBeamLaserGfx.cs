/*
 * Draws a single beam mesh stretched along local z to the target distance and turned toward the
 * end point. StartBeam and StopBeam grow or shrink it, either at once or with a HOTween sequence.
 * There is no texture scrolling or tiling. While a sequence is live, UpdateBeam does nothing.
 */
using System.Security.Policy;
using UnityEngine;
using Holoville.HOTween;
using Holoville.HOTween.Core;

namespace Simulation
{
    public class NanoBeamLaserGfx : MonoBehaviour
    {
        public Transform         beam;

        /// <summary>
        /// Local z scale is distance times this factor, e.g. distance 8 gives 20.
        /// </summary>
        public float             beamScaleFactor = 2.5f;

        private Vector3          _endPos;

        private Transform        _cameraTransform;
        private bool             _isActive;

        private Sequence         _tween;
        public bool IsActive     { get { return _isActive; } }
        public bool IsTweening   { get { return _tween != null; } }
        private float           _maxRange;
        public float MaxRange   { get { return _maxRange; } set { _maxRange = value; } }

        private void Awake()
        {
            _cameraTransform = Camera.main.transform;
        }

        public void StartBeam(bool useTween, float distance, TweenDelegate.TweenCallback onComplete)
        {
            gameObject.SetActive(true);
            // IsActive turns true before any tween, so callers treat the beam as on during its
            // grow.
            _isActive          = true;

            if (useTween)
            {
                if (_tween != null)
                    _tween.Kill();

                // Duration is distance over MaxRange times 0.1 s: distance 20 with range 40 gives
                // 0.05 s. The update callback is empty because there is no tiling to follow, and
                // _tween is cleared before onComplete runs.
                _tween = CreateEnableTween(
                    distance * beamScaleFactor,
                    (distance / MaxRange) * 0.1f,
                    () => { _tween = null; onComplete(); },
                    () => { });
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

                // With no tween the callback runs synchronously, before StartBeam returns.
                onComplete();
            }
        }

        public void StopBeam(bool useTween)
        {
            // Reports inactive at once, even though the beam stays visible until the 0.1 s shrink
            // ends.
            _isActive          = false;

            if (useTween)
            {
                if (_tween != null)
                    _tween.Kill();

                _tween = CreateEnableTween(
                    0.0f,
                    0.1f,
                    () => { _tween = null; gameObject.SetActive(false); },
                    () => { });
            }
            else
            {
                gameObject.SetActive(false);
                _tween = null;
            }
        }

        public void UpdateBeam(Vector3 startPos, Vector3 endPos, float distance)
        {
            // Updates are ignored while a start or stop tween controls the scale.
            if (_tween == null)
            {
                Transform trans = transform;

                _endPos = endPos;

                float newScale = distance * beamScaleFactor;
                Vector3 scale = trans.localScale;
                scale.z = newScale;
                transform.localScale = scale;

                OrientBeam();
            }
        }

        private void OrientBeam()
        {
            var dir = _cameraTransform.position - beam.position;
            // Aims at the end point with local up turned as near the camera as possible.
            beam.LookAt(_endPos, dir);
        }

        private Sequence CreateEnableTween(float zScale, float duration, TweenDelegate.TweenCallback complete, TweenDelegate.TweenCallback update)
        {
            var sequence = new Sequence(new SequenceParms().OnComplete(complete).OnUpdate(update));

            Vector3 endScale = transform.localScale;
            endScale.z = zScale;

            sequence.Append(HOTween.To(
                transform,
                duration,
                new TweenParms().Prop("localScale", endScale).Ease(EaseType.EaseOutSine)));

            sequence.Play();

            return sequence;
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
