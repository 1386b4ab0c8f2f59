/*
 * Base for pooled MonoBehaviours. Create marks the instance active and shows its game object, and
 * Release marks it inactive and hides it; the mono factory relies on that flag to tell free pool
 * entries from those in use.
 */
using UnityEngine;

namespace SYBEVAN.DependencyInjection.Factories
{
    public abstract class MonoPoolable : SYBEVANBehaviour, IPoolable
    {
        protected bool _active;

        /// <summary>
        /// Toggle to specify whether this poolable is being used or not.
        /// </summary>
        public virtual bool Active
        {
            get { return (_active); }
            set { _active = value; }
        }
        
        public virtual void Create()
        {
            _active = true;

            if (gameObject != null)
            {
                gameObject.SetActive(true);
            }
        }

        public virtual void Release()
        {
            _active = false;

            if (gameObject != null)
            {
                gameObject.SetActive(false);
            }
        }
    }
}
