/*
 * Holds one patient's name, birth and next-visit dates, identifier and several document numbers as
 * a serializable record. Every property reads and writes its own backing field directly, with no
 * validation or change notification, so null strings, null dates and an empty Guid are all kept as
 * given.
 */
using System;
namespace EVROVEL.Policlinica.Common.Population {
    /// <summary>
    /// Объект, характкризующий пациента
    /// </summary>
    [Serializable]
    public class PopulationObject {

        /// <summary>
        /// Частное имя
        /// </summary>
        private String _firstName;

        /// <summary>
        /// Фамилия
        /// </summary>
        private String _lastName;

        /// <summary>
        /// Отчество
        /// </summary>
        private String _middleName;

        /// <summary>
        /// Дата рождения
        /// </summary>
        private DateTime? _birthDate;

        /// <summary>
        /// Идентификатор
        /// </summary>
        private System.Guid _id;

        /// <summary>
        /// Дата следующего посещения доктора
        /// </summary>
        private DateTime? _nextVisitDate;

        private string _patientCard;

        private string _policy;

        /// <summary>
        /// Plain int counter; the setter does not reject negative values.
        /// </summary>
        private int _signalIndicatorsCount;

        /// <summary>
        /// Номер СНИЛС
        /// </summary>
        private string _snils;

        private string _ein;

        private string _cmo;

        /// <summary>
        /// Held as an int rather than a flag, so any integer value is stored unchanged.
        /// </summary>
        private int _isNotServing;

        /// <summary>
        /// The name parts are kept separately; nothing in this class joins them into a full name.
        /// </summary>
        public string FirstName {
            get { return _firstName; }
            set { _firstName = value; }
        }

        public string LastName {
            get { return _lastName; }
            set { _lastName = value; }
        }

        public string MiddleName {
            get { return _middleName; }
            set { _middleName = value; }
        }

        public DateTime? BirthDate {
            get { return _birthDate; }
            set { _birthDate = value; }
        }

        /// <summary>
        /// Defaults to Guid.Empty until assigned, because this class never generates an identifier
        /// itself.
        /// </summary>
        public System.Guid Id {
            get { return _id; }
            set { _id = value; }
        }

        /// <summary>
        /// Null means no date is set; the class does not check this value against BirthDate or any
        /// other date.
        /// </summary>
        public DateTime? NextVisitDate {
            get { return _nextVisitDate; }
            set { _nextVisitDate = value; }
        }

        public string PatientCard {
            get { return _patientCard; }
            set { _patientCard = value; }
        }

        public string Policy {
            get { return _policy; }
            set { _policy = value; }
        }

        public int SignalIndicatorsCount {
            get { return _signalIndicatorsCount; }
            set { _signalIndicatorsCount = value; }
        }

        /// <summary>
        /// СНИЛС
        /// </summary>
        public string Snils {
            get { return _snils; }
            set { _snils = value; }
        }

        /// <summary>
        /// Номер ЕИН
        /// </summary>
        public string Ein {
            get { return _ein; }
            set { _ein = value; }
        }

        /// <summary>
        /// Номер СМО
        /// </summary>
        public string CMO {
            get { return _cmo; }
            set { _cmo = value; }
        }

        /// <summary>
        /// Отправлен на лечение в стационар
        /// </summary>
        public int IsNotServing
        {
            // Returns whatever integer was last assigned, not just 0 or 1.
            get { return _isNotServing; }
            set { _isNotServing = value; }
        }
    }
}
