/*
 * Holds one drug-intolerance record as a data-contract entity, with a non-nullable ObjectId Guid
 * and an optional preparation reference held as a nullable Guid. The private [DataMember] fields
 * carry the values through serialization, bypassing the setters; every setter but
 * Preparation_Descr's stores the value and calls the base RaisePropertyChanged with the property
 * name.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;
using System.Runtime.Serialization;

namespace BusinessObjects
 {
	/// <summary>
	/// <para xml:lang="ru">Данные о непереносимости препаратов (аллергии)</para>
	/// </summary>
	[DataContract]
	public class Person_Allergie : BaseEntity
	{
		// Private fields
		//
		[DataMember] private Guid        _ObjectId;
		[DataMember] private String      _Allergie;
		[DataMember] private String      _Reason;
		/// <summary>
		/// Byte? with no range check, so any value from 0 to 255, or null, is kept.
		/// </summary>
		[DataMember] private Byte?       _IsDmark;
		[DataMember] private Guid?       _Preparation;
		[DataMember] private String      _Notes;
		[DataMember] private String      _Preparation_Descr;

		// Properties
		//
		public Guid ObjectId
		{
			// Never null, unlike Preparation; an object whose ObjectId was never set returns the
			// Guid type's default.
			get { return _ObjectId;  }
			set 
			{
				_ObjectId = value; 
				RaisePropertyChanged(new PropertyChangedEventArgs("ObjectId"));
			}
		}

		public String Allergie
		{
			get { return _Allergie;  }
			set 
			{
				_Allergie = value; 
				RaisePropertyChanged(new PropertyChangedEventArgs("Allergie"));
			}
		}

		public String Reason
		{
			get { return _Reason;  }
			set 
			{
				_Reason = value; 
				RaisePropertyChanged(new PropertyChangedEventArgs("Reason"));
			}
		}

		public Byte? IsDmark
		{
			get { return _IsDmark;  }
			set 
			{
				_IsDmark = value; 
				RaisePropertyChanged(new PropertyChangedEventArgs("IsDmark"));
			}
		}

		public Guid? Preparation
		{
			get { return _Preparation;  }
			set 
			{
				_Preparation = value; 
				RaisePropertyChanged(new PropertyChangedEventArgs("Preparation"));
			}
		}

		public String Notes
		{
			get { return _Notes;  }
			set 
			{
				_Notes = value; 
				RaisePropertyChanged(new PropertyChangedEventArgs("Notes"));
			}
		}

		public String Preparation_Descr
		{
			get { return _Preparation_Descr; }
			// No notification is raised here, so changes to this value go unreported, unlike the
			// other properties.
			set { _Preparation_Descr = value; }
		}

}
}
