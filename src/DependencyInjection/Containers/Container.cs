using System;
using SYBEVAN.DependencyInjection.Factories;
using SYBEVAN.DependencyInjection.Providers;
using SYBEVAN.Tickers;
using UnityEngine;
using Object = UnityEngine.Object;
using System.Collections.Generic;
using System.Reflection;
using SYBEVAN.DependencyInjection.Exceptions;

namespace SYBEVAN.DependencyInjection.Containers
{
    /// <summary>
    /// Resolves contract types from its own bindings, then from a cross-linked container, then from
    /// its parent. Tickers and disposables that it creates or injects are tracked here so Dispose
    /// can release them.
    /// </summary>
    public class Container : IContainer
    {
        /// <summary>
        /// Only the two-argument Get consults the parent, and only after this container and the
        /// cross link have returned null.
        /// </summary>
        private IContainer _parentContainer;

        // Main dictionaries holding all instances and providers for the container
        private Dictionary<Type, IProvider> _providers;
        /// <summary>
        /// Only AsSingle results and non-lazy objects are cached here. Other provider types are
        /// resolved through their provider again on each request.
        /// </summary>
        private Dictionary<Type, object> _instances;
        /// <summary>
        /// Keeps the condition from the first registration of a type, even after a later Register
        /// replaces the provider.
        /// </summary>
        private Dictionary<Type, IInternalBindCondition> _conditionals;

        // Properties are cached so that we have quick fast access to these common values
        private Dictionary<Type, MemberInfo[]> _injectProperties;
        /// <summary>
        /// This is a separate cache from _injectProperties because it holds DelayInjectAttribute
        /// members, while the key is only the type.
        /// </summary>
        private Dictionary<Type, MemberInfo[]> _delayInjectProperties;
        /// <summary>
        /// Keyed by contract type but filled from the provider's concrete type.
        /// </summary>
        private Dictionary<Type, ConstructorInfo[]> _cachedConstructors;

        // Cached values that is used incase a user requests an inject while in the middle of a constructor injection
        private object _injectedInstance;

        // The ticker handles all tickable objects in the container and call Tick functions
        private static Ticker _ticker;

        // Non-lazy objects that are created when the context is ready
        private List<IProvider> _nonLazyCreation;

        // Used for referencing another container outside of the parenting system.
        private IContainer _crossLinkedContainer;

        // Caches all tickable objects that are created for memory cleanup.
        private List<IBaseTicker> _tickersCreated;

        // Caches all disposable objects that are created for memory cleanup.
        private List<IDisposable> _disposables;

        /// <summary>
        /// Only a container built while no static ticker exists creates one and binds it as
        /// ITicker. Containers built later share that ticker without binding ITicker themselves.
        /// </summary>
        public Container(IContainer parentContainer = null)
        {
            _parentContainer = parentContainer;
            _providers = new Dictionary<Type, IProvider>();
            _instances = new Dictionary<Type, object>();
            _injectProperties = new Dictionary<Type, MemberInfo[]>();
            _delayInjectProperties = new Dictionary<Type, MemberInfo[]>();
            _conditionals = new Dictionary<Type, IInternalBindCondition>();
            _cachedConstructors = new Dictionary<Type, ConstructorInfo[]>();
            _nonLazyCreation = new List<IProvider>();
            _tickersCreated = new List<IBaseTicker>();
            _disposables = new List<IDisposable>();

            // Only the top parent needs a ticker. Every other container can share the same ticker.
            if (_ticker == null)
            {
                _ticker = new Ticker();
                Bind<ITicker>().AsSingle(_ticker);
            }
        }

