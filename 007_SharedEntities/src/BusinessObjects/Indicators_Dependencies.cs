/*
 * Records a pair of indicator Guids, HungIndicatorId and AffectingIndicatorId, as a serializable
 * data contract with change-notifying setters.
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
    public class Indicators_Dependencies : BaseEntity
    {
        /// <summary>
        /// Swapping the values given to these two fields swaps which id is stored as hung and which
        /// as affecting, and nothing here stops both fields from holding the same Guid.
        /// </summary>
        [DataMember]
        private Guid _HungIndicatorId;
        [DataMember]
        private Guid _AffectingIndicatorId;

        public Guid HungIndicatorId
        {
            get { return _HungIndicatorId; }
            set
            {
                _HungIndicatorId = value;
                RaisePropertyChanged(new PropertyChangedEventArgs("HungIndicatorId"));
            }
        }
        public Guid AffectingIndicatorId
        {
            get { return _AffectingIndicatorId; }
            set
            {
                _AffectingIndicatorId = value;
                RaisePropertyChanged(new PropertyChangedEventArgs("AffectingIndicatorId"));
            }
        }

       
    }
}
