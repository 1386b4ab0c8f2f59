using UnityEngine;

namespace SYBEVAN.Logging
{
    /// <summary>
    /// Logs to the engine's console.
    /// </summary>
    public sealed class SBMLog : ISBMLog
    {
        public void Log(string format, params object[] args)
        {
            Debug.LogFormat(format, args);
        }

        public void LogError(string format, params object[] args)
        {
            Debug.LogErrorFormat(format, args);
        }
    }
}
