namespace EVROVEL.Policlinica.Common.User {
  /// <summary>
  /// Права пользователя
  /// </summary>
  public enum UserRight {
    // : {число от 256 до 767} - операция на клиенте
    // : {число от 768 до 1023} - операция на сервере

    /// <summary>
    /// Право на получение районов
    /// </summary>
    /// <remarks>
    /// Операция : GetAreaList
    /// </remarks>
    GetAreaList = 256,
    /// <summary>
    /// Право на получение человекочитаемого населения
    /// </summary>
    /// <remarks>
    /// Операция : GetPopulationList        
    /// </remarks>
    GetPopulationList = 272,
    /// <summary>
    /// Право на получение короткой информации о пациенте 
    /// </summary>
    /// <remarks>
    /// Операция : GetPatientShortInfo
    /// </remarks>
    GetPatientShortInfo = 288,
    /// <summary>
    /// Право на чтение данных о диагнозах пациента
    /// </summary>
    /// <remarks>
    /// Операция : GetPatientDiagnosys
    /// </remarks>    
    GetPatientDiagnosys = 304,
    /// <summary>
    /// Право на чтение информации о госпитализации
    /// </summary>
    GetPatientHospitalizationInfo = 320,
    /// <summary>
    /// Право на получение данных о рентгеновских снимках
    /// </summary>
    GetPatientXRayReseaches = 336,
    /// <summary>
    /// Право на получение данных о препаратах, назначенных пациенту
    /// </summary>
    GetPatientPrescriptionPreparations = 352,
    /// <summary>
    /// Право на получение данных об услугах (функциональных обследованиях и процедурах), назначенных пациенту
    /// </summary>
    GetPatientPrescriptionServices = 368,
    /// <summary>
    /// Право на получение данных об исследованиях пациента (лабораторные исследования и протоколы)
    /// </summary>
    GetPatientResearches = 384,
    /// <summary>
    /// Право на получение данных о текущих и закрытых амбулаторных картах пациента
    /// </summary>
    GetPatientIllnessTalons = 400,
    /// <summary>
    /// Право на получение данных о статистических талонах пациента
    /// </summary>
    GetPatientRelaxCards = 416,
    /// <summary>
    /// Право на получение списка вложений
    /// </summary>
    GetAttachmentList = 432,
    /// <summary>
    /// Право на получение сведений о посещениях пациента
    /// </summary>
    GetPatientVisits = 448,

    /// <summary>
    /// Право на сохранение вложения
    /// </summary>
    UpdateBinaryDocument = 464,
    /// <summary>
    /// Право на получение вложения
    /// </summary>
    GetBinaryDocument = 480,

    /// <summary>
    /// Право на получение формы состояния параметров
    /// </summary>
    GetStateParametersForm = 496,
    /// <summary>
    /// Право на обновление формы состояния параметров
    /// </summary>
    UpdateStateParametersForm = 512,
    /// <summary>
    /// Право на получение списка направлений пациента
    /// </summary>
    GetPatientMedSocDirection = 528,
    /// <summary>
    /// Право на обновление списка направлений пациента
    /// </summary>
    UpdatePatientMedSocDirection = 544,
    /// <summary>
    /// Право на обновление главного направления медико-социальной экспертизы пациента
    /// </summary>
    UpdateMedSocDirection = 560,
    /// <summary>
    /// Право на получение информации о направлении
    /// </summary>
    GetMedSocDirection = 576,

    /// <summary>
    /// Client-side rights go up in steps of 16 from 256, so each new right takes the next free
    /// multiple of 16 below 768.
    /// </summary>
    GetPatientApprovedDiagnosisCode = 592,

    GetVisitEpikris = 608,

    UpdateEpikris = 624,

    GetEpikris = 640,

    /// <summary>
    /// 0x120 is 288, the value of GetPatientShortInfo, so these four rights are 289 to 292. They
    /// sit between GetPatientShortInfo (288) and GetPatientDiagnosys (304). They do not take up any
    /// of the 16-step slots, but a new value between 289 and 303 would collide with them.
    /// </summary>
    GetPatientInfo = 0x120 + 1,

    GetPatientPrescriptions = 0x120 + 2,

    GetPatientEpicrises = 0x120 + 3,

    GetPatientHospitalization = 0x120 + 4,

    /// <summary>
    /// 656 is the next 16-step value after GetEpikris (640). The hex-offset rights above do not
    /// move this sequence.
    /// </summary>
    GetDictionaryData = 656,

    #region Сервер
    /// <summary>
    /// 768 is the first value in the server-side range of 768 to 1023. New server operations belong
    /// in that range and after this value, never in the 256 to 767 client range.
    /// </summary>
    ChangePatientServing = 768,
    #endregion
  }
}
