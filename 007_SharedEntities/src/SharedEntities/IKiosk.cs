using System.ServiceModel;

namespace SharedEntities
{
    [ServiceContract]
    public interface IKiosk
    {
        [OperationContract]
        PatientMessageItem[] GetPatientMessages(string p_SocialCardNumber);
        PatientScheduleItem[] GetPatientSchedule(string p_SocialCardNumber);
        PatientScheduleItem[] GetPatientScheduleByQuantity(string p_SocialCardNumber, int p_DaysQuantity);
        PatientPreventiveItem[] GetPatientPreventives(string p_SocialCardNumber);
        bool SetPatientMessageState(string[] p_MessageIDs, bool p_IsRead, bool p_IsHidden);
    }
}
