/*
 * Data contract reporting a save result. Only Fault is serialized, and IsSuccess is computed on
 * each side from whether Fault is null.
 */
using System.Runtime.Serialization;
using System.ServiceModel;

namespace EVROVEL.Policlinica.Common.Visit
{
    [DataContractAttribute]
    public sealed class SaveVisitStatus
    {
        [DataMember]
        public string Fault { get; set; }

        public bool IsSuccess {
            get { return Fault == null; }
        }
    }
}