        /// <summary>
        /// Order matters here: every EarlyDispose on cached instances runs before any tracked
        /// Dispose. The fields are nulled last, after which Get returns null and Register stores
        /// nothing.
        /// </summary>
        public void Dispose()
        {
            if (_providers != null && _providers.Count > 0)
            {
                _providers.Clear();
            }

            // Only the tickers this container added are removed. The static ticker stays alive for
            // other containers until DisposeTickers is called.
            if (_tickersCreated != null && _tickersCreated.Count > 0 && _ticker != null)
            {
                for (int i = 0; i < _tickersCreated.Count; i++)
                {
                    _ticker.Remove(_tickersCreated[i]);
                }

                _tickersCreated.Clear();
            }

            if (_injectProperties != null && _injectProperties.Count > 0)
            {
                _injectProperties.Clear();
            }

            if (_delayInjectProperties != null && _delayInjectProperties.Count > 0)
            {
                _delayInjectProperties.Clear();
            }

            if (_instances != null && _instances.Count > 0)
            {
                foreach (KeyValuePair<Type, object> keyValuePair in _instances)
                {
                    // Find all instances that need early disposal. They will need to be disposed first before the rest.
                    if (keyValuePair.Value is IEarlyDisposable earlyDisposableInstance)
                    {
                        earlyDisposableInstance.EarlyDispose();
                    }
                }

                // Cleared after the loop, because changing a Dictionary while enumerating it
                // throws InvalidOperationException.
                _instances.Clear();
            }

            if (_disposables != null && _disposables.Count > 0)
            {
                // Disposed in the order the objects were injected; null entries are skipped.
                for (int i = 0; i < _disposables.Count; i++)
                {
                    _disposables[i]?.Dispose();
                }

                _disposables.Clear();
            }

            if (_conditionals != null && _conditionals.Count > 0)
            {
                _conditionals.Clear();
            }

            if (_cachedConstructors != null && _cachedConstructors.Count > 0)
            {
                _cachedConstructors.Clear();
            }

            if (_nonLazyCreation != null && _nonLazyCreation.Count > 0)
            {
                _nonLazyCreation.Clear();
            }

            _parentContainer = null;
            _providers = null;
            _instances = null;
            _delayInjectProperties = null;
            _conditionals = null;
            _cachedConstructors = null;
            _nonLazyCreation = null;
            _tickersCreated = null;
            _disposables = null;
        }

        /// <summary>
        /// The ticker is static, so this stops ticking for every container. The next Container
        /// constructed creates a new one.
        /// </summary>
        public void DisposeTickers()
        {
            _ticker?.Dispose();
            _ticker = null;
        }

        public void Parent(IContainer container)
        {
            _parentContainer = container;
        }

        public IBinder<TContractor> Bind<TContractor>()
        {
            return InternalBind<TContractor>();
        }

        /// <summary>
        /// Binds the type to itself as a single built through DefaultProvider. The new() constraint
        /// guarantees a parameterless constructor exists.
        /// </summary>
        public IBindCondition<TContractor> BindSelf<TContractor>() where TContractor : class, new()
        {
            return InternalBind<TContractor>().AsSingle<TContractor>();
        }

        /// <summary>
        /// The binder receives this container before any As* call, because those calls register
        /// into it.
        /// </summary>
        private IBinder<TContractor> InternalBind<TContractor>()
        {
            IBinder<TContractor> binder = BinderProvider<TContractor>();
            binder.Bind<TContractor>(this);
            return binder;
        }

        /// <summary>
        /// Overridable so a derived container can supply its own binder type.
        /// Activator.CreateInstance&lt;T&gt; needs a public parameterless constructor.
        /// </summary>
        protected virtual IBinder<TContractor> BinderProvider<TContractor>()
        {
            // Creates the container binder. This is an advanced user feature and most users wont need this.
            // Created this feature to make it possible to have a container within a container.
            return Activator.CreateInstance<ContainerBinder<TContractor>>();
        }

        /// <summary>
        /// BindCondition&lt;TContractor&gt; is built by reflection and must have a constructor
        /// taking (container, provider), or Activator throws MissingMethodException.
        /// </summary>
        private IInternalBindCondition<TContractor> BindConditionProvider<TContractor, KProvider>(KProvider provider)
            where KProvider : IProvider<TContractor>
        {
            // Creates a connection from the container to the conditional binder.
            // Conditional binder holds all arguments if any are provide AND ensures that BindBase goes to the correct binding.
            return (IInternalBindCondition<TContractor>)Activator.CreateInstance(
                typeof(BindCondition<TContractor>),
                new object[] {this, provider});
        }

