using System;
using System.Text;
using EVROVEL.Policlinica.Common.Preventives;

// Example for 006: builds a small preventive questionnaire, prints its XSD, then writes the
// answers as XML and reads them back into the schema parsed from that XSD.
class Program
{
	static void Main()
	{
		Console.OutputEncoding = new UTF8Encoding(false);
		var schema = new PreventiveXmlSchema { Name = "Анкета", Version = 1 };
		var smoker = new BooleanValue { Caption = "Курит" };
		var height = new NumberValue { Caption = "Рост", IsFloat = true, HasMinMax = true, MinValue = 50, MaxValue = 250 };
		var group = new EnumerableValue { Caption = "Группа здоровья" };
		group.Values.AddRange(new[] { "I", "II", "III" });
		schema.ValuesList.AddRange(new PreventiveSchemaValue[] { smoker, height, group });
		smoker.Value = false;
		height.Value = "172,5";
		group.Value = "II";

		string xsd = schema.CreateXMLSchemaText();
		Console.WriteLine(xsd);
		string answers = schema.GetXMLByValues();
		Console.WriteLine(answers);

		PreventiveXmlSchema parsed = PreventiveXmlSchema.ParseXMLSchema(xsd);
		parsed.GetValuesByXML(answers);
		Console.WriteLine(parsed.GetUserValuesDescr());
	}
}
