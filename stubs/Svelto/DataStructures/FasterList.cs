// Stand-in for Svelto.DataStructures' FasterList: a list.
using System.Collections.Generic;

namespace Svelto.DataStructures
{
    public class FasterList<T> : List<T>
    {
    }
}
