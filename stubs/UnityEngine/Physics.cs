// Stand-in for the Unity engine's Physics: Raycast against the colliders of the scene's active objects.
namespace UnityEngine
{
    public static class Physics
    {
        /// <summary>The nearest hit within maxDistance on a collider whose object's layer is in layerMask.</summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = new RaycastHit();
            Vector3 d = direction.normalized;
            bool found = false;
            foreach (GameObject go in PlayerLoop.objects)
            {
                if (!go.activeInHierarchy || ((1 << go.layer) & layerMask) == 0)
                    continue;
                foreach (Collider collider in go.GetComponents<Collider>())
                {
                    float distance;
                    Vector3 normal;
                    if (collider.Intersect(origin, d, out distance, out normal) && distance <= maxDistance && (!found || distance < hitInfo.distance))
                    {
                        found = true;
                        hitInfo = new RaycastHit { point = origin + d * distance, normal = normal, distance = distance, collider = collider };
                    }
                }
            }
            return found;
        }
    }
}
