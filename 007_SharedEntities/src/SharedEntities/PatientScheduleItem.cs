using System.Runtime.Serialization;

namespace SharedEntities
{
    /// <summary>
    /// Kiosk schedule item sent over WCF; like PatientPreventiveItem, every field is a plain string.
    /// </summary>
    [DataContract]
    public class PatientScheduleItem
    {
        [DataMember]
        public string ScheduleDate { get; set; }
        [DataMember]
        public string ScheduleSummary { get; set; }
    }
}
