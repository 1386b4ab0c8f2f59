using System;

namespace SYBEVAN.DependencyInjection.Providers
{
    /// <summary>
    /// Provides the one instance it was given; the container never constructs it.
    /// </summary>
    public sealed class SingleProvider<T> : IProvider<T>
    {
        private T _instance;

        /// <summary>
        /// Provides the instance given here.
        /// </summary>
        public SingleProvider(T instance)
        {
            _instance = instance;
        }

        public Type Contract
        {
            get { return typeof(T); }
        }

        public ProviderType Type
        {
            get { return ProviderType.AsSingle; }
        }

        public bool HasInstance
        {
            get { return true; }
        }

        /// <summary>
        /// Returns the instance given to the constructor.
        /// </summary>
        public object Create()
        {
            return _instance;
        }
    }
}
