/// <summary>
/// A command that can be run.
/// </summary>
internal interface ICommand
{
    void Execute();
}
