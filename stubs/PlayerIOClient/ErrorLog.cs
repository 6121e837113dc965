// Stand-in for the PlayerIO client SDK's ErrorLog: keeps what was written.
using System;
using System.Collections.Generic;

namespace PlayerIOClient
{
    public sealed class ErrorLog
    {
        /// <summary>Every error written, in order.</summary>
        public readonly List<string> written = new List<string>();

        public void WriteError(string error) { written.Add(error); }

        public void WriteError(string error, Exception exception) { written.Add(error + ": " + exception.Message); }

        public void WriteError(string error, string details, string stacktrace, Dictionary<string, string> extraData)
        {
            written.Add(error + ": " + details);
        }
    }
}
