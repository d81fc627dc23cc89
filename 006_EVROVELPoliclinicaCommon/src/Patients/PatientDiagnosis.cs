using System;

namespace EVROVEL.Policlinica.Common.Patients
{
  /// <summary>
  /// Данные о диагнозе пациента
  /// </summary>
  [Serializable]
  public sealed class PatientDiagnosis
  {
    /// <summary>
    /// Each field is nullable, so a missing age or date stays null rather than becoming zero or a
    /// default date.
    /// </summary>
    private int? _age;
    private DateTime? _startDate;
    private string _diagnosis;

    /// <summary>
    /// Возраст пациента на момент установления диагноза
    /// </summary>
    public int? Age
    {
      get { return _age; }
      set { _age = value; }
    }

    /// <summary>
    /// Диагноз
    /// </summary>
    public string Diagnosis
    {
      get { return _diagnosis; }
      set { _diagnosis = value; }
    }

    /// <summary>
    /// Дата установления диагноза
    /// </summary>
    public DateTime? StartDate
    {
      get { return _startDate; }
      set { _startDate = value; }
    }
  }
}
