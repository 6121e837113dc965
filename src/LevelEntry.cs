/// <summary>
/// A level of the game: its id and name.
/// </summary>
internal sealed class LevelEntry
{
    readonly string _name;

    public int Id { get; private set; }

    public LevelEntry(int id, string name)
    {
        Id = id;
        _name = name;
    }

    public string GetName()
    {
        return _name;
    }
}
