/*
 * Holds one illness-talon record: open and close dates, recipient details, and coded cause, regime
 * and staff values. It also keeps one primary series-and-number entry with a list of more, and a
 * list of prolongations alongside a single pending prolongation. Properties are plain
 * pass-throughs with no validation, so nothing checks that the close date follows the open date.
 * Nothing moves NewProlong into Prolongs or the primary series entry into the extra list, so
 * keeping those in step is up to callers.
 */
namespace EVROVEL.Policlinica.Common.Visit
{
    using System;
    using System.Collections.Generic;

    [Serializable]
    public class IllnessTalonInfo
    {
        /// <summary>
        /// A plain bool, so it reads false until set and cannot express an unknown state.
        /// </summary>
        private bool _prolongByDC;
        private Guid _id;
        /// <summary>
        /// The open date is non-nullable and reads DateTime.MinValue when unset. The close date is
        /// nullable, so a talon with no close date keeps CloseDate null.
        /// </summary>
        private DateTime _openDate;
        private DateTime? _closeDate;
        /// <summary>
        /// The age is stored on its own rather than derived from any date, so it does not change
        /// when dates change.
        /// </summary>
        private int? _recipientAge;
        /// <summary>
        /// Nullable, so it reads null when the talon is not tied to a case identifier.
        /// </summary>
        private Guid? _caseId;
        private DictionaryValue _recipientSex;
        private DictionaryValue _cause;
        private IllnessTalonsSeriesAndNumbersInfo _serieAndNumber;
        /// <summary>
        /// Both lists have no initializer and are kept by reference. They are null until assigned,
        /// and changes made later through the assigned list show up here.
        /// </summary>
        private IList<IllnessTalonsSeriesAndNumbersInfo> _moreSeriesAndNumbers;
        private DictionaryValue _previousTalon;
        private DictionaryValue _regime;
        private DictionaryValue _otherStaffOpener;
        private DictionaryValue _otherStaffCloser;
        private DictionaryValue _recipient;
        private IList<IllnessTalonProlongData> _prolongs;
        private IllnessTalonProlongData _newProlong;

        public bool ProlongByDC
        {
            get { return this._prolongByDC; }
            set { this._prolongByDC = value; }
        }

        public Guid Id
        {
            get { return this._id; }
            set { this._id = value; }
        }

        public DateTime OpenDate
        {
            get { return this._openDate; }
            set { this._openDate = value; }
        }

        public DateTime? CloseDate
        {
            get { return this._closeDate; }
            set { this._closeDate = value; }
        }

        public int? RecipientAge
        {
            get { return this._recipientAge; }
            set { this._recipientAge = value; }
        }

        public Guid? CaseId
        {
            get { return this._caseId; }
            set { this._caseId = value; }
        }

        public DictionaryValue RecipientSex
        {
            get { return this._recipientSex; }
            set { this._recipientSex = value; }
        }

        public DictionaryValue Cause
        {
            get { return this._cause; }
            set { this._cause = value; }
        }

        public IllnessTalonsSeriesAndNumbersInfo SerieAndNumber
        {
            get { return this._serieAndNumber; }
            set { this._serieAndNumber = value; }
        }

        public IList<IllnessTalonsSeriesAndNumbersInfo> MoreSeriesAndNumbers
        {
            get { return this._moreSeriesAndNumbers; }
            set { this._moreSeriesAndNumbers = value; }
        }

        public DictionaryValue PreviousTalon
        {
            get { return this._previousTalon; }
            set { this._previousTalon = value; }
        }

        public DictionaryValue Regime
        {
            get { return this._regime; }
            set { this._regime = value; }
        }

        public DictionaryValue OtherStaffOpener
        {
            get { return this._otherStaffOpener; }
            set { this._otherStaffOpener = value; }
        }

        public DictionaryValue OtherStaffCloser
        {
            get { return this._otherStaffCloser; }
            set { this._otherStaffCloser = value; }
        }

        public DictionaryValue Recipient
        {
            get { return this._recipient; }
            set { this._recipient = value; }
        }

        public IList<IllnessTalonProlongData> Prolongs
        {
            get { return this._prolongs; }
            set { this._prolongs = value; }
        }

        public IllnessTalonProlongData NewProlong
        {
            get { return this._newProlong; }
            set { this._newProlong = value; }
        }
    }
}
