/*
 * Holds a set of optional criteria, one FieldFilter per criterion, each pairing a Value with an
 * IsUsing switch. The constructor creates every FieldFilter, and the properties hand out or
 * replace those objects. ExistUsingFilter, Assign and ToString then walk the same eighteen fields
 * in the same fixed order. ExistUsingFilter and ToString read only the active criteria, while
 * Assign copies both parts of each one. A new criterion has to be added to the field list, the
 * constructor and each of these three methods, or that step will silently leave it out.
 */
using System;
using System.Text;

namespace EVROVEL.Policlinica.Common.Population
{
    /// <summary>
    /// Binary serialization writes every FieldFilter field, so FieldFilter must itself be
    /// serializable; only the change event is kept out, by its own attribute below.
    /// </summary>
    [Serializable]
    public class PopulationFilter
    {

        /// <summary>
        /// Each criterion is a separate FieldFilter object. None is null after construction, but
        /// the setters accept any reference, including null, and every method below dereferences
        /// all of them without a check.
        /// </summary>
        private FieldFilter _firstName;
        private FieldFilter _lastName;
        private FieldFilter _middleName;
        /// <summary>
        /// Date and age ranges are split into separate From and To filters, each with its own
        /// IsUsing, so either bound can be active without the other.
        /// </summary>
        private FieldFilter _birthDateFrom;
        private FieldFilter _birthDateTo;
        private FieldFilter _ageFrom;
        private FieldFilter _ageTo;
        private FieldFilter _nextVisitDateFrom;
        private FieldFilter _nextVisitDateTo;
        private FieldFilter _patientCard;
        private FieldFilter _policy;
        private FieldFilter _signalIndicatorsCount;
        private FieldFilter _area;
        private FieldFilter _cardErrorCount;
        private FieldFilter _allAreas;

        private FieldFilter _сases_Date_From;
        private FieldFilter _сases_Date_To;
        private FieldFilter _сases_FindAll;

        /// <summary>
        /// The handler takes no arguments, so a subscriber learns only that something changed, not
        /// which criterion, and has to read the filter itself.
        /// </summary>
        public delegate void PopulationFilterChangedDelegate();

        /// <summary>
        /// The getter returns the live FieldFilter object, so setting Value or IsUsing on it
        /// changes this filter directly; the setter swaps in a whole new object. Every property
        /// below works the same way.
        /// </summary>
        public FieldFilter FirstName
        {
            get { return _firstName; }
            set { _firstName = value; }
        }

        public FieldFilter LastName
        {
            get { return _lastName; }
            set { _lastName = value; }
        }

        public FieldFilter MiddleName
        {
            get { return _middleName; }
            set { _middleName = value; }
        }

        public FieldFilter BirthDateFrom
        {
            get { return _birthDateFrom; }
            set { _birthDateFrom = value; }
        }

        public FieldFilter BirthDateTo
        {
            get { return _birthDateTo; }
            set { _birthDateTo = value; }
        }

        public FieldFilter AgeFrom
        {
            get { return _ageFrom; }
            set { _ageFrom = value; }
        }

        public FieldFilter AgeTo
        {
            get { return _ageTo; }
            set { _ageTo = value; }
        }

        public FieldFilter NextVisitDateFrom
        {
            get { return _nextVisitDateFrom; }
            set { _nextVisitDateFrom = value; }
        }

        public FieldFilter NextVisitDateTo
        {
            get { return _nextVisitDateTo; }
            set { _nextVisitDateTo = value; }
        }

        public FieldFilter PatientCard
        {
            get { return _patientCard; }
            set { _patientCard = value; }
        }

        public FieldFilter Policy
        {
            get { return _policy; }
            set { _policy = value; }
        }

        public FieldFilter SignalIndicatorsCount
        {
            get { return _signalIndicatorsCount; }
            set { _signalIndicatorsCount = value; }
        }

        public FieldFilter Area
        {
            get { return _area; }
            set { _area = value; }
        }

        public FieldFilter CardErrorCount
        {
            get { return _cardErrorCount; }
            set { _cardErrorCount = value; }
        }

        public FieldFilter AllAreas
        {
            get { return _allAreas; }
            set { _allAreas = value; }
        }

        public FieldFilter Cases_Date_From
        {
            get { return _сases_Date_From; }
            set { _сases_Date_From = value; }
        }

        public FieldFilter Cases_Date_To
        {
            get { return _сases_Date_To; }
            set { _сases_Date_To = value; }
        }

        public FieldFilter Cases_FindAll
        {
            get { return _сases_FindAll; }
            set { _сases_FindAll = value; }
        }

        /// <summary>
        /// The field: target keeps the event's backing delegate out of serialization, so
        /// subscribers are not written out and a deserialized filter starts with no handlers.
        /// </summary>
        [field: NonSerialized]
        public event PopulationFilterChangedDelegate PopulationFilerChanged;
        
