/*
 * Records one operation run as a data-contract entity: start and finish times, a description,
 * success and stop-request flags, a progress percentage, SQL and log text, an update time and a
 * deletion flag. Values travel through the private [DataMember] fields, so deserializing fills
 * them without calling any setter. Every setter stores its value and then calls the base
 * RaisePropertyChanged with the property name; none validates its value or checks it against other
 * fields.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;
using System.Runtime.Serialization;

namespace BusinessObjects
 {
	/// <summary>
	/// <para xml:lang="ru">Технологические операции</para>
	/// </summary>
	[DataContract]
	public class OperationLog : BaseEntity
	{
		// Private fields
		//
		[DataMember] private DateTime?       _Started;
		/// <summary>
		/// Nullable, so null stays distinct from any time; nothing checks it against _Started, so a
		/// finish earlier than the start is accepted.
		/// </summary>
		[DataMember] private DateTime?       _Finished;
		[DataMember] private String          _Description;
		/// <summary>
		/// Three states: null, true and false, so callers must handle null separately from false.
		/// </summary>
		[DataMember] private Boolean?        _Successfull;
		[DataMember] private Boolean?        _RequestedToStop;
		/// <summary>
		/// No range is enforced: values below 0 or above 100 are stored as given.
		/// </summary>
		[DataMember] private Int32?          _PercentOfProgress;
		[DataMember] private String          _SqlText;
		[DataMember] private String          _LogText;
		/// <summary>
		/// Not nullable, unlike the other times: an unset value reads as DateTime.MinValue rather
		/// than null.
		/// </summary>
		[DataMember] private DateTime        _DateOfUpdate;
		[DataMember] private Boolean?        _IsDeleted;

		// Properties
		//
		public DateTime? Started
		{
			get { return _Started;  }
			set 
			{
				_Started = value; 
				RaisePropertyChanged(new PropertyChangedEventArgs("Started"));
			}
		}

		public DateTime? Finished
		{
			get { return _Finished;  }
			set 
			{
				_Finished = value; 
				RaisePropertyChanged(new PropertyChangedEventArgs("Finished"));
			}
		}

		public String Description
		{
			get { return _Description;  }
			set 
			{
				_Description = value; 
				RaisePropertyChanged(new PropertyChangedEventArgs("Description"));
			}
		}

		public Boolean? Successfull
		{
			get { return _Successfull;  }
			set 
			{
				_Successfull = value; 
				RaisePropertyChanged(new PropertyChangedEventArgs("Successfull"));
			}
		}

		public Boolean? RequestedToStop
		{
			get { return _RequestedToStop;  }
			set 
			{
				_RequestedToStop = value; 
				RaisePropertyChanged(new PropertyChangedEventArgs("RequestedToStop"));
			}
		}

		public Int32? PercentOfProgress
		{
			get { return _PercentOfProgress;  }
			set 
			{
				_PercentOfProgress = value; 
				RaisePropertyChanged(new PropertyChangedEventArgs("PercentOfProgress"));
			}
		}

		public String SqlText
		{
			get { return _SqlText;  }
			set 
			{
				_SqlText = value; 
				RaisePropertyChanged(new PropertyChangedEventArgs("SqlText"));
			}
		}

		public String LogText
		{
			get { return _LogText;  }
			set 
			{
				_LogText = value; 
				RaisePropertyChanged(new PropertyChangedEventArgs("LogText"));
			}
		}

		public DateTime DateOfUpdate
		{
			get { return _DateOfUpdate;  }
			set 
			{
				_DateOfUpdate = value; 
				RaisePropertyChanged(new PropertyChangedEventArgs("DateOfUpdate"));
			}
		}

		public Boolean? IsDeleted
		{
			get { return _IsDeleted;  }
			set 
			{
				_IsDeleted = value; 
				RaisePropertyChanged(new PropertyChangedEventArgs("IsDeleted"));
			}
		}

}
}
