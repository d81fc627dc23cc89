/*
 * Links an IndicatorId to an Estimation_AreaId, with an optional QueryId, as a serializable data
 * contract whose setters raise change notices after storing the value.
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
    public class Indicators_Area : BaseEntity
    {
        [DataMember]
        private Guid _IndicatorId;
        [DataMember]
        private Guid _Estimation_AreaId;
        /// <summary>
        /// Unlike the two identifiers above, this one is nullable, so a pairing can exist without a
        /// query; readers must check HasValue before using it.
        /// </summary>
        [DataMember]
        private Guid? _QueryId;


        public Guid IndicatorId
        {
            get { return _IndicatorId; }
            set
            {
                _IndicatorId = value;
                RaisePropertyChanged(new PropertyChangedEventArgs("IndicatorId"));
            }
        }
        public Guid Estimation_AreaId
        {
            get { return _Estimation_AreaId; }
            set
            {
                _Estimation_AreaId = value;
                RaisePropertyChanged(new PropertyChangedEventArgs("Estimation_AreaId"));
            }
        }
        public Guid? QueryId
        {
            get { return _QueryId; }
            set
            {
                _QueryId = value;
                // Deserialization fills _QueryId directly, so this notice only fires on assignment
                // in code.
                RaisePropertyChanged(new PropertyChangedEventArgs("QueryId"));
            }
        }
        
    }
}
