/*
 * Declares an exception type that only forwards a message, and optionally a cause, to Exception.
 */
using System;
namespace RALLAVIA.Admin.ServiceModel.Exceptions
{

    public class ProcessCallbackInstanceException : Exception
    {
        public ProcessCallbackInstanceException(string message) : base(message)
        {
        }

        /// <summary>
        /// Keeps the wrapped cause as InnerException.
        /// </summary>
        public ProcessCallbackInstanceException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
