/*
 * Called by the container right after an instance's Inject properties are set.
 */
namespace SYBEVAN.DependencyInjection
{
    public interface IInitialize
    {
        void Initialize();
    }
}
