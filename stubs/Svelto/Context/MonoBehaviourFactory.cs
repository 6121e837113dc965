// Stand-in for Svelto.Context's MonoBehaviourFactory: the game injects it and calls nothing of it.
namespace Svelto.Context
{
    public class MonoBehaviourFactory
    {
    }
}
