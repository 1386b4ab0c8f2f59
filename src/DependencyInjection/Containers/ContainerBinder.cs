using System;
using SYBEVAN.DependencyInjection.Providers;

namespace SYBEVAN.DependencyInjection.Containers
{
    /// <summary>
    /// Bind&lt;ToBind&gt; must run before any As* or ToFactory call. It sets the contract type that
    /// every registration is keyed by and the container the registration goes into.
    /// </summary>
    public class ContainerBinder<Contractor> : IBinder<Contractor>
    {
        private IContainer _container;
        private Type _interfaceType;
        
        // We want to to the binding done by a parent container when a child instantiate the Bind function
        // Specific use case happens when we Bind any instance to SYBEVANComponent
        // We want it to be injectable by "type" during instantiation time
        // During instantiation time, the conditional binder will bind by type to all inherited monobehaviours
        private IBinder<Contractor> _parentBinder;

        /// <summary>
        /// A null instance throws before anything is registered. When _parentBinder is set, the
        /// instance is registered through it first.
        /// </summary>
        public IBindCondition<T> AsSingle<T>(T instance) where T : Contractor
        {
            if (instance == null)
            {
                throw new NullReferenceException($"Instance cannot be null! Type: {typeof(T)}");
            }

            // Mentioned reason above and am making sure that any derived objects with the instance has that reference
            if (_parentBinder != null)
            {
                _parentBinder.AsSingle(instance);
            }

            return _container.Register<T, SingleProvider<T>>(_interfaceType, new SingleProvider<T>(instance));
        }

        public IBindCondition<T> AsSingle<T>() where T : Contractor
        {
            // Mentioned reason above and am making sure that any derived objects with the instance has that reference
            if (_parentBinder != null)
            {
                _parentBinder.AsSingle<T>();
            }

            return _container.Register<T, DefaultProvider<T>>(_interfaceType, new DefaultProvider<T>());
        }

        public IBindCondition<T> ToFactory<T>(IProvider<T> provider) where T : class, Contractor
        {
            return _container.Register<T, IProvider<T>>(_interfaceType, provider);
        }

        public void Bind<ToBind>(IContainer container)
        {
            _interfaceType = typeof(ToBind);
            _container = container;
        }

        /// <summary>
        /// T has no Contractor constraint here, so a transient need not derive from the bound
        /// contract.
        /// </summary>
        public IBindCondition<T> AsTransient<T>() where T : class
        {
            return _container.Register<T, TransientProvider<T>>(_interfaceType, new TransientProvider<T>());
        }

        /// <summary>
        /// The prefab and dontDestroyOnLoad are passed to PrefabProvider. A null prefab throws
        /// instead of registering.
        /// </summary>
        public IBindCondition<T> AsPrefab<T>(T prefab, bool dontDestroyOnLoad = false) where T : SYBEVANBehaviour
        {
            IBindCondition<T> bindCondition = null;
            if (prefab != null)
            {
                bindCondition = _container.Register<T, PrefabProvider<T>>(_interfaceType,
                    new PrefabProvider<T>(prefab, dontDestroyOnLoad));
            }
            else
            {
                throw new NullReferenceException($"Invalid prefab reference! Type: {_interfaceType}");
            }

            return bindCondition;
        }

        public IBinder<T> Bind<T>() where T : Contractor
        {
            var binder = new ContainerBinder<T>();
            binder._parentBinder = (IBinder<T>)this;
            binder.Bind<T>(_container);
            return binder;
        }
    }
}
