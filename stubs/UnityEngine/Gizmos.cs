// Stand-in for the Unity engine's Gizmos: draws nothing.
namespace UnityEngine
{
    public static class Gizmos
    {
        public static Color color { get; set; }

        public static void DrawSphere(Vector3 center, float radius) { }

        public static void DrawLine(Vector3 from, Vector3 to) { }
    }
}
