// Stand-in for Svelto.Context's composition-root interface: the host calls these as the context starts and ends.
namespace Svelto.Context
{
    public interface ICompositionRoot
    {
        void OnContextCreated();
        void OnContextInitialized();
        void OnContextDestroyed();
    }
}
