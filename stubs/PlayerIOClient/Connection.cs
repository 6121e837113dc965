// Stand-in for the PlayerIO client SDK's room Connection: Send hands the message to the room's handler that
// the host or a test set; replies come back through OnMessage; Disconnect raises OnDisconnect.
using System;

namespace PlayerIOClient
{
    public delegate void MessageReceivedEventHandler(object sender, Message message);

    public delegate void DisconnectEventHandler(object sender, string reason);

    public sealed class Connection
    {
        /// <summary>Gets every message sent on a connection, with the connection; set by the host or a test.</summary>
        public Action<Connection, Message> roomHandler;

        public Connection(Action<Connection, Message> roomHandler)
        {
            this.roomHandler = roomHandler;
            Connected = true;
        }

        public bool Connected { get; private set; }

        public event MessageReceivedEventHandler OnMessage;

        public event DisconnectEventHandler OnDisconnect;

        public void AddOnDisconnect(DisconnectEventHandler handler) { OnDisconnect += handler; }

        public void AddOnMessage(MessageReceivedEventHandler handler) { OnMessage += handler; }

        public void Send(Message message)
        {
            if (Connected && roomHandler != null)
                roomHandler(this, message);
        }

        /// <summary>Delivers a message from the room to this connection's OnMessage listeners.</summary>
        public void Reply(Message message)
        {
            if (OnMessage != null)
                OnMessage(this, message);
        }

        public void Disconnect()
        {
            if (!Connected)
                return;
            Connected = false;
            if (OnDisconnect != null)
                OnDisconnect(this, "Disconnected");
        }
    }
}
