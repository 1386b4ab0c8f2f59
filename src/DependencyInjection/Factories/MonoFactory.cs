using System;
using System.Collections.Generic;
using SYBEVAN.DependencyInjection.Exceptions;
using SYBEVAN.Logging;
using UnityEngine;

namespace SYBEVAN.DependencyInjection.Factories
{
    /// <summary>
    /// SYBEVAN Mono Factory for any SYBEVANBehaviour that implements <see cref="IPoolable"/>.
    /// </summary>
    /// <typeparam name="T">SYBEVANBehaviour that implements IPoolable</typeparam>
    public abstract class MonoFactory<T> : IFactory<T> where T : MonoBehaviour, IPoolable
    {
        /// <summary>
        /// SYBEVAN default for pooled objects.
        /// </summary>
        public const int DefaultPoolSize = 10;

        /// <summary>
        /// The current number of pool objects.
        /// </summary>
        protected int _poolSize;

        /// <summary>
        /// The current list of spawnable objects created from the pool
        /// </summary>
        protected List<T> _objects;

        /// <summary>
        /// Original behaviour type to spawn.
        /// </summary>
        protected T _prefab;

        /// <summary>
        /// Initial size of the pool.
        /// </summary>
        protected int _initialSize;

        /// <summary>
        /// The logger used to issue debugging messages.
        /// </summary>
        private ISBMLog _logger;

        /// <summary>
        /// Logger property of <see cref="ISBMLog"/>
        /// </summary>
        [Inject]
        public ISBMLog Logger
        {
            get { return (_logger); }
            set { _logger = value; }
        }

        /// <summary>
        /// How large is this pool.
        /// </summary>
        public int PoolSize
        {
            get { return _poolSize; }
        }

        /// <summary>
        /// All objects that are currently tracked by the pool.
        /// </summary>
        public List<T> Objects
        {
            get { return _objects; }
        }

        /// <summary>
        /// How many objects are currently available.
        /// </summary>
        public int Available
        {
            get { return (_objects != null ? _objects.Count : 0); }
        }

        /// <summary>
        /// Default constructor sets the initial size to the SYBEVAN <see cref="DefaultPoolSize"/>
        /// </summary>
        public MonoFactory() : this(default(T), DefaultPoolSize)
        {
        }

        /// <summary>
        /// parameter constructor
        /// </summary>
        /// <param name="prefab">original behaviour to instantiate</param>
        /// <param name="initialSize">the number of pre-instantiated objects</param>
        public MonoFactory(T prefab, int initialSize = DefaultPoolSize)
        {
            _objects = new List<T>();
            _initialSize = initialSize;
            _prefab = prefab;
            _poolSize = 0;
        }

        /// <summary>
        /// Instantiate _initialSize number of behaviours.
        /// </summary>
        public virtual void Initialize()
        {
            if (_prefab != null && _objects != null)
            {
                for (int count = 0; count < _initialSize; count++)
                {
                    // Each preloaded instance is released at once, so it starts inactive with its
                    // GameObject disabled and is free for Spawn.
                    T spawn = MonoBehaviour.Instantiate(_prefab);

                    spawn.Release();

                    _objects.Add(spawn);
                }
            }

            _poolSize = _initialSize;
        }

        /// <summary>
        /// Clear out the cache; invoke Clear().
        /// </summary>
        public virtual void Dispose()
        {
            Clear();

            // After Dispose the list is null, so this factory must not be spawned from again.
            _prefab = default(T);
            _objects = null;
        }

        /// <summary>
        /// Release a Spawned object that's been used; makes it available for next spawn.
        /// </summary>
        /// <param name="spawnedObject">object to release</param>
        public void Despawn(T spawnedObject)
        {
            // The instance is not checked against this pool; any IPoolable passed in is released.
            if (spawnedObject != null)
            {
                spawnedObject.Release();
            }
        }

        /// <summary>
        /// Spawn the next available object in the cache.
        /// </summary>
        /// <returns>T behaviour to spawn</returns>
        public virtual T Spawn()
        {
            // Reuse takes the first inactive instance in list order. A destroyed instance compares
            // equal to null under Unity's equality and is passed over.
            int count = _objects.Count;
            T spawn = default(T);

            for (int index = 0; index < count; index++)
            {
                T pooledSpawn = _objects[index];

                if (pooledSpawn != null && !pooledSpawn.Active)
                {
                    pooledSpawn.Create();

                    spawn = pooledSpawn;
                    break;
                }
            }

            // When every tracked instance is active, the pool grows by one clone, which is
            // activated, tracked and counted. For example, with 10 preloaded and all 10 active,
            // the next call makes an 11th.
            if ((_objects != null) && (spawn == null))
            {
                spawn = MonoBehaviour.Instantiate(_prefab);
                spawn.Create();

                _objects.Add(spawn);
                _poolSize++;
            }

            return (spawn);
        }

        /// <summary>
        /// Destroy all generated object behaviours.
        /// </summary>
        public void Clear()
        {
            if (_objects != null)
            {
                int count = _objects.Count;

                if (count > 0)
                {
                    // Destroy takes the whole GameObject, not only the component. Unity completes
                    // the destruction after the current frame's update, and the list is emptied
                    // right after this loop either way.
                    for (int index = count - 1; index >= 0; index--)
                    {
                        T element = _objects[index];

                        if (element != null)
                        {
                            MonoBehaviour.Destroy(element.gameObject);
                        }
                    }
                }

                _objects.Clear();
            }
        }

        /// <summary>
        /// Debugging utility that prints out pool details.
        /// </summary>
        public void PrintPoolDetails()
        {
            if (_logger != null && _objects != null)
            {
                // Logs one line of counts, then one flag per non-null instance, 1 for active and 0
                // for free. For example, "1 0 0" means three instances with the first in use.
                _logger.Log("Spawn Type: {0} PoolSize: {1} Total: {2}", typeof(T), _poolSize, _objects.Count);

                string spawnLengths = string.Empty;
                for (int index = 0; index < _objects.Count; index++)
                {
                    T spawn = _objects[index];
                    if (spawn != null)
                    {
                        spawnLengths += spawn.Active ? "1 " : "0 ";
                    }
                }
                _logger.Log(spawnLengths.Trim());
            }
        }

        /// <summary>
        /// Retrieve the total active objects in this pool.
        /// </summary>
        /// <returns>number of IPoolable that are active</returns>
        public int GetTotalActive()
        {
            int totalActive = 0;

            for (int count = _objects.Count, index = 0; index < count; index++)
            {
                T spawn = _objects[index];

                if (spawn != null && spawn.Active)
                {
                    totalActive++;
                }
            }

            return totalActive;
        }

        /// <summary>
        /// Clean up active elements of this pool.
        /// </summary>
        public void CleanUpUsedElements()
        {
            for (int count = _objects.Count, index = 0; index < count; index++)
            {
                T spawn = _objects[index];

                if (spawn != null && spawn.Active)
                {
                    // Active instances are released but stay tracked, so they can be reused
                    // without being destroyed.
                    spawn.Release();
                }
            }
        }
    }
}
