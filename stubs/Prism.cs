// Stand-in for Prism's IModule (Prism is not served here): the HMS host starts each module through it.
namespace Prism.Modularity
{
    public interface IModule
    {
        void Initialize();
    }
}
