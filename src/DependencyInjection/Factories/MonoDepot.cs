using System;
using System.Collections.Generic;
using SYBEVAN.Logging;
using UnityEngine;

namespace SYBEVAN.DependencyInjection.Factories
{
    /// <summary>
    /// Utility class to generate unique Hashes per ID and variant.
    /// </summary>
    public static class MonoDepotHelper
    {
        /// <summary>
        /// Generate a hash from the id in the lower 12 bits and the variant above them, truncated to a <see cref="short"/>.
        /// </summary>
        /// <param name="id">index of the system factory cache should be bound to</param>
        /// <param name="variant">index of the variant factory for the system cache of index id</param>
        public static int GenerateHash(int id, int variant)
        {
            // The id fills bits 0-11 and the variant is shifted above it before the cast to short.
            // For example, id 5 and variant 2 give 5 | 8192 = 8197. Ids of 4096 or more share bits
            // with the variant. A variant of 8 sets bit 15, so the result is negative. A variant
            // of 16 is cut off entirely and gives the same hash as variant 0.
            return (short)(id | variant << 12);
        }
    }

    /// <summary>
    /// SYBEVANSystem cache that stores multiple <see cref="MonoFactory{T}"/> in a <see cref="Dictionary{TKey,TValue}"/>. This is used
    /// to store and spawn <see cref="IPoolable"/> types.
    /// </summary>
    /// <typeparam name="T">SYBEVANSystem instance must extend <see cref="SYBEVANBehaviour"/></typeparam>
    public sealed class MonoDepot<T, F> : IDisposable, IMonoDepot<T, F> where T : SYBEVANBehaviour, IPoolable where F : MonoFactory<T>
    {
        /// <summary>
        /// Used only when the constructor gets no size. Each factory this depot creates then
        /// preloads this many instances.
        /// </summary>
        public const int DefaultPoolSize = 20;

        /// <summary>
        /// Storage for SYBEVANFactories.
        /// </summary>
        private Dictionary<int, F> _depot;

        /// <summary>
        /// Internal logger for reporting.
        /// </summary>
        private ISBMLog _logger;

        /// <summary>
        /// Default initial size of newly generated factories.
        /// </summary>
        private int _initialSize;

        /// <summary>
        /// Logger to use for debugging. 
        /// </summary>
        [Inject]
        public ISBMLog Logger
        {
            get { return _logger; }
            set { _logger = value; }
        }

        /// <summary>
        /// Get the dictionary.
        /// </summary>
        public Dictionary<int, F> Depot
        {
            get { return _depot; }
        }

        /// <inheritdoc />
        /// <param name="initialSize">Number of objects to preload in each of the generated factories, this can be
        /// overriden later in AddFactory</param>
        public MonoDepot(int initialSize = DefaultPoolSize)
        {
            _depot = new Dictionary<int, F>();
            _initialSize = initialSize;
        }

        /// <summary>
        /// Clean up all resources.
        /// </summary>
        public void Dispose()
        {
            Clear();
            _depot = null;
        }

        /// <summary>
        /// Add a new <see cref="MonoFactory{T}"/> to this depot. If one already exists no exception is raised.
        /// </summary>
        /// <param name="hash">number that is the hash code when calculated</param>
        /// <param name="prefab">expecting a <see cref="MonoBehaviour"/> that implements <see cref="IPoolable"/></param>
        public void AddFactory(int hash, T prefab)
        {
            AddFactory(hash, prefab, _initialSize);
        }

        /// <summary>
        /// Add a new <see cref="MonoFactory{T}"/> to this depot. If one already exists no exception is raised.
        /// </summary>
        /// <param name="hash">number that is the hash code when calculated</param>
        /// <param name="prefab">expecting a <see cref="MonoBehaviour"/> that implements <see cref="IPoolable"/></param>
        /// <param name="initialSize">preload number of objects into the system cache</param>
        public void AddFactory(int hash, T prefab, int initialSize)
        {
            // A hash that is already present is ignored, so the first prefab and size registered
            // for it win. After Dispose nothing is added.
            if (_depot != null && !_depot.ContainsKey(hash))
            {
                F factory = default(F);

                if (prefab != null)
                {
                    // F must be a concrete type with a public constructor taking (T prefab, int
                    // initialSize), or Activator throws at runtime.
                    factory = (F)Activator.CreateInstance(typeof(F), new object[] { prefab, initialSize });

                    if (factory != null)
                    {
                        factory.Initialize();
                    }
                }

                // A null prefab still stores the hash, with a null factory. Contains then returns
                // true, while Spawn returns null and Despawn does nothing.
                _depot.Add(hash, factory);
            }
        }

        /// <summary>
        /// Check to see if the hash exists.
        /// </summary>
        /// <param name="hash">number to check for</param>
        /// <returns>true the depot has the hash stored; false otherwise</returns>
        public bool Contains(int hash)
        {
            F factory;
            return _depot.TryGetValue(hash, out factory);
        }

        /// <summary>
        /// Create a spawn of the generic type<see cref="SYBEVANBehaviour"/>.
        /// </summary>
        /// <param name="hash">number to check for</param>
        /// <returns>a valid type; null if none exist in the depot</returns>
        public T Spawn(int hash)
        {
            T spawn = default(T);

            F factory;
            if (_depot.TryGetValue(hash, out factory))
            {
                if (factory != null)
                {
                    spawn = factory.Spawn();
                }
            }
            else
            {
                // A miss logs through Logger, so Logger must have been injected before an unknown
                // hash is spawned.
                _logger.LogError("This should never happen when spawning! Hash: {0}", hash);
            }

            return spawn;
        }

        /// <summary>
        /// Release a type back into the factory cache.
        /// </summary>
        /// <param name="hash">number to check for</param>
        /// <param name="instance">the type to release back into the factory cache</param>
        public void Despawn(int hash, T instance)
        {
            F factory;
            if (_depot.TryGetValue(hash, out factory))
            {
                if (factory != null)
                {
                    factory.Despawn(instance);
                }
            }
            else
            {
                _logger.LogError("Unable to despawn due to cache miss! Hash: {0}", hash);
            }
        }

        /// <summary>
        /// Remove and Dispose all SYBEVANFactories
        /// </summary>
        public void Clear()
        {
            if (_depot != null && _depot.Count > 0)
            {
                // Each factory is cleared, which destroys its game objects, before the entries are
                // dropped. Factories are cleared, not disposed.
                foreach (KeyValuePair<int, F> keyPair in _depot)
                {
                    if (keyPair.Value != null)
                    {
                        keyPair.Value.Clear();
                    }
                }

                _depot.Clear();
            }
        }

        /// <summary>
        /// See if we can spawn another instance.
        /// </summary>
        /// <param name="hash">number to check for</param>
        /// <returns>true another instance can be spawned; false otherwise</returns>
        public bool CanSpawn(int hash)
        {
            bool canSpawn = false;

            F factory;
            if (_depot.TryGetValue(hash, out factory))
            {
                // A hash stored with a null factory counts as unable to spawn.
                canSpawn = (factory != null && factory.Available > 0);
            }

            return (canSpawn);
        }
    }
}
