// Stand-in for Svelto.Tasks' ITask: a task that is executed and reports its completion.
using System;

namespace Svelto.Tasks
{
    public interface ITask : IAbstractTask
    {
        void Execute();

        IAbstractTask OnComplete(Action<bool> callback);
    }
}
