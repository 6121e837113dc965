/// <summary>
/// The player's current session on the game's servers.
/// </summary>
internal sealed class Session
{
    static Session _current;

    public static Session GetCurrent()
    {
        if (_current == null)
            _current = new Session();
        return _current;
    }

    /// <summary>The id the player connects with: the user name.</summary>
    public string GetUserId()
    {
        return ConnectionManager.GetInstance().GetUserName();
    }
}
