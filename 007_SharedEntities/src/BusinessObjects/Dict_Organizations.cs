/*
 * Holds one organization record as a data contract: each public property is a DataMember backed by
 * a private field, and each setter stores the value and then calls the inherited
 * RaisePropertyChanged with that property's name. The class has no validation or methods of its
 * own.
 */
using System.ComponentModel;
using System.Runtime.Serialization;

namespace BusinessObjects
{
	/// <summary>Исполнители работ</summary>
	[DataContract]
	public class Dict_Organizations:BaseEntity
	{
		private int _Code;
		/// <summary>Код</summary>
		[DataMember]
		public int Code
		{
			get{return _Code;}
			set
			{
				// The field is written before the notification, so a handler that reads Code
				// already sees the new value.
				_Code=value;
				// This fires on every assignment, even one that repeats the current value; the
				// literal must match the property name exactly, so renaming the property means
				// changing this string too.
				RaisePropertyChanged(new PropertyChangedEventArgs("Code"));
			}
		}
		private string _Value;
		/// <summary>Название</summary>
		[DataMember]
		public string Value
		{
			get{return _Value;}
			set
			{
				_Value=value;
				RaisePropertyChanged(new PropertyChangedEventArgs("Value"));
			}
		}
		private string _ResponsiblePerson;
		/// <summary>В лице</summary>
		[DataMember]
		public string ResponsiblePerson
		{
			get{return _ResponsiblePerson;}
			set
			{
				_ResponsiblePerson=value;
				RaisePropertyChanged(new PropertyChangedEventArgs("ResponsiblePerson"));
			}
		}
		private string _FullName;
		/// <summary>Полное наименование</summary>
		[DataMember]
		public string FullName
		{
			get{return _FullName;}
			set
			{
				_FullName=value;
				RaisePropertyChanged(new PropertyChangedEventArgs("FullName"));
			}
		}
		private string _Okved;
		/// <summary>Код ОКВЭД</summary>
		[DataMember]
		public string Okved
		{
			get{return _Okved;}
			set
			{
				_Okved=value;
				RaisePropertyChanged(new PropertyChangedEventArgs("Okved"));
			}
		}
		private string _Phone;
		/// <summary>Телефон</summary>
		[DataMember]
		public string Phone
		{
			get{return _Phone;}
			set
			{
				_Phone=value;
				RaisePropertyChanged(new PropertyChangedEventArgs("Phone"));
			}
		}
		private string _Fax;
		/// <summary>Факс</summary>
		[DataMember]
		public string Fax
		{
			get{return _Fax;}
			set
			{
				_Fax=value;
				RaisePropertyChanged(new PropertyChangedEventArgs("Fax"));
			}
		}
		private string _Email;
		/// <summary>Email</summary>
		[DataMember]
		public string Email
		{
			get{return _Email;}
			set
			{
				_Email=value;
				RaisePropertyChanged(new PropertyChangedEventArgs("Email"));
			}
		}
		private string _Bank;
		/// <summary>Реквизиты банка</summary>
		[DataMember]
		public string Bank
		{
			get{return _Bank;}
			set
			{
				_Bank=value;
				RaisePropertyChanged(new PropertyChangedEventArgs("Bank"));
			}
		}
		/// <summary>
		/// Inn, Ogrn and Okved are kept as plain strings with no format or length check here, so
		/// leading zeros survive but malformed codes are accepted.
		/// </summary>
		private string _Inn;
		/// <summary>ИНН</summary>
		[DataMember]
		public string Inn
		{
			get{return _Inn;}
			set
			{
				_Inn=value;
				RaisePropertyChanged(new PropertyChangedEventArgs("Inn"));
			}
		}
		private string _Ogrn;
		/// <summary>ОГРН</summary>
		[DataMember]
		public string Ogrn
		{
			get{return _Ogrn;}
			set
			{
				_Ogrn=value;
				RaisePropertyChanged(new PropertyChangedEventArgs("Ogrn"));
			}
		}
		/// <summary>
		/// The three flags are independent booleans with no check between them, so an organization
		/// may have several or none set; each defaults to false.
		/// </summary>
		private bool _IsInsurer;
		/// <summary>СМО</summary>
		[DataMember]
		public bool IsInsurer
		{
			get{return _IsInsurer;}
			set
			{
				_IsInsurer=value;
				RaisePropertyChanged(new PropertyChangedEventArgs("IsInsurer"));
			}
		}
		private bool _IsBudget;
		/// <summary>Бюджетная организация</summary>
		[DataMember]
		public bool IsBudget
		{
			get{return _IsBudget;}
			set
			{
				_IsBudget=value;
				RaisePropertyChanged(new PropertyChangedEventArgs("IsBudget"));
			}
		}
		private bool _IsHospital;
		/// <summary>Больница</summary>
		[DataMember]
		public bool IsHospital
		{
			get{return _IsHospital;}
			set
			{
				_IsHospital=value;
				RaisePropertyChanged(new PropertyChangedEventArgs("IsHospital"));
			}
		}

	}
}
