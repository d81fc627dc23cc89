/*
 * Declares the WCF service contracts and the client proxies through which callers reach
 * scheduling, login, document, report, query, file and indicator operations, plus one serializable
 * argument type and some Office XML name constants. Each proxy derives from ClientBase of its
 * contract and also implements that contract. Every proxy method forwards its arguments to the
 * Channel property and returns the service's reply unchanged, and the proxy keeps no state beyond
 * that channel. The channel is built from an explicit binding and address, or from the
 * application's configuration file. IndicatorCalculationParemeters travels as the argument of
 * IIndicator.CalculateIndicatorValue.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.ServiceModel;
using system = System;
using BusinessObjects;
using SharedEntities.DataPager;

namespace SharedEntities
{
	/// <summary>
	/// Proxy for IScheduler. The base class creates and opens its channel on the first call. If a
	/// call faults, the channel enters the Faulted state, later calls fail, and a new
	/// SchedulerClient must be created.
	/// </summary>
	public class SchedulerClient : System.ServiceModel.ClientBase<SharedEntities.IScheduler>, SharedEntities.IScheduler
	{
		/// <summary>
		/// Builds the channel from the given binding and address, so no configuration file entry is
		/// read.
		/// </summary>
		public SchedulerClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : base(binding, remoteAddress)
		{
		}

		/// <summary>
		/// Uses the endpoint configured for IScheduler in the application's configuration file. The
		/// base class throws if there is no such endpoint or more than one.
		/// </summary>
		public SchedulerClient()
		{
		}

		public System.Data.DataSet GetScheduleTypes()
		{
			return this.Channel.GetScheduleTypes();
		}
		
		public System.Data.DataSet GetScheduleDayTypesTree()
		{
			return this.Channel.GetScheduleDayTypesTree();
		}

		/// <summary>
		/// Returns a Guid rather than a bool and passes it through untouched, so what a missing
		/// template yields is decided entirely by the service.
		/// </summary>
		public System.Guid IsTemplateExists(System.Guid dayTypeID, System.Guid staffID)
		{
			return this.Channel.IsTemplateExists(dayTypeID, staffID);
		}

		/// <summary>
		/// The out values come back in the reply message and are assigned when the channel call
		/// returns. If the call throws, the caller never gets to read them.
		/// </summary>
		public System.Data.DataSet GetWeekScheduleTime(System.DateTime weekStartDate, System.Guid staffID, out System.TimeSpan minTime, out System.TimeSpan maxTime)
		{
			return this.Channel.GetWeekScheduleTime(weekStartDate, staffID, out minTime, out maxTime);
		}

		public System.Data.DataSet GetScheduleData(System.Guid staffID, System.DateTime dtFrom, System.DateTime dtTo)
		{
			return this.Channel.GetScheduleData(staffID, dtFrom, dtTo);
		}

		/// <summary>
		/// The DataSet is serialized into the request, so any changes the service makes to it never
		/// reach the caller's object. Only the returned string comes back.
		/// </summary>
		public string SetScheduleData(System.Data.DataSet ds, System.Guid staffID)
		{
			return this.Channel.SetScheduleData(ds, staffID);
		}

		public System.Data.DataSet GetWeekSchedule(System.DateTime weekStartDate, System.Guid staffID)
		{
			return this.Channel.GetWeekSchedule(weekStartDate, staffID);
		}

		public string SetWeekScheduleData(System.Data.DataSet ds, System.Guid staffID)
		{
			return this.Channel.SetWeekScheduleData(ds, staffID);
		}

		/// <summary>
		/// The returned DataSet is a new deserialized object, not the ds argument, so callers must
		/// use the return value.
		/// </summary>
		public System.Data.DataSet GetTemplateRowByDayOfWeek(System.Data.DataSet ds, System.DateTime currentDate, System.Guid staffID)
		{
			return this.Channel.GetTemplateRowByDayOfWeek(ds, currentDate, staffID);
		}

		/// <summary>
		/// Forwards Ping like every proxy here. A normal return means the endpoint answered; a
		/// communication failure surfaces as an exception.
		/// </summary>
		public void Ping()
		{
			this.Channel.Ping();
		}
	}
}

namespace SharedEntities
{
	/// <summary>
	/// Proxy for ILogin, with the same channel lifetime rules as SchedulerClient.
	/// </summary>
	public class LoginClient : System.ServiceModel.ClientBase<SharedEntities.ILogin>, SharedEntities.ILogin
	{
		public LoginClient()
		{
		}
		
		public LoginClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : base(binding, remoteAddress)
		{
		}
		
		/// <summary>
		/// The password bytes are forwarded exactly as given; the proxy neither hashes nor encodes
		/// them.
		/// </summary>
		public string In(string userName, System.Byte[] passwordvalue)
		{
			return this.Channel.In(userName, passwordvalue);
		}
		
		/// <summary>
		/// The operation is not marked IsOneWay, so even this void call waits for the service's
		/// reply and still raises service faults.
		/// </summary>
		public void Out(string session)
		{
			this.Channel.Out(session);
		}
		
		public void Ping()
		{
			this.Channel.Ping();
		}
	}
}
namespace SharedEntities {
    /// <summary>
    /// Proxy for IDocument. base.Channel and this.Channel name the same property here, because the
    /// class does not redeclare it.
    /// </summary>
    public class DocumentClient : System.ServiceModel.ClientBase<SharedEntities.IDocument>, SharedEntities.IDocument {
        
        public DocumentClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public DocumentClient() {
        }
        
        public System.Collections.Generic.List<string> GetEntities() {
            return base.Channel.GetEntities();
        }
        
        public BusinessObjects.BaseEntity GetInstance(string entityName, System.Guid id) {
            return base.Channel.GetInstance(entityName, id);
        }
        
        /// <summary>
        /// The params array reaches the service as an ordinary array. For example,
        /// NewInstance(name) sends an empty array, not null.
        /// </summary>
        public BusinessObjects.BaseEntity NewInstance(string entityName, params string[] args) {
            return base.Channel.NewInstance(entityName, args);
        }
        
        /// <summary>
        /// Returns the entity as the service sends it back, as a new deserialized object. The obj
        /// passed in is not updated.
        /// </summary>
        public BusinessObjects.BaseEntity SaveInstance(string entityName, BusinessObjects.BaseEntity obj) {
            return base.Channel.SaveInstance(entityName, obj);
        }
        
        public BusinessObjects.BaseEntity DeleteInstance(string entityName, System.Guid id) {
            return base.Channel.DeleteInstance(entityName, id);
        }
        
        public System.Data.DataSet GetFieldHistory(string entityName, System.Guid id, string fieldName) {
            return base.Channel.GetFieldHistory(entityName, id, fieldName);
        }
        
        /// <summary>
        /// Fields travels as an array, so GetHistory(name, id, from, to) sends zero field names.
        /// What an empty list means is left to the service.
        /// </summary>
        public System.Data.DataSet GetHistory(string entityName, System.Guid id, System.DateTime startDate, System.DateTime endDate, params string[] fields) {
            return base.Channel.GetHistory(entityName, id, startDate, endDate, fields);
        }
        
        public void Ping() {
            base.Channel.Ping();
        }
    }
}
namespace SharedEntities
{
	/// <summary>
	/// Marked Serializable, so WCF's serializer writes the private fields rather than the
	/// properties. Renaming a field changes the message format that both ends must share.
	/// </summary>
	[Serializable]
	public class IndicatorCalculationParemeters
	{
		private System.Guid lpuId;
		private System.Guid staffMemberId;
		private System.Guid serviceAreaId;
		private System.Guid regionId;
		private System.Guid instanceId;
		private System.Guid indicatorId;
		/// <summary>
		/// Nullable, unlike the other ids, so a caller can leave the query unset. The plain Guid
		/// fields hold Guid.Empty when never assigned.
		/// </summary>
		private System.Nullable<System.Guid> queryId;
		/// <summary>
		/// Holds DateTime.MinValue if never set.
		/// </summary>
		private System.DateTime date;
		private bool useProcedure;

		public Guid LpuId
		{
			get { return lpuId; }
			set { lpuId = value; }
		}
		
		public Guid StaffMemberId
		{
			get { return staffMemberId; }
			set { staffMemberId = value; }
		}

		public Guid ServiceAreaId
		{
			get { return serviceAreaId; }
			set { serviceAreaId = value; }
		}

		public Guid RegionId
		{
			get { return regionId; }
			set { regionId = value; }
		}

		public Guid InstanceId
		{
			get { return instanceId; }
			set { instanceId = value; }
		}

		public Guid IndicatorId
		{
			get { return indicatorId; }
			set { indicatorId = value; }
		}

		public Guid? QueryId
		{
			get { return queryId; }
			set { queryId = value; }
		}

		public DateTime Date
		{
			get { return date; }
			set { date = value; }
		}
	}
}
namespace SharedEntities
{
	/// <summary>
	/// Proxy for IReportBuilder, with the same channel lifetime and configuration rules as
	/// SchedulerClient.
	/// </summary>
	public class ReportBuilderClient : System.ServiceModel.ClientBase<SharedEntities.IReportBuilder>, SharedEntities.IReportBuilder
	{
		public ReportBuilderClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : base(binding, remoteAddress)
		{
		}

		public ReportBuilderClient()
		{
		}

		/// <summary>
		/// CanEdit and CanDelete are bytes, not bools, and are forwarded unchanged. The int result
		/// comes from the service.
		/// </summary>
		public int AddReportRole(System.Guid ReportId, System.Guid RoleId, System.Byte CanEdit, System.Byte CanDelete)
		{
			return this.Channel.AddReportRole(ReportId, RoleId, CanEdit, CanDelete);
		}

		public int AddReportQuery(System.Guid ReportId, System.Guid QueryId)
		{
			return this.Channel.AddReportQuery(ReportId, QueryId);
		}

		public int DeleteReport(System.Guid ReportId)
		{
			return this.Channel.DeleteReport(ReportId);
		}

		public string GetDocumentStream(System.Guid ReportID)
		{
			return this.Channel.GetDocumentStream(ReportID);
		}

		public System.Guid GetReportIDByName(string ReportName)
		{
			return this.Channel.GetReportIDByName(ReportName);
		}

		public System.Data.DataSet GetReportQueriesByReportId(System.Guid ReportId)
		{
			return this.Channel.GetReportQueriesByReportId(ReportId);
		}

		public System.Data.DataSet GetReportQueriesWithParams(System.Guid ReportId)
		{
			return this.Channel.GetReportQueriesWithParams(ReportId);
		}

		public System.Data.DataSet GetReportRoles(System.Guid ReportId)
		{
			return this.Channel.GetReportRoles(ReportId);
		}

		public System.Data.DataSet GetReportsByRoleID(System.Guid RoleId)
		{
			return this.Channel.GetReportsByRoleID(RoleId);
		}

		public System.Data.DataSet GetUserReports(System.Guid UserID)
		{
			return this.Channel.GetUserReports(UserID);
		}

		public int SaveReport(System.Guid ReportId, string ReportName, string ReportDescription, string ReportStream, System.Guid ParentId)
		{
			return this.Channel.SaveReport(ReportId, ReportName, ReportDescription, ReportStream, ParentId);
		}

		/// <summary>
		/// QueryText is sent as a plain string; the proxy does no parsing or checking of it.
		/// </summary>
		public System.Data.DataSet GetValuesForParameter(string QueryText)
		{
			return this.Channel.GetValuesForParameter(QueryText);
		}

		/// <summary>
		/// Returns a DataSet here, whereas QueryClient's method of the same name returns a string.
		/// The two belong to separate contracts.
		/// </summary>
		public System.Data.DataSet GetCurrentUserQueryList()
		{
			return this.Channel.GetCurrentUserQueryList();
		}
		
		public System.Data.DataSet GetReportParams(System.Guid ReportId)
		{
			return this.Channel.GetReportParams(ReportId);
		}

		public System.Data.DataSet GetParamQueries(System.Guid ReportParamId)
		{
			return this.Channel.GetParamQueries(ReportParamId);
		}

		/// <summary>
		/// ArrayList is non-generic and Value is typed object, so the items and the value must be
		/// of types the serializer knows at run time.
		/// </summary>
		public System.Data.DataSet AddReportParam(System.Guid ReportId, string ParamName, string ParamDescription, int SqlTypeCode, string RefValue, object Value, System.Byte IsPublic, System.Collections.ArrayList QueryParams)
		{
			return this.Channel.AddReportParam(ReportId, ParamName, ParamDescription, SqlTypeCode, RefValue, Value, IsPublic, QueryParams);
		}

		public void ClearReportParams(System.Guid ReportId)
		{
			this.Channel.ClearReportParams(ReportId);
		}

		public void ClearReportRoles(System.Guid ReportId)
		{
			this.Channel.ClearReportRoles(ReportId);
		}

		public void ClearReportQueries(System.Guid ReportId)
		{
			this.Channel.ClearReportQueries(ReportId);
		}

		public void DeleteGroup(System.Guid GroupId)
		{
			this.Channel.DeleteGroup(GroupId);
		}

		public void Ping()
		{
			this.Channel.Ping();
		}
	}
}

namespace SharedEntities
{
	/// <summary>
	/// Proxy for IQuery. Every method forwards a name, id or text together with a NameValue
	/// parameter array.
	/// </summary>
	public class QueryClient : System.ServiceModel.ClientBase<SharedEntities.IQuery>, SharedEntities.IQuery
	{
		public QueryClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : base(binding, remoteAddress)
		{
		}

		public QueryClient()
		{
		}
		
		/// <summary>
		/// The NameValue array is forwarded as given. Once serialized, an empty array and null
		/// remain distinct.
		/// </summary>
		public System.Data.DataSet ExecuteQuery(string p_QueryName, SharedEntities.DataPager.NameValue[] p_ParamDescr)
		{
			return this.Channel.ExecuteQuery(p_QueryName, p_ParamDescr);
		}

		/// <summary>
		/// Returns object, so the scalar's runtime type must be one the serializer can send, and
		/// the caller must cast the result.
		/// </summary>
		public object ExecuteQueryScalar(string p_QueryName, SharedEntities.DataPager.NameValue[] p_ParamDescr)
		{
			return this.Channel.ExecuteQueryScalar(p_QueryName, p_ParamDescr);
		}
		
		public System.Data.DataSet ExecuteQueryByID(System.Guid p_QueryId, SharedEntities.DataPager.NameValue[] p_ParamDescr)
		{
			return this.Channel.ExecuteQueryByID(p_QueryId, p_ParamDescr);
		}
		
		public object ExecuteIndicatorQueryByIDScalar(System.Guid p_QueryId, SharedEntities.DataPager.NameValue[] p_ParamDescr)
		{
			return this.Channel.ExecuteIndicatorQueryByIDScalar(p_QueryId, p_ParamDescr);
		}
		
		public object ExecuteQueryByIDScalar(System.Guid p_QueryId, SharedEntities.DataPager.NameValue[] p_ParamDescr)
		{
			return this.Channel.ExecuteQueryByIDScalar(p_QueryId, p_ParamDescr);
		}

		public string GetCurrentUserQueryList()
		{
			return this.Channel.GetCurrentUserQueryList();
		}

		public System.Data.SqlClient.SqlParameter[] GetQueryParameters(System.Guid p_QueryID)
		{
			return this.Channel.GetQueryParameters(p_QueryID);
		}

		/// <summary>
		/// Takes query text rather than a query name or id, and forwards it unchanged.
		/// </summary>
		public System.Data.DataSet ExecuteSqlQuery(string p_Query, SharedEntities.DataPager.NameValue[] p_ParamDescr)
		{
			return this.Channel.ExecuteSqlQuery(p_Query, p_ParamDescr);
		}

		public object ExecuteSqlQueryScalar(string p_Query, SharedEntities.DataPager.NameValue[] p_ParamDescr)
		{
			return this.Channel.ExecuteSqlQueryScalar(p_Query, p_ParamDescr);
		}

		/// <summary>
		/// Takes a procedure name instead of query text. The Scalar variant below returns object in
		/// the same way as the other scalar calls.
		/// </summary>
		public System.Data.DataSet ExecuteStoreProc(string p_SPName, SharedEntities.DataPager.NameValue[] p_ParamDescr)
		{
			return this.Channel.ExecuteStoreProc(p_SPName, p_ParamDescr);
		}

		public object ExecuteStoreProcScalar(string p_SPName, SharedEntities.DataPager.NameValue[] p_ParamDescr)
		{
			return this.Channel.ExecuteStoreProcScalar(p_SPName, p_ParamDescr);
		}
		
		public object ExecuteIndicatorStoreProcScalar(string p_SPName, SharedEntities.DataPager.NameValue[] p_ParamDescr)
		{
			return this.Channel.ExecuteIndicatorStoreProcScalar(p_SPName, p_ParamDescr);
		}

		public void Ping()
		{
			this.Channel.Ping();
		}
	}
}

namespace SharedEntities
{
	[ServiceContract]
	public interface IChiefDoctor
	{
		[OperationContract]
		void StopPatientServing(System.Guid patientId, System.Guid reason, string comment);
		[OperationContract]
		void RestorePatientServing(System.Guid Id);
	}
}
namespace BusinessObjects
{
	/// <summary>
	/// Extends the non-generic IList with an entity-typed view. GetInstanceType reports an element
	/// type that the untyped list cannot express, and AddNewInstance returns the new item as a
	/// BaseEntity.
	/// </summary>
	public interface ITypedList : System.Collections.IList
	{
		// выбираемый родительский объект для списка объектов
		BaseEntity ParentObject { get; set; }

		BaseEntity AddNewInstance();

		Type GetInstanceType();
	}
}
namespace SharedEntities
{
	/// <summary>
	/// Operations name the entity by a string rather than by a type, so one contract is shared
	/// across entity kinds that are chosen at run time.
	/// </summary>
	[ServiceContract]
	public interface IDocument
	{
		[OperationContract]
		System.Collections.Generic.List<string> GetEntities();
		[OperationContract]
		BusinessObjects.BaseEntity GetInstance(string entityName, System.Guid id);
		[OperationContract]
		BusinessObjects.BaseEntity NewInstance(string entityName, params string[] args);
		[OperationContract]
		BusinessObjects.BaseEntity SaveInstance(string entityName, BusinessObjects.BaseEntity obj);
		[OperationContract]
		BusinessObjects.BaseEntity DeleteInstance(string entityName, Guid id);
		[OperationContract]
		System.Data.DataSet GetFieldHistory(string entityName, System.Guid id, string fieldName);
		[OperationContract]
		System.Data.DataSet GetHistory(string entityName, System.Guid id, DateTime startDate, DateTime endDate, params string[] fields);
		[OperationContract]
		void Ping();
	}
}
namespace SharedEntities
{
	/// <summary>
	/// Upload takes a nullable Id and returns a nullable Guid. On the wire, null stays distinct
	/// from Guid.Empty in both directions.
	/// </summary>
	[ServiceContract]
	public interface IFiles
	{
		[OperationContract]
		byte[] Download(System.Guid id);
		[OperationContract]
		System.Nullable<System.Guid> Upload(string title, string docType, string objectClass, Guid objectId, System.Nullable<System.Guid> Id, byte[] data);
		[OperationContract]
		void Ping();
	}
}
namespace DocTemplate
{
	/// <summary>
	/// Values for the mso-application processing instruction that marks an Office 2003 XML file.
	/// Its progid attribute names the application, either Word.Document or Excel.Sheet.
	/// </summary>
	public static class MsOfficeXml2003Constants
	{
		public const string _MsWordProgId = "Word.Document";
		public const string _MsExcelProgId = "Excel.Sheet";

		public const string _MsoAppInstruction = "mso-application";
		public const string _ProgIdAttribute = "progid";
	};
	/// <summary>
	/// Open Packaging relationship names. Relationship elements carry Id and Target attributes, and
	/// the hyperlink type URI marks relationships that point to hyperlinks.
	/// </summary>
	public static class OpenXmlConstants
	{
		public const string _RelationshipsNamespace = "http://schemas.openxmlformats.org/officeDocument/2006/relationships";
		public const string _HyperlinkType = "http://schemas.openxmlformats.org/officeDocument/2006/relationships/hyperlink";

		public const string _RelationshipTag = "Relationship";
		/// <summary>
		/// Lower-case id, used with _RelationshipsNamespace, is the r:id attribute through which
		/// document markup refers to a relationship. The Relationship element's own attribute is
		/// spelled Id.
		/// </summary>
		public const string _rIdAttr = "id";
		public const string _TargetAttr = "Target";
	};
}
namespace SharedEntities
{
	/// <summary>
	/// Contract for indicator calculation, value retrieval, group and indicator editing, and
	/// models. Most Calculate operations return bool, while the model operations mostly return
	/// strings.
	/// </summary>
	[ServiceContract]
	public interface IIndicator
	{
		[OperationContract]
		void Ping();
		[OperationContract]
		bool CalculateIndicatorForGroup(Guid p_GroupID, Guid p_IndicatorID);
		[OperationContract]
		bool CalculateALLIndicatorsForGroupByGorupName(string p_GroupName);
		[OperationContract]
		bool CalculateALLIndicatorsForGroup(Guid p_GroupID);
		[OperationContract]
		bool CalculateALLIndicatorsForInstanceByGroupName(string p_GroupName, Guid p_InstanceID);
		[OperationContract]
		bool CalculateALLIndicatorsForInstanceByGroup(Guid p_GroupID, Guid p_InstanceID);
		[OperationContract]
		System.Data.DataSet GetAllIndicatorsValuesByGroupAndInstance(Guid p_GroupID, Guid p_InstanceID);
		/// <summary>
		/// p_StatusFilters is passed to the service as a whole byte array; the contract gives no
		/// meaning to its bytes.
		/// </summary>
		[OperationContract]
		System.Data.DataSet GetAllIndicatorsValuesByGroupAndInstanceWithStatusFilter(Guid p_GroupID, Guid p_InstanceID, byte[] p_StatusFilters);
		[OperationContract]
		System.Data.DataSet GetAllIndicatorsValuesByGroupAndInstanceWithStatusFilterUsingKioskMesssages_Old(Guid p_GroupID, Guid p_InstanceID, byte[] p_StatusFilters);
		[OperationContract]
		System.Data.DataSet GetAllIndicatorsValuesByGroupAndInstanceWithStatusFilterUsingKioskMesssages(Guid p_GroupID, Guid p_InstanceID, byte[] p_StatusFilters);
		[OperationContract]
		int GetAllIndicatorsCountByGroupAndInstanceWithStatusFilter(Guid p_GroupID, Guid p_InstanceID, byte[] p_StatusFilters);
		[OperationContract]
		System.Data.DataSet GetIndicatorPlanValues(Guid _indicatorId, Guid _areaId, DateTime _beginDate, DateTime _endDate);
		[OperationContract]
		System.Data.DataSet GetGroupIndicatorsPlanValues(Guid _groupId, Guid _areaId, DateTime _beginDate, DateTime _endDate);
		[OperationContract]
		System.Data.DataSet GetIndicatorCalculatedValues(Guid _indicatorId, Guid _instanceId, DateTime _beginDate, DateTime _endDate);
		[OperationContract]
		System.Data.DataSet GetGroupIndicatorsCalculatedValues(Guid _groupId, Guid _instanceId, DateTime _beginDate, DateTime _endDate);
		/// <summary>
		/// Takes the whole IndicatorCalculationParemeters object, so adding a field to that class
		/// changes this operation's message.
		/// </summary>
		[OperationContract]
		string CalculateIndicatorValue(IndicatorCalculationParemeters _indicatorCalculationParemeters);
		/// <summary>
		/// The staff id is nullable, so a caller can pass null instead of a specific staff member.
		/// </summary>
		[OperationContract]
		System.Data.DataSet GetGroups(Guid? _staffMemberID);
		[OperationContract]
		System.Data.DataSet GetIndicators(Guid _groupId);
		[OperationContract]
		System.Data.DataSet GetGroupPath(Guid _indicatorId);
		[OperationContract]
		bool RemoveGroup(Guid _groupId);
		[OperationContract]
		bool RemoveIndicator(Guid _indicatorId);
		[OperationContract]
		bool AddGroup(GroupParemeters _groupParemeters);
		[OperationContract]
		bool AddIndicator(IndicatorParemeters _indicatorParemeters);
		[OperationContract]
		bool EditGroup(GroupParemeters _groupParemeters);
		[OperationContract]
		bool EditIndicator(IndicatorParemeters _indicatorParemeters);
		[OperationContract]
		System.Data.DataSet GetAreaByGroupIdAndStaffMemderId(Guid _groupId, Guid? _staffMemberID);
		[OperationContract]
		System.Data.DataSet GetAreaByIndicatorIdAndStaffMemberId(Guid _indicatorId, Guid? _staffMemberID);
		[OperationContract]
		System.Data.DataSet GetDataFromTable(string _tableName, string _where);
		[OperationContract]
		void Kiosk_SendMessage(string p_Message, Guid p_InstanceId, Guid p_IndicatorID);
		[OperationContract]
		string AddModel(Guid Id);
		[OperationContract]
		string DeleteModel(Guid ModelId);
		/// <summary>
		/// Takes fifteen positional arguments. StaffMemberId and planPersent are strings while the
		/// other ids are Guids, so callers must format those two values themselves.
		/// </summary>
		[OperationContract]
		string AddIndicatorsToModel(System.Guid ModelId, System.Guid IndicatorId, double PlanEstimation, double SeverityIndex,
			double CriticalValue, bool IsDoctor, bool IsEfficiency, string NN, bool IsNewPlan, bool IsNewResult, 
			DateTime Date, string PlanValue, string ResultValue, string StaffMemberId, string planPersent);
		[OperationContract]
		string DeleteIndicatorsFromModel(System.Guid Id);
		/// <summary>
		/// Carries much the same data as AddIndicatorsToModel, but in a different order, keyed by
		/// Id rather than ModelId, and without IsEfficiency. Match arguments by name, not by
		/// position.
		/// </summary>
		[OperationContract]
		string UpdateIndicatorInModel(System.Guid Id, double PlanEstimation, double SeverityIndex, double CriticalValue, 
			string NN, System.Guid IndicatorId, DateTime Date, string PlanValue, bool IsNewPlan, bool IsNewResult, string ResultValue,
			bool IsDoctor, string StaffMemberId, string planPersent);
		/// <summary>
		/// Returns Guid?, so the service can answer with null.
		/// </summary>
		[OperationContract]
		System.Guid? GetModel(DateTime Date);
		[OperationContract]
		System.Data.DataSet GetModelIndicators(System.Guid ModelId, DateTime Date, string StaffMemberId);
		/// <summary>
		/// IsDoctor and IsEfficiency are ints here, although AddIndicatorsToModel takes them as
		/// bools.
		/// </summary>
		[OperationContract]
		System.Data.DataSet GetIndicatorValues(System.Guid ModelId, System.Guid IndicatorId, DateTime Date, string StaffMemberId,
			int IsDoctor, int IsEfficiency);
	}
}
