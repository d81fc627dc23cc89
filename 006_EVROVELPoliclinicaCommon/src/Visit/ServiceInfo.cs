using System;

namespace EVROVEL.Policlinica.Common.Visit
{
    /// <summary>
    /// Every type reachable from here, including DictionaryValue, must also be serializable.
    /// </summary>
    [Serializable]
    public sealed class ServiceInfo
    {
        /// <summary>
        /// ServiceDate defaults to local time (DateTime.Now, not UTC) at construction. Date is not
        /// set here, so it keeps DateTime.MinValue until it is assigned.
        /// </summary>
        public ServiceInfo()
        {
            ServiceDate = DateTime.Now;
        }

        public DateTime Date { get; set; }

        public DateTime ServiceDate { get; set; }

        /// <summary>
        ///  Диагноз заболевания на момент проведения услуги
        /// </summary>
        public DictionaryValue Diagnosis { get; set; } // DictionaryValue

        /// <summary>
        /// Услуга из справочника
        /// </summary>
        public DictionaryValue Service { get; set; } // DictionaryValue

        /// <summary>
        /// Признак соответствия профиля услуги и профиля выписавшего направление
        /// </summary>
        public bool HasAssign { get; set; }

        /// <summary>
        /// Тип направления
        /// </summary>
        public DictionaryValue AssignType { get; set; }

        /// <summary>
        /// ЛПУ назначения
        /// </summary>
        public DictionaryValue SrcLpu { get; set; }

        /// <summary>
        /// ЛПУ исполнения
        /// </summary>
        public DictionaryValue DestLpu { get; set; }

        /// <summary>
        /// Специалист назначения
        /// </summary>
        public DictionaryValue SrcStaffMember { get; set; }

        /// <summary>
        /// Специалист исполнения (если есть)
        /// </summary>
        public DictionaryValue DestStaffMember { get; set; }

        public String Description { get; set; }

        /// <summary>
        /// PatientId is Guid.Empty until it is assigned.
        /// </summary>
        public Guid PatientId { get; set; }

    }
}
