/*
 * Unit tests that pin down shared helpers by their observable results. They cover transliteration,
 * the choice of a Russian plural form by number, the argument and file guards, which population
 * criteria count as in use and how Assign copies them, and whether a visit built for upload
 * survives DataContractSerializer and a filter survives BinaryFormatter. Each test builds its own
 * objects, so the tests share no state and can run in any order.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using EVROVEL.Policlinica.Common;
using EVROVEL.Policlinica.Common.Population;
using EVROVEL.Policlinica.Common.Preventives;
using EVROVEL.Policlinica.Common.Visit;
using Xunit;

// 006's text helpers, population criteria and the visit data the upload sends.
public class CommonTests
{
	[Fact]
	public void TranslitSpellsCyrillicInLatin()
	{
		// The expected text maps each Cyrillic letter to Latin, keeping case (Щ becomes SHCH, ё
		// becomes e, ж becomes z), and turns both spaces and the slash into underscores.
		Assert.Equal("SHCHuka_i_ezik_", PreventiveTools.Instance.Translit("Щука и ёжик/"));
	}

	[Fact]
	public void CaseChooserPicksTheFormByNumber()
	{
		var forms = new[] { "день", "дня", "дней" };
		// Traced: 1 and 21 take the first form, 2 takes the second, and 5, 11 and 112 take the
		// third, so numbers ending in 11 or 12 take the third form even though their last digit is
		// 1 or 2.
		Assert.Equal("день дня дней дней день дней",
			string.Join(" ", Array.ConvertAll(new[] { 1, 2, 5, 11, 21, 112 }, n => CaseChooser_Russian.Choose(n, forms))));
		// With only two forms given, Choose throws InvalidDataException, so callers must always
		// pass all three forms.
		Assert.Throws<InvalidDataException>(() => CaseChooser_Russian.Choose(1, new[] { "день", "дня" }));
	}

	[Fact]
	public void GuardRefusesNullAndMissingFile()
	{
		// The name passed as the second argument comes back as the ParamName of the
		// ArgumentNullException.
		Assert.Equal("cases", Assert.Throws<ArgumentNullException>(() => Guard.ArgumentNotNull(null, "cases")).ParamName);
		// A missing path gives InvalidDataException; Assert.Throws checks the exact type, so a
		// FileNotFoundException would fail here.
		Assert.Throws<InvalidDataException>(() => Guard.FileExists("no-such-file.txt"));
		// The assembly file that holds Guard exists on disk, so this call must return without
		// throwing.
		Guard.FileExists(typeof(Guard).Assembly.Location);
	}

	[Fact]
	public void PopulationFilterListsAndCopiesTheCriteriaInUse()
	{
		var source = new PopulationFilter();
		// A freshly made filter has no criterion in use.
		Assert.False(source.ExistUsingFilter());
		source.FirstName.Value = "Анна";
		source.AgeFrom.Value = 30;
		source.Cases_FindAll.Value = true;
		// Setting a criterion's Value marks it as in use, and ExistUsingFilter then reports true.
		Assert.True(source.AgeFrom.IsUsing && source.ExistUsingFilter());
		// ToString lists only the criteria in use, as ", name = value" pairs, so the text starts
		// with a comma.
		Assert.Equal(", firstName = Анна, ageFrom = 30, сasesFindAll = True", source.ToString());

		var copy = new PopulationFilter();
		// Policy is set on the target only to show that Assign replaces it: after Assign the
		// copy's text has no policy.
		copy.Policy.Value = "123";
		copy.Assign(ref source);
		// FirstName is turned off on the source after copying, yet the copy still lists it, so
		// Assign copies each criterion's state instead of sharing the criterion objects.
		source.FirstName.IsUsing = false;
		Assert.Equal(", firstName = Анна, ageFrom = 30, сasesFindAll = True", copy.ToString());
		Assert.Equal(", ageFrom = 30, сasesFindAll = True", source.ToString());
	}

	[Fact]
	public void VisitAsUploadedRoundTripsThroughDataContractSerializer()
	{
		// filled as 001's SaveVisitToServer fills it (the talon as GetTalonDefaultData gives it)
		var visit = new VisitInfo { Id = Guid.NewGuid() };
		visit.PatientInfo.PatientId = Guid.NewGuid();
		// Parameters holds an XML fragment with its own namespace, and it must come back as
		// exactly the same string.
		visit.State = new StateInfo { Anamnesis = "со слов", Appeal = "кашель", Parameters = "<my:Examination xmlns:my=\"urn:my\">t 37,2</my:Examination>" };
		visit.Talon = new TalonInfo { VisitDate = new DateTime(2024, 3, 5), Code = "V-1" };
		visit.Talon.AppealPurpose = new DictionaryValue { Id = Guid.NewGuid() };
		visit.Talon.AppealType = new DictionaryValue { Id = Guid.NewGuid() };
		visit.Talon.VisitPlace = new DictionaryValue { Id = Guid.NewGuid() };
		visit.Talon.VisitPurpose = new DictionaryValue { Id = Guid.NewGuid() };
		visit.Talon.Case.Id = Guid.NewGuid();
		visit.Talon.Services = new List<ServiceShortInfo>();
		visit.Diagnosis = new DiagnosisInfo { Id = Guid.NewGuid(), FirstDate = visit.Talon.VisitDate, ClinicalDiagnosis = "ОРВИ" };
		visit.Diagnosis.MkbDiagnosis = new DictionaryValue { Id = Guid.NewGuid() };
		// Dispensary is set to an empty object so the round trip can be checked to keep it
		// non-null.
		visit.Diagnosis.Dispensary = new DiagnosisInfo.DispensaryData();

		var serializer = new DataContractSerializer(typeof(VisitInfo));
		var stream = new MemoryStream();
		serializer.WriteObject(stream, visit);
		// The stream is rewound before reading; otherwise ReadObject would start at the end of the
		// written data.
		stream.Position = 0;
		var back = (VisitInfo)serializer.ReadObject(stream);

		Assert.Equal(visit.Id, back.Id);
		Assert.Equal(visit.PatientInfo.PatientId, back.PatientInfo.PatientId);
		Assert.Equal(visit.State.Parameters, back.State.Parameters);
		Assert.Equal("со слов кашель", back.State.Anamnesis + " " + back.State.Appeal);
		// The DictionaryValue objects that come back are new instances yet compare equal, so
		// Equals on that type compares values, not references.
		Assert.Equal(new[] { visit.Talon.AppealPurpose, visit.Talon.AppealType, visit.Talon.VisitPlace, visit.Talon.VisitPurpose },
			new[] { back.Talon.AppealPurpose, back.Talon.AppealType, back.Talon.VisitPlace, back.Talon.VisitPurpose });
		Assert.Equal(visit.Talon.VisitDate, back.Talon.VisitDate);
		Assert.Equal("V-1", back.Talon.Code);
		Assert.Equal(visit.Talon.Case.Id, back.Talon.Case.Id);
		// The empty list must come back as an empty list, not null, because Assert.Empty throws on
		// null.
		Assert.Empty(back.Talon.Services);
		Assert.Equal(visit.Diagnosis.Id, back.Diagnosis.Id);
		Assert.Equal(visit.Diagnosis.FirstDate, back.Diagnosis.FirstDate);
		Assert.Equal("ОРВИ", back.Diagnosis.ClinicalDiagnosis);
		Assert.Equal(visit.Diagnosis.MkbDiagnosis, back.Diagnosis.MkbDiagnosis);
		Assert.NotNull(back.Diagnosis.Dispensary);
		// IsValid must hold on the deserialized copy, so everything it checks survives the round
		// trip.
		Assert.True(back.IsValid);
	}

	[Fact]
	public void FilterSerializesWithoutTheFormsHandlers()
	{
		var filter = new PopulationFilter();
		filter.FirstName.Value = "Анна";
		// Both events get a handler whose target is this test object, and CommonTests is not
		// serializable. Serialize can therefore succeed only if these handlers are kept out of the
		// serialized data.
		filter.FirstName.FilterChanged += OnFilterChanged;
		filter.PopulationFilerChanged += OnFilterChanged;
		var formatter = new BinaryFormatter();
		var stream = new MemoryStream();
		formatter.Serialize(stream, filter);
		stream.Position = 0;
		// Only the criterion's value is checked after deserialization.
		Assert.Equal("Анна", ((PopulationFilter)formatter.Deserialize(stream)).FirstName.Value);
	}

	/// <summary>
	/// This is an instance method, so each delegate points at the test object, which
	/// BinaryFormatter cannot write.
	/// </summary>
	void OnFilterChanged() { }
}
