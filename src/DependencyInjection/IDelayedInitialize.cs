/*
 * Called after DelayInject sets at least one DelayInject-marked property.
 */
namespace SYBEVAN.DependencyInjection
{
    public interface IDelayedInitialize
    {
        void DelayedInitialize();
    }
}
