// Stand-in for Unity 4's Microsoft.Practices.Unity namespace (not served here): hands on to Unity 5.
namespace Microsoft.Practices.Unity
{
    public interface IUnityContainer : global::Unity.IUnityContainer
    {
    }

    public class UnityContainer : global::Unity.UnityContainer, IUnityContainer
    {
    }

    public static class UnityContainerExtensions
    {
        public static IUnityContainer RegisterType<TFrom, TTo>(this IUnityContainer container, string name) where TTo : TFrom
        {
            global::Unity.UnityContainerExtensions.RegisterType<TFrom, TTo>(container, name);
            return container;
        }
    }
}
