/*
 * Exception type for HTTP API failures that adds no members; each constructor only forwards to
 * Exception.
 */
using System;

namespace Dravotra.CreSus.Core.Models.Models.Exceptions
{
    public class HttpApiException : Exception
    {
        public HttpApiException()
        {
        }

        public HttpApiException(string message) : base(message)
        {
        }

        public HttpApiException(string message, Exception innerException) : base(message, innerException)
        {
        }

        /// <summary>
        /// Serialization constructor, used when the exception is rebuilt from SerializationInfo.
        /// </summary>
        protected HttpApiException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context)
        {
        }
    }
}
