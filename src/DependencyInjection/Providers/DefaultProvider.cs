using System;

namespace SYBEVAN.DependencyInjection.Providers
{
    /// <summary>
    /// Provides a single T. The container builds it through a constructor that takes parameters;
    /// Create, through the parameterless constructor, is the fallback when T has none.
    /// </summary>
    public class DefaultProvider<T> : IProvider<T>
    {
        public Type Contract
        {
            get { return typeof(T); }
        }

        public virtual ProviderType Type
        {
            get { return ProviderType.AsSingle; }
        }

        public bool HasInstance
        {
            get { return false; }
        }

        /// <summary>
        /// Makes a new T through its parameterless constructor.
        /// </summary>
        public object Create()
        {
            return Activator.CreateInstance(typeof(T), true);
        }
    }
}
