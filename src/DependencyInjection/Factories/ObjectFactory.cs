using System;
using System.Collections.Generic;
using SYBEVAN.DependencyInjection.Containers;
using SYBEVAN.Logging;

namespace SYBEVAN.DependencyInjection.Factories
{
    /// <summary>
    /// SYBEVAN Mono Factory for any class that implements <see cref="IPoolable"/>.
    /// </summary>
    /// <typeparam name="T">type that implements IPoolable</typeparam>
    public class ObjectFactory<T> : IFactory<T> where T : class, IPoolable
    {
        /// <summary>
        /// SYBEVAN default for pooled objects.
        /// </summary>
        public const int DefaultPoolSize = 10;

        /// <summary>
        /// The current list of spawnable objects created from the pool
        /// </summary>
        private List<T> _objects;

        /// <summary>
        /// Container used to build new objects.
        /// </summary>
        private IContainer _container;

        /// <summary>
        /// The current number of pool objects.
        /// </summary>
        private int _poolSize;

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
        /// How large is this pool.
        /// </summary>
        public int PoolSize
        {
            get { return (_poolSize); }
        }

        /// <summary>
        /// parameter constructor
        /// </summary>
        /// <param name="container">container to instantiate new objects with</param>
        /// <param name="initialSize">the number of pre-instantiated objects</param>
        public ObjectFactory(IContainer container, int initialSize = DefaultPoolSize)
        {
            // The pool size is recorded here at construction, and Initialize builds exactly that
            // many objects. The list is pre-sized to match.
            _objects = new List<T>(initialSize);
            _poolSize = initialSize;
            _container = container;
        }

        /// <summary>
        /// Instantiate PoolSize number of classes.
        /// </summary>
        public void Initialize()
        {
            if (_container != null)
            {
                for (int count = 0; count < PoolSize; count++)
                {
                    // Each object comes from the container's Build and is released at once, so it
                    // starts free.
                    T spawn = _container.Build<T>();

                    spawn.Release();

                    _objects.Add(spawn);
                }
            }
        }

        /// <summary>
        /// Clear out the cache; invoke Clear().
        /// </summary>
        public void Dispose()
        {
            Clear();

            // After Dispose both the list and the container are null, so Spawn must not be called
            // again.
            _objects = null;
            _container = null;
        }

        /// <summary>
        /// Release a Spawned object that's been used; makes it available for next spawn.
        /// </summary>
        /// <param name="spawnedObject">object to release</param>
        public void Despawn(T spawnedObject)
        {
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
            int count = _objects.Count;
            T spawn = default(T);

            // The first inactive object in list order is reused.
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

            // With no container, a fully used pool returns null instead of growing. Otherwise it
            // grows by one object; for example, 10 in use makes PoolSize 11.
            if (spawn == null && _container != null && _objects != null)
            {
                _poolSize++;
                spawn = _container.Build<T>();
                spawn.Create();

                _objects.Add(spawn);
            }

            return (spawn);
        }

        /// <summary>
        /// Debugging utility that prints out pool details.
        /// </summary>
        public void PrintPoolDetails()
        {
            if (_logger != null && _objects != null)
            {
                _logger.Log("Spawn Type: {0} PoolSize: {1} Total: {2}", typeof(T), _poolSize, _objects.Count);

                string spawnLengths = string.Empty;
                for (int count = _objects.Count, index = 0; index < count; index++)
                {
                    T spawn = _objects[index];
                    
                    if (spawn != null)
                    {
                        // One flag per non-null object: 1 for in use, 0 for free.
                        spawnLengths += spawn.Active ? "1 " : "0 ";
                    }
                }
                _logger.Log(spawnLengths.Trim());
            }
        }

        /// <summary>
        /// Retrieve the total active objects in this factory.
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
        /// Destroy all generated object types.
        /// </summary>
        public void Clear()
        {
            if (_objects != null && _objects.Count > 0)
            {
                // Only the references are dropped. Objects are not released, so any still handed
                // out keep Active true and go on working.
                _objects.Clear();
            }
        }

        /// <summary>
        /// Clean up used elements in this pool.
        /// </summary>
        /// <remarks>
        /// Since this class is a class, there is no release happening on spawn; we don't want to exclude
        /// this implementation so it is done now.
        /// </remarks>
        public void CleanUpUsedElements()
        {
            // Active objects are released but remain in the list for reuse.
            for (int count = _objects.Count, index = 0; index < count; index++)
            {
                T spawn = _objects[index];

                if (spawn != null && spawn.Active)
                {
                    spawn.Release();
                }
            }
        }
    }
}
