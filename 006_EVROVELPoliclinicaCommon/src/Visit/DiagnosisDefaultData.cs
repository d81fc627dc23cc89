/*
 * Serializable pairing of a main diagnosis id with a diagnosis dictionary entry and a date.
 */
using System;

namespace EVROVEL.Policlinica.Common.Visit
{
    [Serializable]
    public sealed class DiagnosisDefaultData
    {
        public Guid MainDiagnosisId { get; set; }

        public DictionaryValue Diagnosis { get; set; }

        public DateTime Date { get; set; }
    }
}
