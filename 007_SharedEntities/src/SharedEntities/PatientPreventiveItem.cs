/*
 * A data contract that carries one preventive record as three strings: date, summary and remarks.
 * Each string is serialized through its DataMember property.
 */
using System.Runtime.Serialization;

namespace SharedEntities
{
    [DataContract]
    public class PatientPreventiveItem
    {
        #region Fields
        /// <summary>
        /// The date is kept as a string, so no parsing or format check happens here.
        /// </summary>
        string preventiveDate;
        string preventiveSummary;
        string preventiveRemarks;    
        #endregion

        #region Properties
        [DataMember]
        public string PreventiveDate
        {
            get { return this.preventiveDate; }
            set { this.preventiveDate = value; }
        }
        [DataMember]
        public string PreventiveSummary
        {
            get { return this.preventiveSummary; }
            set { this.preventiveSummary = value; }
        }
       
        [DataMember]
        public string PreventiveRemarks
        {
            get { return this.preventiveRemarks; }
            set { this.preventiveRemarks = value; }
        }
        #endregion

        #region Constructors
        /// <summary>
        /// Leaves all three fields null until they are set.
        /// </summary>
        public PatientPreventiveItem()
        {

        }
        public PatientPreventiveItem(string p_PreventiveDate, string p_PreventiveDiagnosis, string p_PreventiveSummary, string p_PreventiveRemarks)            
        {
            this.preventiveDate = p_PreventiveDate;            
            this.preventiveSummary = p_PreventiveSummary;
            this.preventiveRemarks = p_PreventiveRemarks;
        }
        #endregion
    }
}
