// Stand-in for the Composite Application Library's UnityContainerHelper (not served).
using Unity;

namespace Microsoft.Practices.Composite.UnityExtensions
{
    public static class UnityContainerHelper
    {
        /// <summary>The registered instance of T, or its default when the container cannot build one.</summary>
        public static T TryResolve<T>(IUnityContainer container)
        {
            try
            {
                return container.Resolve<T>();
            }
            catch (ResolutionFailedException)
            {
                return default(T);
            }
        }
    }
}
