namespace SYBEVAN.Logging
{
    /// <summary>
    /// Formatted logging, as string.Format takes the format and its arguments.
    /// </summary>
    public interface ISBMLog
    {
        /// <summary>
        /// Logs a message.
        /// </summary>
        void Log(string format, params object[] args);

        /// <summary>
        /// Logs an error.
        /// </summary>
        void LogError(string format, params object[] args);
    }
}
