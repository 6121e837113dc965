/*
 * Wraps a PlayerIO connection, sending messages tagged with a request id and routing incoming
 * messages to handlers keyed by message type. DispatchMessage removes each handler after calling
 * it, so a handler fires once per registration.
 */
using System;
using System.Collections.Generic;
using PlayerIOClient;

internal sealed class MultiplayerConnection
{
  private Dictionary<string, Action<object, Message>> _handlers = new Dictionary<string, Action<object, Message>>();
  private Connection connection;
  private Client _client;

  public MultiplayerConnection(Connection connection, Client client)
  {
    this.connection = connection;
    SetClient(client);
  }

  public Client GetClient()
  {
    return _client;
  }

  private void SetClient(Client client)
  {
    _client = client;
  }

  public void RegisterHandlers(string[] messageStrings, Action<object, Message> action)
  {
    // Dictionary.Add throws on a type already registered, including the extra type added below, so
    // a second call before those handlers have fired throws.
    foreach (string key in messageStrings)
      _handlers.Add(key, action);
    _handlers.Add(StringDecryptor.GetString(-2055275153), action);
  }

  public void Send(Message msg, Action<Exception> exceptionAction)
  {
    if (!connection.Connected)
      throw new ConnectionClosedException();
    PendingRequest pendingRequest = new PendingRequest(this, connection, exceptionAction);
    // The request id is appended as the last value of the message.
    msg.Add(pendingRequest.GetRequestId());
    connection.Send(msg);
  }

  internal void DispatchMessage(object sender, Message message)
  {
    if (!_handlers.ContainsKey(message.Type))
      return;
    _handlers[message.Type](sender, message);
    _handlers.Remove(message.Type);
  }
}
