// Stand-in for the Anti-Cheat toolkit's ObscuredInt: keeps its value masked in memory, converts to and from int.
namespace CodeStage.AntiCheat.ObscuredTypes
{
    public struct ObscuredInt
    {
        static readonly System.Random _keys = new System.Random();

        readonly int _key;
        readonly int _masked;

        ObscuredInt(int value)
        {
            _key = _keys.Next();
            _masked = value ^ _key;
        }

        public static implicit operator ObscuredInt(int value) { return new ObscuredInt(value); }

        public static implicit operator int(ObscuredInt value) { return value._masked ^ value._key; }
    }
}
