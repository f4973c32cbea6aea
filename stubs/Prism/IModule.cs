// Stand-in for Prism 2 (Microsoft.Practices.Composite): a module's contract.
namespace Microsoft.Practices.Composite.Modularity
{
    public interface IModule
    {
        void Initialize();
    }
}
