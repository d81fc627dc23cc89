using System.Runtime.Serialization;

namespace SharedEntities
{
    /// <summary>
    /// Kiosk message for a patient sent over WCF; the ID is what SetPatientMessageState takes.
    /// </summary>
    [DataContract]
    public class PatientMessageItem
    {
        [DataMember]
        public string MessageID { get; set; }
        [DataMember]
        public string MessageText { get; set; }
    }
}
