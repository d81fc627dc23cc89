/*
 * Describes one diagnosis record as a tree of serializable data objects. The outer record holds
 * coded values, a free-text clinical diagnosis, two lists of complementary diagnoses and a nested
 * dispensary block. That block in turn holds a list of visits, each with a planned and an actual
 * date. None of the classes has behavior beyond accessors, except that a new dispensary visit gets
 * its own Guid at construction. Collections are neither created nor copied: they stay null until
 * assigned, and the setters keep the caller's list, so later changes to that list show through the
 * record.
 */
namespace EVROVEL.Policlinica.Common.Visit
{
    using System;
    using System.Collections.Generic;

    [Serializable]
    public sealed class DiagnosisInfo
    {
        private DispensaryData _dispensary;
        private DictionaryValue _mkbDiagnosis;
        /// <summary>
        /// Not nullable, so an unset first date reads as DateTime.MinValue rather than null.
        /// </summary>
        private DateTime _firstDate;
        private DictionaryValue _diagnosisType;
        private DictionaryValue _injuryType;
        private string _clinicalDiagnosis;
        /// <summary>
        /// Both complementary lists are declared as IList and have no initializer, so callers must
        /// check for null before enumerating them.
        /// </summary>
        private IList<ComplementaryDiagnosisInfo> _otherDiagnosis;
        private IList<ComplementaryDiagnosisInfo> _afterEffects;
        /// <summary>
        /// A nullable identifier, so a record not yet given an Id reads null; the nested visit
        /// class instead fills its Id in its constructor.
        /// </summary>
        private Guid? _id;

        public DispensaryData Dispensary
        {
            get { return this._dispensary; }
            set { this._dispensary = value; }
        }

        public DictionaryValue MkbDiagnosis
        {
            get { return this._mkbDiagnosis; }
            set { this._mkbDiagnosis = value; }
        }

        public DateTime FirstDate
        {
            get { return this._firstDate; }
            set { this._firstDate = value; }
        }

        public DictionaryValue DiagnosisType
        {
            get { return this._diagnosisType; }
            set { this._diagnosisType = value; }
        }

        public DictionaryValue InjuryType
        {
            get { return this._injuryType; }
            set { this._injuryType = value; }
        }

        public string ClinicalDiagnosis
        {
            get { return this._clinicalDiagnosis; }
            set { this._clinicalDiagnosis = value; }
        }

        public IList<ComplementaryDiagnosisInfo> OtherDiagnosis
        {
            get { return this._otherDiagnosis; }
            set { this._otherDiagnosis = value; }
        }

        public IList<ComplementaryDiagnosisInfo> AfterEffects
        {
            get { return this._afterEffects; }
            set { this._afterEffects = value; }
        }

        public Guid? Id
        {
            get { return this._id; }
            set { this._id = value; }
        }

        /// <summary>
        /// From outside this type is referred to as DiagnosisInfo.DispensaryData. Its start and end
        /// dates are independent nullable values with no ordering check.
        /// </summary>
        [Serializable]
        public sealed class DispensaryData
        {
            private DictionaryValue _lpu;
            private DateTime? _startDate;
            private DateTime? _endDate;
            private DictionaryValue _dispensaryType;
            private DictionaryValue _dispensaryGroup;
            private DictionaryValue _dispensaryEndReason;
            /// <summary>
            /// Decimal, so a fractional yearly count is accepted; no range is checked.
            /// </summary>
            private decimal? _visitsByYear;
            /// <summary>
            /// A concrete List rather than IList, unlike the lists on the outer class, so only a
            /// List&lt;DispensaryVisitData&gt; can be assigned.
            /// </summary>
            private List<DispensaryVisitData> _visits;

            public DictionaryValue Lpu
            {
                get { return this._lpu; }
                set { this._lpu = value; }
            }

            public DateTime? StartDate
            {
                get { return this._startDate; }
                set { this._startDate = value; }
            }

            public DateTime? EndDate
            {
                get { return this._endDate; }
                set { this._endDate = value; }
            }

            public DictionaryValue DispensaryType
            {
                get { return this._dispensaryType; }
                set { this._dispensaryType = value; }
            }

            public DictionaryValue DispensaryGroup
            {
                get { return this._dispensaryGroup; }
                set { this._dispensaryGroup = value; }
            }

            public DictionaryValue DispensaryEndReason
            {
                get { return this._dispensaryEndReason; }
                set { this._dispensaryEndReason = value; }
            }

            public decimal? VisitsByYear
            {
                get { return this._visitsByYear; }
                set { this._visitsByYear = value; }
            }

            public List<DispensaryVisitData> Visits
            {
                get { return this._visits; }
                set { this._visits = value; }
            }

            [Serializable]
            public sealed class DispensaryVisitData
            {
                private Guid _id;
                private DateTime _plannedDate;
                /// <summary>
                /// The planned date is a non-nullable value, while the actual date stays null until
                /// it is set.
                /// </summary>
                private DateTime? _actualDate;

                /// <summary>
                /// Gives each new visit a distinct Guid, so visits in the list can be told apart
                /// from the moment they are created. The public setter can still overwrite it, and
                /// a serializer that restores fields without running constructors keeps the stored
                /// value.
                /// </summary>
                public DispensaryVisitData()
                {
                    this._id = Guid.NewGuid();
                }

                public Guid Id
                {
                    get { return this._id; }
                    set { this._id = value; }
                }

                public DateTime PlannedDate
                {
                    get { return this._plannedDate; }
                    set { this._plannedDate = value; }
                }

                public DateTime? ActualDate
                {
                    get { return this._actualDate; }
                    set { this._actualDate = value; }
                }
            }
        }
    }
}
