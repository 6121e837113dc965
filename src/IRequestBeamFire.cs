/// <summary>
/// Sends a nano beam's fire event that carries no damage.
/// </summary>
internal interface IRequestBeamFire : ICommand
{
    Command SetPayload<T>(T payload);
}
