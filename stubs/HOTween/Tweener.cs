// Stand-in for HOTween's Tweener: eases one property or field of a target, by reflection, from its value at
// the start to the end value.
using System;
using System.Reflection;
using UnityEngine;

namespace Holoville.HOTween
{
    public sealed class Tweener
    {
        readonly object _target;
        readonly TweenParms _parms;
        object _from;

        internal Sequence owner;
        internal readonly float duration;

        internal Tweener(object target, float duration, TweenParms parms)
        {
            _target = target;
            this.duration = duration;
            _parms = parms;
        }

        internal void Apply(float elapsed)
        {
            if (_from == null)
                _from = Get();
            float t = duration <= 0f ? 1f : Mathf.Clamp01(elapsed / duration);
            Set(Interpolate(_from, _parms.value, Ease(_parms.ease, t)));
        }

        static float Ease(EaseType ease, float t)
        {
            switch (ease)
            {
                case EaseType.EaseOutSine:
                    return (float)Math.Sin(t * Math.PI / 2);
                default:
                    return t;
            }
        }

        /// <summary>
        /// Only Vector3 and numeric values tween in this stub, while HOTween also tweens colours,
        /// quaternions and more. Any other type, such as a Color, throws in Convert.ToSingle.
        /// </summary>
        static object Interpolate(object from, object to, float t)
        {
            if (from is Vector3)
            {
                Vector3 a = (Vector3)from;
                return a + ((Vector3)to - a) * t;
            }
            float start = Convert.ToSingle(from);
            return start + (Convert.ToSingle(to) - start) * t;
        }

        object Get()
        {
            PropertyInfo property = _target.GetType().GetProperty(_parms.property);
            return property != null ? property.GetValue(_target) : _target.GetType().GetField(_parms.property).GetValue(_target);
        }

        void Set(object value)
        {
            PropertyInfo property = _target.GetType().GetProperty(_parms.property);
            if (property != null)
                property.SetValue(_target, value);
            else
                _target.GetType().GetField(_parms.property).SetValue(_target, value);
        }
    }
}
