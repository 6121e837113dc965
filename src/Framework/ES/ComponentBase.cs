namespace Framework.ES
{
    /// <summary>
    /// The base of the game's plain components.
    /// </summary>
    internal abstract class ComponentBase : IComponent
    {
    }
}
