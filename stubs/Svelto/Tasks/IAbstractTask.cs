// Stand-in for Svelto.Tasks' IAbstractTask: a task that tells whether it is done and how far it got.
namespace Svelto.Tasks
{
    public interface IAbstractTask
    {
        bool isDone { get; }

        float progress { get; }
    }
}
