// Stand-in for the Unity engine: Component, Behaviour, MonoBehaviour and Coroutine, with only the
// members Program calls.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// A part of a GameObject.
    /// </summary>
    public class Component : Object
    {
        private GameObject _gameObject;

        /// <summary>
        /// The GameObject this component is attached to.
        /// </summary>
        public GameObject gameObject
        {
            get { return _gameObject; }
            internal set { _gameObject = value; }
        }
    }

    /// <summary>
    /// A component that can be enabled or disabled.
    /// </summary>
    public class Behaviour : Component
    {
        private bool _enabled = true;

        /// <summary>
        /// A disabled behaviour gets no Start or update messages.
        /// </summary>
        public bool enabled
        {
            get { return _enabled; }
            set { _enabled = value; }
        }

        /// <summary>
        /// Enabled, on an active GameObject.
        /// </summary>
        public bool isActiveAndEnabled
        {
            get { return enabled && gameObject.activeSelf; }
        }
    }

    /// <summary>
    /// A script: the engine calls its messages by name and steps its coroutines once a frame.
    /// </summary>
    public class MonoBehaviour : Behaviour
    {
        private readonly List<Coroutine> _coroutines = new List<Coroutine>();

        internal bool Awoken;
        internal bool Started;

        /// <summary>
        /// Runs the routine to its first yield at once, then one step a frame until it ends.
        /// </summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Coroutine coroutine = new Coroutine(routine);
            _coroutines.Add(coroutine);
            if (!routine.MoveNext())
            {
                _coroutines.Remove(coroutine);
            }

            return coroutine;
        }

        /// <summary>
        /// Stops the routine started with this same enumerator.
        /// </summary>
        public void StopCoroutine(IEnumerator routine)
        {
            _coroutines.RemoveAll(coroutine => coroutine.Routine == routine);
        }

        /// <summary>
        /// Stops the routine that StartCoroutine returned.
        /// </summary>
        public void StopCoroutine(Coroutine routine)
        {
            _coroutines.Remove(routine);
        }

        /// <summary>
        /// Stops every routine of this behaviour.
        /// </summary>
        public void StopAllCoroutines()
        {
            _coroutines.Clear();
        }

        internal void StepCoroutines()
        {
            foreach (Coroutine coroutine in _coroutines.ToArray())
            {
                if (_coroutines.Contains(coroutine) && !coroutine.Routine.MoveNext())
                {
                    _coroutines.Remove(coroutine);
                }
            }
        }
    }

    /// <summary>
    /// A running routine, as StartCoroutine returns it.
    /// </summary>
    public sealed class Coroutine
    {
        internal readonly IEnumerator Routine;

        internal Coroutine(IEnumerator routine)
        {
            Routine = routine;
        }
    }
}
