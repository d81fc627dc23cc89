/*
 * Serializable case record: a new flag, a result as a dictionary entry, and open and close dates
 * that stay null until set.
 */
using System;

namespace EVROVEL.Policlinica.Common.Visit
{
    [Serializable]
    public sealed class CaseInfo
    {
        public bool IsNew { get; set; }

        public DictionaryValue Result { get; set; }

        public DateTime? CloseDate { get; set; }

        public Guid Id { get; set; }

        public DateTime? OpenDate { get; set; }
    }
}
