/*
 * Declares a WCF contract for editing stored query definitions. It lists database objects, fields
 * and SQL data types, and it saves and updates queries with their XML text, roles and parameters.
 * It also creates and deletes stored procedures and checks existence by Guid or by name. Groups
 * and roles travel as DataSet objects. Group IDs in SaveQuery and UpdateQuery are strings, while
 * query IDs are Guid.
 */
using System;
using System.ServiceModel;
using System.Data;

namespace SharedEntities
{
    [ServiceContract]
    public interface IQueryBuilder
    {
        [OperationContract]
        DataSet GetDBObjects();

        [OperationContract]
        DataSet GetUSPQueries();

        [OperationContract]
        string GetTable(Guid ObjectID);

        [OperationContract]
        DataSet GetObjectFieldsDataSet(Guid ObjectID);

        [OperationContract]
        DataSet GetRefValues(string refTable, string refField);

        [OperationContract]
        DataSet GetUSPQueriesTree();

        [OperationContract]
        Guid GetDBObjectID(string description);
        
        [OperationContract]
        DataSet GetDBColumnsDataType(string table);
        
        [OperationContract]
        DataSet GetSQLDataTypes();
        
        [OperationContract]
        string GetSQLDataTypeByNetType(string netTypeName);

        /// <summary>
        /// SaveQuery and UpdateQuery share an identical parameter list, and in both of them groupID
        /// is a string, not a Guid.
        /// </summary>
        [OperationContract]
        void SaveQuery(Guid queryID, string queryName, string queryNameAlias, string queryDescription,
            string queryXML, string groupID);

        /// <summary>
        /// SaveQueryRole takes canEdit as an int for one role, while SaveQueryRoles passes many
        /// roles at once in a DataSet.
        /// </summary>
        [OperationContract]
        void SaveQueryRole(Guid queryID, Guid roleID, int canEdit);

        [OperationContract]
        void SaveQueryRoles(Guid queryID, DataSet rolesDS);

        [OperationContract]
        DataSet GetQueryRoles(Guid queryID);

        [OperationContract]
        DataSet GetGroups(bool likeTree);

        [OperationContract]
        DataSet GetRolesList();

        [OperationContract]
        void SaveParameter(Guid queryID, DataSet parametersDS);

        [OperationContract]
        void SaveSP(string sp);

        [OperationContract]
        void DeleteSP(string spName);

        [OperationContract]
        void DeleteUSPRoles(Guid queryID);
        
        [OperationContract]
        string GetQueryXMLByID(Guid QueryID);
        
        [OperationContract]
        DataSet GetUSPGroups();
        
        [OperationContract]
        void DeleteUSPParams(Guid queryID);

        /// <summary>
        /// Takes both the query Guid and the stored procedure name, so callers must supply both to
        /// delete one query.
        /// </summary>
        [OperationContract]
        void DeleteUSPQuery(Guid queryID, string spName);

        [OperationContract]
        void UpdateQuery(Guid queryID, string queryName, string queryNameAlias, string queryDescription,
            string queryXML, string groupID);

        /// <summary>
        /// Four existence checks follow: by query Guid, by query name, by object name and by stored
        /// procedure name, each returning bool.
        /// </summary>
        [OperationContract]
        bool IsQueryExist(Guid queryID);

        [OperationContract]
        bool IsQueryExistByName(string spName);

        [OperationContract]
        bool IsObjectExistByName(string objectName);

        [OperationContract]
        bool IsSPExist(string spName);

        [OperationContract]
        DataSet GetComboRefValues(string table, string field);

        [OperationContract]
        bool IsQueryReportExist(Guid queryID);

        [OperationContract]
        void Ping();
    }
}
