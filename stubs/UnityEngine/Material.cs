// Stand-in for the Unity engine's Material: the texture scale and offset it is drawn with; nothing renders.
namespace UnityEngine
{
    public sealed class Material : Object
    {
        public Vector2 mainTextureScale { get; set; } = new Vector2(1f, 1f);
        public Vector2 mainTextureOffset { get; set; }
    }
}
