using System;

namespace SYBEVAN.DependencyInjection.Exceptions
{
    /// <summary>
    /// SYBEVAN exception class used to report a "bad practice" event.
    /// </summary>
    public sealed class BadPracticeException : Exception
    {
        /// <summary>
        /// Constructor to setup the exception message.
        /// </summary>
        /// <param name="message">error message describing the other reasons</param>
        public BadPracticeException(string message) : base(message)
        { }
    }
}
