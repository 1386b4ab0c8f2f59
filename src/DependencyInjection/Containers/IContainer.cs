using System;
using SYBEVAN.DependencyInjection.Factories;
using SYBEVAN.DependencyInjection.Providers;

namespace SYBEVAN.DependencyInjection.Containers
{
    /// <summary>
    /// Dispose clears this container's bindings and disposes what it tracked. The shared ticker is
    /// only disposed by DisposeTickers.
    /// </summary>
    public interface IContainer : IDisposable
    {
        IBinder<TContractor> Bind<TContractor>();
        IBindCondition<TContractor> BindSelf<TContractor>() where TContractor : class, new();
        
        /// <summary>
        /// Build is an interesting API. Used to only build an object that is registered in the container. What difference does this have with get?
        /// The main difference is the assumption that an instance does exist and will throw a more consise exception for trouble shooting if one doesn't.
        /// </summary>
        /// <typeparam name="TContractor"></typeparam>
        /// <returns></returns>
        TContractor Build<TContractor>() where TContractor : class;
        void Release<TContractor>() where TContractor : class;
        
        /// <summary>
        /// To be used specifically for injecting an instance after an instance has been created.
        /// NOTE: Be careful of circular dependency when using this feature. Use this scenarios are uncommon. Prefer to deal with constructor injections instead when you can.
        /// </summary>
        /// <param name="instance"></param>
        /// <typeparam name="TContractor"></typeparam>
        /// <returns></returns>
        TContractor Inject<TContractor>(TContractor instance) where TContractor : class;
        void Parent(IContainer container);

        /// <summary>
        /// A delay injection is mainly for circular dependencies. This happens after other instances are already created.
        /// This allows any instance that is registered to have a reference to any other instance even if it doesn't exist.
        /// </summary>
        /// <param name="instance"></param>
        /// <typeparam name="TContractor"></typeparam>
        /// <returns></returns>
        TContractor DelayInject<TContractor>(TContractor instance) where TContractor : class;
        void DelayInject<TContractor, FInjectable>() where TContractor : class where FInjectable : class;
        void LateInitialize();
        
        /// <summary>
        /// Searches only this container's own bindings.
        /// </summary>
        object Get(Type contract);
        /// <summary>
        /// Searches the cross-linked container first, then this one, then the parents.
        /// </summary>
        object Get(Type contract, Type containerContract);
        /// <summary>
        /// Replaces any provider already registered for the type. The condition from the first
        /// registration is kept.
        /// </summary>
        IBindCondition<T> Register<T, K>(Type type, K provider) where K : IProvider<T>;
        void DisposeTickers();
        void AddNonLazyObject(IInternalBindCondition bindCondition);
        void CreateNoNLazyObjects();
        void CreateCrossLink(IContainer container);
    }
}