        /// <summary>
        /// Gives each criterion its own FieldFilter, so two criteria never share an object and the
        /// other methods can read IsUsing on a new instance without null checks; the starting Value
        /// and IsUsing come from FieldFilter's own constructor.
        /// </summary>
        public PopulationFilter()
        {

            _firstName = new FieldFilter();
            _lastName = new FieldFilter();
            _middleName = new FieldFilter();
            _birthDateFrom = new FieldFilter();
            _birthDateTo = new FieldFilter();
            _ageFrom = new FieldFilter();
            _ageTo = new FieldFilter();
            _nextVisitDateFrom = new FieldFilter();
            _nextVisitDateTo = new FieldFilter();
            _patientCard = new FieldFilter();
            _policy = new FieldFilter();
            _signalIndicatorsCount = new FieldFilter();
            _area = new FieldFilter();
            _cardErrorCount = new FieldFilter();
            _allAreas = new FieldFilter();
            _сases_Date_From = new FieldFilter();
            _сases_Date_To = new FieldFilter();
            _сases_FindAll = new FieldFilter();
        }

        /// <summary>
        /// Returns true when at least one of the eighteen filters has IsUsing equal to true. Every
        /// field is visited even after a match, so a null filter anywhere throws a
        /// NullReferenceException instead of being skipped.
        /// </summary>
        public bool ExistUsingFilter()
        {
            // Starts false so that a filter with no active criterion reports false; each check
            // below can only raise it to true, never lower it.
            bool result = false;
            if (_firstName.IsUsing == true)
            {
                result = true;
            }
            if (_lastName.IsUsing == true)
            {
                result = true;
            }
            if (_middleName.IsUsing == true)
            {
                result = true;
            }
            if (_birthDateFrom.IsUsing == true)
            {
                result = true;
            }
            if (_birthDateTo.IsUsing == true)
            {
                result = true;
            }
            if (_ageFrom.IsUsing == true)
            {
                result = true;
            }
            if (_ageTo.IsUsing == true)
            {
                result = true;
            }
            if (_nextVisitDateFrom.IsUsing == true)
            {
                result = true;
            }
            if (_nextVisitDateTo.IsUsing == true)
            {
                result = true;
            }
            if (_patientCard.IsUsing == true)
            {
                result = true;
            }
            if (_policy.IsUsing == true)
            {
                result = true;
            }
            if (_signalIndicatorsCount.IsUsing == true)
            {
                result = true;
            }
            if (_area.IsUsing == true)
            {
                result = true;
            }
            if (_cardErrorCount.IsUsing == true)
            {
                result = true;
            }
            if (_allAreas.IsUsing == true)
            {
                result = true;
            }
            if (_сases_Date_From.IsUsing == true)
            {
                result = true;
            }
            if (_сases_Date_To.IsUsing == true)
            {
                result = true;
            }
            if (_сases_FindAll.IsUsing == true)
            {
                result = true;
            }
            // The result does not depend on the Value of any criterion, only on the IsUsing
            // switches.
            return result;
        }

        /// <summary>
        /// Copies Value and IsUsing of each criterion from sourceFilter into this instance's
        /// existing FieldFilter objects instead of taking over the source's objects. References
        /// already obtained from this instance's properties therefore see the new values, and later
        /// changes to the source's FieldFilter objects do not reach this instance. sourceFilter is
        /// only read, and PopulationFilerChanged is not raised here, so any notification is left to
        /// the caller.
        /// </summary>
        public void Assign(ref PopulationFilter sourceFilter)
        {
            // Both halves of each pair are copied; copying only Value would leave a criterion with
            // the source's value but this instance's old on or off state.
            this.FirstName.Value = sourceFilter.FirstName.Value;
            this.FirstName.IsUsing = sourceFilter.FirstName.IsUsing;
            this.LastName.Value = sourceFilter.LastName.Value;
            this.LastName.IsUsing = sourceFilter.LastName.IsUsing;
            this.MiddleName.Value = sourceFilter.MiddleName.Value;
            this.MiddleName.IsUsing = sourceFilter.MiddleName.IsUsing;
            this.BirthDateFrom.Value = sourceFilter.BirthDateFrom.Value;
            this.BirthDateFrom.IsUsing = sourceFilter.BirthDateFrom.IsUsing;
            this.BirthDateTo.Value = sourceFilter.BirthDateTo.Value;
            this.BirthDateTo.IsUsing = sourceFilter.BirthDateTo.IsUsing;
            this.AgeFrom.Value = sourceFilter.AgeFrom.Value;
            this.AgeFrom.IsUsing = sourceFilter.AgeFrom.IsUsing;
            this.AgeTo.Value = sourceFilter.AgeTo.Value;
            this.AgeTo.IsUsing = sourceFilter.AgeTo.IsUsing;
            this.NextVisitDateFrom.Value = sourceFilter.NextVisitDateFrom.Value;
            this.NextVisitDateFrom.IsUsing = sourceFilter.NextVisitDateFrom.IsUsing;
            this.NextVisitDateTo.Value = sourceFilter.NextVisitDateTo.Value;
            this.NextVisitDateTo.IsUsing = sourceFilter.NextVisitDateTo.IsUsing;
            this.PatientCard.Value = sourceFilter.PatientCard.Value;
            this.PatientCard.IsUsing = sourceFilter.PatientCard.IsUsing;
            this.Policy.Value = sourceFilter.Policy.Value;
            this.Policy.IsUsing = sourceFilter.Policy.IsUsing;
            this.SignalIndicatorsCount.Value = sourceFilter.SignalIndicatorsCount.Value;
            this.SignalIndicatorsCount.IsUsing = sourceFilter.SignalIndicatorsCount.IsUsing;
            this.Area.Value = sourceFilter.Area.Value;
            this.Area.IsUsing = sourceFilter.Area.IsUsing;
            this.CardErrorCount.Value = sourceFilter.CardErrorCount.Value;
            this.CardErrorCount.IsUsing = sourceFilter.CardErrorCount.IsUsing;
            this.AllAreas.Value = sourceFilter.AllAreas.Value;
            this.AllAreas.IsUsing = sourceFilter.AllAreas.IsUsing;
            this.Cases_Date_From.Value = sourceFilter.Cases_Date_From.Value;
            this.Cases_Date_From.IsUsing = sourceFilter.Cases_Date_From.IsUsing;
            this.Cases_Date_To.Value = sourceFilter.Cases_Date_To.Value;
            this.Cases_Date_To.IsUsing = sourceFilter.Cases_Date_To.IsUsing;
            this.Cases_FindAll.Value = sourceFilter.Cases_FindAll.Value;
            this.Cases_FindAll.IsUsing = sourceFilter.Cases_FindAll.IsUsing;
        }

