/*
 * Declares a WCF contract for running queries by name, by Guid, as raw SQL text or as a stored
 * procedure name. Each of these takes its parameters as a NameValue array. Every mode has a
 * DataSet form and an object-returning form, and the indicator variants return object.
 * GetQueryParameters exposes the ADO.NET SqlParameter type in the contract.
 */
using System;
using System.ServiceModel;
using System.Data.SqlClient;
using SharedEntities.DataPager;

namespace SharedEntities
{
    [ServiceContract]
    public interface IQuery
    {
        [OperationContract]
        System.Data.DataSet ExecuteQuery(System.String p_QueryName,
                               NameValue[] p_ParamDescr);

        [OperationContract]
        object ExecuteQueryScalar(string p_QueryName, NameValue[] p_ParamDescr);

        [OperationContract]
        System.Data.DataSet ExecuteQueryByID(System.Guid p_QueryId,
                                   NameValue[] p_ParamDescr);

        [OperationContract]
        object ExecuteIndicatorQueryByIDScalar(System.Guid p_QueryId,
                                   NameValue[] p_ParamDescr);

        [OperationContract]
        object ExecuteQueryByIDScalar(System.Guid p_QueryId,
                                   NameValue[] p_ParamDescr);

        [OperationContract]
        string GetCurrentUserQueryList();

        [OperationContract]
        SqlParameter[] GetQueryParameters(Guid p_QueryID);

        //Для выполнения sql-запроса из PL/SQL-формулы построения индикатора
        [OperationContract]
        System.Data.DataSet ExecuteSqlQuery(System.String p_Query, NameValue[] p_ParamDescr);

        /// <summary>
        /// Takes raw SQL text rather than a stored query name, and returns a single object instead
        /// of a DataSet.
        /// </summary>
        [OperationContract]
        object ExecuteSqlQueryScalar(System.String p_Query, NameValue[] p_ParamDescr);

        //Для выполнения хранимых процедур из PL/SQL-формулы построения индикатора
        [OperationContract]
        System.Data.DataSet ExecuteStoreProc(System.String p_SPName, NameValue[] p_ParamDescr);

        [OperationContract]
        object ExecuteStoreProcScalar(System.String p_SPName, NameValue[] p_ParamDescr);

        /// <summary>
        /// Indicator variant of the stored procedure call, with the same arguments and object
        /// return as ExecuteStoreProcScalar.
        /// </summary>
        [OperationContract]
        object ExecuteIndicatorStoreProcScalar(string p_SPName, NameValue[] p_ParamDescr);

        [OperationContract]
        void Ping();
    }

}
