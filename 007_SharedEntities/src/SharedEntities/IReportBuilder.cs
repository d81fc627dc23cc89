using System;
using System.ServiceModel;
using System.Data;

namespace SharedEntities
{
    /// <summary>
    /// This contract is shared by client and service. Operation and parameter names form the wire
    /// contract, so renaming them breaks existing clients.
    /// </summary>
    [ServiceContract]
    public interface IReportBuilder
    {
        /// <summary>
        /// CanEdit and CanDelete are Byte, so the contract accepts any value from 0 to 255.
        /// Limiting them to flag values is up to the service.
        /// </summary>
        [OperationContract]
        int AddReportRole(Guid ReportId, Guid RoleId, Byte CanEdit, Byte CanDelete);
        
        /// <summary>
        /// Добавляет запрос в структуру отчета
        /// </summary>
        /// <param name="ReportId">Ид-р отчета</param>
        /// <param name="QueryId">Ид-р запроса</param>
        /// <returns></returns>
        [OperationContract]
        int AddReportQuery(Guid ReportId, Guid QueryId);
        
        /// <summary>
        /// Удаляет отчет, производит каскадное удаление
        /// </summary>
        /// <param name="ReportId">Ид-р отчета</param>
        /// <returns></returns>
        [OperationContract]
        int DeleteReport(Guid ReportId);
        
        /// <summary>
        /// The document content is exchanged as a string, in the same form that SaveReport accepts
        /// as ReportStream.
        /// </summary>
        [OperationContract]
        string GetDocumentStream(Guid ReportID);
        
        /// <summary>
        /// Отдает ИД-р по имени структуры отчета
        /// </summary>
        /// <param name="ReportName">Имя структуры отчета</param>
        /// <returns></returns>
        [OperationContract]
        Guid GetReportIDByName(string ReportName);
        
        /// <summary>
        /// Отдает список запросов, добавленных в структуру отчета
        /// </summary>
        /// <param name="ReportId">Ид-р отчета</param>
        /// <returns></returns>
        [OperationContract]
        System.Data.DataSet GetReportQueriesByReportId(Guid ReportId);
        
        /// <summary>
        /// Отдает список запросов и их параметров, включенных в структуру отчета
        /// </summary>
        /// <param name="ReportId">Ид-р отчета</param>
        /// <returns></returns>
        [OperationContract]
        System.Data.DataSet GetReportQueriesWithParams(Guid ReportId);
        
        /// <summary>
        /// Отдает список ролей для выбранного отчета
        /// </summary>
        /// <param name="ReportId">Ид-р отчета</param>
        /// <returns></returns>
        [OperationContract]
        System.Data.DataSet GetReportRoles(Guid ReportId);
        
        /// <summary>
        /// Отдает список структур отчетов для выбранной роли
        /// </summary>
        /// <param name="RoleId">Ид-р роли</param>
        /// <returns></returns>
        [OperationContract]
        System.Data.DataSet GetReportsByRoleID(Guid RoleId);
        
        /// <summary>
        /// Отдает список структур отчетов для выбранного пользователя
        /// </summary>
        /// <param name="UserID">Ид-р пользователя</param>
        /// <returns></returns>
        [OperationContract]
        System.Data.DataSet GetUserReports(Guid UserID);
        
        /// <summary>
        /// Производит сохранение структуры отчета
        /// </summary>
        /// <param name="ReportId">Ид-р отчета</param>
        /// <param name="ReportName">Имя структуры отчета</param>
        /// <param name="ReportDescription">Описание структуры отчета</param>
        /// <param name="ReportStream">Содержимое структуры отчета</param>
        /// <param name="ParentId">Ид-р группы</param>
        /// <returns></returns>
        [OperationContract]
        int SaveReport(Guid ReportId, string ReportName, string ReportDescription, string ReportStream, Guid ParentId);

        [OperationContract]
        DataSet GetValuesForParameter(string QueryText);

        [OperationContract]
        DataSet GetCurrentUserQueryList();

        [OperationContract]
        DataSet GetReportParams(Guid ReportId);

        [OperationContract]
        DataSet GetParamQueries(Guid ReportParamId);

        /// <summary>
        /// Value is object and QueryParams is an ArrayList of objects. Every runtime type placed in
        /// them must be known to the serializer, or the request fails before it reaches the
        /// service.
        /// </summary>
        [OperationContract]
        DataSet AddReportParam(Guid ReportId, string ParamName, string ParamDescription, int SqlTypeCode,
            string RefValue, object Value, Byte IsPublic, System.Collections.ArrayList QueryParams);

        /// <summary>
        /// ClearReportParams, ClearReportRoles and ClearReportQueries are independent calls. The
        /// contract carries no transaction flow, so each one commits or fails on its own.
        /// </summary>
        [OperationContract]
        void ClearReportParams(Guid ReportId);

        [OperationContract]
        void ClearReportRoles(Guid ReportId);

        [OperationContract]
        void ClearReportQueries(Guid ReportId);

        [OperationContract]
        void DeleteGroup(Guid GroupId);

        [OperationContract]
        void Ping();

    }
}
