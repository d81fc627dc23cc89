/*
 * Holds patient identity data as a sealed, serializable record: the patient Guid, name parts,
 * birth date and three identifier strings. Properties pass straight through to their fields with
 * no validation.
 */
namespace EVROVEL.Policlinica.Common.Visit
{
    using System;

    [Serializable]
    public sealed class PatientPrivateInfo
    {
        private Guid _patientId;
        private string _firstName;
        private string _lastName;
        private string _middleName;
        /// <summary>
        /// Non-nullable, unlike the birth date in PatientShortInfo, so an unset value reads as
        /// DateTime.MinValue instead of null.
        /// </summary>
        private DateTime _birthDate;
        /// <summary>
        /// This string and the two after it are stored as given, with no format, length or
        /// emptiness check.
        /// </summary>
        private string _ambulanceCard;
        private string _ein;
        private string _snils;

        public Guid PatientId
        {
            get { return this._patientId; }
            set { this._patientId = value; }
        }

        public string FirstName
        {
            get { return this._firstName; }
            set { this._firstName = value; }
        }

        public string LastName
        {
            get { return this._lastName; }
            set { this._lastName = value; }
        }

        public string MiddleName
        {
            get { return this._middleName; }
            set { this._middleName = value; }
        }

        public DateTime BirthDate
        {
            get { return this._birthDate; }
            set { this._birthDate = value; }
        }

        public string AmbulanceCard
        {
            get { return this._ambulanceCard; }
            set { this._ambulanceCard = value; }
        }

        public string Ein
        {
            get { return this._ein; }
            set { this._ein = value; }
        }

        public string Snils
        {
            get { return this._snils; }
            set { this._snils = value; }
        }
    }
}
