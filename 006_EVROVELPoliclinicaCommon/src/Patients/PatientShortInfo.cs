/*
 * Holds a flat set of patient fields as a mutable, serializable record with no behavior: name
 * parts, birth date, blood data, sex, contact details and two attachment dates. Every property
 * passes straight through to its backing field. There is no validation, defaulting or cross-field
 * check, so any combination of values can be stored. Each value-type field is nullable, so a fresh
 * instance reports null for every property until a caller sets it.
 */
namespace EVROVEL.Policlinica.Common.Patients
{
    using System;

    /// <summary>
    /// Serializable records the private fields, so renaming or retyping a backing field changes the
    /// serialized shape of existing data.
    /// </summary>
    [Serializable]
    public sealed class PatientShortInfo
    {
        private string _lastName;
        private string _firstName;
        private string _middleName;
        /// <summary>
        /// This is nullable, unlike the birth date in PatientPrivateInfo, so an unknown date stays
        /// null rather than becoming DateTime.MinValue.
        /// </summary>
        private DateTime? _birthDate;
        /// <summary>
        /// No range is checked, so any int is accepted, including zero or a negative number.
        /// </summary>
        private int? _bloodGroup;
        /// <summary>
        /// This field and the sex field have three states: true, false, or null when nothing was
        /// set.
        /// </summary>
        private bool? _rhesusFactor;
        private bool? _sex;
        private string _address;
        private string _phone;
        private bool? _liveConstantly;
        /// <summary>
        /// The attached and detached dates are set independently, and nothing requires the detached
        /// date to be later than the attached date.
        /// </summary>
        private DateTime? _attachedDate;
        private DateTime? _detachedDate;

        public string Address
        {
            get
            {
                return this._address;
            }
            set
            {
                this._address = value;
            }
        }

        public DateTime? AttachedDate
        {
            get
            {
                return this._attachedDate;
            }
            set
            {
                this._attachedDate = value;
            }
        }

        public DateTime? BirthDate
        {
            get
            {
                return this._birthDate;
            }
            set
            {
                this._birthDate = value;
            }
        }

        public int? BloodGroup
        {
            get
            {
                return this._bloodGroup;
            }
            set
            {
                this._bloodGroup = value;
            }
        }

        public DateTime? DetachedDate
        {
            get
            {
                return this._detachedDate;
            }
            set
            {
                this._detachedDate = value;
            }
        }

        public string FirstName
        {
            get
            {
                return this._firstName;
            }
            set
            {
                this._firstName = value;
            }
        }

        public bool? LiveConstantly
        {
            get
            {
                return this._liveConstantly;
            }
            set
            {
                this._liveConstantly = value;
            }
        }

        public string LastName
        {
            get
            {
                return this._lastName;
            }
            set
            {
                this._lastName = value;
            }
        }

        public string MiddleName
        {
            get
            {
                return this._middleName;
            }
            set
            {
                this._middleName = value;
            }
        }

        public string Phone
        {
            get
            {
                return this._phone;
            }
            set
            {
                this._phone = value;
            }
        }

        public bool? RhesusFactor
        {
            get
            {
                return this._rhesusFactor;
            }
            set
            {
                this._rhesusFactor = value;
            }
        }

        public bool? Sex
        {
            get
            {
                return this._sex;
            }
            set
            {
                this._sex = value;
            }
        }
    }
}
