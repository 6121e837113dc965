internal static partial class StringDecryptor
{
    /// <summary>
    /// Built in the static constructor from the kind of caller. GetString folds it into streamKey
    /// once and then zeroes it.
    /// </summary>
    private static int callerCheck;
    /// <summary>
    /// The open resource reader. It is null before the first lookup, and again after the cache
    /// reaches its limit and the reader is released.
    /// </summary>
    private static StringDecryptor.BinaryStreamReader reader;
    /// <summary>
    /// Key length for every entry when the stream has no shared key. A value of -1 means each entry
    /// stores its own length.
    /// </summary>
    private static short fixedKeyLength;
    private static int state;
    private static int streamKey;
    /// <summary>
    /// Caller kinds recorded by the static constructor, later tested when state is set up.
    /// </summary>
    private static StringDecryptor.DecoderFlags flags;
    /// <summary>
    /// The executing assembly's public key token, or null when it has none. When it is used, its
    /// bytes are mixed into each entry's data.
    /// </summary>
    private static byte[] publicKeyToken;
    private static byte[] sharedKey;
    private static StringDecryptor.StringCache cache;

    /// <summary>
    /// Classifies the method that caused this type to initialize and records the result in flags
    /// and callerCheck. NoInlining keeps this constructor in its own stack frame.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    static StringDecryptor()
    {
        int mask;
        System.Reflection.MethodBase method;
        int check;
        System.Diagnostics.StackTrace trace;
        int frameIndex;
        System.Diagnostics.StackFrame frame;
        int seed = 2040621780;
        mask = seed ^ -107682139;
        // The cache is sized from constants before any lookup can run.
        cache = new StringDecryptor.StringCache(-110368754 - seed + mask);
        frameIndex = 1;
        trace = new System.Diagnostics.StackTrace();
        // Frame 1 of the new trace is read as the initializing caller. A missing frame gives a
        // null method and a null type.
        frame = trace.GetFrame(frameIndex);
        frameIndex--;
        check = ~-(-~~-~-~(1126731492 ^ seed ^ mask)) ^ -~~-(-~-~~-~(seed + -210851113 + mask));
        method = (object) frame == null ? null : frame.GetMethod();

        if ((object) frame != null)
        {
            check ^= ~-(-~~-(-~~-~(-418259357 - seed ^ mask)));
        }

        System.Type callerType = (object) method == null ? null : ((System.Reflection.MemberInfo) method).DeclaringType;

        // The caller falls into exactly one of four kinds, tested in this order: reflection
        // (declaring type RuntimeMethodHandle), no type, a type from another assembly, or a type
        // from this assembly. Each kind sets its own flag and changes check by a different value.
        if ((object) callerType
            == (object) typeof (System.RuntimeMethodHandle))
        {
            flags |= StringDecryptor.DecoderFlags.ReflectionCaller;
            check ^= 110372036 + seed - mask + frameIndex;
        }else if ((object) callerType == null)
        {
            flags = StringDecryptor.DecoderFlags.NoCaller | flags;
            check ^= ~-(-~-~~-~-~(-110408277 - seed + mask));
        }else if ((object) callerType.Assembly != (object) typeof (StringDecryptor).Assembly)
        {
            check ^= seed ^ -759262132 ^ mask;
            flags |= StringDecryptor.DecoderFlags.ForeignCaller;
        }else
        {
            check ^= -~-~-~~-~(-103376542 - seed - mask) - frameIndex;
            flags = StringDecryptor.DecoderFlags.OwnCaller | flags;
        }

        // The result is added, not assigned. callerCheck starts at zero, so this is its value
        // until GetString consumes it.
        callerCheck = check + callerCheck;
    }

    /// <summary>
    /// Expands an LZ-style stream from source, starting at offset, until output is full. A flag
    /// byte precedes each group of eight items. In it, a set bit marks a two-byte back-reference
    /// and a clear bit marks a literal byte. bit starts at 128, so the first shift reaches 256 and
    /// loads the first flag byte.
    /// </summary>
    private static void Decompress(byte[] source, int offset, byte[] output)
    {
        int outPos      = 0;
        int flagByte    = 0;
        int bit         = 128;
        int length      = output.Length;

        while (outPos < length)
        {
            if ((bit = bit << 1) == 256)
            {
                bit = 1;
                flagByte = source[offset++];
            }

            if ((flagByte & bit) != 0)
            {
                // A back-reference packs a length in the top six bits of its first byte, plus 3,
                // so it ranges from 3 to 66. The distance sits in the low ten bits of the two
                // bytes. For example, bytes 0x08 0x05 give count 5 and distance 5.
                int count       = (source[offset] >> 2) + 3;
                int distance    = (source[offset] << 8 | source[offset + 1]) & 1023;
                offset += 2;
                int copyFrom = outPos - distance;

                // A reference that points before the start of output ends decoding and leaves the
                // rest of output zero.
                if (copyFrom < 0)
                {
                    return;
                }

                // Copying one byte at a time lets a reference overlap the bytes it writes, so
                // distance 1 repeats the last byte count times. The copy also stops once output is
                // full.
                while (--count >= 0 && outPos < length)
                {
                    output[outPos++] = output[copyFrom++];
                }
            }else
            {
                output[outPos++] = source[offset++];
            }
        }
    }

    /// <summary>
    /// Returns the string stored under id, either from the cache or by reading and decoding its
    /// entry from an embedded resource stream. NoInlining keeps this method in its own frame, so
    /// frame 1 of a trace taken inside it is its caller.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static string GetString(int id)
    {
        System.Reflection.MethodBase            callerMethod;
        int                                     length;
        Randomizer                              randomizer;
        char[]                                  fallback;
        int                                     hashResult;
        bool                                    compressed;
        int                                     keyCopy, index, offsetSeed, charIndex, header;
        char[]                                  chars;
        int                                     keySnapshot;
        bool                                    noCache;
        int position, seedValue, packed;
        System.IO.Stream stream;
        short keyLength;
        System.Reflection.AssemblyName assemblyName;
        int nextValue;
        string text;
        ValueEnumerator<int> enumerator;
        int                                     number;
        System.Diagnostics.StackTrace           trace;
        bool                                    suspicious;
        short entryKeyLength;
        bool narrow;
        byte[] data;
        int hash, keyIndex;
        byte[] decoded;
        int salt, frameIndex, hashSeed;
        byte tokenByte;
        System.Text.StringBuilder               builder;
        System.Reflection.Assembly              assembly;
        System.Type                             callerType;
        StringDecryptor.StringCache             lockObject;
        int formatState;
        System.Diagnostics.StackFrame frame;
        System.Reflection.Assembly executingAssembly;
        int baseKey = -102368432;
        salt = baseKey ^ -1836869970;

        // All cache reads, stream seeks and cache writes happen under this lock. Every lookup
        // moves the one shared stream position, so two unlocked calls could read each other's
        // bytes.
        lock ((lockObject = cache))
        {
            byte[] redirect, entryKey;
            // The loop repeats only when an entry redirects to another id, so each redirect target
            // is first looked up in the cache.
            while (true)
            {
                text = cache.Get(id);

                if (text != null)
                {
                    return text;
                }

                int streamKeyValue;
                // The first call, or the first call after the reader is released, opens the
                // resource and derives the keys. Other calls reuse the stored streamKey.
                if (reader == null)
                {
                    executingAssembly = System.Reflection.Assembly.GetExecutingAssembly();
                    assembly = System.Reflection.Assembly.GetCallingAssembly();
                    state |= 1905853744 + baseKey - salt;
                    System.Reflection.Assembly resourceAssembly = executingAssembly;
                    // The resource name is assembled from characters packed in pairs into
                    // constants. The stream is then opened from the executing assembly.
                    builder = new System.Text.StringBuilder();
                    packed = (baseKey ^ 1296517463) + salt;

                    builder.Append((char) (packed >> 16))
                        .Append((char) packed);

                    packed = -2058122929 - baseKey - salt;

                    builder.Append((char) packed)
                        .Append((char) (packed >> 16));

                    packed = baseKey + -1161972045 + salt;

                    builder.Append((char) packed)
                        .Append((char) (packed >> 16));

                    packed = -2058516141 - baseKey - salt;

                    builder.Append((char) (packed >> 16))
                        .Append((char) packed);

                    packed = (1836861779 ^ baseKey) + salt;
                    builder.Append((char) packed);
                    stream = resourceAssembly.GetManifestResourceStream(builder.ToString());

                    frameIndex      = 1;
                    // The caller of GetString is classified as in the static constructor, but only
                    // the outcome kept in state is used.
                    trace           = new System.Diagnostics.StackTrace();
                    state           ^= 1699512980 - baseKey - salt | frameIndex;
                    frame           = trace.GetFrame(frameIndex);
                    frameIndex--;
                    callerMethod    = (object) frame == null ? null : frame.GetMethod();
                    state           ^= frameIndex + (baseKey + 1904243246 ^ salt);
                    callerType      = (object) callerMethod == null ? null : ((System.Reflection.MemberInfo) callerMethod).DeclaringType;

                    if ((object) frame == null)
                    {
                        state ^= (1836650981 ^ baseKey) + salt;
                    }

                    suspicious      = (object) callerType == (object) typeof (System.RuntimeMethodHandle);
                    state           ^= baseKey + 1904243214 ^ salt;

                    if (!suspicious)
                    {
                        suspicious = (object) callerType == null;

                        if (suspicious)
                        {
                            state ^= 1699725793 - baseKey - salt;
                        }
                    }

                    if (suspicious
                        == !((object) trace == null))
                    {
                        state ^= 32;
                    }

                    state           ^= baseKey + 1904245064 ^ salt | frameIndex + 1;
                    reader          = new StringDecryptor.BinaryStreamReader(stream);
                    // The stream begins with a masked key length. Zero means entries carry their
                    // own keys, and a second masked value gives their fixed length. Any other
                    // value is the byte count of one key shared by all entries.
                    keyLength       = (short) (reader.ReadInt16() ^ (short) (-~-~~-(-~-~~((baseKey ^ -1836843557) - salt))));

                    if (keyLength == 0)
                    {
                        fixedKeyLength = (short) (reader.ReadInt16() ^ (short) (-~-~-~~-~(-1699497796 + baseKey + salt)));
                    }else
                    {
                        sharedKey = reader.ReadBytes((int) keyLength);
                    }

                    assembly        = executingAssembly;
                    assemblyName    = new System.Reflection.AssemblyName(assembly.FullName);
                    publicKeyToken  = assemblyName.GetPublicKeyToken();

                    // An empty token is treated as no token, so the token step below depends only
                    // on whether publicKeyToken is null.
                    if (publicKeyToken
                        != null && publicKeyToken.Length == 0)
                    {
                        publicKeyToken = null;
                    }

                    // callerCheck is consumed here and zeroed, so it shapes only the key derived
                    // on this opening.
                    streamKeyValue  = callerCheck;
                    callerCheck     = 0;
                    streamKeyValue  ^= -1830903060 - baseKey - salt;
                    streamKeyValue  ^= baseKey + -5416853 + salt;
                    streamKeyValue  ^= baseKey ^ -2060441455 ^ salt;
                    keySnapshot = streamKeyValue;
                    keyCopy = keySnapshot;
                    seedValue = baseKey + 2123787329 - salt ^ keyCopy;
                    offsetSeed = -1699506393 + baseKey + salt;

                    // A hash seeded from the key is stirred with every value the Randomizer
                    // yields, and its final value is added to the stream key.
                    hash = seedValue * (1699509411 - baseKey ^ salt)
                                % ((-1796718405 ^ baseKey) - salt);

                    hashSeed  = hash;

                    randomizer = new Randomizer(1836869968 ^ baseKey | salt)
                    {
                        Seed = hashSeed
                    };

                    enumerator = ((ValueIterable<int>) randomizer).GetEnumerator();

                    // The enumerator is disposed even if the iteration throws.
                    try
                    {
                        while (enumerator.MoveNext())
                        {
                            nextValue = enumerator.GetCurrent();
                            hash ^= nextValue - offsetSeed;
                            offsetSeed -= (hash + 3 >> 8);
                        }
                    }finally
                    {
                        if (enumerator != null)
                        {
                            enumerator.Dispose();
                        }
                    }

                    hashResult      = hash;
                    streamKeyValue  ^= 1700221568 - baseKey - salt + -~-~~-(-~~(-1699506815 + baseKey + salt));
                    streamKeyValue  ^= -~-~~-(-~~(-1738673112 - baseKey ^ salt));
                    streamKeyValue  += hashResult;
                    streamKey       = streamKeyValue;
                    state = state & (baseKey ^ 1568434724) + salt
                          ^ baseKey + 1904250162 - salt;

                    // When the caller flags lack certain bits, state is forced to a fixed value.
                    // That value can select the fallback string below.
                    if (((int) flags & -~-~-~~-~((baseKey ^ 1836870307) + salt)) == 0)
                    {
                        state = 1699550472 - baseKey - salt;
                    }
                }else
                {
                    streamKeyValue = streamKey;
                }

                // In this state a fixed three-character string is returned, and no entry is read
                // or cached.
                if (state == (1904265972 + baseKey ^ salt))
                {
                    fallback = new char[3];
                    fallback[0] = (char) ((1836869898 ^ baseKey) + salt);
                    fallback[1] = '0';
                    fallback[2] = (char) (baseKey + 1904243286 ^ salt);
                    text = new string(fallback);

                    return text;
                }

                // The entry's offset in the stream is derived from id and the stream key. The
                // stream is positioned there before any entry bytes are read.
                position       = id ^ -311848779 - baseKey - salt ^ streamKeyValue;
                position       ^= -1176581759 + baseKey + salt;
                reader.GetStream()
                    .Position = (long) position;

                // The entry key is the shared key if one was read. Otherwise its length is read
                // per entry (when fixedKeyLength is -1) or taken as the fixed length, and a length
                // of 0 means no key.
                if (sharedKey
                    != null)
                {
                    entryKey = sharedKey;
                }else
                {
                    if (fixedKeyLength == -1)
                    {
                        entryKeyLength = (short) (reader.ReadInt16() ^ 1699520643 - baseKey - salt ^ position);
                    }else
                    {
                        entryKeyLength = fixedKeyLength;
                    }

                    if (entryKeyLength == 0)
                    {
                        entryKey = null;
                    }else
                    {
                        entryKey      = reader.ReadBytes((int) entryKeyLength);

                        // Each key byte is XORed with one byte of streamKey, chosen by keyIndex &
                        // 3 and shifted 0, 8, 16 or 24 bits. For example, keyIndex 5 uses the
                        // second-lowest byte.
                        for (keyIndex = 0; keyIndex != entryKey.Length; keyIndex = 1 + keyIndex)
                        {
                            entryKey[keyIndex] = (byte) (entryKey[keyIndex]
                                             ^ (byte) (streamKey >> (
                                                                  (3
                                                                  & keyIndex)
                                                              << 3)));
                        }
                    }
                }

                // The header is a masked 32-bit word that holds flag bits and the data length.
                header  = reader.ReadInt32() ^ position
                                    ^ ~-~-~-(-~~-~(-1857861406 ^ baseKey
                                                         ^ salt))
                                    ^ streamKeyValue;
                // Any header other than the redirect marker ends the loop and is decoded below.
                // The marker means the next four bytes name another id.
                if(header != (-1904243376 - baseKey | salt))
                {
                    break;
                }

                redirect        = reader.ReadBytes(4);
                id              = (-1639942914 ^ baseKey) - salt ^ streamKeyValue;
                // The four redirect bytes are reordered with byte 1 highest, then 3, 0 and 2. They
                // are then XORed with the negation of a value derived from the stream key to form
                // the next id.
                id              = (redirect[2] | redirect[3] << 16 | redirect[0] << 8 | redirect[1] << 24) ^ -id;
            }
            // Three header bits decide whether the text skips the cache, is stored one byte per
            // character, and is compressed. Masking then leaves only the byte length.
            noCache         = !((header & -2058589874 - baseKey - salt) == 0);
            narrow          = !((header & 243240274 - baseKey + salt) == 0);
            compressed      = !((header & (baseKey ^ -763128146 ^ salt))
                                == 0);
            header          &= -1652790959 ^ baseKey ^ salt;
            // The entry's bytes are read and passed through KeyCipher.Apply with the entry key,
            // which may be null.
            data            = KeyCipher.Apply(entryKey, reader.ReadBytes(header));

            // This step runs when exactly one of two things holds: a token exists, or state has a
            // given value. Each data byte is XORed with a token byte, cycling over eight, after
            // rotating it left by three bits. For example, 0x81 becomes 0x0C.
            if (!(publicKeyToken == null)
                != !(state == -1697898696 + baseKey + salt))
            {
                for (index = 0; index < header; index = 1 + index)
                {
                    tokenByte    = publicKeyToken[index & 7];
                    tokenByte    = (byte) (tokenByte << 3 | tokenByte >> 5);
                    data[index]  = (byte) (data[index] ^ tokenByte);
                }
            }

            formatState     = state - 12;

            if (!compressed)
            {
                decoded = data;
                length  = header;
            }else
            {
                // Compressed data begins with its decoded length in four bytes, ordered 1, 0, 3, 2
                // from most to least significant. The packed stream follows from offset 4.
                length  = data[2] | data[0] << 16 | data[3] << 8 | data[1] << 24;
                decoded = new byte[length];
                Decompress(data, 4, decoded);
            }

            // One-byte text widens each byte to a char. Otherwise the bytes are read as UTF-16
            // little-endian through Encoding.Unicode.
            if (narrow
                && formatState == (-1835332312 ^ baseKey) - salt)
            {
                chars = new char[length];

                for (charIndex = 0; charIndex < length; charIndex = 1 + charIndex)
                {
                    chars[charIndex] = (char) decoded[charIndex];
                }

                text = new string(chars);
            }else
            {
                text = System.Text.Encoding.Unicode.GetString(decoded, 0, decoded.Length);
            }

            formatState += -1904243247 - baseKey + salt + (formatState & 3) << 5;

            // If formatState does not reach its expected value, the text is replaced by a number
            // formatted with a one-character format string.
            if (formatState != 1905855304 + baseKey - salt)
            {
                number  = id + header ^ (-1836196650 ^ baseKey ^ salt) ^ formatState
                        & -1904242081 - baseKey + salt;

                builder = new System.Text.StringBuilder();
                packed  = baseKey + 1904243462 - salt;
                builder.Append((char) (byte) packed);
                text = number.ToString(builder.ToString());
            }

            // Cached strings are interned and stored under the final id. After a redirect, that is
            // the target id, not the one first requested.
            if (!noCache)
            {
                text = string.Intern(text);
                cache.Set(id, text);

                // Once the cache holds a set number of strings, the reader is closed and the keys
                // are dropped, so the next miss reopens the resource.
                if (cache.Count() == (1699504037 - baseKey ^ salt))
                {
                    reader.Close();
                    reader = null;
                    publicKeyToken = null;
                    sharedKey = null;
                }
            }

            return text;
        }
    }

    /// <summary>
    /// Reads little-endian integers and byte arrays from the resource stream, using a four-byte
    /// scratch buffer for the integers.
    /// </summary>
    private sealed class BinaryStreamReader
    {
        private System.IO.Stream stream;
        private byte[] buffer;

        public BinaryStreamReader(System.IO.Stream source)
        {
            stream = source;
            buffer = new byte[4];
        }

        public System.IO.Stream GetStream()
        {
            return stream;
        }

        public short ReadInt16()
        {
            Fill(2);

            // The low byte comes first, so bytes 0x34 0x12 give 0x1234.
            return
                (short) (buffer[0]
                         | buffer[1] << 8);
        }

        public int ReadInt32()
        {
            Fill(4);

            return
                buffer[0]
                | buffer[1] << 8
                | buffer[2] << 16
                | buffer[3] << 24;
        }

        private void ThrowEndOfStream()
        {
            throw new System.IO.EndOfStreamException();
        }

        /// <summary>
        /// Loops until count bytes are in buffer, since Read may return fewer than asked. Running
        /// out of stream throws EndOfStreamException, and count must not exceed the four-byte
        /// buffer.
        /// </summary>
        private void Fill(int count)
        {
            int offset  = 0;
            int read    = 0;

            if (count == 1)
            {
                read = stream.ReadByte();

                if (read == -1)
                {
                    ThrowEndOfStream();
                }

                buffer[0] = (byte) read;

                return;
            }

            do
            {
                read = stream.Read(buffer, offset, count - offset);

                if (read == 0)
                {
                    ThrowEndOfStream();
                }

                offset += read;
            } while (offset < count);
        }

        /// <summary>
        /// The fields are nulled before closing, so a second Close does nothing and later reads
        /// fail.
        /// </summary>
        public void Close()
        {
            System.IO.Stream source = stream;
            stream    = null;

            if(source != null)
            {
                source.Close();
            }

            buffer    = null;
        }

        /// <summary>
        /// Unlike Fill, a short stream is not an error here: the result is trimmed to the bytes
        /// actually read. For example, asking for 10 bytes with 6 left returns 6.
        /// </summary>
        public byte[] ReadBytes(int count)
        {
            if (count < 0)
            {
                throw new System.
                          ArgumentOutOfRangeException();
            }

            byte[] result   = new byte[count];
            int offset      = 0;

            do
            {
                int read = stream.Read(result, offset, count);

                if (read == 0)
                {
                    break;
                }

                offset += read;
                count -= read;
            } while (count > 0);

            if (offset != result.Length)
            {
                byte[] trimmed = new byte[offset];
                System.Buffer.BlockCopy(result, 0, trimmed, 0, offset);
                result = trimmed;
            }

            return result;
        }
    }

    /// <summary>
    /// Open-addressing map from int ids to strings, using a power-of-two table and linear probing.
    /// A slot counts as empty when its Value is null.
    /// </summary>
    internal sealed class StringCache
    {
        private StringDecryptor.StringCache.CacheEntry[] entries;
        private int count;

        public StringCache()
        {
            entries = new StringDecryptor.StringCache
                      .CacheEntry[16];
        }

        /// <summary>
        /// Rounds up to the first power of two that is at least twice capacity, with 16 as the
        /// minimum. For example, 20 gives 64. If the shifting overflows to a negative size, 16 is
        /// used instead.
        /// </summary>
        public StringCache(int capacity)
        {
            int size = 16;
            capacity <<= 1;

            for (;
                size < capacity
                && size > 0;
                size <<= 1)
            {
                ;
            }

            if (size < 0)
            {
                size = 16;
            }

            entries = new StringDecryptor.StringCache.CacheEntry[size];
        }

        public int Count()
        {
            return count;
        }

        /// <summary>
        /// Doubles the table and reinserts every occupied entry by its key, recomputing count from
        /// the entries moved. If doubling would overflow, the table is left as it is.
        /// </summary>
        private void Grow()
        {
            StringDecryptor.StringCache.CacheEntry[] oldEntries = entries;
            int oldSize    = oldEntries.Length;
            int newSize    = oldSize * 2;

            if (newSize <= 0)
            {
                return;
            }

            StringDecryptor.StringCache.CacheEntry[] newEntries
                = new StringDecryptor.StringCache
                        .CacheEntry
                        [newSize];

            int newCount    = 0;

            for (int g = 0; g < oldSize; g++)
            {
                string value = oldEntries[g]
                            .
                            Value;

                if (value
                    != null)
                {
                    int key = oldEntries[g
                    ]
                            .
                            Key;

                    // The home slot is the key's low bits. For example, key -3 in 32 slots lands
                    // in slot 29. Collisions step to the next slot and wrap to 0.
                    int slot = key & newSize - 1;

                    while (true)
                    {
                        if (newEntries[slot
                        ]
                                .
                                Value
                            == null)
                        {
                            newEntries[slot
                            ]
                                    .
                                    Value = value;

                            newEntries[slot
                            ]
                                    .
                                    Key = key;

                            newCount++;

                            break;
                        }

                        slot++;

                        if (slot >= newSize)
                        {
                            slot = 0;
                        }
                    }
                }
            }

            entries     = newEntries;
            count       = newCount;
        }

        /// <summary>
        /// Probes from the key's home slot until it finds the key or an empty slot, and returns
        /// null in the second case. Set grows the table before it passes half load, so an empty
        /// slot always ends the probe.
        /// </summary>
        public string Get(int key)
        {
            StringDecryptor.StringCache.CacheEntry[] table = entries;
            int size    = table.Length;
            int slot    = key & size - 1;
            string value = null;

            while (true)
            {
                if (table[slot
                ]
                        .
                        Key
                    == key)
                {
                    value = table[slot
                    ]
                            .
                            Value;

                    break;
                }

                if (table[slot
                ]
                        .
                        Value
                    == null)
                {
                    break;
                }

                slot++;

                if (slot >= size)
                {
                    slot = 0;
                }
            }

            return value;
        }

        /// <summary>
        /// An existing key has its value overwritten without changing count. A new key takes the
        /// first empty slot on its probe path. Passing half the table's size triggers Grow, for
        /// example on the ninth entry in a 16-slot table.
        /// </summary>
        public void Set(int key, string value)
        {
            StringDecryptor.StringCache.CacheEntry[] table = entries;
            int size     = table.Length;
            int limit    = size >> 1;
            int slot     = key & size - 1;

            while (true)
            {
                int currentKey   = table[slot
                ]
                            .
                            Key;

                bool empty  = table[slot
                ]
                            .
                            Value
                            == null;

                if (currentKey == key
                    || empty)
                {
                    table[slot
                    ]
                            .
                            Value = value;

                    if (empty)
                    {
                        table[slot
                        ]
                                .
                                Key = key;

                        count++;

                        if (count > limit)
                        {
                            Grow();
                        }
                    }

                    break;
                }

                slot++;

                if (slot >= size)
                {
                    slot = 0;
                }
            }
        }

        internal struct CacheEntry
        {
            public int Key;
            public string Value;
        }
    }
}
