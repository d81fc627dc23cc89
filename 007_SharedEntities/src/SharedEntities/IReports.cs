/*
 * Declares a WCF contract for report data. It covers a terminal results model returned as a byte
 * array, statistics tables, diaries, coverage tables by service area, card and blank data, and
 * yearly forms. Most operations return DataSet or DataTable. SetVopDiary is the only operation
 * that takes a DataSet in, for a given month and staff member.
 */
using System;
using System.ServiceModel;
using BusinessObjects;
using System.Data;

namespace SharedEntities
{
    [ServiceContract]
    public interface IReports
    {
        [OperationContract]
        byte[] GetTerminalResultsModel(string StuffMemberId, DateTime Date, bool IsDoctor);

        [OperationContract]
        DataSet GetAmbulatoryCardData(Guid patientId);

        /// <summary>
        /// Takes three population counts as ints beside the date range, so callers supply the
        /// total, adult and child figures separately.
        /// </summary>
        [OperationContract]
        DataTable GetStatistics(Guid lpuID,
                                DateTime reportBeginDate,
                                DateTime reportEndDate,
                                int statPopulTotal,
                                int statPopulAdult,
                                int statPopulChild);
        
        /// <summary>
        /// Takes the same inputs as GetStatistics, plus a department Guid.
        /// </summary>
        [OperationContract]
        DataTable GetDepartmentStatistics(Guid lpuID,
                                          Guid depID,
                                          DateTime reportBeginDate,
                                          DateTime reportEndDate,
                                          int statPopulTotal,
                                          int statPopulAdult,
                                          int statPopulChild);
        
        /// <summary>
        /// withTotals is a flag on this diary call only; GetMopDiary has no such flag.
        /// </summary>
        [OperationContract]
        DataSet GetVopDiary(DateTime month, Guid StaffId, bool withTotals);

        [OperationContract]
        DataSet GetMopDiary(DateTime period, Guid staff);

        /// <summary>
        /// Coverage tables take the LPU code as a string, unlike the Guid lpuID of the statistics
        /// calls.
        /// </summary>
        [OperationContract]
        DataTable FluorographyCoverage_byServiceArea(string LpuCode);

        [OperationContract]
        DataTable VaccinationCoverage_byServiceArea(string LpuCode, string vaccineCode);

        [OperationContract]
        DataTable DespensaryCoverage_byServiceArea(string LpuCode, string despensaryGroup);

        [OperationContract]
        DataSet GetPassportMedicalData(Guid servAreaID);

        [OperationContract]
        void SetVopDiary(DateTime month, Guid StaffId, DataSet ds);

        [OperationContract]
        DataSet GetCommonBlankData(Guid lpuID, Guid stuffID, Guid patientID);

        [OperationContract]
        DataSet GetVaccinationCardData(Guid patientID);

        [OperationContract]
        DataSet GetDUDate(Guid diagID, Guid iD);

        [OperationContract]
        DataSet GetDUEvents(Guid dID, Guid pID);

        /// <summary>
        /// Takes a Guid array of areas with a date range, so one call can span several areas.
        /// </summary>
        [OperationContract]
        DataSet GetBookData(DateTime date1, DateTime date2, Guid[] areaID);

        [OperationContract]
        DataSet GetVisitJournalData(DateTime date1, DateTime date2, Guid[] areaID);

        /// <summary>
        /// The form calls share one shape: an int year and an LPU Guid, each returning a DataSet.
        /// </summary>
        [OperationContract]
        DataSet GetForm07Data(int year, Guid lpu);

        [OperationContract]
        DataSet GetForm08Data(int year, Guid lpu);

        [OperationContract]
        DataSet GetForm09Data(int year, Guid lpu);

        [OperationContract]
        DataSet GetForm10Data(int year, Guid lpu);

        [OperationContract]
        DataSet GetForm11Data(int year, Guid lpu);

        [OperationContract]
        DataSet GetForm12Data(int year, Guid lpu);

        [OperationContract]
        DataSet GetForm13Data(int year, Guid lpu);

        [OperationContract]
        DataSet GetForm16Data(int year, Guid lpu);

        [OperationContract]
        DataSet GetForm31Data(int year, Guid lpu);

        [OperationContract]
        DataSet GetForm34Data(int year, Guid lpu);
        
        [OperationContract]
        DataSet GetForm35Data(int year, Guid lpu);
        
        [OperationContract]
        DataSet GetForm37Data(int year, Guid lpu);
        
        [OperationContract]
        void Ping();
    }
}
