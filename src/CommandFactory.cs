using Svelto.IoC;

/// <summary>
/// Makes commands and injects them through the container.
/// </summary>
internal sealed class CommandFactory
{
    [Inject] IContainer Container { get; set; }

    public T Build<T>()
    {
        return Container.Build<T>();
    }
}
