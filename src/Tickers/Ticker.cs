using System.Collections.Generic;
using UnityEngine;

namespace SYBEVAN.Tickers
{
    /// <summary>
    /// The ticker shared by all containers. It joins the engine's frame loop through a behaviour on
    /// its own GameObject, kept across scene loads, and calls each object it holds for every kind of
    /// ticker the object implements.
    /// </summary>
    public sealed class Ticker : ITicker
    {
        private List<IBaseTicker> _tickers;
        private GameObject _gameObject;

        /// <summary>
        /// Creates the GameObject, kept across scene loads, through which this ticker is ticked.
        /// </summary>
        public Ticker()
        {
            _tickers = new List<IBaseTicker>();
            _gameObject = new GameObject("Ticker");
            _gameObject.AddComponent<TickerBehaviour>().Ticker = this;
            Object.DontDestroyOnLoad(_gameObject);
        }

        /// <summary>
        /// Holds the object once, however often it is added.
        /// </summary>
        public void Add(IBaseTicker tickable)
        {
            if (tickable != null && !_tickers.Contains(tickable))
            {
                _tickers.Add(tickable);
            }
        }

        /// <summary>
        /// Null, or an object not held, is ignored.
        /// </summary>
        public void Remove(IBaseTicker tickable)
        {
            _tickers.Remove(tickable);
        }

        /// <summary>
        /// Drops every object and leaves the frame loop; a second call does nothing more.
        /// </summary>
        public void Dispose()
        {
            _tickers.Clear();

            if (_gameObject != null)
            {
                Object.Destroy(_gameObject);
                _gameObject = null;
            }
        }

        /// <summary>
        /// Called from the engine's frame loop, once for each message, on its own GameObject.
        /// Objects added or removed during a tick are seen from the next message on.
        /// </summary>
        private sealed class TickerBehaviour : MonoBehaviour
        {
            public Ticker Ticker;

            private void FixedUpdate()
            {
                foreach (IBaseTicker tickable in Ticker._tickers.ToArray())
                {
                    (tickable as IFixedTickable)?.FixedTick();
                }
            }

            private void Update()
            {
                foreach (IBaseTicker tickable in Ticker._tickers.ToArray())
                {
                    (tickable as ITickable)?.Tick();

                    if (tickable is IVariableTickable variableTickable && variableTickable.ConditionalRate)
                    {
                        variableTickable.VariableTick();
                    }
                }
            }

            private void LateUpdate()
            {
                foreach (IBaseTicker tickable in Ticker._tickers.ToArray())
                {
                    (tickable as ILateTickable)?.LateTick();
                }
            }

            private void OnDrawGizmos()
            {
                foreach (IBaseTicker tickable in Ticker._tickers.ToArray())
                {
                    (tickable as IGizmoTicker)?.OnDrawGizmos();
                }
            }
        }
    }
}
