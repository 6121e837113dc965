// Stand-in for the Unity engine's MeshRenderer: holds its materials; nothing renders.
namespace UnityEngine
{
    public sealed class MeshRenderer : Behaviour
    {
        /// <summary>
        /// Returns the stored array, unlike Unity, whose getter hands out copied materials.
        /// </summary>
        public Material[] materials { get; set; } = { new Material() };

        internal override Component CloneFor(GameObject newOwner)
        {
            MeshRenderer copy = (MeshRenderer)base.CloneFor(newOwner);
            copy.materials = new Material[materials.Length];
            for (int i = 0; i < materials.Length; i++)
                copy.materials[i] = new Material { mainTextureScale = materials[i].mainTextureScale, mainTextureOffset = materials[i].mainTextureOffset };
            return copy;
        }
    }
}
