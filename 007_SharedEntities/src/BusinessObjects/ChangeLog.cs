/*
 * Carries an ObjectId, a ChangeDate and a Sender as a WCF data contract; each setter stores the
 * value in its backing field and then raises a change notice through the inherited
 * RaisePropertyChanged.
 */
using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using System.ServiceModel;
using BLToolkit.DataAccess;
using BLToolkit.Reflection;

namespace BusinessObjects
{
    [DataContract]
    public class ChangeLog : BaseEntity
    {
        /// <summary>
        /// DataMember sits on the private fields, so serialization reads and writes them directly,
        /// and deserializing bypasses the setters and their notices.
        /// </summary>
        [DataMember]
        private Guid _ObjectId;
        [DataMember]
        private DateTime _ChangeDate;

        [DataMember]
        private String _Sender;



        public Guid ObjectId
        {
            get { return _ObjectId; }
            set
            {
                _ObjectId = value;
                // The field is written before the event so that handlers reading ObjectId see the
                // new value.
                RaisePropertyChanged(new PropertyChangedEventArgs("ObjectId"));
            }
        }

        public DateTime ChangeDate
        {
            get { return _ChangeDate; }
            set
            {
                _ChangeDate = value;
                RaisePropertyChanged(new PropertyChangedEventArgs("ChangeDate"));
            }
        }

        public String Sender
        {
            get { return _Sender; }
            set
            {
                _Sender = value;
                RaisePropertyChanged(new PropertyChangedEventArgs("Sender"));
            }
        }



       
    }
}
