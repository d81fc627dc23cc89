/*
 * Declares the WCF service contract through which clients reach the clinic's server data: areas,
 * population lists, patient records, attachments, state-parameter forms, epicrises, preventive
 * schemas, medical-social directions and visit talons. Every operation carries an
 * OperationContract attribute. All but two declare both SecurityAccessDeniedDetails and
 * DataLayerErrorDetails as typed faults; Logout declares none and GetPatientServingStopDate
 * declares only DataLayerErrorDetails. The contract requires a session, and Logout is marked
 * IsTerminating, so it is the last call a client can make on a channel. Many reads return untyped
 * DataSet or DataTable objects, so their column layout is fixed only by the service
 * implementation.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.ServiceModel;
using EVROVEL.Policlinica.Common.Preventives;
using EVROVEL.Policlinica.Common.Population;
using EVROVEL.Policlinica.Common.Patients;
using SharedEntities.StateParams;
using SharedEntities.Visit;
using BusinessObjects;
using EVROVEL.Policlinica.Common.Visit;
using TalonInfo = EVROVEL.Policlinica.Common.Visit.TalonInfo;

namespace EVROVEL.Policlinica.Common.WcfInterfaces {

  /// <summary>
  /// SessionMode.Required means the endpoint must use a session-capable binding, and each client
  /// channel holds its own session for all calls below. Once Logout, marked IsTerminating,
  /// completes, that channel cannot be reused and a new one must be opened.
  /// </summary>
  [ServiceContract(SessionMode = SessionMode.Required)]
  public interface IBussinessAccessLayer {


    #region Участок

    /// <summary>
    /// Метод, позволяющий получить список участков для выбранного сотрудника
    /// </summary>
    /// <param name="stuffMember"></param>
    /// <returns></returns>
    [OperationContract(), FaultContract(typeof(SecurityAccessDeniedDetails)), FaultContract(typeof(DataLayerErrorDetails))]
    AreaObject[] GetAreaList(System.Guid stuffMember);

    #endregion


    #region Население

    /// <summary>
    /// Метод, позволяющий получить список населения, подходящего под переданные фильтры.
    /// </summary>
    [OperationContract(), FaultContract(typeof(SecurityAccessDeniedDetails)), FaultContract(typeof(DataLayerErrorDetails))]
    PopulationObject[] GetPopulationList(Guid stuffMember, PopulationFilter filter, PopulationSorting sorting, int from, int to);

    /// <summary>
    /// Метод, позволяющий получить список населения, подходящего под переданные фильтры.
    /// </summary>
    [OperationContract(), FaultContract(typeof(SecurityAccessDeniedDetails)), FaultContract(typeof(DataLayerErrorDetails))]
    PopulationObject[] GetNewPopulationList(System.Guid requestId, System.Guid staffMember, PopulationFilter filter, PopulationSorting sorting);

    /// <summary>
    /// Метод, позволяющий получить кол-во элементов список населения, подходящего под переданные фильтры.
    /// </summary>
    [OperationContract(), FaultContract(typeof(SecurityAccessDeniedDetails)), FaultContract(typeof(DataLayerErrorDetails))]
    int GetPopulationListCount(System.Guid staffMember, PopulationFilter filter);

    #endregion


    #region Пациент

    /// <summary>
    /// Метод, позволяющий получить краткую информацию о пациенте для "обычных" операторов WCF-сервера.
    /// </summary>
    /// <param name="patientId">Идентификатор пациента.</param>
    /// <returns>Неполные паспортные данные пациента.</returns>
    /// <remarks>
    /// <b>Права доступа:</b> <see cref=" EVROVEL.Policlinica.Common.User.UserRight.GetPatientShortInfo"/>. 
    /// В общем случае нужно для поиска пациента по ФИО и краткой информации по лечению пациента.
    /// Например, ФИО, дата рождения, район, участок, стоит ли на диспене, на какой учетной группе, причем когда встал, когда снят...
    /// госпитализированы (когда, куда), тяжелый или нет..
    /// </remarks>
    [OperationContract(), FaultContract(typeof(SecurityAccessDeniedDetails)), FaultContract(typeof(DataLayerErrorDetails))]
    PatientShortInfo GetPatientShortInfo(System.Guid patientId);


    /// <summary>
    /// Метод, позволяющий получить информацию о диагнозах пациента.
    /// </summary>
    /// <param name="patientId">Идентификатор пациента.</param>
    /// <returns>Данные о диагнозах пациента.</returns>
    /// <remarks>
    /// <b>Права доступа:</b> <see cref=" EVROVEL.Policlinica.Common.User.UserRight.GetPatientDiagnosys"/>. 
    /// В общем случае нужно для вывода истории отдельных диагнозов пациента : код, название, дата установки, отметка "подозрение", тяжелый или нет, кем и от какого числа..
    /// </remarks>
    [OperationContract(), FaultContract(typeof(SecurityAccessDeniedDetails)), FaultContract(typeof(DataLayerErrorDetails))]
    PatientDiagnosis[] GetPatientDiagnosis(System.Guid patientId);

    /// <summary>
    /// Has the same shape as GetPatientDiagnosis, a patient id in and an array out, but returns
    /// PatientFinalDiagnosis elements. Callers must not assume the two lists match in length or
    /// order.
    /// </summary>
    [OperationContract(), FaultContract(typeof(SecurityAccessDeniedDetails)), FaultContract(typeof(DataLayerErrorDetails))]
    PatientFinalDiagnosis[] GetPatientFinalDiagnosis(System.Guid patientId);

    /// <summary>
    /// Метод, позволяющий получить информацию о госпитализациях пациента.
    /// </summary>
    /// <param name="patientId">Идентификатор пациента.</param>
    /// <param name="diagnosisId">Идентификатор диагноза пациента.</param>
    /// <returns>Данные о госпитализациях пациента.</returns>
    ///   <remarks>
    /// <b>Права доступа:</b> <see cref=" EVROVEL.Policlinica.Common.User.UserRight.GetPatientHospitalizationInfo"/>. 
    /// В общем случае нужно для вывода истории госпитализаций: даты и связанные с ними диагнозы, для последней госпитализации были ли тяжелым, принимали больные или нет.
    /// </remarks>
    [OperationContract(), FaultContract(typeof(SecurityAccessDeniedDetails)), FaultContract(typeof(DataLayerErrorDetails))]
    PatientHospitalizationInfo[] GetPatientHospitalizationInfo(System.Guid patientId, System.Guid diagnosisId);

    /// <summary>
    /// Метод, позволяющий получить информацию о рентгеновских исследованиях пациента.
    /// </summary>
    /// <param name="patientId">Идентификатор пациента, по которому необходимо получить исследования.</param>
    /// <returns>Данные исследований.</returns>
    [OperationContract(), FaultContract(typeof(SecurityAccessDeniedDetails)), FaultContract(typeof(DataLayerErrorDetails))]
    PatientResearch[] GetPatientXRayReseaches(Guid patientId);

    /// <summary>
    /// Returns an untyped DataSet. Tables and columns are defined only by the service, so client
    /// code that reads them by name fails at run time, not at compile time, if the layout changes.
    /// </summary>
    [OperationContract(), FaultContract(typeof(SecurityAccessDeniedDetails)), FaultContract(typeof(DataLayerErrorDetails))]
    DataSet GetPrescriptionPreparations(Guid patientId, Guid diagnosisId);
    /// <summary>
    /// Takes the same patient and diagnosis pair as GetPrescriptionPreparations and likewise
    /// returns an untyped DataSet whose layout the service alone determines.
    /// </summary>
    [OperationContract(), FaultContract(typeof(SecurityAccessDeniedDetails)), FaultContract(typeof(DataLayerErrorDetails))]
    DataSet GetPrescriptionServices(Guid patientId, Guid diagnosisId);
    /// <summary>
    /// Filters by patient only, with no diagnosis id, unlike the prescription and research calls
    /// around it.
    /// </summary>
    [OperationContract(), FaultContract(typeof(SecurityAccessDeniedDetails)), FaultContract(typeof(DataLayerErrorDetails))]
    DataSet GetIllnessTalonsList(Guid patientId);
    /// <summary>
    /// isLab is an int rather than a bool, so callers pass a numeric flag. The values the service
    /// accepts are set by its implementation, not by this contract.
    /// </summary>
    [OperationContract(), FaultContract(typeof(SecurityAccessDeniedDetails)), FaultContract(typeof(DataLayerErrorDetails))]
    DataSet GetResearchesByPatientID(Guid patientID, int isLab, Guid diagnosisID);

    /// <summary>
    /// Метод, позволяющий получить информацию о госпитализациях пациента, ассоциированных с указанным диагнозом.
    /// </summary>
    /// <param name="patientId">Идентификатор пациента, по которому необходимо получить госпитализации.</param>
    /// <param name="diagnosisId">Идентификатор диагноза, по которому необходимо получить госпитализации.</param>
    /// <returns>Данные о госпитализациях.</returns>
    /// <html>
    /// <table style="font-size: 10pt; text-align: left; border: 1px solid black;" rules="all" cellspacing="1" cellpadding="10">
    ///   <tr class="MetaParts_TableRowGroupHeader">
    ///     <td width="150">Имя</td>
    ///     <td width="100">Тип</td>
    ///     <td>Описание</td>
    ///   </tr>
    ///   <tr>
    ///     <td>ID</td>
    ///     <td>Guid</td>
    ///     <td>Уникальный идентификатор госпитализации.</td>
    ///   </tr>
    ///   <tr>
    ///     <td>Дата поступления</td>
    ///     <td>DateTime</td>
    ///     <td>Дата поступления в ЛПУ.</td>
    ///   </tr>
    ///   <tr>
    ///     <td>Дата выписки</td>
    ///     <td>DateTime</td>
    ///     <td>Дата выписки из ЛПУ.</td>
    ///   </tr>
    /// </table>
    /// </html>    
    [OperationContract(), FaultContract(typeof(SecurityAccessDeniedDetails)), FaultContract(typeof(DataLayerErrorDetails))]
    DataSet GetHospitalizationsByPatientID(Guid patientID, Guid diagnosisID);
    /// <summary>
    /// Takes only the patient id and returns a DataSet. Its columns are fixed by the service, as
    /// with the other DataSet reads here.
    /// </summary>
    [OperationContract(), FaultContract(typeof(SecurityAccessDeniedDetails)), FaultContract(typeof(DataLayerErrorDetails))]
    DataSet GetRelaxCards(Guid patientId);
    /// <summary>
    /// Filters by objectId alone. GetBinaryDocumentList also needs an objectClass string, so the
    /// two calls do not necessarily select the same set of attachments.
    /// </summary>
    [OperationContract(), FaultContract(typeof(SecurityAccessDeniedDetails)), FaultContract(typeof(DataLayerErrorDetails))]
    DataSet GetAttachmentList(System.Guid objectId);
    /// <summary>
    /// startDate and finishDate bound the visits returned together with the patient and diagnosis
    /// ids. Whether the bounds are inclusive is decided by the service.
    /// </summary>
    [OperationContract(), FaultContract(typeof(SecurityAccessDeniedDetails)), FaultContract(typeof(DataLayerErrorDetails))]
    DataSet GetVisitsByPatientID(Guid patientID, Guid diagnosisID, DateTime startDate, DateTime finishDate);
    /// <summary>
    /// Saving returns nothing. A caller learns of a problem only through one of the declared
    /// faults, not through a return value.
    /// </summary>
    [OperationContract(), FaultContract(typeof(SecurityAccessDeniedDetails)), FaultContract(typeof(DataLayerErrorDetails))]
    void SaveBinaryDocument(BinaryDocument document);
    /// <summary>
    /// Lists documents attached to an object, identified by both its Guid and a class-name string.
    /// The id and version of each returned BinaryDocument are the key for GetBinaryDocument and
    /// DeleteBinaryDocument.
    /// </summary>
    [OperationContract(), FaultContract(typeof(SecurityAccessDeniedDetails)), FaultContract(typeof(DataLayerErrorDetails))]
    BinaryDocument[] GetBinaryDocumentList(Guid objectId, string objectClass);
    /// <summary>
    /// A document is addressed by the pair (id, version), so the same id can stand for several
    /// stored versions. The caller must name the exact one.
    /// </summary>
    [OperationContract(), FaultContract(typeof(SecurityAccessDeniedDetails)), FaultContract(typeof(DataLayerErrorDetails))]
    BinaryDocument GetBinaryDocument(Guid id, int version);
    /// <summary>
    /// Deletes by the same (id, version) key as GetBinaryDocument. Passing only an id is not
    /// possible, so a single call removes one specific version.
    /// </summary>
    [OperationContract(), FaultContract(typeof(SecurityAccessDeniedDetails)), FaultContract(typeof(DataLayerErrorDetails))]
    void DeleteBinaryDocument(Guid id, int version);
    /// <summary>
    /// isApproved is a nullable int, so a caller can send null as a third state beside the numeric
    /// values. How null and mkbCode narrow the result is left to the service.
    /// </summary>
    [OperationContract(), FaultContract(typeof(SecurityAccessDeniedDetails)), FaultContract(typeof(DataLayerErrorDetails))]
    DataSet GetDiagnosesByPatientID(Guid patientID, string mkbCode, int? isApproved);
    /// <summary>
    /// Declared as IList of StateParametersForm. On the wire WCF sends a collection, so the client
    /// proxy may surface it as an array or a list depending on how the proxy is generated.
    /// </summary>
    [OperationContract(), FaultContract(typeof(SecurityAccessDeniedDetails)), FaultContract(typeof(DataLayerErrorDetails))]
    IList<StateParametersForm> GetStateParametersFormsList();
    /// <summary>
    /// Forms are versioned. The pair (formID, formVersion) picks one stored form together with its
    /// template.
    /// </summary>
    [OperationContract(), FaultContract(typeof(SecurityAccessDeniedDetails)), FaultContract(typeof(DataLayerErrorDetails))]
    StateParametersFormAndTemplate GetStateParametersFormAndTemplateByID(Guid formID, int formVersion);
    /// <summary>
    /// Gives the version number to use when storing a new revision of formID. A caller can pass it
    /// as formVersion to UpdateStateParametersFormAndTemplate to write that revision.
    /// </summary>
    [OperationContract(), FaultContract(typeof(SecurityAccessDeniedDetails)), FaultContract(typeof(DataLayerErrorDetails))]
    int GetStateParametersFormNextVersion(Guid formID);
    /// <summary>
    /// Sends the form's binary data and the template XML in one call, so both are written together
    /// under the same formID and formVersion.
    /// </summary>
    [OperationContract(), FaultContract(typeof(SecurityAccessDeniedDetails)), FaultContract(typeof(DataLayerErrorDetails))]
    void UpdateStateParametersFormAndTemplate(Guid formID, int formVersion, string formName, byte[] formData, Guid templateID, string templateXml);
    /// <summary>
    /// The right is sent as a UserRight enum value. UserRight members mostly step by 16 from 256,
    /// while GetPatientInfo through GetPatientHospitalization are 0x120 plus 1 to 4, that is 289 to
    /// 292, which falls between GetPatientShortInfo (288) and GetPatientDiagnosys (304), so no two
    /// members share a value.
    /// </summary>
    [OperationContract(), FaultContract(typeof(SecurityAccessDeniedDetails)), FaultContract(typeof(DataLayerErrorDetails))]
    bool CheckCurrentSessionRight(User.UserRight userRight);
    /// <summary>
    /// Takes no arguments and returns nothing, so its only observable outcome is whether the call
    /// completes or faults over the current session.
    /// </summary>
    [OperationContract(), FaultContract(typeof(SecurityAccessDeniedDetails)), FaultContract(typeof(DataLayerErrorDetails))]
    void Ping();

    // Операция "Закрыть сеанс"
    [OperationContract(IsTerminating = true)]
    void Logout();

    /// <summary>
    /// Epicrises travel as BaseEntity. The type string chooses which concrete entity the service
    /// looks up for the visit.
    /// </summary>
    [OperationContract(), FaultContract(typeof(SecurityAccessDeniedDetails)), FaultContract(typeof(DataLayerErrorDetails))]
    BaseEntity GetEpikrisByVisit(string type, Guid visitID);
    /// <summary>
    /// Takes and returns arrays of BaseEntity, so a single call can save several epicrisis entities
    /// and hand back their saved form.
    /// </summary>
    [OperationContract(), FaultContract(typeof(SecurityAccessDeniedDetails)), FaultContract(typeof(DataLayerErrorDetails))]
    BaseEntity[] SaveEpikris(BaseEntity[] epikris);
    /// <summary>
    /// entityName selects the kind of new BaseEntity the service builds, so a client can get an
    /// empty entity from the server instead of constructing one itself.
    /// </summary>
    [OperationContract(), FaultContract(typeof(SecurityAccessDeniedDetails)), FaultContract(typeof(DataLayerErrorDetails))]
    BaseEntity GetNewEpikrisEntity(string entityName);
    /// <summary>
    /// Like GetNewEpikrisEntity, this needs entityName along with the id to resolve the concrete
    /// entity type.
    /// </summary>
    [OperationContract(), FaultContract(typeof(SecurityAccessDeniedDetails)), FaultContract(typeof(DataLayerErrorDetails))]
    BaseEntity GetEpikrisByID(string entityName, Guid epikrisID);
    /// <summary>
    /// Returns a string for one patient and calendar year. Its format is defined by the service.
    /// </summary>
    [OperationContract(), FaultContract(typeof(SecurityAccessDeniedDetails)), FaultContract(typeof(DataLayerErrorDetails))]
    string CreateEpikrisYearMedCourse(Guid patientID, int year);
    /// <summary>
    /// Returns an untyped DataSet for one patient, like the other DataSet reads in this contract.
    /// </summary>
    [OperationContract(), FaultContract(typeof(SecurityAccessDeniedDetails)), FaultContract(typeof(DataLayerErrorDetails))]
    DataSet GetDictPrivilegesByPatientId(Guid patientId);
    /// <summary>
    /// The schema is passed as a string, and the bool result reports the outcome of saving it.
    /// </summary>
    [OperationContract(), FaultContract(typeof(SecurityAccessDeniedDetails)), FaultContract(typeof(DataLayerErrorDetails))]
    bool SavePreventiveSchema(string schema);
    /// <summary>
    /// Returns schema text by its own id, whereas the next two calls find a schema through an
    /// activity id.
    /// </summary>
    [OperationContract(), FaultContract(typeof(SecurityAccessDeniedDetails)), FaultContract(typeof(DataLayerErrorDetails))]
    string GetPreventiveSchema(Guid schemaID);
    /// <summary>
    /// Returns the schema text that is current for an activity.
    /// GetPreventiveActivityCurrentXmlSchemaID returns only its Guid for the same activity.
    /// </summary>
    [OperationContract(), FaultContract(typeof(SecurityAccessDeniedDetails)), FaultContract(typeof(DataLayerErrorDetails))]
    string GetPreventiveActivityCurrentXmlSchema(Guid activityID);
    [OperationContract(), FaultContract(typeof(SecurityAccessDeniedDetails)), FaultContract(typeof(DataLayerErrorDetails))]
    Guid GetPreventiveActivityCurrentXmlSchemaID(Guid activityID);
    /// <summary>
    /// Returns a string, not void, so the caller receives text back from each save of a
    /// PreventiveResultObject.
    /// </summary>
    [OperationContract(), FaultContract(typeof(SecurityAccessDeniedDetails)), FaultContract(typeof(DataLayerErrorDetails))]
    string SavePreventiveResults(PreventiveResultObject obj);
    /// <summary>
    /// Returns every stored result for the activity with the given id as an array.
    /// </summary>
    [OperationContract(), FaultContract(typeof(SecurityAccessDeniedDetails)), FaultContract(typeof(DataLayerErrorDetails))]
    PreventiveResultObject[] GetPreventiveResultForActivity(Guid id);
    /// <summary>
    /// Stopping takes a reason id and a free-text Comment. RestorePatientServing needs only the
    /// patient id.
    /// </summary>
    [OperationContract(), FaultContract(typeof(SecurityAccessDeniedDetails)), FaultContract(typeof(DataLayerErrorDetails))]
    void StopPatientServing(Guid patientId, Guid stopReasonId, string Comment);
    [OperationContract(), FaultContract(typeof(SecurityAccessDeniedDetails)), FaultContract(typeof(DataLayerErrorDetails))]
    void RestorePatientServing(Guid patientId);
    /// <summary>
    /// Returns a bool for one patient. GetPatientServingStopDate returns the matching date as a
    /// nullable value.
    /// </summary>
    [OperationContract(), FaultContract(typeof(SecurityAccessDeniedDetails)), FaultContract(typeof(DataLayerErrorDetails))]
    bool IsServingPatientStopped(Guid patientId);
    /// <summary>
    /// Declares only the DataLayerErrorDetails fault, so this is the one call where a client can
    /// catch that typed fault but not a typed SecurityAccessDeniedDetails fault. The nullable
    /// DateTime lets the service return null when it has no stop date.
    /// </summary>
    [OperationContract(), FaultContract(typeof(DataLayerErrorDetails))]
    DateTime? GetPatientServingStopDate(Guid patientId);
    /// <summary>
    /// requestID identifies this dictionary request. isSimple, isPlain and dictType further shape
    /// what the service returns for parentID and searchQuery.
    /// </summary>
    [OperationContract(), FaultContract(typeof(SecurityAccessDeniedDetails)), FaultContract(typeof(DataLayerErrorDetails))]
    DataSet GetDictionaryData(Guid requestID, Guid parentID, string searchQuery, bool isSimple, bool isPlain, DictType dictType);
    /// <summary>
    /// Takes the same requestID that was passed to GetDictionaryData, so a caller must keep that
    /// Guid to make this follow-up call.
    /// </summary>
    [OperationContract(), FaultContract(typeof(SecurityAccessDeniedDetails)), FaultContract(typeof(DataLayerErrorDetails))]
    void DontNeedMoreDataForDictionary(Guid requestID);
    /// <summary>
    /// Returns a DataSet for the patient. LoadMedSocDirectionInfo returns one direction as a
    /// string, looked up by its own id.
    /// </summary>
    [OperationContract(), FaultContract(typeof(SecurityAccessDeniedDetails)), FaultContract(typeof(DataLayerErrorDetails))]
    DataSet GetMedSocDirectionInfo(Guid patientId);
    /// <summary>
    /// Saves direction data for a patient. SaveEditMedSocDirectionInfo takes a direction id
    /// instead, so this call is the one that works from a patient id.
    /// </summary>
    [OperationContract(), FaultContract(typeof(SecurityAccessDeniedDetails)), FaultContract(typeof(DataLayerErrorDetails))]
    void SaveMedSocDirectionInfo(string medSocDirectionInfo, Guid patientId, string diagnosMKBCode, string directionPurpose);
    [OperationContract(), FaultContract(typeof(SecurityAccessDeniedDetails)), FaultContract(typeof(DataLayerErrorDetails))]
    void SaveEditMedSocDirectionInfo(string medSocDirectionInfo, Guid directionId, string diagnosMKBCode, string directionPurpose);
    [OperationContract(), FaultContract(typeof(SecurityAccessDeniedDetails)), FaultContract(typeof(DataLayerErrorDetails))]
    string LoadMedSocDirectionInfo(Guid medSocDirectionId);
    /// <summary>
    /// Returns a DataTable, not a DataSet, unlike most list reads in this contract.
    /// </summary>
    [OperationContract(), FaultContract(typeof(SecurityAccessDeniedDetails)), FaultContract(typeof(DataLayerErrorDetails))]
    DataTable GetMedSocDirectionListByPatient(Guid patientId);
    /// <summary>
    /// Records a result string against an existing direction, identified by directionId.
    /// </summary>
    [OperationContract(), FaultContract(typeof(SecurityAccessDeniedDetails)), FaultContract(typeof(DataLayerErrorDetails))]
    void MedsocDirectionEditResult(Guid directionId, string directionResult);
    [OperationContract(), FaultContract(typeof(SecurityAccessDeniedDetails)), FaultContract(typeof(DataLayerErrorDetails))]
    DataSet GetApprovedDiagnosisCodeList(Guid patientId);
    /// <summary>
    /// Returns case ids as Guids for use with the caseId parameters of GetTalonData,
    /// GetIllnessTalonData and GetDiagnosisDefaultData. nDate and kDate bound the search, and
    /// aFindAll is an int flag.
    /// </summary>
    [OperationContract(), FaultContract(typeof(SecurityAccessDeniedDetails)), FaultContract(typeof(DataLayerErrorDetails))]
    Guid[] GetCasesByPatient(Guid patiendId, DateTime nDate, DateTime kDate, int aFindAll);
    [OperationContract(), FaultContract(typeof(SecurityAccessDeniedDetails)), FaultContract(typeof(DataLayerErrorDetails))]
    DataSet GetTalonData(Guid caseId);
    /// <summary>
    /// Nullable result, so null is a valid answer for a visit.
    /// </summary>
    [OperationContract(), FaultContract(typeof(SecurityAccessDeniedDetails)), FaultContract(typeof(DataLayerErrorDetails))]
    DateTime? GetNextVisitDate(Guid visitId);

      [OperationContract(), FaultContract(typeof(SecurityAccessDeniedDetails)), FaultContract(typeof(DataLayerErrorDetails))]
      PatientPrivateInfo GetPatientInfoForVisit(Guid patientId);

      /// <summary>
      /// The using alias at the top binds TalonInfo to the type in
      /// EVROVEL.Policlinica.Common.Visit, so this return type does not depend on the other
      /// imported namespaces. This call builds the data from a staff member and a patient, with
      /// staffId first.
      /// </summary>
      [OperationContract(), FaultContract(typeof(SecurityAccessDeniedDetails)), FaultContract(typeof(DataLayerErrorDetails))]
      TalonInfo GetTalonDefaultData(Guid staffId, Guid patientId);

      /// <summary>
      /// Returns the same TalonInfo type as GetTalonDefaultData, but reads it for a visit that
      /// already exists, found by its id.
      /// </summary>
      [OperationContract(), FaultContract(typeof(SecurityAccessDeniedDetails)), FaultContract(typeof(DataLayerErrorDetails))]
      TalonInfo GetExistingTalonData(Guid visitId);

      /// <summary>
      /// Takes no arguments and returns a single DictionaryValue.
      /// </summary>
      [OperationContract(), FaultContract(typeof(SecurityAccessDeniedDetails)), FaultContract(typeof(DataLayerErrorDetails))]
      DictionaryValue GetServiceFormDefaultData();

      [OperationContract(), FaultContract(typeof(SecurityAccessDeniedDetails)), FaultContract(typeof(DataLayerErrorDetails))]
      DictionaryValue GetCaseResultDefaultData();

      /// <summary>
      /// The outcome comes back as a SaveVisitStatus value rather than a bool.
      /// </summary>
      [OperationContract(), FaultContract(typeof(SecurityAccessDeniedDetails)), FaultContract(typeof(DataLayerErrorDetails))]
      SaveVisitStatus SaveVisit(VisitInfo visit);

      [OperationContract(), FaultContract(typeof(SecurityAccessDeniedDetails)), FaultContract(typeof(DataLayerErrorDetails))]
      IllnessTalonDefaultData GetIllnessTalonData(Guid caseId);

      /// <summary>
      /// Looks up by case id, like GetIllnessTalonData, whereas the calls that follow look up by
      /// visit id.
      /// </summary>
      [OperationContract(), FaultContract(typeof(SecurityAccessDeniedDetails)), FaultContract(typeof(DataLayerErrorDetails))]
      DiagnosisDefaultData GetDiagnosisDefaultData(Guid caseId);

      [OperationContract(), FaultContract(typeof(SecurityAccessDeniedDetails)), FaultContract(typeof(DataLayerErrorDetails))]
      StateInfo GetStateInfo(Guid visitId);

      [OperationContract(), FaultContract(typeof(SecurityAccessDeniedDetails)), FaultContract(typeof(DataLayerErrorDetails))]
      DataSet GetAllPatientDiagnosis(Guid patientId);

      [OperationContract(), FaultContract(typeof(SecurityAccessDeniedDetails)), FaultContract(typeof(DataLayerErrorDetails))]
      DiagnosisInfo LoadDiagnosis(Guid visitId);

      [OperationContract(), FaultContract(typeof(SecurityAccessDeniedDetails)), FaultContract(typeof(DataLayerErrorDetails))]
      PrescriptionInfo LoadPrescriptions(Guid visitId);

      [OperationContract(), FaultContract(typeof(SecurityAccessDeniedDetails)), FaultContract(typeof(DataLayerErrorDetails))]
      DispensaryEpicrisisInfo GetDispensaryEpicrisis(Guid visitId);

      [OperationContract(), FaultContract(typeof(SecurityAccessDeniedDetails)), FaultContract(typeof(DataLayerErrorDetails))]
      StageCheckUpEpicrisisInfo GetDispensaryCheckUpEpicrisis(Guid visitId);

      /// <summary>
      /// Argument order is patientId, staffId, year. GetYearlyEpicrisisDefaultInfo takes the same
      /// three values with year first, so swapped Guids compile but query the wrong records.
      /// </summary>
      [OperationContract()]
      [FaultContract(typeof(SecurityAccessDeniedDetails)), FaultContract(typeof(DataLayerErrorDetails))]
      bool IsAnotherEpicrisisInYearExists(Guid patientId, Guid staffId, int year);

      [OperationContract(), FaultContract(typeof(SecurityAccessDeniedDetails)), FaultContract(typeof(DataLayerErrorDetails))]
      YearlyEpicrisisInfo GetYearlyEpicrisis(Guid visitId);

      /// <summary>
      /// year comes first here, then patientId and staffId, which differs from
      /// IsAnotherEpicrisisInYearExists.
      /// </summary>
      [OperationContract(), FaultContract(typeof(SecurityAccessDeniedDetails)), FaultContract(typeof(DataLayerErrorDetails))]
      YearlyEpicrisisInfo GetYearlyEpicrisisDefaultInfo(int year, Guid patientId, Guid staffId);

        /// <summary>
        /// staffId comes before patientId here, matching GetTalonDefaultData but not
        /// GetPatientInfoForVisit and the other patient-first calls.
        /// </summary>
        [OperationContract(), FaultContract(typeof(SecurityAccessDeniedDetails)), FaultContract(typeof(DataLayerErrorDetails))]
        DispensaryEpicrisisInfo GetDispensaryEpicrisisDefaultData(Guid staffId, Guid patientId);
    #endregion
  }
}
