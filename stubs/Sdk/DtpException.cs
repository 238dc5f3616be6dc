// Stand-in for the SDK's exception: the maker's SDK can't be had, and the library only creates
// this exception with a message.
using System;

namespace Torritix.TechHub.Sdk.Exceptions
{
    /// <summary>
    /// The exception that the platform helpers throw when the platform's data can't be used.
    /// </summary>
    public class DtpException : Exception
    {
        /// <summary>
        /// Creates an instance.
        /// </summary>
        /// <param name="message">What went wrong.</param>
        public DtpException(string message) : base(message)
        {
        }
    }
}
