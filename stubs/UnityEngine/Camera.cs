// Stand-in for the Unity engine's Camera: Camera.main is the first enabled camera of the scene; nothing renders.
namespace UnityEngine
{
    public sealed class Camera : Behaviour
    {
        public static Camera main
        {
            get
            {
                foreach (GameObject go in PlayerLoop.objects)
                {
                    Camera camera = go.GetComponent<Camera>();
                    if (camera != null && camera.enabled && go.activeInHierarchy)
                        return camera;
                }
                return null;
            }
        }
    }
}
