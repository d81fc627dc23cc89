using System;
using System.ComponentModel;
using System.Xml.Serialization;
using System.Runtime.Serialization;

namespace BusinessObjects
 {
	/// <summary>
	/// <para xml:lang="ru">Привязка параметров состояния (статических необходимо показывать при входе отредактировать может сами параметры состояния) к роли (по умолчанию связка со Всеми)(вопрос статические считать поставить по умолчанию на вид).    Динамический всегда показывать.</para>
	/// </summary>
	[DataContract]
	public class PatientState_LinkWithStaff : BaseEntity
	{
		// Private fields
		//
		[DataMember] private Guid?       _StaffID;
		/// <summary>
		/// Both ids are nullable, and nothing here requires either to be set, so a link can carry
		/// only one side.
		/// </summary>
		[DataMember] private Guid?       _StateParamID;
		[DataMember] private String      _Descr;
		[DataMember] private String      _StateParamID_Descr;
		[DataMember] private String      _StaffID_Descr;

		// Properties
		//
		public Guid? StaffID
		{
			get { return _StaffID;  }
			set 
			{
				_StaffID = value; 
				RaisePropertyChanged(new PropertyChangedEventArgs("StaffID"));
			}
		}

		public Guid? StateParamID
		{
			get { return _StateParamID;  }
			set 
			{
				_StateParamID = value; 
				RaisePropertyChanged(new PropertyChangedEventArgs("StateParamID"));
			}
		}

		public String Descr
		{
			get { return _Descr;  }
			set 
			{
				_Descr = value; 
				RaisePropertyChanged(new PropertyChangedEventArgs("Descr"));
			}
		}

		/// <summary>
		/// Unlike the ids, the two _Descr properties raise no change event. They are still
		/// serialized, so they travel with the record.
		/// </summary>
		public String StateParamID_Descr
		{
			get { return _StateParamID_Descr; }
			set { _StateParamID_Descr = value; }
		}

		public String StaffID_Descr
		{
			get { return _StaffID_Descr; }
			set { _StaffID_Descr = value; }
		}

}
}
