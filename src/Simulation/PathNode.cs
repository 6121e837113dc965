/*
 * A waypoint linked to the next one through NextNode. It caches its world position in Awake so
 * reads of position skip the transform.
 */
using UnityEngine;
using System;

namespace Simulation
{
    public sealed class PathNode : MonoBehaviour
    {

		public PathNode   NextNode;
        public float DestinationRadius = 1.0f;
		public float PathRadius = 1.0f;

        [NonSerialized]
        internal PathController OwnerPath;
        
        /// <summary>
        /// Returns the cached position; moving the node after Awake is not reflected until the
        /// cache is refreshed.
        /// </summary>
        public Vector3 position { get { return _cachedPosition; } }
        
        void RestoreVector3Cache()
        {
            _cachedPosition = this.transform.position;
        }

        void Awake()
        {
            RestoreVector3Cache();
        }

        void OnDrawGizmos()
        {
            // Refreshed so the editor gizmos follow nodes as they are moved.
            RestoreVector3Cache();
            Gizmos.color = Color.blue;
            Gizmos.DrawSphere(position, 0.2f);
            
            if (NextNode != null)
            {
                // Reads the next node's transform directly, since that node's cache may be stale.
                Gizmos.DrawLine(position, NextNode.transform.position);
            }

            Gizmos.color = new Color(0,0,1,0.1f);
            Gizmos.DrawSphere(position, DestinationRadius);
        }

		Vector3 _cachedPosition;
    }
}
