using System;

namespace SYBEVAN.DependencyInjection.Providers
{
    /// <summary>
    /// Provides the one instance it was given; the container never constructs it.
    /// </summary>
    public sealed class SingleProvider<T> : IProvider<T>
    {
        private T _instance;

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

        public object Create()
        {
            return _instance;
        }
    }
}
