using System;
using System.Collections.Generic;

namespace SYBEVAN.DependencyInjection.Factories
{
    /// <summary>
    /// Because a factory is IInitialize and IDisposable, one created or injected by a container
    /// gets Initialize after injection and Dispose with the container.
    /// </summary>
    public interface IFactory<T> : IInitialize, IDisposable where T : class, IPoolable
    {
        List<T> Objects { get; }
        
        /// <summary>
        /// Max size of the pool
        /// </summary>
        int PoolSize { get; }

        /// <summary>
        /// Amount of pools available
        /// </summary>
        int Available { get; }

        /// <summary>
        /// Fetch an instance from the pool
        /// </summary>
        T Spawn();
        
        void Despawn(T spawnedObject);
        void Clear();
        void PrintPoolDetails();
        int GetTotalActive();
        
        /// <summary>
        /// Cleans up any objects that have been return and are marked as inactive/null
        /// </summary>
        void CleanUpUsedElements();
    }
}
