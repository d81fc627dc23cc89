/*
 * Data contracts carrying one text message. DataLayerErrorDetails can be built from a plain
 * message or from an exception.
 */
using System;
using System.Runtime.Serialization;

namespace EVROVEL.Policlinica.Common.WcfInterfaces
{
    [DataContract]
    public class BaseDetails
    {
        /// <summary>
        /// Message is the only serialized member. DataContractSerializer does not call this
        /// constructor when deserializing, so the value comes from the data.
        /// </summary>
        public BaseDetails(string message)
        {
            Message = message;
        }

        [DataMember]
        public string Message { get; set; }

        public override string ToString()
        {
            return string.Format("Message: {0}", Message);
        }
    }

    [DataContract]
    public class DataLayerErrorDetails : BaseDetails
    {
        public DataLayerErrorDetails(string message)
            :base(message)
        {
            
        }

        /// <summary>
        /// ex.ToString() includes the type, message, inner exceptions and stack trace. A null ex
        /// throws before the base constructor runs.
        /// </summary>
        public DataLayerErrorDetails(Exception ex)
            : base(ex.ToString())
        {

        }
    }
}
