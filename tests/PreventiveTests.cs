/*
 * Tests of questionnaire schemas. A schema built in code is written as XSD text, parsed back,
 * filled with answers, turned into answer XML and a data table, and described as text. Other tests
 * cover fractional limits, a separate namespace per schema, refusal of answers of the wrong kind,
 * schema compile errors, BinaryFormatter round trips and date conversion to and from UTC.
 * Questionnaire builds the five-question schema that several tests share, with one question of
 * each answer kind.
 */
using System;
using System.Globalization;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Threading;
using EVROVEL.Policlinica.ClientSide.Interface.Common;
using EVROVEL.Policlinica.Common.Preventives;
using Xunit;

// Preventive questionnaires (006 Preventives/), run under ru-RU: answers are read with a decimal comma.
// They run apart from the other tests, since one of them moves the process to another time zone.
[CollectionDefinition("Preventive", DisableParallelization = true)]
[Collection("Preventive")]
public class PreventiveTests
{
	static PreventiveXmlSchema Questionnaire()
	{
		// The schema name and captions are Cyrillic, and the parsed names and namespace use their
		// transliteration, such as Anketa.
		var schema = new PreventiveXmlSchema { Name = "Анкета", Version = 2 };
		var group = new EnumerableValue { Caption = "Группа здоровья" };
		group.Values.AddRange(new[] { "I", "II", "III" });
		schema.ValuesList.Add(new StringValue { Caption = "Жалобы" });
		// Only the height question is fractional and bounded, from 50 to 250.
		schema.ValuesList.Add(new NumberValue { Caption = "Рост", IsFloat = true, HasMinMax = true, MinValue = 50, MaxValue = 250 });
		schema.ValuesList.Add(new BooleanValue { Caption = "Курит" });
		schema.ValuesList.Add(group);
		schema.ValuesList.Add(new DateTimeValue { Caption = "Дата осмотра" });
		return schema;
	}

	[Fact]
	public void SchemaTextParsesBackAndAnswersRoundTrip()
	{
		Thread.CurrentThread.CurrentCulture = new CultureInfo("ru-RU");
		var schema = Questionnaire();
		schema.ValuesList[0].Value = "кашель";
		// NumberValue parses this text answer; even under ru-RU the point is read as the decimal
		// separator, giving 180.5, as the answer XML and table below show.
		schema.ValuesList[1].Value = "180.5";
		schema.ValuesList[2].Value = true;
		schema.ValuesList[3].Value = "II";
		schema.ValuesList[4].Value = new DateTime(2024, 3, 5, 9, 30, 0);

		string xsd = schema.CreateXMLSchemaText();
		// The target namespace is built from the transliterated name and the version:
		// PreventiveNS/Anketa/v2.
		Assert.Contains("PreventiveNS/Anketa/v2", xsd);
		var parsed = PreventiveXmlSchema.ParseXMLSchema(xsd);
		Assert.Equal("Anketa", parsed.Name);
		Assert.Equal(2, parsed.Version);
		// Field names are transliterated captions with spaces turned into underscores, captions
		// come back as written, and the questions keep their order.
		Assert.Equal(new[] { "StringValue:Zaloby:Жалобы", "NumberValue:Rost:Рост", "BooleanValue:Kurit:Курит",
			"EnumerableValue:Gruppa_zdorovya:Группа здоровья", "DateTimeValue:Data_osmotra:Дата осмотра" },
			parsed.ValuesList.ConvertAll(v => v.GetType().Name + ":" + v.FieldName + ":" + v.Caption));
		var rost = (NumberValue)parsed.ValuesList[1];
		Assert.True(rost.IsFloat && rost.HasMinMax);
		Assert.Equal("50 250", rost.MinValue + " " + rost.MaxValue);
		Assert.Equal(new[] { "I", "II", "III" }, ((EnumerableValue)parsed.ValuesList[3]).Values);

		// Under ru-RU the answer XML still holds 180.5 with a point.
		string xml = schema.GetXMLByValues();
		Assert.Contains("<Rost>180.5</Rost>", xml);
		// The answers are read into the parsed schema, not the one that wrote them, so they pass
		// through text only.
		parsed.GetValuesByXML(xml);
		Assert.Equal(new object[] { "кашель", 180.5, true, "II", new DateTime(2024, 3, 5, 9, 30, 0) },
			parsed.ValuesList.ConvertAll(v => v.Value));

		var row = parsed.CreateTableWithData().Rows[0];
		Assert.Equal(180.5, row["Rost"]);
		Assert.Equal(true, row["Kurit"]);
		// The description shows the number in the current culture (180,5), the boolean as ДА and
		// the date by its default ToString, and ends every item with "; ".
		Assert.Equal("Жалобы: кашель; Рост: 180,5; Курит: ДА; Группа здоровья: II; Дата осмотра: "
			+ new DateTime(2024, 3, 5, 9, 30, 0) + "; ", parsed.GetUserValuesDescr());
	}

