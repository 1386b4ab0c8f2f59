using System;

namespace SYBEVAN.DependencyInjection.Exceptions
{
    /// <summary>
    /// SYBEVAN exception class used to report a type mismatch.
    /// </summary>
    public sealed class TypeMismatchException : Exception
    {
        /// <summary>
        /// Constructor to setup the exception message.
        /// </summary>
        /// <param name="message">error message describing the other reasons</param>
        public TypeMismatchException(string message) : base(message)
        { }
    }
}
