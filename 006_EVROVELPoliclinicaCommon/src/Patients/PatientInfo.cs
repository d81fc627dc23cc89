namespace EVROVEL.Policlinica.Common.Patients
{
    using System;

    /// <summary>
    /// Информация об обследовании
    /// </summary>
    [Serializable]
    public sealed class PatientResearch
    {
        /// <summary>
        /// All values are nullable, so an unknown date or age stays null rather than a default.
        /// </summary>
        private DateTime? _date;
        private int? _age;
        private string _researchName;

        /// <summary>
        /// Возраст пациента на момент исследования
        /// </summary>
        public int? Age
        {
            get { return _age; }
            set { _age = value; }
        }

        /// <summary>
        /// Дата исследования
        /// </summary>
        public DateTime? Date
        {
            get { return _date; }
            set { _date = value; }
        }

        /// <summary>
        /// Название исследования
        /// </summary>
        public string ResearchName
        {
            get { return _researchName; }
            set { _researchName = value; }
        }
    }

    /// <summary>
    /// Информация о завершающих диагнозах
    /// </summary>
    [Serializable]
    public sealed class PatientFinalDiagnosis
    {
        /// <summary>
        /// The case id is a plain Guid and defaults to Guid.Empty until it is set.
        /// </summary>
        private Guid _id;
        private DateTime? _date;
        private int? _age;
        private string _diagnosis;
        /// <summary>
        /// Null means it is not known whether the disease is primary. Only true and false carry an
        /// answer.
        /// </summary>
        private Boolean? _isFirst; 

        /// <summary>
        /// Идентификатор случая
        /// </summary>
        public Guid Id
        {
            get { return _id; }
            set { _id = value; }
        }

        /// <summary>
        /// Возраст пациента на момент исследования
        /// </summary>
        public int? Age
        {
            get { return _age; }
            set { _age = value; }
        }

        /// <summary>
        /// Дата исследования
        /// </summary>
        public DateTime? Date
        {
            get { return _date; }
            set { _date = value; }
        }

        /// <summary>
        /// Название исследования
        /// </summary>
        public string Diagnosis
        {
            get { return _diagnosis; }
            set { _diagnosis = value; }
        }

        /// <summary>
        /// Первичность заболевания
        /// </summary>
        public Boolean? IsFirst
        {
            get { return _isFirst; }
            set { _isFirst = value; }
        }

    }

}
