/*
 * Carries one indicator-in-model record as a data-contract entity: two nullable Guid links, an
 * integer code, three nullable decimals, two nullable byte flags and a set of string values.
 * Serialization reads and writes the private [DataMember] fields, so a deserialized object gets
 * its values without any setter running and without change notifications. Each setter except
 * IndicatorId_Descr's stores the value and then calls the base class's RaisePropertyChanged with
 * that property's name.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;
using System.Runtime.Serialization;

namespace BusinessObjects
 {
	/// <summary>
	/// <para xml:lang="ru">Показатели, используемые в модели (Таблица).</para>
	/// </summary>
	[DataContract]
	public class Model_Indicator : BaseEntity
	{
		// Private fields
		//
		[DataMember] private Guid?       _ModelId;
		[DataMember] private Guid?       _IndicatorId;
		/// <summary>
		/// Unlike the Guid and decimal fields this one is not nullable: an unset code reads as 0,
		/// so 0 cannot be told apart from "not given".
		/// </summary>
		[DataMember] private Int32       _Code;
		[DataMember] private String      _NN;
		[DataMember] private Decimal?    _PlanEstimation;
		[DataMember] private Decimal?    _SeverityIndex;
		[DataMember] private Decimal?    _CriticalValue;
		/// <summary>
		/// Byte? rather than bool: nothing here limits these to 0 or 1, so any value from 0 to 255,
		/// or null, is stored as given.
		/// </summary>
		[DataMember] private Byte?       _IsDoctor;
		[DataMember] private Byte?       _IsEfficiency;
		[DataMember] private String      _NTag;
		[DataMember] private String      _FTag;
		[DataMember] private String      _STag;
		[DataMember] private String      _ETag;
		[DataMember] private String      _CTag;
		[DataMember] private String      _UTag;
		[DataMember] private String      _NPTag;
		[DataMember] private String      _IndicatorId_Descr;

		// Properties
		//
		public Guid? ModelId
		{
			get { return _ModelId;  }
			set 
			{
				_ModelId = value; 
				// Called after the assignment, so the property already returns the new value when
				// the call is made; the call also happens when the same value is set again, since
				// nothing compares old and new.
				RaisePropertyChanged(new PropertyChangedEventArgs("ModelId"));
			}
		}

		public Guid? IndicatorId
		{
			get { return _IndicatorId;  }
			set 
			{
				_IndicatorId = value; 
				RaisePropertyChanged(new PropertyChangedEventArgs("IndicatorId"));
			}
		}

		public Int32 Code
		{
			get { return _Code;  }
			set 
			{
				_Code = value; 
				// The name string must match the property name exactly; a mismatch still compiles
				// but notifies under the wrong name.
				RaisePropertyChanged(new PropertyChangedEventArgs("Code"));
			}
		}

		public String NN
		{
			get { return _NN;  }
			set 
			{
				_NN = value; 
				RaisePropertyChanged(new PropertyChangedEventArgs("NN"));
			}
		}

		public Decimal? PlanEstimation
		{
			get { return _PlanEstimation;  }
			set 
			{
				_PlanEstimation = value; 
				RaisePropertyChanged(new PropertyChangedEventArgs("PlanEstimation"));
			}
		}

		public Decimal? SeverityIndex
		{
			get { return _SeverityIndex;  }
			set 
			{
				_SeverityIndex = value; 
				RaisePropertyChanged(new PropertyChangedEventArgs("SeverityIndex"));
			}
		}

		public Decimal? CriticalValue
		{
			get { return _CriticalValue;  }
			set 
			{
				_CriticalValue = value; 
				RaisePropertyChanged(new PropertyChangedEventArgs("CriticalValue"));
			}
		}

		public Byte? IsDoctor
		{
			get { return _IsDoctor;  }
			set 
			{
				_IsDoctor = value; 
				RaisePropertyChanged(new PropertyChangedEventArgs("IsDoctor"));
			}
		}

		public Byte? IsEfficiency
		{
			get { return _IsEfficiency;  }
			set 
			{
				_IsEfficiency = value; 
				RaisePropertyChanged(new PropertyChangedEventArgs("IsEfficiency"));
			}
		}

		public String NTag
		{
			get { return _NTag;  }
			set 
			{
				_NTag = value; 
				RaisePropertyChanged(new PropertyChangedEventArgs("NTag"));
			}
		}

		public String FTag
		{
			get { return _FTag;  }
			set 
			{
				_FTag = value; 
				RaisePropertyChanged(new PropertyChangedEventArgs("FTag"));
			}
		}

		public String STag
		{
			get { return _STag;  }
			set 
			{
				_STag = value; 
				RaisePropertyChanged(new PropertyChangedEventArgs("STag"));
			}
		}

		public String ETag
		{
			get { return _ETag;  }
			set 
			{
				_ETag = value; 
				RaisePropertyChanged(new PropertyChangedEventArgs("ETag"));
			}
		}

		public String CTag
		{
			get { return _CTag;  }
			set 
			{
				_CTag = value; 
				RaisePropertyChanged(new PropertyChangedEventArgs("CTag"));
			}
		}

		public String UTag
		{
			get { return _UTag;  }
			set 
			{
				_UTag = value; 
				RaisePropertyChanged(new PropertyChangedEventArgs("UTag"));
			}
		}

		public String NPTag
		{
			get { return _NPTag;  }
			set 
			{
				_NPTag = value; 
				RaisePropertyChanged(new PropertyChangedEventArgs("NPTag"));
			}
		}

		public String IndicatorId_Descr
		{
			get { return _IndicatorId_Descr; }
			// Plain setter with no RaisePropertyChanged call, so assigning this value sends no
			// change notification, unlike the other properties here.
			set { _IndicatorId_Descr = value; }
		}

}
}
