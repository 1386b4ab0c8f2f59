using System.Collections.Generic;

namespace SYBEVAN.DependencyInjection.Factories
{
    /// <summary>
    /// Holds one MonoFactory per int key. The key is only a lookup value: two strings or types with
    /// equal hash codes map to the same factory, and a hash that was never added has no factory.
    /// </summary>
    public interface IMonoDepot<T, F> where T : SYBEVANBehaviour, IPoolable where F : MonoFactory<T>
    {
        /// <summary>
        /// Returns the reference to a whole collection of factories that can be fetched by a hash value (an integer representation of a string or typeof(T)).
        /// </summary>
        Dictionary<int, F> Depot { get; }

        /// <summary>
        /// Allows a prefab to be added to the depot as a factory object.
        /// </summary>
        /// <param name="hash">hash value represented as an integer (i.e hash.GetHashCode() in C#)</param>
        /// <param name="prefab">The mono-behaviour prefab that will be used for the instancing.</param>
        void AddFactory(int hash, T prefab);

        /// <summary>
        /// Allows a prefab to be added to the depot as a factory object with a specific initial size
        /// </summary>
        /// <param name="hash">hash value represented as an integer (i.e hash.GetHashCode() in C#)</param>
        /// <param name="prefab">The mono-behaviour prefab that will be used for the instancing.</param>
        /// <param name="initialSize">Instructs the pool to create X objects upon initialization.</param>
        void AddFactory(int hash, T prefab, int initialSize);

        /// <summary>
        /// Checks to see if the depot already has that hash value factory.
        /// </summary>
        /// <param name="hash">hash value represented as an integer (i.e hash.GetHashCode() in C#)</param>
        /// <returns>Boolean that tells whether or not, the depot already has the hash value factory</returns>
        bool Contains(int hash);

        /// <summary>
        /// Clears the entire depot and all its factories.
        /// NOTE: This will dispose all references as well.
        /// </summary>
        void Clear();


        /// <summary>
        /// Given a hash value that is represented as an integer, this function will let the factory know that the instance (1st parameter) is no longer in use. In order for it to be used again.
        /// NOTE: This is the mono-behaviour version of the normal depot.
        /// </summary>
        /// <param name="hash">hash value represented as an integer (i.e hash.GetHashCode() in C#)</param>
        /// <param name="instance"> The object that was created via Normal Spawn that is to be returned to the pool.</param>
        void Despawn(int hash, T instance);

        /// <summary>
        /// Takes an object from the factory registered under hash. Call CanSpawn first to know
        /// whether one is available.
        /// </summary>
        T Spawn(int hash);

        /// <summary>
        /// Given a hash value that is represented as an integer, this function will test to see if there are any objects in the pool to be fetched.
        /// </summary>
        /// <param name="hash">hash value represented as an integer (i.e hash.GetHashCode() in C#)</param>
        /// <returns>Will return true if a mono-behaviour instance is available</returns>
        bool CanSpawn(int hash);
    }
}
