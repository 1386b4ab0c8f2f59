/*
 * Container.Dispose calls EarlyDispose on cached instances before disposing tracked IDisposables.
 */
namespace SYBEVAN.DependencyInjection
{
    public interface IEarlyDisposable
    {
        void EarlyDispose();
    }
}
