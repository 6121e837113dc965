// Stand-in for Svelto.Context's framework-destruction listener.
namespace Svelto.Context
{
    public interface IWaitForFrameworkDestruction
    {
        void OnFrameworkDestroyed();
    }
}
