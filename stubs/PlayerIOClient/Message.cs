// Stand-in for the PlayerIO client SDK's Message: a type name and a list of values.
using System;
using System.Collections.Generic;

namespace PlayerIOClient
{
    public sealed class Message
    {
        readonly List<object> _values = new List<object>();

        public Message(string type)
        {
            Type = type;
        }

        public string Type { get; private set; }

        public int Count { get { return _values.Count; } }

        public static Message Create(string type, params object[] parameters)
        {
            Message message = new Message(type);
            message.Add(parameters);
            return message;
        }

        public void Add(params object[] parameters)
        {
            _values.AddRange(parameters);
        }

        public object this[uint index] { get { return _values[(int)index]; } }

        public uint GetUInt(uint index) { return Convert.ToUInt32(_values[(int)index]); }
        public uint GetUInt(int index) { return GetUInt((uint)index); }
        public int GetInt(uint index) { return Convert.ToInt32(_values[(int)index]); }
        public int GetInt(int index) { return GetInt((uint)index); }
        public string GetString(uint index) { return (string)_values[(int)index]; }
        public float GetFloat(uint index) { return Convert.ToSingle(_values[(int)index]); }
        public bool GetBoolean(uint index) { return (bool)_values[(int)index]; }
        public byte[] GetByteArray(int index) { return (byte[])_values[index]; }
    }
}
