using PlayerIOClient;

namespace Framework.Networking
{
    /// <summary>
    /// A joined room's connection, as handed to whoever opened the room.
    /// </summary>
    internal sealed class ConnectionWrapper
    {
        public readonly Connection connection;

        public ConnectionWrapper(Connection connection)
        {
            this.connection = connection;
        }
    }
}
