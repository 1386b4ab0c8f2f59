namespace SYBEVAN.DependencyInjection.Factories
{
    /// <summary>
    /// The pool treats an object with Active false as free for reuse. Release runs while the object
    /// still counts as in use, and Create runs only after injected properties are set.
    /// </summary>
    public interface IPoolable
    {
        /// <summary>
        /// Specifies whether the pool should consider an object in use or not.
        /// </summary>
        bool Active { get; }

        /// <summary>
        /// Used as a post initialization AFTER all properties are injected.
        /// So if you don't have/use properties in your Objects you better put your initializations in here.
        /// </summary>
        void Create();
       
        /// <summary>
        /// Used as a pre-cleanup prior to the object being designated as active = false;
        /// MonoBehaviour defines the Release as returning the object back to the pool to disable itself and etc.
        /// I kept this open to specific choice on how the user wants to approach it.
        /// So if you wish to not actually disable your object, but just clear any containers etc. This method should be where you do it.
        /// </summary>
        void Release();
    }
}
