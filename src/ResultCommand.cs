using Svelto.Context;
using Svelto.IoC;

/// <summary>
/// Shows the match's results screen.
/// </summary>
internal sealed class ResultCommand : Command, ICommand
{
    [Inject]
    public GameObjectFactory ObjectFactory { private get; set; }

    public void Execute()
    {
        ObjectFactory.Build(Prefabs.Teams.ResultScreen);
    }
}
