using SYBEVAN.DependencyInjection.Factories;
using SYBEVAN.DependencyInjection.Providers;

namespace SYBEVAN.DependencyInjection.Containers
{
    /// <summary>
    /// Contractor is the contract every registration is keyed by. The T of each method chooses what
    /// gets built, and it must derive from Contractor except in AsTransient.
    /// </summary>
    public interface IBinder<in Contractor>
    {
        /// <summary>
        /// Binds an instance to the container as a single instance. Best used to reference an instance that can be created not by the DI.
        /// EXAMPLE: This is used heavily in the context and SYBEVAN.cs
        /// </summary>
        /// <param name="instance"></param>
        /// <typeparam name="T"></typeparam>
        /// <returns></returns>
        IBindCondition<T> AsSingle<T>(T instance) where T : Contractor;
        
        /// <summary>
        /// Binds a Type contractee to a SINGLE object and caches the instance. This instance will have all the injections possible within the lifecycle of the container container
        /// </summary>
        /// <returns>Return has an IBindCondition to allow specific bindings in conjuction with the current binding</returns>
        IBindCondition<T> AsSingle<T>() where T : Contractor;

        /// <summary>
        /// Allows one to bind a contractor to a factory. 
        /// NOTE: This has yet to be tested in a thorough capacity. Should work for simple creations of objects.
        /// </summary>
        /// <param name="provider">A custom factory pattern can be be used in conjunction with this container</param>
        /// <typeparam name="T"></typeparam>
        /// <returns></returns>
        IBindCondition<T> ToFactory<T>(IProvider<T> provider) where T : class, Contractor;
        
        /// <summary>
        /// Allows a bind to spawn an instance of monobehaviours when requested by instantiating a prefab.
        /// </summary>
        /// <param name="prefab"></param>
        /// <param name="dontDestroyOnLoad"></param>
        /// <typeparam name="T"></typeparam>
        /// <returns></returns>
        IBindCondition<T> AsPrefab<T>(T prefab, bool dontDestroyOnLoad = false) where T : SYBEVANBehaviour;

        /// <summary>
        /// The container calls this first. It sets the contract type and the container that later
        /// registrations go into.
        /// </summary>
        void Bind<ToBind>(IContainer container);
        
        /// <summary>
        /// Defines that the binding should be created Transiently. This means that any injections that need this value, a unique instance will be created.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <returns></returns>
        IBindCondition<T> AsTransient<T>() where T : class;

        /// <summary>
        /// Allows the current binding to attach itself to any other objects that inherits the same interface or object.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <returns></returns>
        IBinder<T> Bind<T>() where T : Contractor;
    }
}
