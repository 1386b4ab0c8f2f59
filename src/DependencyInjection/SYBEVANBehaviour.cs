using System.Collections;
using SYBEVAN.Logging;
using SYBEVAN.Tickers;
using UnityEngine;

namespace SYBEVAN.DependencyInjection
{
    /// <summary>
    /// Base of the framework's behaviours: a logger from Awake, the shared ticker from the container
    /// that injects it, and coroutines that can be passed around.
    /// </summary>
    public abstract class SYBEVANBehaviour : MonoBehaviour, ICoroutine
    {
        protected ISBMLog _logger;
        protected ITicker _ticker;

        /// <summary>
        /// The shared ticker, which every container reaches through its root.
        /// </summary>
        [Inject]
        public ITicker Ticker
        {
            get { return _ticker; }
            set { _ticker = value; }
        }

        protected virtual void Awake()
        {
            _logger = new SBMLog();
        }

        protected virtual void OnDestroy()
        {
        }

        /// <summary>
        /// Stops this behaviour's coroutines.
        /// </summary>
        public void Dispose()
        {
            StopAllCoroutines();
        }

        /// <summary>
        /// Starts the routine on this behaviour and returns a handle that tells whether it runs.
        /// </summary>
        public SYBEVANCoroutine SYBEVANStartCoroutine(IEnumerator coroutine)
        {
            return new SYBEVANCoroutine(this, coroutine);
        }

        /// <summary>
        /// Starts the routine on this behaviour; the handle also keeps the last T it yielded.
        /// </summary>
        public SYBEVANCoroutine<T> SYBEVANStartCoroutine<T>(IEnumerator coroutine)
        {
            return new SYBEVANCoroutine<T>(this, coroutine);
        }

        protected void Log(string format, params object[] args)
        {
            _logger.Log(format, args);
        }

        protected void LogError(string format, params object[] args)
        {
            _logger.LogError(format, args);
        }
    }
}
