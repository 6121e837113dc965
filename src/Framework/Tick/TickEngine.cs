using System.Collections.Generic;
using UnityEngine;

namespace Framework.Tick
{
    /// <summary>
    /// Ticks every registered tickable once a frame, from its Update.
    /// </summary>
    internal sealed class TickEngine : MonoBehaviour
    {
        readonly List<ITickable> _tickables = new List<ITickable>();

        public void Add(ITickable tickable)
        {
            _tickables.Add(tickable);
        }

        void Update()
        {
            foreach (ITickable tickable in _tickables.ToArray())
                tickable.Tick(Time.deltaTime);
        }
    }
}
