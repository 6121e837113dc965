using System.Collections.Generic;
using UnityEngine;

namespace Framework.Tick
{
    /// <summary>
    /// Ticks every registered tickable once a frame, from its Update, and every fixed tickable once a
    /// fixed frame, from its FixedUpdate. As the engine does for each script, an exception from one is
    /// logged and the others still run.
    /// </summary>
    internal sealed class TickEngine : MonoBehaviour
    {
        readonly List<ITickable> _tickables = new List<ITickable>();
        readonly List<IFixedTickable> _fixedTickables = new List<IFixedTickable>();

        public void Add(ITickable tickable)
        {
            _tickables.Add(tickable);
        }

        public void Add(IFixedTickable tickable)
        {
            _fixedTickables.Add(tickable);
        }

        void FixedUpdate()
        {
            foreach (IFixedTickable tickable in _fixedTickables.ToArray())
            {
                try
                {
                    tickable.FixedTick(Time.fixedDeltaTime);
                }
                catch (System.Exception exception)
                {
                    Debug.LogException(exception);
                }
            }
        }

        void Update()
        {
            foreach (ITickable tickable in _tickables.ToArray())
            {
                try
                {
                    tickable.Tick(Time.deltaTime);
                }
                catch (System.Exception exception)
                {
                    Debug.LogException(exception);
                }
            }
        }
    }
}
