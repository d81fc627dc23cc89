/*
 * Serializable yearly epicrisis record holding diagnoses, disability, illness day counts,
 * free-text assessments and the two staff members tied to it.
 */
using System;

namespace EVROVEL.Policlinica.Common.Visit
{
    [Serializable]
    public class YearlyEpicrisisInfo
    {
        public Guid Id { get; set; }

        /// <summary>
        /// CreationDate is non-nullable, so when unset it reads as DateTime.MinValue, and Year is a
        /// bare int with no range check.
        /// </summary>
        public DateTime CreationDate { get; set; }

        public int Year { get; set; }

        /// <summary>
        /// Diagnosis, SateliteDiagnosis and Disability each come as a dictionary entry plus a
        /// separate text string, and nothing here keeps each pair in step.
        /// </summary>
        public DictionaryValue Diagnosis { get; set; }
        public string DiagnosisText { get; set; }

        public DictionaryValue SateliteDiagnosis { get; set; }
        public string SateliteDiagnosisText { get; set; }

        /// <summary>
        /// Nullable, so a missing start year stays null instead of reading as 0.
        /// </summary>
        public Int32? IllnessFromYear { get; set; }

        public Int32? ObservationFromYear { get; set; }

        public String MedicalCourse { get; set; }

        public String ResultView { get; set; }

        public String Consult { get; set; }

        public String Healthed { get; set; }

        public String Job { get; set; }

        public DictionaryValue Disability { get; set; }
        public string DisabilityText { get; set; }

        /// <summary>
        /// These are plain Int32 counts, so an unset count reads as 0, not null.
        /// </summary>
        public Int32 IllnessDaysAmbulance { get; set; }

        public Int32 IllnessDaysStacionary { get; set; }

        public Int32 IllnessDaysSatelite { get; set; }

        public String HealthState { get; set; }

        public String Dynamic { get; set; }

        public String Effectivity { get; set; }

        /// <summary>
        /// Лекар, който е попълнил информацията
        /// </summary>
        public DictionaryValue StaffMember { get; set; }
        
        /// <summary>
        /// Завеждаш отделение
        /// </summary>
        public DictionaryValue StaffChiefMember { get; set; }
    }
}
