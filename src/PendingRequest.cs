using System;
using PlayerIOClient;

/// <summary>
/// A request sent on a connection: it has its own id, which its reply carries last, and its failure action
/// runs if the connection closes before the reply.
/// </summary>
internal sealed class PendingRequest
{
    static int _lastRequestId;

    readonly int _requestId;
    readonly Connection _connection;
    readonly Action<Exception> _onFailed;

    public PendingRequest(MultiplayerConnection owner, Connection connection, Action<Exception> onFailed)
    {
        _requestId = ++_lastRequestId;
        _connection = connection;
        _onFailed = onFailed;
        connection.OnMessage += OnMessage;
        connection.OnDisconnect += OnDisconnect;
    }

    public int GetRequestId()
    {
        return _requestId;
    }

    void OnMessage(object sender, Message message)
    {
        if (message.Count > 0 && Equals(message[(uint)(message.Count - 1)], _requestId))
            Detach();
    }

    void OnDisconnect(object sender, string reason)
    {
        Detach();
        _onFailed(new ConnectionClosedException());
    }

    void Detach()
    {
        _connection.OnMessage -= OnMessage;
        _connection.OnDisconnect -= OnDisconnect;
    }
}
