/*
 * Declares a WCF contract for staff schedules: day types, schedule data for a date range, week
 * schedules, templates and week time bounds. Each operation that takes a staff member keys it by a
 * Guid.
 */
using System;
using System.ServiceModel;
using BusinessObjects;
using System.Data;

namespace SharedEntities
{
    [ServiceContract]
    public interface IScheduler
    {
        [OperationContract]
        DataSet GetScheduleTypes();

        [OperationContract]
        DataSet GetScheduleDayTypesTree();

        [OperationContract]
        DataSet GetScheduleData(Guid staffID, System.DateTime dtFrom, System.DateTime dtTo);

        [OperationContract]
        string SetScheduleData(System.Data.DataSet ds, Guid staffID);

        [OperationContract]
        DataSet GetWeekSchedule(DateTime weekStartDate, Guid staffID);

        [OperationContract]
        string SetWeekScheduleData(DataSet ds, Guid staffID);

        /// <summary>
        /// Returns a Guid, not a bool, despite its name.
        /// </summary>
        [OperationContract]
        Guid IsTemplateExists(Guid dayTypeID, Guid staffID);

        /// <summary>
        /// Besides the DataSet, returns minTime and maxTime through two out TimeSpan parameters.
        /// </summary>
        [OperationContract]
        System.Data.DataSet GetWeekScheduleTime(DateTime weekStartDate, Guid staffID, out TimeSpan minTime, out TimeSpan maxTime);

        [OperationContract]
        DataSet GetTemplateRowByDayOfWeek(DataSet ds, DateTime currentDate, Guid staffID);

        [OperationContract]
        void Ping();
    }
}
