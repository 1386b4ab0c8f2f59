using System;

namespace SYBEVAN.DependencyInjection.Signals
{
    /// <summary>
    /// Fired once the project context has installed and injected its bindings.
    /// </summary>
    public sealed class ProjectInstalledSignal : ISignal
    {
        public event Action Event;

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
