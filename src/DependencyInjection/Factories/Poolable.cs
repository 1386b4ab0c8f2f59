namespace SYBEVAN.DependencyInjection.Factories
{
    /// <summary>
    /// Basic implementation of IPoolable; good for plain C# classes that need to be pooled.
    /// </summary>
    public abstract class Poolable : IPoolable
    {
        /// <summary>
        /// Internal flag to show whether this is in use.
        /// </summary>
        protected bool _active;

        /// <summary>
        /// Is this class currently in use; false it is available.
        /// </summary>
        public bool Active
        {
            // Read-only. Only Create and Release change it, and a new instance starts inactive
            // because the field defaults to false.
            get { return _active; }
        }

        /// <summary>
        /// Implementation of IPoolable; set _active = true.
        /// </summary>
        public virtual void Create()
        {
            _active = true;
        }

        /// <summary>
        /// Implementation of IPoolable; set _active = false.
        /// </summary>
        public virtual void Release()
        {
            _active = false;
        }
    }
}
