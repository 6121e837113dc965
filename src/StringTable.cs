/// <summary>
/// The texts of the service messages, by ServiceCode; with no text table here, each text is its key.
/// </summary>
internal sealed class StringTable
{
    static readonly StringTable _instance = new StringTable();

    public static StringTable Instance { get { return _instance; } }

    public string GetTitle(ServiceCode code)
    {
        return code + ".title";
    }

    public string GetBody(ServiceCode code)
    {
        return code + ".body";
    }
}
