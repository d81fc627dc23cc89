/*
 * A WCF client proxy for the IReports service that forwards each report request over the
 * ClientBase channel and returns the service's result unchanged. The terminal results model comes
 * back as raw bytes, statistics and coverage reports as DataTable, and cards, diaries, journals
 * and yearly form data as DataSet. No method changes or checks its arguments, so any validation
 * error or failure comes from the channel call itself. SetVopDiary sends a DataSet to the service
 * instead of receiving one.
 */
using System;
using System.Data;
using System.ServiceModel;
using System.ServiceModel.Channels;

namespace SharedEntities
{  
    public class ReportsClient : ClientBase<IReports>, IReports
    {
        /// <summary>
        /// Uses the binding and address given in code; the parameterless constructor reads the
        /// IReports endpoint from configuration.
        /// </summary>
        public ReportsClient(Binding binding, EndpointAddress remoteAddress)
            : base(binding, remoteAddress)
        {
        }
        public ReportsClient()
            : base()
        {
        }

        #region IReports Members
       
        /// <summary>
        /// The result is an opaque byte array that nothing here reads.
        /// </summary>
        public byte[] GetTerminalResultsModel(string StuffMemberId, DateTime Date, bool IsDoctor)
        {
            return this.Channel.GetTerminalResultsModel(StuffMemberId, Date, IsDoctor);
        }

        public DataSet GetAmbulatoryCardData(Guid patientId)
        {
            return Channel.GetAmbulatoryCardData(patientId);
        }

        /// <summary>
        /// The date range and the three population counts are sent as given; nothing here checks
        /// that reportBeginDate comes before reportEndDate or that the counts are consistent.
        /// </summary>
        public DataTable GetStatistics(Guid lpuID, DateTime reportBeginDate, DateTime reportEndDate, int statPopulTotal, int statPopulAdult, int statPopulChild)
        {
            return Channel.GetStatistics(lpuID, reportBeginDate, reportEndDate, statPopulTotal, statPopulAdult, statPopulChild);
        }

        /// <summary>
        /// Takes the same arguments as GetStatistics, with depID added.
        /// </summary>
        public DataTable GetDepartmentStatistics(Guid lpuID, Guid depID, DateTime reportBeginDate, DateTime reportEndDate, int statPopulTotal, int statPopulAdult, int statPopulChild)
        {
            return Channel.GetDepartmentStatistics(lpuID, depID, reportBeginDate, reportEndDate, statPopulTotal, statPopulAdult, statPopulChild);
        }

        public DataTable FluorographyCoverage_byServiceArea(string LpuCode)
        {
            return Channel.FluorographyCoverage_byServiceArea(LpuCode);
        }

        public DataTable VaccinationCoverage_byServiceArea(string LpuCode, string vaccineCode)
        {
            return Channel.VaccinationCoverage_byServiceArea(LpuCode, vaccineCode);
        }

        public DataTable DespensaryCoverage_byServiceArea(string LpuCode, string despensaryGroup)
        {
            return Channel.DespensaryCoverage_byServiceArea(LpuCode, despensaryGroup);
        }

        public DataSet GetPassportMedicalData(Guid servAreaID)
        {
            return Channel.GetPassportMedicalData(servAreaID);
        }

        /// <summary>
        /// withTotals is sent straight to the service.
        /// </summary>
        public DataSet GetVopDiary(DateTime month, Guid StaffId, bool withTotals)
        {
            return Channel.GetVopDiary(month, StaffId, withTotals);
        }

        public DataSet GetMopDiary(DateTime period, Guid staff)
        {
            return Channel.GetMopDiary(period, staff);
        }

        /// <summary>
        /// Sends the DataSet with the same month and StaffId arguments that GetVopDiary takes. It
        /// returns nothing, so a failure shows only as an exception from the channel.
        /// </summary>
        public void SetVopDiary(DateTime month, Guid StaffId, DataSet ds)
        {
            Channel.SetVopDiary(month, StaffId, ds);
        }

        public DataSet GetCommonBlankData(Guid lpuID, Guid stuffID, Guid patientID)
        {
            return Channel.GetCommonBlankData(lpuID, stuffID, patientID);
        }
        public DataSet GetVaccinationCardData(Guid patientID)
        {
            return Channel.GetVaccinationCardData(patientID);
        }

        public DataSet GetDUDate(Guid diagID, Guid iD)
        {
            return Channel.GetDUDate(diagID, iD);
        }

        public DataSet GetDUEvents(Guid dID, Guid pID)
        {
            return Channel.GetDUEvents(dID, pID);
        }

        /// <summary>
        /// areaID is an array, so several areas go in one call; the array is sent as is, whether
        /// empty or null.
        /// </summary>
        public DataSet GetBookData(DateTime date1, DateTime date2, Guid[] areaID)
        {
            return Channel.GetBookData(date1, date2, areaID);
        }

        public DataSet GetVisitJournalData(DateTime date1, DateTime date2, Guid[] areaID)
        {
            return Channel.GetVisitJournalData(date1, date2, areaID);
        }

        #region Getters for Forms

        /// <summary>
        /// Each form getter takes a year and an lpu Guid and returns that form's DataSet; the
        /// getters differ only in which service operation they call.
        /// </summary>
        public DataSet GetForm07Data(int year, Guid lpu)
        {
            return Channel.GetForm07Data(year, lpu);
        }

        public DataSet GetForm08Data(int year, Guid lpu)
        {
            return Channel.GetForm08Data(year, lpu);
        }

        public DataSet GetForm09Data(int year, Guid lpu)
        {
            return Channel.GetForm09Data(year, lpu);
        }

        public DataSet GetForm10Data(int year, Guid lpu)
        {
            return Channel.GetForm10Data(year, lpu);
        }

        public DataSet GetForm11Data(int year, Guid lpu)
        {
            return Channel.GetForm11Data(year, lpu);
        }

        public DataSet GetForm12Data(int year, Guid lpu)
        {
            return Channel.GetForm12Data(year, lpu);
        }

        public DataSet GetForm13Data(int year, Guid lpu)
        {
            return Channel.GetForm13Data(year, lpu);
        }

        public DataSet GetForm16Data(int year, Guid lpu)
        {
            return Channel.GetForm16Data(year, lpu);
        }

        public DataSet GetForm31Data(int year, Guid lpu)
        {
            return Channel.GetForm31Data(year, lpu);
        }

        public DataSet GetForm34Data(int year, Guid lpu)
        {
            return Channel.GetForm34Data(year, lpu);
        }

        public DataSet GetForm35Data(int year, Guid lpu)
        {
            return Channel.GetForm35Data(year, lpu);
        }

        public DataSet GetForm37Data(int year, Guid lpu)
        {
            return Channel.GetForm37Data(year, lpu);
        }

        #endregion


        #region IReports Members


        /// <summary>
        /// Takes no arguments and returns no data, so the call itself is the whole exchange.
        /// </summary>
        public void Ping()
        {
            Channel.Ping();
        }

        #endregion
        #endregion
    }

}
