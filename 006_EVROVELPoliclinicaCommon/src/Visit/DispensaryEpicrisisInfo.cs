/*
 * Holds the fields of a dispensary epicrisis record: free-text anamnesis, complaint, survey and
 * objective sections, an illness date, and several coded values with text counterparts. It is a
 * mutable, serializable record whose properties pass straight through to private fields without
 * validation. Coded diagnoses and their text versions are stored side by side, and nothing in the
 * class keeps each pair consistent. A caller that changes one value of a pair must decide whether
 * to update the other.
 */
namespace EVROVEL.Policlinica.Common.Visit
{
    using System;

    /// <summary>
    /// Not sealed, so it can be subclassed. Because Serializable records field names, the backing
    /// fields must keep their current names to read existing serialized data.
    /// </summary>
    [Serializable]
    public class DispensaryEpicrisisInfo
    {
        private DictionaryValue _afterEffect;
        private string _afterEffectText;
        private string _dispanseryReason;
        private string _mainDiagnosisText;
        private string _sateliteDiagnosisText;
        /// <summary>
        /// Non-nullable, so an unset illness date reads as DateTime.MinValue and cannot be told
        /// apart as missing.
        /// </summary>
        private System.DateTime _illnessDate;
        private string _complaints;
        private string _anamnesDisease;
        private string _anamnesLiving;
        private string _survey;
        private string _socialConditions;
        private string _anamnesAllergy;
        private string _objective;
        private DictionaryValue _mainDiagnosis;
        private DictionaryValue _sateliteDiagnosis;
        private DictionaryValue _staffMember;
        /// <summary>
        /// A plain Guid with no initializer or constructor, so unlike the dispensary visit record
        /// it gets no generated identifier; callers must assign it.
        /// </summary>
        private Guid _id;

        public DictionaryValue AfterEffect
        {
            get { return this._afterEffect; }
            set { this._afterEffect = value; }
        }

        public string AfterEffectText
        {
            get { return this._afterEffectText; }
            set { this._afterEffectText = value; }
        }

        public string AnamnesAllergy
        {
            get { return this._anamnesAllergy; }
            set { this._anamnesAllergy = value; }
        }

        public string AnamnesDisease
        {
            get { return this._anamnesDisease; }
            set { this._anamnesDisease = value; }
        }

        public string AnamnesLiving
        {
            get { return this._anamnesLiving; }
            set { this._anamnesLiving = value; }
        }

        public string Complaints
        {
            get { return this._complaints; }
            set { this._complaints = value; }
        }

        public string DispanseryReason
        {
            get { return this._dispanseryReason; }
            set { this._dispanseryReason = value; }
        }

        public DictionaryValue MainDiagnosis
        {
            get { return this._mainDiagnosis; }
            set { this._mainDiagnosis = value; }
        }

        public string MainDiagnosisText
        {
            get { return this._mainDiagnosisText; }
            set { this._mainDiagnosisText = value; }
        }

        public string SateliteDiagnosisText
        {
            get { return this._sateliteDiagnosisText; }
            set { this._sateliteDiagnosisText = value; }
        }

        public System.DateTime IllnessDate
        {
            get { return this._illnessDate; }
            set { this._illnessDate = value; }
        }

        public Guid Id
        {
            get { return this._id; }
            set { this._id = value; }
        }

        public string Objective
        {
            get { return this._objective; }
            set { this._objective = value; }
        }

        public string SocialConditions
        {
            get { return this._socialConditions; }
            set { this._socialConditions = value; }
        }

        public DictionaryValue StaffMember
        {
            get { return this._staffMember; }
            set { this._staffMember = value; }
        }

        public DictionaryValue SateliteDiagnosis
        {
            get { return this._sateliteDiagnosis; }
            set { this._sateliteDiagnosis = value; }
        }

        public string Survey
        {
            get { return this._survey; }
            set { this._survey = value; }
        }
    }
}
