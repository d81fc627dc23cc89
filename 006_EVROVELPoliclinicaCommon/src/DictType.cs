namespace EVROVEL.Policlinica.Common
{
    /// <summary>
    /// Справочники (необходимы для синхронизации с БД)
    /// </summary>
    /// <remarks>
    /// При добавлении нового типа - обратить внимание на EVROVEL.Policlinica.Server.Dictionaries.GenericStorageDictionary
    /// </remarks>
    public enum DictType
    {
        /// <summary>
        /// Биохимическое исследование крови
        /// </summary>
        BiochemicalBloodExamination,
        
        /// <summary>
        /// Результат случая
        /// </summary>
        CaseResult,
        
        /// <summary>
        /// Вредные факторы труда
        /// </summary>
        DangerWorkFactors,
        
        /// <summary>
        /// Диагнозов
        /// </summary>
        Diagnosis,
        
        /// <summary>
        /// ЛПУ
        /// </summary>
        Lpu,
        
        /// <summary>
        /// Сроки периодических медосмотров работников, условия труда которых являются вредными или опасными
        /// </summary>
        MedExamDangerWorkTime,
        
        /// <summary>
        /// Организаций
        /// </summary>
        Organizations,
        
        /// <summary>
        /// Состояний больных в случаях их амбулаторно-поликлинического лечения
        /// </summary>
        PatientStateChoices,
        
        /// <summary>
        /// Справочника состояний больных в случаях их амбулаторно-поликлинического лечения
        /// </summary>
        PatientStatesDictionaries,
        
        /// <summary>
        /// Препаратов
        /// </summary>
        Preparations,
        
        /// <summary>
        /// Льгот
        /// </summary>
        Privileges,
        
        /// <summary>
        /// Регионов
        /// </summary>
        Regions,
        
        /// <summary>
        /// Услуг
        /// </summary>
        Services,
        
        /// <summary>
        /// Специализаций
        /// </summary>
        Specializations,
        
        /// <summary>
        /// Сотрудников
        /// </summary>
        StaffMembers,
        
        /// <summary>
        /// Улиц
        /// </summary>
        Streets,
        
        /// <summary>
        /// Сроки периодических медосмотров работников
        /// </summary>
        WorkTimesNeedMedExam,

        // ---------------------
        // Все, что начинается со слова Simple - это справочники исключительно с полем NAME - как лучшее кэширование.
        // Даже 30к выборок ФИО уже загружают до 2 мегабайт.

        /// <summary>
        /// Simple: цель приема у врачей специалистов
        /// </summary>
        Simple_AppealPurpose,

        /// <summary>
        /// Simple: виды приема у врачей специалистов
        /// </summary>
        Simple_AppealType,

        /// <summary>
        /// Simple: Кабинеты
        /// </summary>
        Simple_AppointmentType,

        /// <summary>
        /// Simple: группы крови
        /// </summary>
        Simple_BloodGroup,

        /// <summary>
        /// Simple: виды результата завершенного обращения.
        /// </summary>
        Simple_CaseResult,

        /// <summary>
        /// Simple: климат
        /// </summary>
        Simple_Climat,

        /// <summary>
        /// Simple: климатический фактор
        /// </summary>
        Simple_ClimatFactor,

        /// <summary>
        /// Simple: исследования проб и мочи
        /// </summary>
        Simple_CommonUrineExamination,

        /// <summary>
        /// Simple: виды диагнозов
        /// </summary>
        Simple_DiagnosisType,

        /// <summary>
        /// Simple: Диагностические исследования
        /// </summary>
        Simple_DiagnosticResearches,

        /// <summary>
        /// Simple: Причины выдачи ВУТ
        /// </summary>
        Simple_Disabilities,

        /// <summary>
        /// Simple: Группа причин освобождения в бюро МСЭ
        /// </summary>
        Simple_DisabilitiesGroup,

        /// <summary>
        /// Simple: Период продления ВУТ
        /// </summary>
        Simple_DisabilitiesPeriod,

        /// <summary>
        /// Simple: Исходы ВУТ
        /// </summary>
        Simple_DisabilitiesReason,

        /// <summary>
        /// Simple: Исходы дис наблюдения
        /// </summary>
        Simple_DispensaryEndReason,

        /// <summary>
        /// Simple: Группы ДУ
        /// </summary>
        Simple_DispensaryGroup,

        /// <summary>
        /// Simple: Тип наблюдения в дис. учете
        /// </summary>
        Simple_DispensaryType,

        /// <summary>
        /// Simple: виды удостоверения личности пациента
        /// </summary>
        Simple_DocumentType,

        /// <summary>
        /// Simple: Образование пациента
        /// </summary>
        Simple_EducationLevels,

        /// <summary>
        /// Simple: Уровни финансирования
        /// </summary>
        Simple_FinLevels,

        /// <summary>
        /// Simple: Источники финансирования
        /// </summary> 
        Simple_FinanceBases,

        /// <summary>
        /// Simple: Причины нетрудоспособности по выданному документу
        /// </summary>
        Simple_IllnessCause,

        /// <summary>
        /// Simple: Кому выдана справка о нетрудоспособности
        /// </summary>
        Simple_IllnessRecipient,

        /// <summary>
        /// Simple: Режим исполнения
        /// </summary>
        Simple_IllnessRegime,

        /// <summary>
        /// Simple: Виды документов нетрудоспособности
        /// </summary>
        Simple_IllnessTalonType,

        /// <summary>
        /// Simple: Виды личной травмы
        /// </summary>
        Simple_InjuryType,

        /// <summary>
        /// Simple: Категории страховок
        /// </summary>
        Simple_InsuranceCategory,

        /// <summary>
        /// Simple: Город или село
        /// </summary>
        Simple_IsUrban,

        /// <summary>
        /// Simple: Клинико-лабораторное исследование крови
        /// </summary>
        Simple_KlinikBloodExamination,

        /// <summary>
        /// Simple: Рабочие и неработащие категории граждан классификации МСЭ
        /// </summary>
        Simple_Occupations,

        /// <summary>
        /// Simple: Причины выбытия пациента
        /// </summary>
        Simple_OutgoingReason,

        /// <summary>
        /// Simple: Схемы оплаты бугалтерии
        /// </summary>
        Simple_PaymentType,

        /// <summary>
        /// Simple: Категории получателей социальных льгот
        /// </summary>
        Simple_PensionPrivilege,

        /// <summary>
        /// Simple: Категории лиц с особыми правами
        /// </summary>
        Simple_PersonsCatWithRights,

        /// <summary>
        /// Simple: Должности
        /// </summary>
        Simple_Positions,

        /// <summary>
        /// Simple: Категории и типы льгот
        /// </summary>
        Simple_PrivilegeCategory,

        /// <summary>
        /// Simple: Регионы РФ
        /// </summary>
        Simple_RFParts,

        /// <summary>
        /// Simple: Тип населенного пункта
        /// </summary>
        Simple_RegionType,

        /// <summary>
        /// Simple: Типы записей к врачу
        /// </summary>
        Simple_ScheduleRecordType,

        /// <summary>
        /// Simple: Пол
        /// </summary>
        Simple_Sex,

        /// <summary>
        /// Simple: Социальный статус
        /// </summary>
        Simple_SocialStatus,

        /// <summary>
        /// Simple: Особые группы
        /// </summary>
        Simple_SpecialGroups,

        /// <summary>
        /// Simple: Исходы снятия с учета
        /// </summary>
        Simple_UnwatchedReason,

        /// <summary>
        /// Simple: Места оказаний мед. помощи
        /// </summary>
        Simple_VisitPlace,

        /// <summary>
        /// Simple: Цели оказанной медицинской помощи во время посещения врача
        /// </summary>
        Simple_VisitPurpose,

        /// <summary>
        /// Simple: Особые случаи во время посещения врача
        /// </summary>
        Simple_VisitSpecialNote,

        /// <summary>
        /// Simple: Типы оказаной медицинской помощи
        /// </summary>
        Simple_VisitType,

        /// <summary>
        /// Simple: Ограничения трудоспособности
        /// </summary>
        Simple_WorkLimit,

        /// <summary>
        /// Simple: Необходимые медицинские осмотры
        /// </summary>
        Simple_WorksNeedMedExam
    }
}
