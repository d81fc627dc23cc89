/*
 * Serializable holder for one period, with a nullable Id, start and finish dates, and a staff
 * member as DictionaryValue.
 */
using System;
using EVROVEL.Policlinica.Common.Visit.Entities;

namespace EVROVEL.Policlinica.Common.Visit
{
    [Serializable]
    public class IllnessTalonProlongData
    {
        public Guid? Id { get; set; }
        public DateTime StartDate { get; set; }
        public DateTime FinishDate { get; set; }
        public DictionaryValue StaffMember { get; set; }
    }
}
