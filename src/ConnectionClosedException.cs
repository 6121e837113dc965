using System;

/// <summary>
/// Thrown or reported when a request meets a closed connection.
/// </summary>
internal sealed class ConnectionClosedException : Exception
{
}
