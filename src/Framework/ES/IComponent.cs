namespace Framework.ES
{
    /// <summary>
    /// A part of the game that the context hands to the engines that accept its type.
    /// </summary>
    internal interface IComponent
    {
    }
}
