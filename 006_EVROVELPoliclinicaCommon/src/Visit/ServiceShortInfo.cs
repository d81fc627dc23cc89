/*
 * Serializable service line: name and payment type as dictionary entries, an amount that defaults
 * to 0, and a nullable Id and Correction.
 */
using System;

namespace EVROVEL.Policlinica.Common.Visit
{
    [Serializable]
    public sealed class ServiceShortInfo
    {
        public Guid? Id { get; set; }

        public DictionaryValue Name { get; set; }

        public DictionaryValue PaymentType { get; set; }

        public int Ammount { get; set; }

        public int? Correction { get; set; }
    }
}
