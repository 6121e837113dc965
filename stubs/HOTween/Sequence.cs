// Stand-in for HOTween's Sequence: tweeners played one after another, with update and complete callbacks.
using System.Collections.Generic;

namespace Holoville.HOTween
{
    public sealed class Sequence
    {
        readonly List<Tweener> _tweeners = new List<Tweener>();
        readonly SequenceParms _parms;
        float _elapsed;

        public Sequence(SequenceParms parms)
        {
            _parms = parms;
        }

        /// <summary>
        /// Returns nothing in this stub, unlike HOTween, whose Append returns the sequence's new
        /// duration.
        /// </summary>
        public void Append(Tweener tweener)
        {
            if (tweener.owner != null)
                tweener.owner.Kill();
            tweener.owner = this;
            _tweeners.Add(tweener);
        }

        public void Play()
        {
            HOTween.Start(this);
        }

        public void Kill()
        {
            HOTween.Stop(this);
        }

        /// <summary>Moves the sequence on by deltaTime; true once it has completed.</summary>
        internal bool Advance(float deltaTime)
        {
            _elapsed += deltaTime;
            float start = 0f;
            foreach (Tweener tweener in _tweeners)
            {
                if (_elapsed >= start)
                    tweener.Apply(_elapsed - start);
                start += tweener.duration;
            }
            if (_parms.onUpdate != null)
                _parms.onUpdate();
            if (_elapsed < start)
                return false;
            if (_parms.onComplete != null)
                _parms.onComplete();
            return true;
        }
    }
}
