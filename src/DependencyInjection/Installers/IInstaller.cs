/*
 * Hands implementers a container on which to register their bindings.
 */
using SYBEVAN.DependencyInjection.Containers;

namespace SYBEVAN.DependencyInjection.Installers
{
    public interface IInstaller
    {
        void InstallBindings(IContainer container);
    }
}
