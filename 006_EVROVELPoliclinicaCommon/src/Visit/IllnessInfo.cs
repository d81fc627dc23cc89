using System;
using System.Collections.Generic;

namespace EVROVEL.Policlinica.Common.Visit
{
    /// <summary>
    /// Назначения, сделанные на приеме
    /// </summary>
    [Serializable]
    public sealed class PrescriptionInfo
    {
        /// <summary>
        /// Препараты, назначенные на приеме
        /// </summary>
        public List<PreparationInfo> Preparations {get;set;}
        
        /// <summary>
        /// Услуги, назначенные на приеме
        /// </summary>
        public List<ServiceInfo> Services { get; set;}

    }
    
    /// <summary>
    /// Информация для автозаполнения данных на форме нового больничного
    /// </summary>
    [Serializable]
    public sealed class IllnessTalonDefaultData
    {
        /// <summary>
        /// ID талона (для прослеживаемости)
        /// </summary>
        public Guid? TalonId { get; set; }
        
        /// <summary>
        /// Дата за которую открывается талон
        /// </summary>
        public DateTime? OpenDate { get; set; }
        
        /// <summary>
        /// Предыдущий (активный) больничный
        /// </summary>
        /// <remarks>Ключ - ид больничного листа</remarks>
        public DictionaryValue PreviousTalon{get;set;}
        /// <summary>
        /// Возраст получателя больничного
        /// </summary>
        public int? RecipientAge{get;set;}
        /// <summary>
        /// Пол получателя больничного
        /// </summary>
        public DictionaryValue RecipientSex{get;set;}
        /// <summary>
        /// Другой сотрудник, открывающий больничный
        /// </summary>
        public DictionaryValue OtherStaffOpener{get;set;}
        /// <summary>
        /// Продлевать по ДК или нет
        /// </summary>
        public bool ProlongByDC{get;set;}

        /// <summary>
        /// Умолчательные серия, номер и код ОГРН для создаваемого документа
        /// </summary>
        public IllnessTalonsSeriesAndNumbersInfo SerieAndNumber { get; set; }

        /// <summary>
        /// Дополнительные серии и номера
        /// </summary>
        public IList<IllnessTalonsSeriesAndNumbersInfo> MoreSeriesAndNumbers { get; set; }

        /// <summary>
        /// Режим для текущей нетрудоспособности
        /// </summary>
        public DictionaryValue IllnessRegime { get; set; }

        /// <summary>
        /// Кому выдан
        /// </summary>
        public DictionaryValue IllnessRecipient { get; set; }

        /// <summary>
        /// Причина нетрудоспособности
        /// </summary>
        public DictionaryValue IllnessCause { get; set; }

        /// <summary>
        /// Список всех предыдущих нетрудоспособностей за 1 год в обратном хронологическом порядке
        /// </summary>
        public IList<DictionaryValue> PreviousTalons { get; set; }

        /// <summary>
        /// Список всех продлений в данном случае
        /// </summary>
        public IList<IllnessTalonProlongData> Prolongs { get; set; }
    }
}
