/*
 * Serializable aggregate of one visit. The constructor creates the patient, talon and state parts
 * and marks the visit valid, while Diagnosis, Epicrisis, IllnessTalon and Prescriptions stay null
 * until set.
 */
using System;

namespace EVROVEL.Policlinica.Common.Visit
{
    [Serializable]
    public sealed class VisitInfo
    {
        public VisitInfo()
        {
            // Creating these three here means a fresh VisitInfo can use them without a null check.
            PatientInfo = new PatientPrivateInfo();
            Talon = new TalonInfo();
            State = new StateInfo();
            IsValid = true;
        }

        public PatientPrivateInfo PatientInfo { get; set; }

        public TalonInfo Talon { get; set; }

        public StateInfo State { get; set; }

        public DiagnosisInfo Diagnosis { get; set; }

        public EpicrisisInfo Epicrisis { get; set; }

        public Guid Id { get; set; }

        public IllnessTalonInfo IllnessTalon { get; set; }

        public PrescriptionInfo Prescriptions { get; set; }

        public Boolean IsValid { get; set; }

        public DateTime? NextVisitDate { get; set; }
    }
}
