/*
 * Declares a WCF contract for list and tree browsing over named entities. Create, Open and
 * OpenTree take a name, a row count, a sort string and filters. Refresh, GetPage, RefreshTree,
 * GetTree and GetTotalRowCount take a Guid instead, so a caller holds an identifier between calls.
 * Filters travel as NameValue arrays, and results come back as DataSet objects or strings.
 */
using System;
using System.Collections.Generic;
using BusinessObjects;
using System.ServiceModel;
using System.Data;
using SharedEntities.DataPager;

namespace SharedEntities
{
    [ServiceContract]
    public interface ILister
    {
        [OperationContract]
        List<BaseEntity> GetAll(string entityName);
        [OperationContract]
        string Create(string Name, int Count, string ID, string[] requiredColumns, string Sort, string Filter, NameValue[] filters);
        
        /// <summary>
        /// Open takes a nullable Guid ID, unlike the string ID of Create, so a caller may pass null
        /// here.
        /// </summary>
        [OperationContract]
        string Open(string Name, int Count, Guid? ID, string[] reqiuredColumns, string Sort, string Filter, NameValue[] filters);
        
        [OperationContract]
        System.Data.DataSet Refresh(Guid HID, int Count, string ID, string[] SortNames, bool[] SortOrders, string Filter, NameValue[] filters);
        
        /// <summary>
        /// Sorting comes as two arrays, names and bool orders, rather than the single Sort string
        /// of Create and Open.
        /// </summary>
        [OperationContract]
        System.Data.DataSet GetPage(Guid ID, bool IsNext, NameValue[] filters, string[] SortNames, bool[] SortOrders);
        
        [OperationContract]
        string OpenTree(string Name, int Count, string ID, string Sort, string Filter, NameValue[] FV);

        [OperationContract]
        string RefreshTree(Guid HID, string sort);

        [OperationContract]
        DataSet GetPerentNodesByID(Guid nodeID, Guid HID);
        
        [OperationContract]
        string GetTree(Guid ID, string ParentID, string Sort);

        [OperationContract]
        System.Data.DataSet GetTreeParentsByID(Guid nodeId, string table);

        [OperationContract]
        void Ping();

        [OperationContract]
        int GetTotalRowCount(Guid ID, NameValue[] filters, string[] SortNames, bool[] SortOrders);
    }
}
