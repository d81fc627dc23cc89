/*
 * Holds an optional LPU Guid with Code, Value and LPU_Descr strings as a serializable data
 * contract, raising a property-change notice from each setter after its backing field is updated.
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
    public class Departments : BaseEntity
    {
        /// <summary>
        /// Nullable, so a department may carry no LPU at all; a null here is serialized as a nil
        /// member.
        /// </summary>
        [DataMember]
        private Guid? _LPU;
        [DataMember]
       private String _Code;
        [DataMember]
       private String _Value;
        [DataMember]
        private String _LPU_Descr;

        public Guid? LPU
        {
            get { return _LPU; }
            set
            {
                _LPU = value;
                RaisePropertyChanged(new PropertyChangedEventArgs("LPU"));
            }
        }
        public String Code
        {
            get { return _Code; }
            set
            {
                _Code = value;
                RaisePropertyChanged(new PropertyChangedEventArgs("Code"));
            }
        }
        public String Value
        {
            get { return _Value; }
            set
            {
                _Value = value;
                RaisePropertyChanged(new PropertyChangedEventArgs("Value"));
            }
        }
        public String LPU_Descr
        {
            get { return _LPU_Descr; }
            set
            {
                _LPU_Descr = value;
                // The string must match the property name exactly; renaming LPU_Descr without
                // updating it would send listeners a name no property has.
                RaisePropertyChanged(new PropertyChangedEventArgs("LPU_Descr"));
            }
        }

       
    }
}
