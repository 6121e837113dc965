// Stand-in for the HOTween tweening library: a small working replacement that starts tweens and steps the
// running ones once a frame from the player loop.
using System.Collections.Generic;
using UnityEngine;

namespace Holoville.HOTween
{
    public static class HOTween
    {
        static readonly List<Sequence> _running = new List<Sequence>();

        static HOTween()
        {
            PlayerLoop.cleared += _running.Clear;
        }

        /// <summary>Tweens the named property of target to the value in parms over duration seconds.</summary>
        public static Tweener To(object target, float duration, TweenParms parms)
        {
            Tweener tweener = new Tweener(target, duration, parms);
            Sequence own = new Sequence(new SequenceParms());
            own.Append(tweener);
            own.Play();
            tweener.owner = own;
            return tweener;
        }

        internal static void Start(Sequence sequence)
        {
            PlayerLoop.AddFrameCallback(Step);
            if (!_running.Contains(sequence))
                _running.Add(sequence);
        }

        internal static void Stop(Sequence sequence)
        {
            _running.Remove(sequence);
        }

        static void Step()
        {
            foreach (Sequence sequence in _running.ToArray())
            {
                if (sequence.Advance(Time.deltaTime))
                    _running.Remove(sequence);
            }
        }
    }
}
