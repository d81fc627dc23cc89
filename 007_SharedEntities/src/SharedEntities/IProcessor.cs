/*
 * Declares a WCF contract that covers patient search, preventive prescriptions, schedule handling,
 * talon data and preventive groups. Results come back mostly as DataSet objects. Several
 * operations take identifiers as strings rather than Guid, so callers must format them as text.
 * One operation also returns diagnoses through an out array beside its DataSet.
 */
using System;
using SharedEntities.DataPager;
using System.ServiceModel;
using System.Data;
using BusinessObjects;

namespace SharedEntities
{
    [ServiceContract]
    public interface IProcessor
    {
        /// <summary>
        /// Takes every name part, both policy fields, age and an int limit as separate positional
        /// arguments, so callers must keep them in order.
        /// </summary>
        [OperationContract]
        System.Data.DataSet FindPatient(int limit,
                                        string LastName,
                                        string FirstName,
                                        string MiddleName,
                                        string PolisSerie,
                                        string PolisNumber,
                                        int age);
        
        [OperationContract]
        void DeletePreventivesPrescriptionsForPatient(Guid ActivityID);

        /// <summary>
        /// Takes periodicity as a whole DataSet, alongside the patient and staff Guids and two
        /// DateTime values.
        /// </summary>
        [OperationContract]
        void AddPreventivesPrescriptionsForPatient
                                (Guid p_PatientId, System.Guid p_StaffID,
                                      System.DateTime p_PrescriptionDate, System.DateTime p_LastActivityDate,
                                      System.Data.DataSet Periodicity);

        [OperationContract]
        System.Data.DataSet GetScheduleTypes();
        
        [OperationContract]
        string SetScheduleData(System.Data.DataSet ds);

        [OperationContract]
        void SetPresence(string ScheduleId);

        [OperationContract]
        bool SaveWholeMonth(DateTime date);

        [OperationContract]
        string CreateScheduleForDay(DateTime date);

        [OperationContract]
        System.Data.DataSet GetScheduleStatisitic(DateTime date, string StaffMember);
        
        [OperationContract]
        DataSet GetScheduleData(System.DateTime dtFrom, System.DateTime dtTo);
        
        [OperationContract]
        System.DateTime GetFreeTime(string Patient, DateTime dt);
        
        [OperationContract]
        System.Data.DataSet GetTalonData(Guid caseId);

        [OperationContract]
        System.Data.DataSet GetAllPrevetivesByDiagnosisOfPatient(Guid p_PatientID);

        /// <summary>
        /// Like the method above, but an out Guid array gives the caller the diagnoses as a second
        /// result.
        /// </summary>
        [OperationContract]
        System.Data.DataSet GetAllPrevetivesByDiagnosisOfPatientAndRetDiagnosis(Guid p_PatientID, out Guid[] p_Diagnoses);

        [OperationContract]
        System.Data.DataSet GetCharacteristicByPriveledeCode(string privelegeCode);

        [OperationContract]
        System.Data.DataSet GetPriveledeByID(string privelegeID);

		/// <summary>
		/// Every argument here is a string except AddSchedule, IDs and dates included, so callers
		/// must convert Guids and dates to text themselves.
		/// </summary>
		[OperationContract]
		System.String PrescribePreventiveActivity(System.String StaffMemberID, System.String ServiceAreaID, System.String ActivityID, System.String FromDate, System.String ToDate, System.Boolean AddSchedule);

        
		[OperationContract]
		System.Data.DataSet GetPreventiveGroup(System.Guid groupID);

		[OperationContract]
		System.Boolean SavePreventiveGroup(System.Guid groupID, System.Guid parentID, System.String groupName, System.String groupDescr);
		
        [OperationContract]
        void Ping();

    }
}
