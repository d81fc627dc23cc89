using System.ComponentModel;
using System.Runtime.Serialization;

namespace BusinessObjects
{
    /// <summary>
    /// Base of the business entities. Entities travel typed as BaseEntity, so the serializer is
    /// told of every entity type here.
    /// </summary>
    [DataContract]
    [KnownType(typeof(ChangeLog))]
    [KnownType(typeof(Departments))]
    [KnownType(typeof(Dict_Organizations))]
    [KnownType(typeof(Indexes))]
    [KnownType(typeof(Indicators_Area))]
    [KnownType(typeof(Indicators_Dependencies))]
    [KnownType(typeof(Model_Indicator))]
    [KnownType(typeof(OperationLog))]
    [KnownType(typeof(PatientState_LinkWithStaff))]
    [KnownType(typeof(Person_Allergie))]
    public abstract class BaseEntity : BLToolkit.EditableObjects.EditableObject
    {
        /// <summary>
        /// Raises PropertyChanged; an empty property name means the whole object changed.
        /// </summary>
        public void RaisePropertyChanged(PropertyChangedEventArgs e)
        {
            OnPropertyChanged(e);
        }
    }
}
