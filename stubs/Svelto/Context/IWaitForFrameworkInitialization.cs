// Stand-in for Svelto.Context's framework-initialization listener.
namespace Svelto.Context
{
    public interface IWaitForFrameworkInitialization
    {
        void OnFrameworkInitialized();
    }
}