        /// <summary>
        /// Builds a text summary of the active criteria only, in field order, each as a comma, the
        /// label, an equals sign and the value. With LastName holding A and AgeFrom holding 30,
        /// both active, the result is ", lastName = A, ageFrom = 30". The leading comma and space
        /// stay in the result.
        /// </summary>
        public override string ToString()
        {
            StringBuilder result = new StringBuilder();

            if (_firstName.IsUsing == true)
            {
                // AppendFormat without a format provider formats values such as dates and numbers
                // with the current culture, and a null Value appears as nothing after the equals
                // sign.
                result.AppendFormat(", firstName = {0}", _firstName.Value);
            }

            if (_lastName.IsUsing == true)
            {
                result.AppendFormat(", lastName = {0}", _lastName.Value);
            }

            if (_middleName.IsUsing == true)
            {
                result.AppendFormat(", middleName = {0}", _middleName.Value);
            }

            if (_birthDateFrom.IsUsing == true)
            {
                result.AppendFormat(", birthDateFrom = {0}", _birthDateFrom.Value);
            }

            if (_birthDateTo.IsUsing == true)
            {
                result.AppendFormat(", birthDateTo = {0}", _birthDateTo.Value);
            }

            if (_ageFrom.IsUsing == true)
            {
                result.AppendFormat(", ageFrom = {0}", _ageFrom.Value);
            }

            if (_ageTo.IsUsing == true)
            {
                result.AppendFormat(", ageTo = {0}", _ageTo.Value);
            }

            if (_nextVisitDateFrom.IsUsing == true)
            {
                result.AppendFormat(", nextVisitDateFrom = {0}", _nextVisitDateFrom.Value);
            }

            if (_nextVisitDateTo.IsUsing == true)
            {
                result.AppendFormat(", nextVisitDateTo = {0}", _nextVisitDateTo.Value);
            }

            if (_patientCard.IsUsing == true)
            {
                result.AppendFormat(", patientCard = {0}", _patientCard.Value);
            }

            if (_policy.IsUsing == true)
            {
                result.AppendFormat(", policy = {0}", _policy.Value);
            }

            if (_signalIndicatorsCount.IsUsing == true)
            {
                result.AppendFormat(", signalIndicatorsCount = {0}", _signalIndicatorsCount.Value);
            }

            if (_area.IsUsing == true)
            {
                result.AppendFormat(", area = {0}", _area.Value);
            }

            if (_cardErrorCount.IsUsing == true)
            {
                result.AppendFormat(", cardErrorCount = {0}", _cardErrorCount.Value);
            }

            if (_allAreas.IsUsing == true)
            {
                result.AppendFormat(", allAreas = {0}", _allAreas.Value);
            }

            // The labels for the three case filters drop the underscores of the property names, so
            // a text search for Cases_Date_From will not find them in this output.
            if (_сases_Date_From.IsUsing == true)
            {
                result.AppendFormat(", сasesDateFrom = {0}", _сases_Date_From.Value);
            }

            if (_сases_Date_To.IsUsing == true)
            {
                result.AppendFormat(", сasesDateTo = {0}", _сases_Date_To.Value);
            }

            if (_сases_FindAll.IsUsing == true)
            {
                result.AppendFormat(", сasesFindAll = {0}", _сases_FindAll.Value);
            }

            // Returns an empty string, not null, when no criterion is active.
            return result.ToString();
        }

    }
}
