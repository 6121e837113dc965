using Svelto.IoC;

/// <summary>
/// Teleports the player: starts a world switch.
/// </summary>
internal sealed class TeleportCommand : Command, ICommand
{
    [Inject] internal PlayerSetupService PlayerSetup { private get; set; }

    public void Execute()
    {
        PlayerSetup.SwitchWorld();
    }
}
