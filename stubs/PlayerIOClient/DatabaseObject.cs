// Stand-in for the PlayerIO client SDK's DatabaseObject: named values of a BigDB object.
using System;
using System.Collections.Generic;

namespace PlayerIOClient
{
    public sealed class DatabaseObject
    {
        readonly Dictionary<string, object> _values = new Dictionary<string, object>();

        public DatabaseObject Set(string propertyExpression, object value)
        {
            _values[propertyExpression] = value;
            return this;
        }

        public int GetInt(string propertyExpression) { return Convert.ToInt32(_values[propertyExpression]); }
    }
}
