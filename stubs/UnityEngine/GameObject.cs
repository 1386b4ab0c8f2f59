// Stand-in for the Unity engine: GameObject, with only the members Program calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Holds components; only the components of an active GameObject get messages.
    /// </summary>
    public sealed class GameObject : Object
    {
        private readonly List<Component> _components = new List<Component>();
        private bool _active = true;

        internal bool KeepOnLoad;

        /// <summary>
        /// Creates an active, empty GameObject that lives until it is destroyed.
        /// </summary>
        public GameObject(string name)
        {
            this.name = name;
            Host.Live.Add(this);
        }

        /// <summary>
        /// Whether this GameObject is active.
        /// </summary>
        public bool activeSelf
        {
            get { return _active; }
        }

        internal List<Component> Components
        {
            get { return _components; }
        }

        /// <summary>
        /// Adds a new component; its serialized List fields start empty, and it wakes at once when
        /// this GameObject is active.
        /// </summary>
        public T AddComponent<T>() where T : Component
        {
            T component = (T)Attach(typeof(T));
            foreach (FieldInfo field in Host.SerializedFields(typeof(T)))
            {
                Type type = field.FieldType;
                if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>) &&
                    field.GetValue(component) == null)
                {
                    field.SetValue(component, Activator.CreateInstance(type));
                }
            }

            Wake(component);
            return component;
        }

        /// <summary>
        /// Activating wakes the components that have not woken yet.
        /// </summary>
        public void SetActive(bool value)
        {
            _active = value;
            foreach (Component component in _components.ToArray())
            {
                Wake(component);
            }
        }

        private Component Attach(Type type)
        {
            Component component = (Component)Activator.CreateInstance(type, true);
            component.gameObject = this;
            _components.Add(component);
            return component;
        }

        private void Wake(Component component)
        {
            MonoBehaviour behaviour = component as MonoBehaviour;
            if (_active && !Destroyed && behaviour != null && !behaviour.Awoken)
            {
                behaviour.Awoken = true;
                Host.Send(behaviour, "Awake");
            }
        }

        /// <summary>
        /// A new instance of each component with its serialized fields copied; a reference to one of
        /// this GameObject's components, alone or in a List, points at its clone. The stand-in
        /// activates the clone, because its host builds prefabs as inactive GameObjects, which it
        /// keeps with DontDestroyOnLoad: a prefab is an asset, and no scene load destroys it.
        /// </summary>
        internal Component Clone(Component original)
        {
            GameObject clone = new GameObject(name + "(Clone)");
            clone._active = false;
            foreach (Component component in _components)
            {
                clone.Attach(component.GetType());
            }

            for (int index = 0; index < _components.Count; index++)
            {
                foreach (FieldInfo field in Host.SerializedFields(_components[index].GetType()))
                {
                    object value = field.GetValue(_components[index]);
                    IList list = value as IList;
                    if (list != null && value.GetType().IsGenericType)
                    {
                        IList copy = (IList)Activator.CreateInstance(value.GetType());
                        foreach (object item in list)
                        {
                            copy.Add(clone.CloneOf(this, item));
                        }

                        value = copy;
                    }

                    field.SetValue(clone._components[index], clone.CloneOf(this, value));
                }
            }

            clone.SetActive(true);
            return clone._components[_components.IndexOf(original)];
        }

        private object CloneOf(GameObject source, object value)
        {
            int index = source._components.IndexOf(value as Component);
            return index >= 0 ? _components[index] : value;
        }

        internal void DestroyAll()
        {
            if (!Destroyed)
            {
                Destroyed = true;
                Host.Live.Remove(this);
                foreach (Component component in _components.ToArray())
                {
                    Destroy(component);
                }
            }
        }

        /// <summary>
        /// OnDestroy on a woken behaviour, then its coroutines end and it leaves the loop.
        /// </summary>
        internal void Destroy(Component component)
        {
            _components.Remove(component);
            MonoBehaviour behaviour = component as MonoBehaviour;
            if (!component.Destroyed)
            {
                component.Destroyed = true;
                if (behaviour is object && behaviour.Awoken)
                {
                    Host.Send(behaviour, "OnDestroy");
                }

                behaviour?.StopAllCoroutines();
            }
        }
    }
}
