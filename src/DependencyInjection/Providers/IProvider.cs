using System;

namespace SYBEVAN.DependencyInjection.Providers
{
    public interface IProvider
    {
        Type Contract { get; }
        ProviderType Type { get; }
        /// <summary>
        /// When true, the container skips constructor injection and uses the result of Create.
        /// </summary>
        bool HasInstance { get; }

        object Create();
    }

    /// <summary>
    /// A provider of instances of type T.
    /// </summary>
    public interface IProvider<T> : IProvider
    {
    }

    public enum ProviderType
    {
        AsSingle,
        Cached,
        Transient
    }
}