	[Fact]
	public void FractionalLimitsAreWrittenAndReadWithAPoint()
	{
		Thread.CurrentThread.CurrentCulture = new CultureInfo("ru-RU");
		var schema = new PreventiveXmlSchema { Name = "Термометрия", Version = 1 };
		// Limits of 35.5 and 42.5 check that a fractional limit keeps its point in the XSD and
		// parses back unchanged under ru-RU.
		schema.ValuesList.Add(new NumberValue { Caption = "Температура", IsFloat = true, HasMinMax = true, MinValue = 35.5, MaxValue = 42.5 });
		string xsd = schema.CreateXMLSchemaText();
		Assert.Contains("value=\"42.5\"", xsd);
		var t = (NumberValue)PreventiveXmlSchema.ParseXMLSchema(xsd).ValuesList[0];
		Assert.Equal("35.5 42.5", t.MinValue + " " + t.MaxValue);
	}

	[Fact]
	public void EachQuestionnaireKeepsItsOwnNamespace()
	{
		var first = new PreventiveXmlSchema { Name = "Анкета", Version = 1 };
		// A second schema with another name is created only to show that making it leaves the
		// first schema's namespace unchanged.
		new PreventiveXmlSchema { Name = "Опрос", Version = 1 };
		// The answer XML carries the name-based namespace as xmlns:xs, and the XSD carries it as
		// targetNamespace.
		Assert.Contains("xmlns:xs=\"PreventiveNS/Anketa/v1\"", first.GetXMLByValues());
		Assert.Contains("targetNamespace=\"PreventiveNS/Anketa/v1\"", first.CreateXMLSchemaText());
	}

	[Theory]
	[InlineData(typeof(NumberValue), "сто")]
	[InlineData(typeof(BooleanValue), "1")]
	[InlineData(typeof(DateTimeValue), "05.03.2024 9:30")]
	public void AnswerOfAnotherKindIsRefused(Type kind, string answer)
	{
		Thread.CurrentThread.CurrentCulture = new CultureInfo("ru-RU");
		var value = (PreventiveSchemaValue)Activator.CreateInstance(kind);
		// Each kind refuses text it cannot read with InvalidCastException: a word for a number,
		// "1" for a boolean, and a date in local text form for a date.
		Assert.Throws<InvalidCastException>(() => value.Value = answer);
	}

	[Fact]
	public void SchemaTextThatDoesNotCompileIsClientException()
	{
		// An element typed with an unknown XSD type fails schema compilation, and the failure
		// surfaces as ClientException.
		Assert.Throws<ClientException>(() => PreventiveXmlSchema.ParseXMLSchema(
			"<xs:schema xmlns:xs='http://www.w3.org/2001/XMLSchema'><xs:element name='A' type='xs:nosuch'/></xs:schema>"));
	}

	[Fact]
	public void QuestionnaireWithItsSchemaBuiltRoundTripsThroughBinaryFormatter()
	{
		var schema = Questionnaire();
		// The schema text is built before serializing, so the object carries whatever building it
		// leaves behind, and the copy must produce identical text.
		string xsd = schema.CreateXMLSchemaText();
		var formatter = new BinaryFormatter();
		var stream = new MemoryStream();
		formatter.Serialize(stream, schema);
		stream.Position = 0;
		Assert.Equal(xsd, ((PreventiveXmlSchema)formatter.Deserialize(stream)).CreateXMLSchemaText());
	}

	[Fact]
	public void FractionalAnswerKeepsItsValueWhereThePointIsTheSeparator()
	{
		var culture = Thread.CurrentThread.CurrentCulture;
		// en-US is set here and restored in finally, so later tests on this thread keep their
		// culture.
		Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");
		try
		{
			// Where the point is the separator, the same text still gives 180.5, not 1805.
			var height = new NumberValue { IsFloat = true };
			height.Value = "180.5";
			Assert.Equal(180.5, height.Value);
		}
		finally { Thread.CurrentThread.CurrentCulture = culture; }
	}

	[Fact]
	public void DateAnswerIsWrittenInUtcAndReadBackAsLocalTime()
	{
		string zone = Environment.GetEnvironmentVariable("TZ");
		// ClearCachedData makes TimeZoneInfo reread TZ; without it the previous local zone would
		// stay in use.
		Environment.SetEnvironmentVariable("TZ", "Europe/Moscow");
		TimeZoneInfo.ClearCachedData();
		try
		{
			var date = new DateTimeValue { Value = new DateTime(2024, 3, 5, 9, 30, 0) };
			// Traced: 09:30 in Moscow (UTC+3) is 06:30 UTC, written with milliseconds and a Z.
			Assert.Equal("2024-03-05T06:30:00.000Z", date.ValueString);
			// Assigning the UTC string back converts it to local time, giving 09:30 again.
			date.Value = date.ValueString;
			Assert.Equal(new DateTime(2024, 3, 5, 9, 30, 0), date.Value);
		}
		finally
		{
			// TZ and the cache are restored so that later code sees the original zone.
			Environment.SetEnvironmentVariable("TZ", zone);
			TimeZoneInfo.ClearCachedData();
		}
	}
}
