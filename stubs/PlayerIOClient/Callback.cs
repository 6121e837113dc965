// Stand-in for the PlayerIO client SDK's Callback<T>: the delegate every asynchronous call answers through.
namespace PlayerIOClient
{
    public delegate void Callback<T>(T value);
}
