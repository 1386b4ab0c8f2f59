/*
 * A bind condition that exposes its provider, which AddNonLazyObject queues for
 * CreateNoNLazyObjects.
 */
using SYBEVAN.DependencyInjection.Providers;

namespace SYBEVAN.DependencyInjection.Containers
{
    public interface IInternalBindCondition : IBindCondition, IBindConditionProperties
    {
        IProvider Provider { get; }
    }

    public interface IInternalBindCondition<T> : IInternalBindCondition, IBindCondition<T>
    {
    }
}
