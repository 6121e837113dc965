/// <summary>
/// The server's clock, in seconds.
/// </summary>
internal interface IServerTimeClient
{
    float time { get; }
}
