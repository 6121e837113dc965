using Framework.ES;

/// <summary>
/// The base of the game's injected components.
/// </summary>
internal abstract class ComponentBase2 : IComponent
{
}
