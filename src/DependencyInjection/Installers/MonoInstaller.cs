using SYBEVAN.DependencyInjection.Containers;
using SYBEVAN.DependencyInjection.Factories;

namespace SYBEVAN.DependencyInjection.Installers
{
    /// <summary>
    /// Abstract MonoBehaviour that manages any installing of context bindings.
    /// </summary>
    public abstract class MonoInstaller : SYBEVANBehaviour, IInstaller
    {
        /// <summary>
        /// Use this method to install the system cached bindings using AddSystemFactory or AddSystemDepot.
        /// </summary>
        public abstract void InstallBindings(IContainer container);
    }
}
