// Stand-in for the Unity engine's Collider: a shape that Physics.Raycast can hit.
namespace UnityEngine
{
    public abstract class Collider : Component
    {
        /// <summary>The distance along the ray to where it enters this shape, or false when it misses.</summary>
        internal abstract bool Intersect(Vector3 origin, Vector3 direction, out float distance, out Vector3 normal);
    }
}
