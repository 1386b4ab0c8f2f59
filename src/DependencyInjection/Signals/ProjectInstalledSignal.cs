using System;

namespace SYBEVAN.DependencyInjection.Signals
{
    /// <summary>
    /// Fired once the project context has installed and injected its bindings.
    /// </summary>
    public sealed class ProjectInstalledSignal : ISignal
    {
        /// <summary>
        /// Raised by Fire.
        /// </summary>
        public event Action Event;

        /// <summary>
        /// Calls every handler of Event.
        /// </summary>
        public void Fire()
        {
            Event?.Invoke();
        }

        /// <summary>
        /// Adds a handler of Event.
        /// </summary>
        public void Register(Action handler)
        {
            Event += handler;
        }

        /// <summary>
        /// Removes a handler of Event.
        /// </summary>
        public void UnRegister(Action handler)
        {
            Event -= handler;
        }
    }
}
