// The parts of StringDecryptor that are not here, in their plainest form: they hold no key and decode
// nothing, and no string table ships, so GetString throws at its first read.
internal static partial class StringDecryptor
{
    [System.Flags]
    private enum DecoderFlags
    {
        ReflectionCaller = 1,
        NoCaller = 2,
        ForeignCaller = 4,
        OwnCaller = 8
    }

    private interface ValueIterable<T>
    {
        ValueEnumerator<T> GetEnumerator();
    }

    private interface ValueEnumerator<T> : System.IDisposable
    {
        bool MoveNext();
        T GetCurrent();
    }

    /// <summary>
    /// Yields no values: the sequence it stands for is not here.
    /// </summary>
    private sealed class Randomizer : ValueIterable<int>, ValueEnumerator<int>
    {
        public Randomizer(int count)
        {
        }

        public int Seed { get; set; }

        public ValueEnumerator<int> GetEnumerator()
        {
            return this;
        }

        public bool MoveNext()
        {
            return false;
        }

        public int GetCurrent()
        {
            return 0;
        }

        public void Dispose()
        {
        }
    }

    /// <summary>
    /// Holds no key: the cipher it stands for is not here.
    /// </summary>
    private static class KeyCipher
    {
        public static byte[] Apply(byte[] key, byte[] data)
        {
            throw new System.NotSupportedException();
        }
    }
}
