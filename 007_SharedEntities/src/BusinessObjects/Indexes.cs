/*
 * Holds a nullable date, a nullable i and a string c as a WCF data contract whose private fields
 * are the serialized members, with setters that notify on every assignment.
 */
using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using System.ServiceModel;
using System.Xml.Serialization;
using BLToolkit.DataAccess;
using BLToolkit.Reflection;

namespace BusinessObjects
{
    [DataContract]
    public class Indexes : BaseEntity
    {
        [DataMember]
        private DateTime? _date;
        [DataMember]
        private Int32? _i;
        [DataMember]
        private String _c;

        public DateTime? date
        {
            get { return _date; }
            set
            {
                _date = value;
                RaisePropertyChanged(new PropertyChangedEventArgs("date"));
            }
        }
        public Int32? i
        {
            get { return _i; }
            set
            {
                _i = value;
                // Raised even when the new value equals the current one, since the setter makes no
                // comparison.
                RaisePropertyChanged(new PropertyChangedEventArgs("i"));
            }
        }
        public String c
        {
            get { return _c; }
            set
            {
                _c = value;
                RaisePropertyChanged(new PropertyChangedEventArgs("c"));
            }
        }

    }
}
