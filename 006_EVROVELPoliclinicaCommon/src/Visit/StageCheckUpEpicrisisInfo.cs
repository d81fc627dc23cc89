/*
 * Serializable check-up epicrisis record holding dates, a diagnosis, the state and course text,
 * and the filling doctor.
 */
using System;

namespace EVROVEL.Policlinica.Common.Visit
{
    [Serializable]
    public class StageCheckUpEpicrisisInfo
    {
        public Guid Id { get; set; }

        /// <summary>
        /// These dates are non-nullable, so an unset one holds DateTime.MinValue rather than null.
        /// </summary>
        public DateTime CreationDate { get; set; }

        public DateTime CheckUpDate { get; set; }

        public DateTime IllnessStartDate { get; set; }

        public DateTime IllnessFinishDate { get; set; }

        /// <summary>
        /// The diagnosis is kept as a dictionary entry and as free text in DiagnosisText, and
        /// nothing links the two.
        /// </summary>
        public DictionaryValue Diagnosis { get; set; }
        public string DiagnosisText { get; set; }

        public String DynamicState { get; set; }

        public String MedicalCourse { get; set; }

        public DateTime IllnnessOutDate { get; set; }

        /// <summary>
        /// Лекар, който е попълнил информацията
        /// </summary>
        public DictionaryValue StaffMember { get; set; }
    }
}
