/*
 * Container.LateInitialize calls this on every cached instance that implements it.
 */
namespace SYBEVAN.DependencyInjection
{
    public interface ILateInitialize
    {
        void LateInitialize();
    }
}
