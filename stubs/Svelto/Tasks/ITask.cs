// Stand-in for Svelto.Tasks' ITask: a task that reports its completion.
using System;

namespace Svelto.Tasks
{
    public interface ITask : IAbstractTask
    {
        IAbstractTask OnComplete(Action<bool> callback);
    }
}
