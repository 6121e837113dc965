// Stand-in for the Unity engine's NetworkViewID: an opaque id.
namespace UnityEngine
{
    public struct NetworkViewID
    {
    }
}