        /// <summary>
        /// Uses the one-argument Get, so neither the cross link nor the parents are searched.
        /// Throws when Get returns null or a value that is not a TContractor.
        /// </summary>
        public TContractor Build<TContractor>() where TContractor : class
        {
            Type t = typeof(TContractor);

            // Build is a special Get. It returns back on an error if the instance doesn't exist.
            // Get will just return a null value. Build can be stricter on ensuring that the instance does exist.
            TContractor instance = Get(t) as TContractor;
            if (instance == null)
            {
                throw new NullReferenceException($"Instance failed to be built! Must be register! Type: {t}");
            }

            return instance;
        }

        /// <summary>
        /// Looks only at this container. Returns null for unbound types, for a null provider, or
        /// after Dispose.
        /// </summary>
        public object Get(Type bindType)
        {
            object result = null;
            if (_providers != null && _instances != null)
            {
                // If container contains the requested provider, we will attempt to create the instance. 
                if (_providers.ContainsKey(bindType))
                {
                    // Provider is our core container for how instances are created.
                    IProvider provider = _providers[bindType];
                    if (provider != null)
                    {
                        if (!_instances.ContainsKey(bindType))
                        {
                            // If container doesn't already have the instance, create it and cache for later use
                            result = CreateDependency(bindType, provider);
                        }
                        else
                        {
                            // Instance was found in container so we are just going to return that.
                            result = _instances[bindType];
                        }
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Search order is cross link, then this container, then the parent, and the first non-null
        /// result wins. containerContract is passed along unchanged.
        /// </summary>
        public object Get(Type contract, Type containerContract)
        {
            object result = null;

            if (_crossLinkedContainer != null)
            {
                // We will prioritize cross linked containers due to the nature of their use case.
                // They are used mainly as a factory reference holder for creating instances outside of the normal parenting use case.
                result = _crossLinkedContainer.Get(contract, containerContract);
            }

            // This an attempt to find the instance within the current container.
            // The deeper you go into a hierarchy, the first instance it can't resolve will request its Get from the parent container.
            if (result == null && _providers != null && _providers.TryGetValue(contract, out IProvider provider))
            {
                // Instances found that weren't already resolved. We will create the instance in place and return it.
                if (_instances != null && !_instances.TryGetValue(contract, out result))
                {
                    // TryGetValue has already written any cached instance into result, so only
                    // missing ones are created here.
                    result = CreateDependency(contract, provider);
                }
            }

            // This containers wasn't able to resolve anything for the instance.
            // We will then bubble up the chain to find the next container that can resolve the instance.
            if (result == null && _parentContainer != null)
            {
                result = _parentContainer.Get(contract, containerContract);
            }

            return result;
        }

        private object CreateDependency(Type contract, IProvider provider)
        {
            object instance = null;

            if (provider != null)
            {
                // Reuses an existing instance; only single bindings are cached
                if (!_instances.TryGetValue(contract, out instance))
                {
                    instance = CreateInstance(provider, contract);
                }
                // Cached before property injection, so an [Inject] property of the same contract
                // type receives this instance instead of building another.
                if (provider.Type == ProviderType.AsSingle)
                {
                    _instances[contract] = instance;
                }

                // Inject the dependency with all the properties that are marked as needing injecting.
                InternalPropertyInject(instance);
            }

            return instance;
        }

        /// <summary>
        /// A provider that already holds an instance skips constructor injection. Otherwise the
        /// first constructor that takes parameters is invoked with injected arguments.
        /// provider.Create is the fallback when no such constructor exists.
        /// </summary>
        private object CreateInstance(IProvider provider, Type contract)
        {
            object instance = null;
            Type concreteType = provider.Contract;

            // If the provider isn't holding an instance already, we will attempt a constructor creation.
            if (!provider.HasInstance)
            {
                ConstructorInfo[] constructorInfos = null;

                // Constructors are heavily cached due to their use.
                if (_cachedConstructors != null && !_cachedConstructors.TryGetValue(contract, out constructorInfos))
                {
                    // Static is included, but a type initializer never takes parameters, so the
                    // loop below never selects it.
                    constructorInfos = concreteType.GetConstructors(BindingFlags.Instance | BindingFlags.Static |
                                                                    BindingFlags.Public | BindingFlags.NonPublic);
                    // Two contracts bound to the same concrete type each keep their own cached
                    // array.
                    _cachedConstructors[contract] = constructorInfos;
                }

                if (constructorInfos != null && constructorInfos.Length > 0)
                {
                    // The first constructor that takes parameters is used for the injection.
                    for (int i = 0; i < constructorInfos.Length; i++)
                    {
                        ConstructorInfo constructorInfo = constructorInfos[i];
                        if (constructorInfo != null)
                        {
                            ParameterInfo[] parameters = constructorInfo.GetParameters();
                            if (parameters != null && parameters.Length > 0)
                            {
                                // Attempts to inject the instance with constructor parameter values
                                instance = InjectConstructor(constructorInfo, parameters, contract);
                                break;
                            }
                        }
                    }
                }
            }

            // If constructor created instance was not possible, we attempt to use the provider to create the instance in place.
            // Default or fallback creation happens here.
            if (instance == null)
            {
                instance = provider.Create();
            }

            return instance;
        }

        /// <summary>
        /// A null instance is returned without error.
        /// </summary>
        public TContractor Inject<TContractor>(TContractor instance) where TContractor : class
        {
            if (instance != null)
            {
                InternalInject(instance);
            }

            return instance;
        }

        /// <summary>
        /// Properties are injected before Initialize so that Initialize can use them. The runtime
        /// type is searched, so properties declared on a derived class are found.
        /// </summary>
        private void InternalInject<TContractor>(TContractor instance) where TContractor : class
        {
            if (instance != null)
            {
                Type contractType = instance.GetType();

                // Using reflection to find all properties that should be injected.
                // Reflection is cached as discussed above.
                FindProperties(instance, contractType, typeof(InjectAttribute), _injectProperties);
                
                // Initializable is a specific interface that handles a customized way of setting up instance properties.
                if (instance is IInitialize initialize)
                {
                    initialize.Initialize();
                }
                
                if(instance is IBaseTicker tickerInstance)
                {
                    // Tracked so that Dispose removes it from the shared ticker.
                    _tickersCreated.Add(tickerInstance);
                    _ticker.Add(tickerInstance);
                }

                // Anything that will need to dispose eventually will be cached for later
                if (_disposables != null && instance is IDisposable disposableInstance)
                {
                    _disposables.Add(disposableInstance);
                }
            }
            else
            {
                throw new NullReferenceException("Attempted to inject into an invalid instance!");
            }
        }

        public TContractor DelayInject<TContractor>(TContractor instance) where TContractor : class
        {
            // DelayInject happens when we want to allow two or more instances to be able to contain a reference.
            // Example: GameSignal <=> SomeClientReferencingSignal
            // Two Circular dependencies cannot be resolved via constructor injection. A delay in injection is used as a solution.
            if (instance != null)
            {
                InternalDelayInject(instance);
            }

            return instance;
        }

        /// <summary>
        /// Only an FInjectable already cached in this container is used; nothing is created here.
        /// Otherwise the parent's one-argument Get is used, which searches only the parent's own
        /// bindings and may create the instance there.
        /// </summary>
        public void DelayInject<TContractor, FInjectable>() where TContractor : class where FInjectable : class
        {
            // This is where a user only knows the type and doesn't want to fetch the instance. 
            // This method will take care of the process of searching and delay injecting a found instance.
            Type injectableType = typeof(FInjectable);
            if (_instances != null && _instances.TryGetValue(injectableType, out object instance))
            {
                InternalDelayInject(instance);
            }
            else
            {
                // As discussed throughout this, bubble up to the next parent to see if it has the instance
                if (_parentContainer != null)
                {
                    object parentInstance = _parentContainer.Get(injectableType);
                    if (parentInstance != null)
                    {
                        InternalDelayInject(parentInstance);
                    }
                }
            }
        }

        /// <summary>
        /// DelayedInitialize runs only when at least one marked property received a non-null value.
        /// Delay properties that cannot be resolved are left unset without an error.
        /// </summary>
        private void InternalDelayInject<TContractor>(TContractor instance) where TContractor : class
        {
            Type injectableType = instance.GetType();
            if (instance != null)
            {
                // To ensure we don't try again, we attempt the search first. 
                // If we found properties, we will then attempt the Initialiable
                if (FindProperties(instance, injectableType, typeof(DelayInjectAttribute), _delayInjectProperties) &&
                    instance is IDelayedInitialize initialize)
                {
                    initialize.DelayedInitialize();
                }
            }
            else
            {
                throw new NullReferenceException(
                    $"Attempted to delay inject into an invalid instance! Type: {injectableType}");
            }
        }

        /// <summary>
        /// Searches for properties marked with the given attribute once per runtime type and caches
        /// them in the dictionary passed in. Returns true when any property received a non-null
        /// value; an IContainer property does not count.
        /// </summary>
        private bool FindProperties<TContractor>(TContractor instance, Type contractType, Type injectAttributeType,
            Dictionary<Type, MemberInfo[]> container) where TContractor : class
        {
            // If we never cached the injectable properties yet, we will attempt to cache them
            // The cached results will then be used later.
            MemberInfo[] injectProperties = null;
            
            bool wasInjected = false;
            if (_injectProperties != null && contractType != null)
            {
                // Important to note we are using a flat structure without care for inheritance or interfaces.
                // The reason for this is simply the complexity of this feature compared to against its use cases.
                if (!container.TryGetValue(contractType, out injectProperties))
                {
                    // Search criteria is defined based on the injection attribute passed in as a parameter.
                    injectProperties = contractType.FindMembers(MemberTypes.Property,
                        BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.SetProperty,
                        DelegateToSearchCriteria, injectAttributeType);
                    container[contractType] = injectProperties;
                }

                if (injectProperties != null && injectProperties.Length > 0)
                {
                    // Remembered while its properties are set, so that InjectConstructor can reject
                    // a constructor argument that resolves to this same instance.
                    _injectedInstance = instance;
                    for (int i = 0; i < injectProperties.Length; i++)
                    {
                        // OR-ed so that every property is still attempted and one miss does not
                        // clear an earlier success.
                        wasInjected |= InjectProperty(instance, injectProperties[i] as PropertyInfo,
                            contractType, injectAttributeType);
                    }

                    _injectedInstance = null;
                }
            }

            return wasInjected;
        }

        /// <summary>
        /// IContainer properties always receive this container. Other types go through the
        /// two-argument Get. A null result throws only for InjectAttribute; other attributes leave
        /// the property untouched and return false.
        /// </summary>
        private bool InjectProperty<TContractor>(TContractor instance, PropertyInfo propertyInfo, Type contractType,
            Type injectionAttribute)
        {
            bool isInjected = false;

            // Auto inject for containers
            if (propertyInfo.PropertyType == typeof(IContainer))
            {
                propertyInfo.SetValue(instance, this);
            }
            else
            {
                // Gets the property value from the container in which it came from
                object propertyValue = Get(propertyInfo.PropertyType, contractType);
                if (propertyValue != null)
                {
                    isInjected = true;
                    propertyInfo.SetValue(instance, propertyValue);
                }
                else
                {
                    // Only the Inject will have this exception. DelayInject and LateInject won't need to throw null exceptions.
                    if (injectionAttribute == typeof(InjectAttribute))
                    {
                        throw new NullReferenceException(
                            $"Injecting property that is null! PropertyType: {propertyInfo.PropertyType} ContractType: {contractType}");
                    }
                }
            }

            return isInjected;
        }

        /// <summary>
        /// Performs the same steps as InternalInject for container-created instances, except that
        /// _injectedInstance is not set. A provider that yields null makes this throw.
        /// </summary>
        private void InternalPropertyInject<TContractor>(TContractor instance) where TContractor : class
        {
            if (instance == null)
            {
                throw new NullReferenceException($"Instance cannot be null! type: {typeof(TContractor)}");
            }

            if (instance != null)
            {
                Type contractType = instance.GetType();

                // Where we make semi assumptions on the instance. Being this search is based on when our system injects instances.
                Type injectionType = typeof(InjectAttribute);
                
                // Gets all properties to see if it needs to be injected based on attribute
                MemberInfo[] injectProperties = null;
                if (_injectProperties != null)
                {
                    // Caches the properties
                    // We do not want inheritance based search due to the design of this later. We want cross container reference.
                    if (!_injectProperties.TryGetValue(contractType, out injectProperties))
                    {
                        injectProperties = contractType.FindMembers(MemberTypes.Property,
                            BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.SetProperty,
                            DelegateToSearchCriteria, injectionType);
                        _injectProperties[contractType] = injectProperties;
                    }

                    if (injectProperties != null && injectProperties.Length > 0)
                    {
                        // Where we assign properties based on the key value
                        for (int i = 0; i < injectProperties.Length; i++)
                        {
                            InjectProperty(instance, injectProperties[i] as PropertyInfo, contractType, injectionType);
                        }
                    }
                }

                // Initializable is a specific interface that handles a customized way of setting up instance properties.
                if (instance is IInitialize initialize)
                {
                    initialize.Initialize();
                }

                if (instance is IBaseTicker tickerInstance)
                {
                    _tickersCreated.Add(tickerInstance);
                    _ticker.Add(tickerInstance);
                }

                // Anything that will need to dispose eventually will be cached for later
                if (_disposables != null && instance is IDisposable disposableInstance)
                {
                    _disposables.Add(disposableInstance);
                }
            }
        }
        
        /// <summary>
        /// searchObject must be the attribute Type, or the cast throws InvalidCastException.
        /// </summary>
        private static bool DelegateToSearchCriteria(MemberInfo memberInfo, object searchObject)
        {
            // The search object is the attribute type to look for
            var type = (Type)searchObject;
            return memberInfo.IsDefined(type, true);
        }

        /// <summary>
        /// Only cached instances, meaning singles and non-lazy objects, are reached. Transients and
        /// hand-injected objects never get LateInitialize. Non-lazy objects are included only if
        /// CreateNoNLazyObjects ran first.
        /// </summary>
        public void LateInitialize()
        {
            if (_instances != null && _instances.Count > 0)
            {
                // Late Initialize needs to happen after any instance is created. 
                // It is safe to use or reference other instances in the container.
                foreach (KeyValuePair<Type, object> keyValuePair in _instances)
                {
                    if (keyValuePair.Value is ILateInitialize lateInitialize)
                    {
                        lateInitialize.LateInitialize();
                    }
                }
            }
        }

        /// <summary>
        /// Each parameter comes from the two-argument Get. When that yields null, the bind
        /// condition's argument for the parameter type is used. A parameter that is still
        /// unresolved is passed to the constructor as null.
        /// </summary>
        private object InjectConstructor(ConstructorInfo constructorInfo, ParameterInfo[] parameters, Type contractType)
        {
            object instance = null;
            if (constructorInfo != null && parameters != null && parameters.Length > 0)
            {
                object[] args = new object[parameters.Length];
                for (int i = 0; i < parameters.Length; i++)
                {
                    try
                    {
                        ParameterInfo parameter = parameters[i];

                        // Attempted to gather injection from this container or parent containers.
                        object instanceDependency = Get(parameter.ParameterType, contractType);

                        // This is where we handle circular dependencies
                        // Use Lazy<TContractor> to avoid circular dependencies
                        // Don't find a way around it? Use DelayInject.
                        if (_injectedInstance != null && _injectedInstance == instanceDependency)
                        {
                            // _injectedInstance is only set while the Inject and DelayInject property
                            // passes run, so this compares against the instance they are filling.
                            throw new BadPracticeException(
                                $"You are attempting a circular dependency! Rethink your code design. Constructor Parameter: {parameter.ParameterType}");
                        }
                        
                        // Handling binding conditions 
                        // Special case is the with arguments condition which allows passage of specific parameters required.
                        if (instanceDependency == null && _conditionals != null &&
                            _conditionals.TryGetValue(contractType, out IInternalBindCondition condition))
                        {
                            instanceDependency = condition.GetArgument(parameter.ParameterType);
                            
                            // All tickers created need to be cached for ticking behavior later in the chain.
                            if (instanceDependency is IBaseTicker baseTicker)
                            {
                                _tickersCreated.Add(baseTicker);
                                _ticker.Add(baseTicker);
                            }
                        }

                        args[i] = instanceDependency;
                    }
                    catch (StackOverflowException exception)
                    {
                        // This at times can also mean a circular dependency
                        // Investigate the throughput of the class dependency.
                        Debug.LogErrorFormat("Failed to inject parameter due to StackOverflow: {0} parameter: {1} ContractType: {2}", exception, args, contractType);
                    }
                }

                // Exceptions thrown by the constructor surface wrapped in
                // TargetInvocationException.
                instance = constructorInfo.Invoke(args);
            }

            return instance;
        }

        /// <summary>
        /// Affects this container only. The removed instance is not disposed here; it stays in
        /// _disposables, and its bind condition stays in _conditionals.
        /// </summary>
        public void Release<TContractor>() where TContractor : class
        {
            // Removing any reference to any instances or provider.
            Type t = typeof(TContractor);
            if (_providers != null && _providers.ContainsKey(t))
            {
                _providers.Remove(t);
            }

            if (_instances != null && _instances.ContainsKey(t))
            {
                _instances.Remove(t);
            }
        }

        /// <summary>
        /// The provider replaces any earlier one for the type, so the last binding wins. The
        /// condition from the first registration stays in _conditionals.
        /// </summary>
        public IBindCondition<T> Register<T, K>(Type type, K provider) where K : IProvider<T>
        {
            IInternalBindCondition<T> bindCondition = BindConditionProvider<T, K>(provider);
            if (_providers != null)
            {
                _providers[type] = provider;
            }

            if (_conditionals != null && !_conditionals.ContainsKey(type))
            {
                _conditionals.Add(type, bindCondition);
            }

            return bindCondition;
        }

        /// <summary>
        /// Only the provider is stored. CreateNoNLazyObjects later finds the contract by matching
        /// this provider reference in _providers.
        /// </summary>
        public void AddNonLazyObject(IInternalBindCondition bindCondition)
        {
            if (bindCondition != null && _nonLazyCreation != null)
            {
                IProvider provider = bindCondition.Provider;
                _nonLazyCreation.Add(provider);
            }
        }

        /// <summary>
        /// The contract for each non-lazy provider is found by scanning _providers for the same
        /// reference. Types that are already cached or were released are skipped.
        /// </summary>
        public void CreateNoNLazyObjects()
        {
            if (_nonLazyCreation != null && _nonLazyCreation.Count > 0)
            {
                for (int i = 0; i < _nonLazyCreation.Count; i++)
                {
                    IProvider provider = _nonLazyCreation[i];
                    Type contract = null;
                    if (_providers != null && _providers.Count > 0)
                    {
                        foreach (KeyValuePair<Type, IProvider> keyValuePair in _providers)
                        {
                            if (keyValuePair.Value == provider)
                            {
                                contract = keyValuePair.Key;
                                break;
                            }
                        }
                    }

                    if (provider != null && contract != null && !_instances.TryGetValue(contract, out object instance))
                    {
                        instance = CreateInstance(provider, contract);

                        // Performs injection properties with all additional features.
                        InternalPropertyInject(instance);

                        // Unlike CreateDependency, the instance is cached only after property
                        // injection, so an [Inject] property of the same contract does not see
                        // this instance.
                        if (_instances != null)
                        {
                            _instances[contract] = instance;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Replaces any earlier link. Only the two-argument Get searches the link, and it does so
        /// before this container's own bindings.
        /// </summary>
        public void CreateCrossLink(IContainer container)
        {
            _crossLinkedContainer = container;
        }
    }
}
