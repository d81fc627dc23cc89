/*
 * Exception derived from ClientException whose constructors only forward a message and optional
 * inner exception to the base.
 */
using System;
using System.Configuration;

namespace EVROVEL.Policlinica.ClientSide.Interface.Common
{
    public class IndicatorClientException : ClientException
    {
        public IndicatorClientException(string message) : base(message)
        {
        }

        public IndicatorClientException(String message, Exception ex) : base(message, ex)
        {
        }

        /// <summary>
        /// C# overload resolution picks this overload over the Exception one for a
        /// ConfigurationErrorsException argument.
        /// </summary>
        public IndicatorClientException(String message, ConfigurationErrorsException ex) : base(message, ex)
        {
        }
    }
}
