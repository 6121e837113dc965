// Stand-in for the Unity engine's Color: four floats.
namespace UnityEngine
{
    public struct Color
    {
        public float r;
        public float g;
        public float b;
        public float a;

        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static Color blue { get { return new Color(0f, 0f, 1f, 1f); } }
    }
}
