// Stand-in for the PlayerIO client SDK's BigDB and the game's database: objects that the host or a test put in.
using System.Collections.Generic;
using UnityEngine;

namespace PlayerIOClient
{
    public sealed class BigDB
    {
        static readonly Dictionary<string, DatabaseObject> _objects = new Dictionary<string, DatabaseObject>();

        static BigDB()
        {
            PlayerLoop.cleared += _objects.Clear;
        }

        /// <summary>Stores obj under table and key; the database is emptied with the scene.</summary>
        public static void Put(string table, string key, DatabaseObject obj) { _objects[table + "/" + key] = obj; }

        /// <summary>Answers the object stored under table and key, or null when there is none.</summary>
        public void Load(string table, string key, Callback<DatabaseObject> successCallback)
        {
            DatabaseObject obj;
            _objects.TryGetValue(table + "/" + key, out obj);
            successCallback(obj);
        }
    }
}
