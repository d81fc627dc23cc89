/*
 * Serializable exception carrying a message and, optionally, an inner exception, both passed
 * straight to Exception.
 */
using System;

namespace EVROVEL.Policlinica.Common
{
    [Serializable]
    public class DataLayerException : Exception
    {
        public DataLayerException(String message)
            : base(message)
        {
        }

        public DataLayerException(String message, Exception exception)
            : base(message, exception)
        {
        }
    }
}
