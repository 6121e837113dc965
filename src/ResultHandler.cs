using Svelto.IoC;

/// <summary>
/// Runs the results once the victory screen has played.
/// </summary>
internal sealed class ResultHandler : Command, ICommand
{
    [Inject]
    public CommandFactory Commands { private get; set; }

    public void Execute()
    {
        Commands.Build<ResultCommand>().Execute();
    }
}
