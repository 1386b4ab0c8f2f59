using System.Collections;
using UnityEngine;

namespace SYBEVAN.DependencyInjection
{
    /// <summary>
    /// A routine run on its behaviour. It runs until it ends or is stopped.
    /// </summary>
    public class SYBEVANCoroutine
    {
        private MonoBehaviour _owner;
        private Coroutine _coroutine;
        private bool _isRunning;

        internal SYBEVANCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            _owner = owner;
            _isRunning = true;
            _coroutine = owner.StartCoroutine(Run(routine));
        }

        /// <summary>
        /// True until the routine ends or is stopped.
        /// </summary>
        public bool IsRunning
        {
            get { return _isRunning; }
        }

        /// <summary>
        /// Stops the routine.
        /// </summary>
        public void Stop()
        {
            if (_isRunning)
            {
                _isRunning = false;
                _owner.StopCoroutine(_coroutine);
            }
        }

        protected virtual void Yielded(object value)
        {
        }

        private IEnumerator Run(IEnumerator routine)
        {
            while (_isRunning && routine.MoveNext())
            {
                Yielded(routine.Current);
                yield return routine.Current;
            }

            _isRunning = false;
        }
    }

    /// <summary>
    /// A routine that also keeps the last value of type T it yielded.
    /// </summary>
    public sealed class SYBEVANCoroutine<T> : SYBEVANCoroutine
    {
        private T _value;

        internal SYBEVANCoroutine(MonoBehaviour owner, IEnumerator routine) : base(owner, routine)
        {
        }

        /// <summary>
        /// The last value of type T the routine yielded.
        /// </summary>
        public T Value
        {
            get { return _value; }
        }

        protected override void Yielded(object value)
        {
            if (value is T typed)
            {
                _value = typed;
            }
        }
    }
}
