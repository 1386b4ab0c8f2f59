using UnityEngine;

namespace SYBEVAN.Logging
{
    /// <summary>
    /// Logs to the engine's console.
    /// </summary>
    public sealed class SBMLog : ISBMLog
    {
        /// <summary>
        /// Logs a message through Debug.LogFormat.
        /// </summary>
        public void Log(string format, params object[] args)
        {
            Debug.LogFormat(format, args);
        }

        /// <summary>
        /// Logs an error through Debug.LogErrorFormat.
        /// </summary>
        public void LogError(string format, params object[] args)
        {
            Debug.LogErrorFormat(format, args);
        }
    }
}
