// Stand-in for the PlayerIO client SDK's PlayerIOError: the error a failed call answers with.
using System;

namespace PlayerIOClient
{
    public sealed class PlayerIOError : Exception
    {
    }
}
