/*
 * In Start, registers the path with the injected registry, collects every PathNode on this object
 * and its children, and marks each as owned by this path. If no StartingNode was assigned, one is
 * chosen at random.
 */
using UnityEngine;
using Svelto.IoC;
using System;

namespace Simulation
{
    public sealed class PathController : MonoBehaviour
    {
        [Inject] internal PathRegistry PathRegistry    { private get; set; }

        public PathNode[]   nodes { get { return _nodes; } }
        public bool IsLargePath;

        public PathNode StartingNode;

        void Start()
        {
			PathRegistry.addAPath(this);            

            _nodes = this.GetComponentsInChildren<PathNode>();
            
            foreach (var node in nodes)
                node.OwnerPath = this;
            
            if (StartingNode == null)
            {
                // The integer Random.Range excludes its upper bound, so any index from 0 to
                // Length-1 can be chosen.
                StartingNode = nodes[UnityEngine.Random.Range(0,nodes.Length)];
            }
        }

        PathNode[] _nodes;
    }
}
