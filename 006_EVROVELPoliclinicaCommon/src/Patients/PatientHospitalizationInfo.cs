using System;

namespace EVROVEL.Policlinica.Common.Patients
{
    /// <summary>
    /// Класс, содержит информацию о больничном пациента
    /// </summary>
    [Serializable]
    public sealed class PatientHospitalizationInfo
    {
        /// <summary>
        /// Nullable, so a stay with an unknown start can still be held.
        /// </summary>
        private DateTime? _startDate;
        
        /// <summary>
        /// Null end date can stand for a stay with no recorded end; no check keeps it after
        /// StartDate.
        /// </summary>
        private DateTime? _endDate;
        
        private string _lpuName;

        /// <summary>
        /// Непосредственно стационар, в котором находится пациент
        /// </summary>
        public string LpuName {
            get { return _lpuName; }
            set { _lpuName = value; }
        }

        /// <summary>
        /// Начало пребывания в стационаре
        /// </summary>
        public DateTime? StartDate {
            get { return _startDate; }
            set { _startDate = value; }
        }

        /// <summary>
        /// Конец пребывания в стационаре
        /// </summary>
        public DateTime? EndDate {
            get { return _endDate; }
            set { _endDate = value; }
        }
    }
}
