// Stand-in for the Unity engine's Vector2: a plain pair of floats.
namespace UnityEngine
{
    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public override string ToString() { return string.Format("({0:F1}, {1:F1})", x, y); }
    }
}
