// Stand-in for the PlayerIO client SDK's Client: a connected user with the multiplayer, database and error log services.
namespace PlayerIOClient
{
    public sealed class Client
    {
        public Client(string connectUserId)
        {
            ConnectUserId = connectUserId;
            Multiplayer = new Multiplayer();
            BigDB = new BigDB();
            ErrorLog = new ErrorLog();
        }

        public string ConnectUserId { get; private set; }

        public Multiplayer Multiplayer { get; private set; }

        public BigDB BigDB { get; private set; }

        public ErrorLog ErrorLog { get; private set; }
    }
}
