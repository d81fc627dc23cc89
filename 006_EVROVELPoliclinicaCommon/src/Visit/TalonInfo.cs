using System;
using System.Collections.Generic;

namespace EVROVEL.Policlinica.Common.Visit
{
    /// <summary>
    /// Every type reachable from this class, including DictionaryValue, CaseInfo and
    /// ServiceShortInfo, must also be serializable, or serializing a ticket fails at runtime.
    /// </summary>
    [Serializable]
    public sealed class TalonInfo
    {
        /// <summary>
        /// Case is created here so callers can set its members without a null check. Services is
        /// not created and stays null until it is assigned.
        /// </summary>
        public TalonInfo()
        {
            Case = new CaseInfo();
        }

        public String Code { get; set; }

        /// <summary>
        /// SignDate and IsSigned are set separately, and nothing in this class keeps them
        /// consistent.
        /// </summary>
        public DateTime? SignDate { get; set; }

        public Boolean IsSigned { get; set; }

        /// <summary>
        /// Дата посещения/визита в ЛПУ
        /// </summary>
        public DateTime VisitDate { get; set; }

        /// <summary>
        ///  ЛПУ, направившее на обследование (ист ЛПУ)
        /// </summary>
        public DictionaryValue FromLpu { get; set; }

        /// <summary>
        ///  ЛПУ, обслужившее данный визит (тек ЛПУ)
        /// </summary>
        public DictionaryValue ServicedLpu { get; set; }

        /// <summary>
        /// Врач, обслуживший данный визит
        /// </summary>
        public DictionaryValue StaffMember { get; set; }

        /// <summary>
        /// Причина(повод) обращения за медицинской помощью
        /// </summary>
        public DictionaryValue AppealType { get; set; }

        /// <summary>
        /// Цель обращения за медицинской помощью
        /// </summary>
        public DictionaryValue AppealPurpose { get; set; }

        /// <summary>
        /// Цель (повод) посещения
        /// </summary>
        public DictionaryValue VisitPurpose { get; set; } // цель/повод 

        /// <summary>
        /// Особая отметка
        /// </summary>
        public DictionaryValue VisitSpecialNote { get; set; }

        /// <summary>
        /// Условия оказания медицинской помощи
        /// </summary>
        public DictionaryValue VisitPlace { get; set; }

        /// <summary>
        /// Случай обращения
        /// </summary>
        public CaseInfo Case { get; set; }

        /// <summary>
        /// Список услуг данного посещения
        /// </summary>
        public IList<ServiceShortInfo> Services { get; set; }

        /// <summary>
        /// Дата последнего визита
        /// (помощь БД)
        /// </summary>
        public DateTime? LastVisitDate { get; set; }
    }
}
