/*
 * Wraps a diagnosis dictionary entry under its own Id, and ToString shows the diagnosis value.
 */
using System;

namespace EVROVEL.Policlinica.Common.Visit
{
    [Serializable]
    public class ComplementaryDiagnosisInfo
    {
        public Guid Id { get; set; }

        public DictionaryValue Diagnosis { get; set; }

        public override string ToString()
        {
            return Diagnosis.ToString();
        }

        public override bool Equals(Object obj)
        {
            // A DictionaryValue argument is compared with Diagnosis by Id, and any other argument
            // falls back to reference equality.
            var value = obj as DictionaryValue;
            if (ReferenceEquals(value, null))
                return base.Equals(obj);

            return Diagnosis.Equals(value);
        } 
    }
}
