/*
 * Declares a WCF contract of per-patient lookups, each keyed by a social card number string and
 * returning an array of typed items.
 */
using System.ServiceModel;

namespace SharedEntities
{
    [ServiceContract]
    public interface IKiosk
    {
        [OperationContract]
        PatientMessageItem[] GetPatientMessages(string p_SocialCardNumber);
        [OperationContract]
        PatientScheduleItem[] GetPatientSchedule(string p_SocialCardNumber);
        [OperationContract]
        PatientScheduleItem[] GetPatientScheduleByQuantity(string p_SocialCardNumber, int p_DaysQuantity);
        [OperationContract]
        PatientPreventiveItem[] GetPatientPreventives(string p_SocialCardNumber);
        /// <summary>
        /// Takes a batch of message IDs but a single read flag and a single hidden flag for the
        /// whole batch.
        /// </summary>
        [OperationContract]
        bool SetPatientMessageState(string[] p_MessageIDs, bool p_IsRead, bool p_IsHidden);
    }
}
