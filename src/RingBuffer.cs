using System.Collections.Generic;

/// <summary>
/// A fixed number of slots written in turn; once full, each new frame overwrites the oldest.
/// </summary>
internal sealed class RingBuffer<T> where T : TimedFrame
{
    readonly T[] _slots;
    int _writeIndex;
    int _count;

    public RingBuffer(int capacity)
    {
        _slots = new T[capacity];
    }

    public void Add(T frame)
    {
        _slots[_writeIndex] = frame;
        _writeIndex = (_writeIndex + 1) % _slots.Length;
        if (_count < _slots.Length)
            _count++;
    }

    public T Get(int index)
    {
        return _slots[index];
    }

    public int GetCount()
    {
        return _count;
    }

    public int Capacity()
    {
        return _slots.Length;
    }

    /// <summary>The slot the next frame goes into.</summary>
    public int WriteIndex()
    {
        return _writeIndex;
    }

    /// <summary>The frames stamped from start (included) to end (excluded), oldest first.</summary>
    public T[] GetRange(float start, float end)
    {
        List<T> frames = new List<T>();
        for (int i = 0; i < _count; i++)
        {
            T frame = _slots[(_writeIndex - _count + i + _slots.Length) % _slots.Length];
            if (frame.timeStamp >= start && frame.timeStamp < end)
                frames.Add(frame);
        }
        return frames.ToArray();
    }
}
