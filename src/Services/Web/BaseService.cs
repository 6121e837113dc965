/*
 * Runs a service request: Execute takes the message from SetupMessage, gets the service room from
 * ConnectionManager, registers a handler for replies of that message's type, attaches the
 * dispatcher and sends. A reply detaches the dispatcher, goes to ParseData, then fires
 * _onSuccessCallback if it is set, as ParseData may do. A failure to reach the room or to send
 * goes to the answer's failed action with this service's ServiceBehaviour.
 */
using System;
using PlayerIOClient;
using Svelto.ServiceLayer;

namespace Services.Web
{
    /// <summary>
    /// A request to the game's services: sends SetupMessage on the service room, hands the reply to ParseData
    /// and then runs _onSuccessCallback; a failed send reaches the answer's failure action.
    /// </summary>
    internal abstract class BaseService : IServiceRequest
    {
        protected object _answer;
        protected ServiceBehaviour _serviceBehaviour;
        protected Action _onSuccessCallback;

        protected BaseService(ServiceCode serviceCode)
        {
            _serviceBehaviour = new ServiceBehaviour(serviceCode);
        }

        public virtual void Execute()
        {
            Message message = SetupMessage();
            ConnectionManager.GetInstance().RunWithServiceRoom(delegate(Connection room, Client client)
            {
                MultiplayerConnection connection = new MultiplayerConnection(room, client);
                connection.RegisterHandlers(new string[] { message.Type }, delegate(object sender, Message reply)
                {
                    // Detaching before parsing stops later messages in the room from reaching this
                    // handler again.
                    room.OnMessage -= connection.DispatchMessage;
                    ParseData(reply);
                    if (_onSuccessCallback != null)
                        _onSuccessCallback();
                });
                room.AddOnMessage(connection.DispatchMessage);
                connection.Send(message, OnFailed);
            }, OnFailed);
        }

        protected abstract Message SetupMessage();

        protected abstract void ParseData(Message message);

        void OnFailed(Exception exception)
        {
            IServiceAnswerBase answer = _answer as IServiceAnswerBase;
            if (answer != null && answer.failed != null)
                answer.failed(_serviceBehaviour);
        }
    }
}
