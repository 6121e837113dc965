/// <summary>
/// The server's clock as the client keeps it: the clock that shots are stamped with.
/// </summary>
internal sealed class ServerTimeClient : IServerTimeClient
{
    public float time { get { return ShotFactory.GetCurrentTime(); } }
}
