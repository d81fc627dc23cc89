// Stands in for BLToolkit (Business Logic Toolkit), which is not served as a package: the part the
// entities of SharedEntities use, EditableObject with its PropertyChanged event, and the namespaces
// BLToolkit.DataAccess and BLToolkit.Reflection that the entity files import.
using System;
using System.ComponentModel;

namespace BLToolkit.EditableObjects
{
	/// <summary>
	/// Base of editable business objects: tells its listeners when a property changed.
	/// </summary>
	[Serializable]
	public abstract class EditableObject : INotifyPropertyChanged
	{
		[field: NonSerialized]
		public event PropertyChangedEventHandler PropertyChanged;

		protected virtual void OnPropertyChanged(PropertyChangedEventArgs e)
		{
			PropertyChangedEventHandler handler = PropertyChanged;
			if (handler != null)
				handler(this, e);
		}
	}
}

// The entities import these namespaces without using anything from them; a namespace exists in an
// assembly only through a type, so each holds one empty marker.
namespace BLToolkit.DataAccess
{
	internal static class NamespaceMarker { }
}

namespace BLToolkit.Reflection
{
	internal static class NamespaceMarker { }
}
