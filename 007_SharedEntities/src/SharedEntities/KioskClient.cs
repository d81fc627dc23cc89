/*
 * A WCF client proxy for the IKiosk service, built only from the configured endpoint. Its methods
 * send a social card number or message IDs through the channel and return the service's patient
 * messages, schedules, preventives or success flag unchanged.
 */
using System.ServiceModel;
using System.ServiceModel.Channels;


namespace SharedEntities
{    
    public class KioskClient : ClientBase<IKiosk>, IKiosk
    {
        public KioskClient() : base() { }
        public PatientMessageItem[] GetPatientMessages(string p_SocialCardNumber)
        {
            return this.Channel.GetPatientMessages(p_SocialCardNumber);
        }
        public PatientScheduleItem[] GetPatientSchedule(string p_SocialCardNumber)
        {
            return this.Channel.GetPatientSchedule(p_SocialCardNumber);

        }
        /// <summary>
        /// No check is made here on p_DaysQuantity; it is sent as given.
        /// </summary>
        public PatientScheduleItem[] GetPatientScheduleByQuantity(string p_SocialCardNumber, int p_DaysQuantity)
        {
            return this.Channel.GetPatientScheduleByQuantity(p_SocialCardNumber, p_DaysQuantity);
        }
        public PatientPreventiveItem[] GetPatientPreventives(string p_SocialCardNumber)
        {
            return this.Channel.GetPatientPreventives(p_SocialCardNumber);
        }
        /// <summary>
        /// One call carries every listed message ID with a single pair of read and hidden flags.
        /// </summary>
        public bool SetPatientMessageState(string[] p_MessageIDs, bool p_IsRead, bool p_IsHidden)
        {
            return this.Channel.SetPatientMessageState(p_MessageIDs, p_IsRead, p_IsHidden);
        }
    }
}
