using System;
using Object = UnityEngine.Object;

namespace SYBEVAN.DependencyInjection.Providers
{
    /// <summary>
    /// Each request instantiates a new clone of the prefab. A behaviour is never built through its
    /// constructor, so the provider always holds the instance it creates.
    /// </summary>
    public sealed class PrefabProvider<T> : IProvider<T> where T : SYBEVANBehaviour
    {
        private T _prefab;
        private bool _dontDestroyOnLoad;

        /// <summary>
        /// Clones the prefab, and keeps each clone across scene loads when dontDestroyOnLoad is set.
        /// </summary>
        public PrefabProvider(T prefab, bool dontDestroyOnLoad)
        {
            _prefab = prefab;
            _dontDestroyOnLoad = dontDestroyOnLoad;
        }

        public Type Contract
        {
            get { return typeof(T); }
        }

        public ProviderType Type
        {
            get { return ProviderType.Transient; }
        }

        public bool HasInstance
        {
            get { return true; }
        }

        /// <summary>
        /// Instantiates a new clone of the prefab.
        /// </summary>
        public object Create()
        {
            T instance = Object.Instantiate(_prefab);

            if (_dontDestroyOnLoad)
            {
                Object.DontDestroyOnLoad(instance);
            }

            return instance;
        }
    }
}
