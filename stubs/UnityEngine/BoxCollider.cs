// Stand-in for the Unity engine's BoxCollider: a box in its object's space that rays can hit.
using System;

namespace UnityEngine
{
    public sealed class BoxCollider : Collider
    {
        public Vector3 center { get; set; } = Vector3.zero;
        public Vector3 size { get; set; } = Vector3.one;

        internal override bool Intersect(Vector3 origin, Vector3 direction, out float distance, out Vector3 normal)
        {
            distance = 0f;
            normal = Vector3.zero;
            Quaternion inverse = Quaternion.Inverse(transform.rotation);
            Vector3 scale = transform.lossyScale;
            Vector3 half = Vector3.Scale(size, scale) * 0.5f;
            Vector3 o = inverse * (origin - transform.TransformPoint(center));
            Vector3 d = inverse * direction;
            float near = float.NegativeInfinity;
            float far = float.PositiveInfinity;
            Vector3 nearNormal = Vector3.zero;
            float[] os = { o.x, o.y, o.z };
            float[] ds = { d.x, d.y, d.z };
            float[] hs = { half.x, half.y, half.z };
            for (int axis = 0; axis < 3; axis++)
            {
                if (Math.Abs(ds[axis]) < 1e-8f)
                {
                    if (Math.Abs(os[axis]) > hs[axis])
                        return false;
                    continue;
                }
                float t1 = (-hs[axis] - os[axis]) / ds[axis];
                float t2 = (hs[axis] - os[axis]) / ds[axis];
                float sign = -1f;
                if (t1 > t2)
                {
                    float swap = t1;
                    t1 = t2;
                    t2 = swap;
                    sign = 1f;
                }
                if (t1 > near)
                {
                    near = t1;
                    nearNormal = new Vector3(axis == 0 ? sign : 0f, axis == 1 ? sign : 0f, axis == 2 ? sign : 0f);
                }
                far = Math.Min(far, t2);
                if (near > far || far < 0f)
                    return false;
            }
            if (near < 0f)
                return false;
            distance = near;
            normal = transform.rotation * nearNormal;
            return true;
        }
    }
}
