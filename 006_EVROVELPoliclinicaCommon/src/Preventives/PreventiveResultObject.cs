using System;
using System.Xml.Xsl;
using System.Xml.Serialization;
using log4net;

namespace EVROVEL.Policlinica.Common.Preventives
{
        /// <summary>
    /// Класс результата профилактики
    /// </summary>
    [Serializable]
    public class PreventiveResultObject
    {
       /// <summary>
       /// Each property setter below raises this flag, even when the new value equals the old one,
       /// so any assignment counts as a change.
       /// </summary>
       private Guid _Id;
        private Guid _ObjectId;
        /// <summary>
        /// Byte flag, not bool; the shown code gives its values no meaning.
        /// </summary>
        private byte _IsRejected;
        private DateTime? _RejectDate;
        private string _RejectReason;
        /// <summary>
        /// Byte flag like IsRejected; only the property comment says it marks the record as
        /// deleted.
        /// </summary>
        private byte _IsDMark;
        private DateTime _DateModified;
        private string _ResultXML;
        private Guid _SchemaID;
        private bool _isModified; //Признак измененности
 
        /// <summary>
        /// Идентифкатор профилактики
        /// </summary>
        public Guid Id
        {
            get { return _Id; }
            set
            {
                // Assigning the identifier also marks the object modified, so filling a freshly
                // loaded object through these setters leaves IsModified true unless it is reset
                // afterwards.
                _Id = value;
                _isModified =  true;
            }
        }
 
        /// <summary>
        /// Идентификатор объекта (карты пациента, событие и т.д.)
        /// </summary>
        public Guid ObjectId
        {
            get { return _ObjectId; }
            set
            {
                _ObjectId = value;
                _isModified = true;
            }
        }
 
        /// <summary>
        /// Признак отказа
        /// </summary>
        public byte IsRejected
        {
            get { return _IsRejected; }
            set
            {
                _IsRejected = value;
                _isModified = true;
            }
        }
 
        /// <summary>
        /// Дата фиксации отказа
        /// </summary>
        public DateTime? RejectDate
        {
            get { return _RejectDate; }
            set
            {
                _RejectDate = value;
                _isModified = true;
            }
        }
 
        /// <summary>
        /// Причина отказа
        /// </summary>
        public string RejectReason
        {
            get { return _RejectReason; }
            set
            {
                _RejectReason = value;
                _isModified = true;
            }
        }
 
        /// <summary>
        /// Признак того, что запись помечена как удаленная
        /// </summary>
        public byte IsDMark
        {
            get { return _IsDMark; }
            set
            {
                _IsDMark = value;
                _isModified = true;
            }
        }
 
        /// <summary>
        /// Дата модификации профилактики
        /// </summary>
        public DateTime DateModified
        {
            // DateModified is a plain field; nothing here updates it when other properties change.
            get { return _DateModified; }
            set
            {
                _DateModified = value;
                _isModified = true;
            }
        }
 
        /// <summary>
        /// Ответ получаемый пользователем на вопросы
        /// </summary>
        public string ResultXML
        {
            // Held as raw text; no XML is parsed or checked on assignment.
            get { return _ResultXML; }
            set
            {
                _ResultXML = value;
                _isModified = true;
            }
        }
 
        /// <summary>
        /// Используемая схема
        /// </summary>
        public Guid SchemaID
        {
            get { return _SchemaID; }
            set
            {
                _SchemaID = value;
                _isModified = true;
            }
        }
 
        /// <summary>
        /// Признак того, что запись изменена
        /// </summary>
        public bool IsModified
        {
            // This is the only setter that does not force the flag to true, so callers can clear
            // it, for example after a save.
            get { return _isModified; }
            set
            {
                _isModified = value;
            }
        }
    }
}
